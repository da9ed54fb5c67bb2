// Stand-in for Unity's UnityEngine.Object and the inspector attributes (SerializeField, HideInInspector, RequireComponent): destroyed objects equal null; Destroy at the end of the frame; Instantiate clones a whole object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Uses the short type name, as in Enemy (GameObject), while Unity writes the full name,
        /// Enemy (UnityEngine.GameObject).
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Called on a child, this keeps the child's whole root tree across loads, while Unity
            // warns that it works only for root objects and does not apply it.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        // ---- cloning ----
        static Object Clone(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneObjects(srcRoot, null, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, src.GetType(), map);
            Engine.Woken(root);
            return (Object)map[original];
        }

        static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.activeSelf, parent);
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.Attach(c.GetType(), false);
            foreach (Transform child in src.transform) CloneObjects(child.gameObject, go.transform, map);
            return go;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        /// <summary>
        /// Copies every instance field below the engine base classes, private and unserialized ones
        /// included, and keeps references to objects it cannot copy; Unity copies only serialized
        /// fields and leaves the rest at their defaults.
        /// </summary>
        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && Array.IndexOf(engineBases, t) < 0 && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(dst, CloneValue(f.GetValue(src), map));
            if (src is Behaviour b) ((Behaviour)dst).enabledSelf = b.enabledSelf;
        }

        /// <summary>References into the cloned tree point to their counterparts; arrays, lists and [Serializable] classes are copied.</summary>
        static object CloneValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object c) ? c : o;
                case string _: return v;
                case Array a:
                    Array na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
                    return na;
            }
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(CloneValue(item, map));
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true)
            {
                if (map.TryGetValue(v, out object done)) return done;
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                map[v] = copy;
                CopyFields(v, copy, t, map);
                return copy;
            }
            return v;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        /// <summary>
        /// Only a single type is taken here, while Unity's attribute also has two-type and
        /// three-type constructors.
        /// </summary>
        public RequireComponent(Type type) { this.type = type; }
    }
}
