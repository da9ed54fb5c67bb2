using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MyStalkerHost
{
	/// <summary>
	/// Small helpers the scene and prefab builders share: plain objects at a position, and Fill, which gives a
	/// component's still empty inspector fields a fresh child object named after the field (the fields the scripts only
	/// pass around or switch on and off), or a blank asset named after the field.
	/// </summary>
	static class Build
	{
		/// <summary>A new object named name under parent (none: a root), at local position (x, y).</summary>
		public static GameObject Obj(string name, Component parent = null, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0) => Obj(name, parent != null ? parent.transform : null, x, y);

		/// <summary>A new object named name under parent carrying a T.</summary>
		public static T Comp<T>(string name, Component parent = null, float x = 0, float y = 0) where T : Component =>
			Obj(name, parent, x, y).AddComponent<T>();

		public static T Comp<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component =>
			Obj(name, parent, x, y).AddComponent<T>();

		/// <summary>Names of the objects that only mark a place (where to stand, spawn, aim, lay out): `show` leaves them out unless something shows under them.</summary>
		public static readonly HashSet<string> Markers = new HashSet<string>();

		/// <summary>A place marker: an empty object at local (x, y) under parent.</summary>
		public static Transform Pos(string name, Component parent, float x = 0, float y = 0)
		{
			Markers.Add(name);
			return Obj(name, parent, x, y).transform;
		}

		public static Transform Pos(string name, GameObject parent, float x = 0, float y = 0) => Pos(name, parent != null ? parent.transform : null, x, y);

		/// <summary>Art and sound the inspector would point at: the engine's blank stand-in, named name.</summary>
		public static Texture2D Tex(string name) => Resources.Load<Texture2D>("Inspector/" + name);
		public static Sprite Sprite(string name) => Resources.Load<Sprite>("Inspector/" + name);
		public static AudioClip Clip(string name) => Resources.Load<AudioClip>("Inspector/" + name);

		public static void Hide(params Component[] objects)
		{
			foreach (Component c in objects) c.gameObject.SetActive(false);
		}

		public static void Hide(params GameObject[] objects)
		{
			foreach (GameObject go in objects) go.SetActive(false);
		}

		/// <summary>
		/// Fills the empty inspector fields of c (public or [SerializeField], not [HideInInspector]): a GameObject or
		/// Transform gets a child object named after the field, a component type a child object carrying it (a game
		/// script is filled the same way in turn), a texture, sprite or audio clip a blank asset named after the field, an
		/// array or list an empty one. only: fill just these fields, in this order; skip: leave these alone. New objects
		/// go under under (default: c's own object).
		/// </summary>
		public static void Fill(Component c, Component under = null, string[] only = null, string[] skip = null)
		{
			Transform parent = under != null ? under.transform : c.transform;
			List<FieldInfo> fields = InspectorFields(c.GetType());
			if (only != null)
			{
				var picked = new List<FieldInfo>();
				foreach (string name in only)
				{
					FieldInfo f = fields.Find(x => x.Name == name);
					if (f == null) throw new ArgumentException(c.GetType().Name + " has no inspector field " + name);
					picked.Add(f);
				}
				fields = picked;
			}
			foreach (FieldInfo f in fields)
			{
				if (skip != null && Array.IndexOf(skip, f.Name) >= 0) continue;
				object value = f.GetValue(c);
				if (value is UnityEngine.Object uo ? (bool)uo : value != null) continue;
				object made = Make(f.FieldType, f.Name, parent);
				if (made != null) f.SetValue(c, made);
			}
		}

		public static void Fill(Component c, GameObject under, string[] only = null, string[] skip = null) =>
			Fill(c, under != null ? under.transform : null, only, skip);

		static object Make(Type type, string name, Transform parent)
		{
			if (type == typeof(GameObject)) return Obj(name, parent);
			if (type == typeof(Transform)) return Pos(name, parent);
			if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				Component made = Obj(name, parent).AddComponent(type);
				if (IsGameScript(type)) Fill(made);
				return made;
			}
			if (type == typeof(Texture2D) || type == typeof(Texture)) return Tex(name);
			if (type == typeof(Sprite)) return Sprite(name);
			if (type == typeof(AudioClip)) return Clip(name);
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			return null;
		}

		static bool IsGameScript(Type type) => type.Assembly == typeof(MyStalker.G).Assembly;

		/// <summary>The fields Unity's inspector would show, from the class down to (not including) MonoBehaviour.</summary>
		public static List<FieldInfo> InspectorFields(Type type)
		{
			var chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				chain.Insert(0, t);
			var fields = new List<FieldInfo>();
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.IsDefined(typeof(HideInInspector), false)) continue;
					fields.Add(f);
				}
			return fields;
		}
	}
}
