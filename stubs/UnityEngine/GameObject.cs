// Stand-in for Unity's GameObject: its components, its active state in the hierarchy, tags,
// SendMessage and GameObject.Find.
using System;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, asset, keep, dying;
		static List<Type> adding = new List<Type>();

		public GameObject(string name) : this(name, false)
		{
			Host.roots.Add(this);
		}

		internal GameObject(string name, bool unused)
		{
			this.name = name;
			tag = "Untagged";
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public Transform transform { get; private set; }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// its tag list.
		/// </summary>
		public string tag { get; set; }

		public bool activeSelf
		{
			get { return activeSelfValue; }
			internal set { activeSelfValue = value; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}

		// In the scene: not part of a prefab asset.
		internal bool InScene
		{
			get { return !transform.root.gameObject.asset; }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			activeSelfValue = value;
			Host.Refresh(this);
		}

		// Components.

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Components named by [RequireComponent] are added first when missing.
		public Component AddComponent(Type type)
		{
			adding.Add(type);
			try
			{
				foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (GetComponent(r.m_Type0) == null && !adding.Contains(r.m_Type0))
						AddComponent(r.m_Type0);
			}
			finally { adding.Remove(type); }
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			if (c is MonoBehaviour)
				Serializer.FillEmpty(c, 0);
			components.Add(c);
			c.Added();
			if (c is Behaviour)
				Host.Wake((Behaviour)c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		// Depth first, this object first; active objects only.
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
				return default(T);
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			AddInChildren(list);
			return list.ToArray();
		}

		void AddInChildren<T>(List<T> list)
		{
			if (!activeInHierarchy)
				return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children)
				child.gameObject.AddInChildren(list);
		}

		// Calls the method on every behaviour of this object that has it, enabled or not; an
		// inactive object gets nothing.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy || destroyed)
				return;
			// The options argument is ignored: a message that no behaviour takes passes silently
			// here, while Unity logs an error for it under RequireReceiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Host.Call((MonoBehaviour)c, methodName, value, value != null);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		// The first active object of the scene with that name.
		public static GameObject Find(string name)
		{
			// Each name is compared whole, so a name with a slash never matches here, unlike
			// Unity, which reads it as a path down the hierarchy.
			foreach (GameObject g in Host.SceneObjects())
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}
	}
}
