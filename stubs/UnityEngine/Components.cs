// Stand-in for Unity's built-in components (Camera, AudioSource, Animator, SpriteRenderer, 2D colliders), Physics2D picking and the Android bridge (AndroidJavaClass/Object): they hold their state or print; no rendering, sound or device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>Screen and world map one to one.</summary>
        public Ray ScreenPointToRay(Vector3 screenPoint) => new Ray(new Vector3(screenPoint.x, screenPoint.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip shot, float volumeScale = 1f) { }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string CurrentState { get; private set; }
        public void Play(string stateName) => CurrentState = stateName;
        /// <summary>Leaves recorder playback mode; the stand-in never records, so the state stays as it is.</summary>
        public void StopPlayback() { }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Sprite sprite;
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
        internal bool Contains2D(Vector2 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
    }

    public abstract class Collider2D : Behaviour
    {
        /// <summary>In world units around the object's position (scale not applied).</summary>
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public override Bounds bounds
        {
            get
            {
                float x0 = points.Min(p => p.x), x1 = points.Max(p => p.x), y0 = points.Min(p => p.y), y1 = points.Max(p => p.y);
                return new Bounds(transform.position + new Vector3((x0 + x1) / 2, (y0 + y1) / 2), new Vector3(x1 - x0, y1 - y0));
            }
        }

        /// <summary>Whether the point lies inside the polygon (even-odd rule), its points taken around the object's position.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            Vector2 p = point - transform.position;
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > p.y) != (points[j].y > p.y)
                    && p.x < points[j].x + (p.y - points[j].y) * (points[i].x - points[j].x) / (points[i].y - points[j].y))
                    inside = !inside;
            return inside;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Enabled colliders of active objects on a layer in the mask whose bounds contain the ray's point, nearest (lowest z) first.</summary>
        public static int GetRayIntersectionNonAlloc(Ray ray, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = -5)
        {
            var hits = new List<Collider2D>();
            foreach (GameObject go in Engine.LiveObjects())
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                    foreach (Collider2D c in go.GetComponents<Collider2D>())
                        if (c.enabled && c.bounds.Contains2D(ray.origin)) hits.Add(c);
            int n = 0;
            foreach (Collider2D c in hits.OrderBy(c => c.transform.position.z))
            {
                if (n >= results.Length) break;
                results[n++] = new RaycastHit2D { collider = c };
            }
            return n;
        }
    }

    /// <summary>Android plug-in bridge: prints each call. UnityPlayer.currentActivity and getPackageManager give objects;
    /// getLaunchIntentForPackage(pkg) gives one only for a package in env MYSTALKER_INSTALLED_APPS (comma separated).</summary>
    public class AndroidJavaObject
    {
        protected readonly string label;
        public AndroidJavaObject(string className) { label = className; }

        protected static string Show(object[] args) => string.Join(", ", (args ?? new object[0]).Select(a =>
            a is AndroidJavaObject o ? o.label : a is bool b ? (b ? "true" : "false") : a?.ToString() ?? "null"));

        object Answer(string member, object[] args)
        {
            Engine.Print("ANDROID: " + label + "." + member + (args == null ? "" : "(" + Show(args) + ")"));
            switch (member)
            {
                case "currentActivity" when label == "com.unity3d.player.UnityPlayer": return new AndroidJavaObject("currentActivity");
                case "getPackageManager": return new AndroidJavaObject("packageManager");
                case "getLaunchIntentForPackage":
                    string installed = System.Environment.GetEnvironmentVariable("MYSTALKER_INSTALLED_APPS") ?? "";
                    string pkg = args.Length > 0 ? args[0] as string : null;
                    return installed.Split(',').Any(p => p.Trim() == pkg && pkg != "") ? new AndroidJavaObject("launchIntent(" + pkg + ")") : null;
            }
            return null;
        }

        static T As<T>(object v) => v is T t ? t : default;
        public T GetStatic<T>(string field) => As<T>(Answer(field, null));
        public void CallStatic(string method, params object[] args) => Answer(method, args);
        public T Call<T>(string method, params object[] args) => As<T>(Answer(method, args));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
