// Stand-in for Unity's GameObject: name, layer, activation (waking its components) and component lookup.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, assetRoot;
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31 and reports an error for
        /// others.
        /// </summary>
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>Under an Engine.NewPrefab root: an asset, never woken or updated.</summary>
        internal bool IsAsset => transform.root.gameObject.assetRoot;

        public GameObject(string name) : this(name, true, null) { Engine.Woken(this); }

        internal GameObject(string name, bool active, Transform parent)
        {
            this.name = name;
            activeSelf = active;
            transform = new Transform();
            transform.Bind(this);
            components.Add(transform);
            Engine.Register(this);
            if (parent != null) transform.SetParent(parent, false);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf || destroyed) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Attach(type, true);

        internal Component Attach(Type type, bool wake)
        {
            if (type == typeof(Transform)) return transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) Attach(req.type, wake);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Bind(this);
            components.Add(c);
            Engine.Register(c);
            if (wake) Engine.Woken(this, c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        /// <summary>By class name, as Unity's string overload.</summary>
        public Component GetComponent(string typeName)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == typeName) return c;
            return null;
        }
        public T[] GetComponents<T>() => Collect<T>(false, true).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> all = Collect<T>(includeInactive, false);
            return all.Count > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(includeInactive, false).ToArray();

        List<T> Collect<T>(bool includeInactive, bool selfOnly)
        {
            var list = new List<T>();
            void Walk(GameObject go)
            {
                if (!includeInactive && !selfOnly && !go.activeInHierarchy) return;
                foreach (Component c in go.components) if (!c.destroyed && c is T t) list.Add(t);
                if (!selfOnly) foreach (Transform child in go.transform) Walk(child.gameObject);
            }
            Walk(this);
            return list;
        }

        /// <summary>Calls the method on every component of this object that has it (private too).</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                found = true;
                Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!found) Engine.Print("SendMessage " + methodName + " has no receiver!");
        }
    }
}
