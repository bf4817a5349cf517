// Stand-in for Unity's Object and ScriptableObject: identity, a destroyed object equal to null,
// Destroy, DontDestroyOnLoad, Instantiate (a clone of the hierarchy with its serialized fields) and
// FindObjectOfType; and the serializer's rules that these follow.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		int id = ++Host.nextId;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID() { return id; }

		/// <summary>
		/// Equals compares references only, so a destroyed object does not Equals null here. In
		/// Unity, Equals follows the == rule, under which a destroyed object equals null.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }

		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (Gone(a) || Gone(b))
				return Gone(a) && Gone(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }

		// At the end of the frame (or after t seconds).
		public static void Destroy(Object obj, float t = 0f) { Host.DestroyLater(obj, t); }
		public static void DestroyObject(Object obj, float t = 0f) { Host.DestroyLater(obj, t); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Called on a child, this marks that object's root kept. Unity keeps only root objects
			// and warns when called on a child, leaving it to be unloaded.
			GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (g != null)
				g.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Serializer.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Serializer.Clone(original, position, rotation); }

		// Active objects of the scene only.
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Host.SceneObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Serializer.FillEmpty(so, 0);
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	// What Unity's serializer does here: which fields it keeps, the empty values it gives a new
	// object, and the copies Instantiate makes.
	static class Serializer
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool Kept(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, 0);
		}

		static bool Serializable(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (depth == 0 && t.IsArray && t.GetArrayRank() == 1)
				return Serializable(t.GetElementType(), 1);
			if (depth == 0 && IsList(t))
				return Serializable(t.GetGenericArguments()[0], 1);
			return !t.IsAbstract && !t.IsGenericType && !t.IsArray && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		// The script's own kept fields, base classes included (the engine's base classes hold none).
		static IEnumerable<FieldInfo> KeptFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (Kept(f))
						yield return f;
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// A new object's kept fields of array, list, string or [Serializable] class type are never
		// null: empty ones are made.
		internal static void FillEmpty(object o, int depth)
		{
			// Fields nested deeper than depth 7 are left null here. Unity's serializer gives up
			// only past a depth of ten.
			if (depth > 7)
				return;
			foreach (FieldInfo f in KeptFields(o.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(o);
				if (v == null)
				{
					if (t.IsArray)
						v = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t))
						v = Activator.CreateInstance(t);
					else if (t == typeof(string))
						v = "";
					else if (t.IsClass && !typeof(Object).IsAssignableFrom(t))
						v = New(t);
					f.SetValue(o, v);
				}
				if (v != null && t.IsClass && !t.IsArray && !IsList(t) && t != typeof(string) && !typeof(Object).IsAssignableFrom(t))
					FillEmpty(v, depth + 1);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			// An original that is neither a GameObject nor a Component fails this cast. Unity's
			// Instantiate also clones other objects, such as a ScriptableObject.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneObject(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyComponent((Component)pair.Key, (Component)pair.Value, map);
			Host.roots.Add(copy);
			Host.Refresh(copy);
			return (Object)map[original];
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(source.name, false);
			g.activeSelf = source.activeSelf;
			g.tag = source.tag;
			Transform t = g.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			t.parentT = parent;
			if (parent != null)
				parent.children.Add(t);
			map[source] = g;
			map[source.transform] = t;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = g;
					g.components.Add(n);
					n.Added();
					map[c] = n;
				}
			foreach (Transform child in source.transform.children)
				CloneObject(child.gameObject, t, map);
			return g;
		}

		static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
		{
			Behaviour b = from as Behaviour;
			if (b != null)
				((Behaviour)to).isEnabled = b.isEnabled;
			// The engine's own components: all their state.
			for (Type t = from.GetType(); t.Assembly == typeof(Object).Assembly && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (!f.IsLiteral)
					{
						object v = f.GetValue(from);
						object mapped;
						f.SetValue(to, v is Object && map.TryGetValue(v, out mapped) ? mapped : v);
					}
			foreach (FieldInfo f in KeptFields(from.GetType()))
				f.SetValue(to, Copy(f.GetValue(from), map, 0));
		}

		// A kept value as the clone holds it: references into the copied hierarchy point at the
		// copy, others stay; arrays, lists and [Serializable] values are copied.
		static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
				return null;
			object mapped;
			if (v is Object)
				return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.Assembly == typeof(Object).Assembly && t.IsValueType)
				return v;
			if (t.IsArray)
			{
				Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					r.SetValue(Copy(a.GetValue(i), map, depth), i);
				return r;
			}
			if (IsList(t))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					r.Add(Copy(e, map, depth));
				return r;
			}
			if (depth > 7)
				return v;
			object n = t.IsValueType ? Activator.CreateInstance(t) : New(t);
			for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
				foreach (FieldInfo f in c.GetFields(Fields))
					if (t.Assembly == typeof(Object).Assembly ? !f.IsLiteral : Kept(f))
						f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
			return n;
		}
	}
}
