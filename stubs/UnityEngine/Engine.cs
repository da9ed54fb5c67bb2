// Stand-in only (not a Unity API): the host's handle on the stand-in engine: scenes, prefabs, the frame loop, keys and output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where every printed line goes.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static void Print(string line) => (Output ?? Console.WriteLine)(line);
        /// <summary>
        /// Each Frame moves the clock by exactly this many seconds, whatever real time has passed,
        /// while Unity's frame time follows the wall clock; at the default 1/30, RunFor(1) runs 30
        /// frames.
        /// </summary>
        public static float FrameStep = 1f / 30f;
        public static bool QuitRequested;
        public static event Action Resetting;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> comps = new List<Component>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, double at, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static bool building;
        internal static string pendingLevel;
        internal static double time;
        internal static int frame;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string path, GameObject prefab) => prefabs[path] = prefab;

        /// <summary>An asset object: not in the scene, never woken or updated; objects parented under it are assets too.</summary>
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name, true, null);
            go.assetRoot = true;
            return go;
        }

        /// <summary>Destroys all objects not kept by DontDestroyOnLoad, builds the scene, then wakes what the build made.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Print("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.assetRoot) DestroyNow(go);
            Application.loadedLevelName = name;
            building = true;
            try { build(); }
            catch (Exception e) { LogException(e); }
            finally { building = false; }
            for (int i = 0; i < comps.Count; i++)
            {
                Component c = comps[i];
                if (!c.destroyed && !c.awoken && Live(c.gameObject)) WakeComponent(c);
            }
        }

        /// <summary>One frame: pending Starts, Update, due Invokes, coroutines, LateUpdate, then end-of-frame destroys and a pending LoadLevel.</summary>
        public static void Frame()
        {
            frame++;
            time += FrameStep;
            for (int i = 0; i < comps.Count; i++) // a Start that makes objects starts them in the same frame
                if (comps[i] is Component c && c.awoken && !c.started && Enabled(c) && Live(c.gameObject))
                {
                    c.started = true;
                    MethodInfo m = FindMethod(c.GetType(), "Start", 0);
                    if (m != null && Call(c, m, null) is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
                }
            CallAll("Update");
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > time + 1e-6 || inv.frame >= frame || !invokes.Remove(inv) || inv.target.destroyed) continue;
                MethodInfo m = FindMethod(inv.target.GetType(), inv.method, 0);
                if (m == null) Print("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.target, m, null);
            }
            foreach (Coroutine co in running.ToArray())
                if (!co.done && co.Ready) { co.waitWww = null; co.waitFor = null; Step(co); }
            CallAll("LateUpdate");
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        public static void RunFor(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>OnApplicationPause(paused), then OnApplicationFocus(!paused), to every live enabled component that has them.</summary>
        public static void SetPaused(bool paused)
        {
            foreach (string method in new[] { "OnApplicationPause", "OnApplicationFocus" })
                foreach (Component c in comps.ToArray())
                {
                    MethodInfo m = c.destroyed || !Enabled(c) || !Live(c.gameObject) ? null : FindMethod(c.GetType(), method, 1);
                    if (m != null) Call(c, m, new object[] { method == "OnApplicationPause" ? paused : !paused });
                }
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keysHeld.Add(key); else keysHeld.Remove(key);
        }
        internal static bool KeyHeld(KeyCode key) => keysHeld.Contains(key);

        /// <summary>Scene objects (not assets), in creation order, not destroyed (active or not).</summary>
        public static IEnumerable<GameObject> LiveObjects() => objects.Where(go => !go.destroyed && !go.IsAsset).ToList();

        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Component c in comps) c.destroyed = true;
            objects.Clear(); comps.Clear(); pendingDestroy.Clear(); running.Clear(); invokes.Clear();
            scenes.Clear(); prefabs.Clear(); keysHeld.Clear();
            time = 0; frame = 0; building = false; pendingLevel = null; QuitRequested = false;
            Application.loadedLevelName = "";
            PlayerPrefs.Forget();
            Resources.Forget();
            Resetting?.Invoke();
        }

        /// <summary>Runs a script callback, printing (not throwing) its exception as Unity's console does.</summary>
        public static void Safe(Action callback)
        {
            try { callback(); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Print(e.GetType().Name + ": " + e.Message);
            // Only the first three stack lines outside System, reflection stubs and Engine are
            // printed, while Unity's console keeps the whole trace.
            foreach (string line in (e.StackTrace ?? "").Split('\n').Select(l => l.Trim())
                         .Where(l => !l.StartsWith("at System.") && !l.StartsWith("at InvokeStub_") && !l.StartsWith("at UnityEngine.Engine.")).Take(3))
                Print("  " + line);
        }

        // ---- registry and lifecycle ----
        internal static void Register(GameObject go) => objects.Add(go);
        internal static void Register(Component c) => comps.Add(c);
        static bool Enabled(Component c) => !(c is Behaviour b) || b.enabledSelf;
        static bool Live(GameObject go) => !go.destroyed && go.activeInHierarchy && !go.IsAsset;

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>An instance method by name on the class or its nearest base class, private ones too (paramCount -1: any).</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount = -1)
        {
            if (methodCache.TryGetValue((type, name, paramCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (paramCount < 0 || m.GetParameters().Length == paramCount));
            return methodCache[(type, name, paramCount)] = found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (Exception e) { LogException(e); return null; }
        }

        static void CallByName(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            if (m != null) Call(c, m, null);
        }

        static void CallAll(string name)
        {
            foreach (Component c in comps.ToArray())
                if (c.started && Enabled(c) && Live(c.gameObject)) CallByName(c, name);
        }

        /// <summary>A new component, or the object itself, wakes now unless a scene build or an asset holds it back.</summary>
        internal static void Woken(GameObject go, Component c = null)
        {
            if (!Live(go)) return;
            if (c != null) WakeComponent(c);
            else Activate(go);
        }

        static void WakeComponent(Component c)
        {
            if (c.destroyed || (building && !c.awoken) || !Live(c.gameObject)) return;
            if (!c.awoken) { c.awoken = true; CallByName(c, "Awake"); }
            if (!c.onEnabled && Enabled(c) && !c.destroyed && Live(c.gameObject)) { c.onEnabled = true; CallByName(c, "OnEnable"); }
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) WakeComponent(c);
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Disable(c);
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        static void Disable(Component c)
        {
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c.onEnabled) { c.onEnabled = false; CallByName(c, "OnDisable"); }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.IsAsset) return;
            if (nowActive) Activate(go); else Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.destroyed || !b.awoken) return;
            if (b.enabledSelf) WakeComponent(b);
            else if (b.onEnabled) { b.onEnabled = false; CallByName(b, "OnDisable"); }
        }

        internal static void QueueDestroy(Object o)
        {
            if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Transform) Print("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            Disable(c);
            if (c.awoken) CallByName(c, "OnDestroy");
            CancelInvoke(c as MonoBehaviour);
            c.destroyed = true;
            comps.Remove(c);
        }

        // ---- coroutines and Invoke ----
        internal static void Step(Coroutine co)
        {
            if (!running.Contains(co)) running.Add(co);
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); Stop(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Stop(co); return; }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Any yielded value other than an enumerator, WaitForSeconds, WWW or Coroutine,
                // null included, resumes on the next frame, while Unity's WaitForEndOfFrame would
                // resume later in the same frame.
                co.resumeFrame = frame;
                if (yielded is WaitForSeconds w) co.resumeAt = time + w.seconds;
                co.waitWww = yielded as WWW;
                co.waitFor = yielded as Coroutine;
                return;
            }
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner.coroutines.Remove(co);
            running.Remove(co);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay) => invokes.Add((target, method, time + delay, frame));
        internal static void CancelInvoke(MonoBehaviour target) => invokes.RemoveAll(i => ReferenceEquals(i.target, target));
    }
}
