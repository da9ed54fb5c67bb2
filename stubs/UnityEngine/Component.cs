// Stand-in for Unity's Component, Behaviour, MonoBehaviour, WaitForSeconds and Coroutine: lifecycle state, coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        /// <summary>Unity 4's shortcut for GetComponent&lt;Collider2D&gt;().</summary>
        public Collider2D collider2D => gameObject.GetComponent<Collider2D>();
        internal void Bind(GameObject go) { gameObject = go; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string typeName) => gameObject.GetComponent(typeName);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        // lifecycle state, kept by Engine
        internal bool awoken, started, onEnabled;
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;
        public bool enabled
        {
            get => enabledSelf;
            set { if (value != enabledSelf) { enabledSelf = value; Engine.EnabledChanged(this); } }
        }
    }

    /// <summary>
    /// Engine counts these seconds on its own fixed-step clock with no time scale, while Unity's
    /// WaitForSeconds waits in scaled game time.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal double resumeAt = double.MinValue;
        internal int resumeFrame = int.MinValue;
        internal WWW waitWww;
        internal Coroutine waitFor;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.methodName = methodName; stack.Push(routine);
        }
        internal bool Ready => (waitWww == null || waitWww.isDone) && (waitFor == null || waitFor.done)
                               && Engine.time + 1e-6 >= resumeAt && Engine.frame > resumeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            if (m == null) { Engine.Print("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Begin((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy || destroyed)
            {
                Engine.Print("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        /// <summary>Stops the coroutines started by StartCoroutine(methodName).</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.methodName == methodName) Engine.Stop(co);
        }
        public void StopCoroutine(Coroutine co) { if (co != null) Engine.Stop(co); }
        public void StopAllCoroutines() { foreach (Coroutine co in coroutines.ToArray()) Engine.Stop(co); }

        /// <summary>
        /// The delay counts on the same unscaled fixed-step clock, while Unity's Invoke follows
        /// scaled time and stops when the time scale is zero.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
    }
}
