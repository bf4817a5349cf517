// Stand-in for Unity's player loop: the host API (UnityEngine.Hosting.Host) through which the
// player program and the tests build scenes, step frames and feed input, and the engine's shared
// state behind it (scene objects, messages, coroutines, timers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Hosting
{
	public static class Host
	{
		// Something due later: an Invoke, a delayed Destroy or a Later action.
		class Pending
		{
			public double at;
			public int frame;
			public Action run;
		}

		public static Action<string> Output = Console.WriteLine;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string prefsPath;
		static List<Pending> invokes = new List<Pending>(), destroys = new List<Pending>(), later = new List<Pending>();
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static int nextId;
		internal static double time, levelLoadTime;
		internal static bool building;
		internal static string pendingScene;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Camera> cameras = new List<Camera>();
		internal static List<Animator> animators = new List<Animator>();

		public static void Print(string line)
		{
			Output(line);
		}

		public static int Frame { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static string PrefsPath
		{
			get { return prefsPath; }
			set { prefsPath = value; PlayerPrefs.values = null; }
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// Scenes.

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
				throw new ArgumentException("no scene registered as \"" + name + "\"");
			foreach (GameObject root in roots.ToArray())
				if (!root.keep)
					DestroyNow(root);
			building = true;
			try { build(); }
			finally { building = false; }
			levelLoadTime = time;
			foreach (GameObject root in roots.ToArray())
				Refresh(root);
		}

		public static GameObject CreatePrefab(string name)
		{
			GameObject prefab = new GameObject(name);
			roots.Remove(prefab);
			prefab.asset = true;
			return prefab;
		}

		public static List<GameObject> SceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots)
				Collect(root.transform, all);
			return all;
		}

		static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach (Transform child in t.children)
				Collect(child, all);
		}

		public static void SetAnimatorClip(Animator animator, string trigger, float length, params (float time, string function)[] events)
		{
			List<(float time, string function)> sorted = new List<(float time, string function)>(events);
			sorted.Sort((a, b) => a.time.CompareTo(b.time));
			animator.clips[trigger] = new Animator.Clip { length = length, events = sorted };
		}

		// Input for the next Step.

		public static void KeyDown(KeyCode key) { Input.pendingDown.Add(key); }
		public static void KeyUp(KeyCode key) { Input.pendingUp.Add(key); }
		public static void MouseDown(Vector2 position) { Input.pendingMouse = position; Input.pendingDown.Add(KeyCode.Mouse0); }
		public static void MouseMove(Vector2 position) { Input.pendingMouse = position; }
		public static void MouseUp(Vector2 position) { Input.pendingMouse = position; Input.pendingUp.Add(KeyCode.Mouse0); }

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
					Call(b, "OnApplicationPause", paused, true);
		}

		// Frames.

		public static void Step()
		{
			Frame++;
			Input.NextFrame();
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (b.on && !b.started)
				{
					b.started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null)
						b.StartCoroutine(routine);
				}
			foreach (MonoBehaviour b in all)
				if (b.on && b.started)
					Call(b, "Update");
			Resume(false);
			// Rendering: a visible renderer tells its object's behaviours it is about to be drawn.
			foreach (MonoBehaviour b in all)
			{
				Renderer r = b.on ? b.GetComponent<Renderer>() : null;
				if (r != null && r.enabled)
					Call(b, "OnWillRenderObject");
			}
			animators.RemoveAll(a => a.destroyed);
			foreach (Animator a in animators.ToArray())
				a.Advance();
			RunDue(invokes, p => Frame > p.frame && time + 1e-9 >= p.at);
			Resume(true);
			RunDue(destroys, p => time + 1e-9 >= p.at);
			RunDue(later, p => Frame >= p.frame, true);
			// The time moves on first, so that the new scene starts at its first frame's time.
			time = Frame / 60.0;
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		public static void RunSeconds(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60.0); i > 0; i--)
				Step();
		}

		public static void Later(Action action, int frames = 1)
		{
			later.Add(new Pending { frame = Frame + frames, run = action });
		}

		// An exception of a Later action (a phone's answer calling the game) is printed, as Unity
		// logs one from a native callback.
		static void RunDue(List<Pending> list, Predicate<Pending> due, bool report = false)
		{
			foreach (Pending p in list.ToArray())
				if (due(p))
				{
					list.Remove(p);
					try { p.run(); }
					catch (Exception e) when (report) { Report(e, "a Later action"); }
				}
		}

		internal static void InvokeLater(MonoBehaviour b, string method, float delay)
		{
			invokes.Add(new Pending { at = time + delay, frame = Frame, run = () => { if (!b.destroyed) Call(b, method); } });
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			destroys.Add(new Pending { at = time + delay, run = () => DestroyNow(obj) });
		}

		public static void Reset()
		{
			Output = Console.WriteLine;
			scenes.Clear();
			prefsPath = null;
			PlayerPrefs.values = null;
			invokes.Clear();
			destroys.Clear();
			later.Clear();
			roots.Clear();
			coroutines.Clear();
			cameras.Clear();
			animators.Clear();
			nextId = 0;
			time = levelLoadTime = 0;
			building = false;
			pendingScene = null;
			Frame = 0;
			QuitRequested = false;
			Input.Clear();
			SetScreenSize(750, 1334);
			Time.timeScale = 1f;
			Application.targetFrameRate = -1;
			AudioListener.volume = 1f;
			Shader.ids.Clear();
			EventSystem.current = null;
			Random.rng = new System.Random();
		}

		// Messages: a method of that name on the behaviour's class or a base class, at any access
		// level; the most derived one. With an argument, one taking it is preferred.

		internal static MethodInfo Method(Type type, string name, bool hasArg)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, hasArg), out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int count = m.GetParameters().Length;
					if (count == 1 && hasArg)
					{
						found = m;
						break;
					}
					if (count == 0 && found == null)
						found = m;
				}
			methods[(type, name, hasArg)] = found;
			return found;
		}

		// Calls the message if the behaviour has it. An exception is printed and the frame goes on,
		// as Unity logs it and carries on.
		internal static object Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Method(b.GetType(), name, hasArg);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new object[] { arg } : null, null);
			}
			catch (Exception e)
			{
				Report(e, b.GetType().Name + "." + name);
				return null;
			}
		}

		internal static void Report(Exception e, string where)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			string trace = e.StackTrace ?? "";
			int end = trace.IndexOf('\n');
			Print("[exception] " + e.GetType().Name + ": " + e.Message + " in " + where + " " + (end < 0 ? trace : trace.Substring(0, end)).Trim());
		}

		// Every behaviour in the scene, parents before children, components in add order.
		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in SceneObjects())
				foreach (Component c in g.components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		// Activation: brings every behaviour of the object and its children to its state: Awake
		// once the object is active in the scene, then OnEnable or OnDisable as it is on or off.

		internal static void Refresh(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is Behaviour)
					Wake((Behaviour)c);
			foreach (Transform child in g.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		internal static bool Live(GameObject g)
		{
			return !g.dying && !g.destroyed && g.activeInHierarchy && g.InScene;
		}

		internal static void Wake(Behaviour b)
		{
			if (building || b.destroyed)
				return;
			GameObject g = b.gameObject;
			if (!b.awoken && Live(g))
			{
				b.awoken = true;
				b.Message("Awake");
				if (b.destroyed)
					return;
			}
			bool on = b.awoken && b.enabled && Live(g);
			if (on != b.on)
			{
				b.on = on;
				b.Message(on ? "OnEnable" : "OnDisable");
			}
			if ((g.dying || !g.activeInHierarchy) && b is MonoBehaviour)
				StopCoroutines((MonoBehaviour)b, null);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			GameObject g = obj as GameObject;
			Component c = obj as Component;
			if (g != null)
			{
				SetDying(g.transform);
				Refresh(g);
				Transform t = g.transform;
				if (t.parentT != null)
					t.parentT.children.Remove(t);
				else
					roots.Remove(g);
				t.parentT = null;
				SetDestroyed(t);
			}
			else if (c != null)
			{
				if (c is Transform)
					return;
				Behaviour b = c as Behaviour;
				if (b != null && b.on)
				{
					b.on = false;
					b.Message("OnDisable");
				}
				if (c is MonoBehaviour)
					StopCoroutines((MonoBehaviour)c, null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void SetDying(Transform t)
		{
			t.gameObject.dying = true;
			foreach (Transform child in t.children)
				SetDying(child);
		}

		static void SetDestroyed(Transform t)
		{
			t.gameObject.destroyed = true;
			foreach (Component c in t.gameObject.components)
				c.destroyed = true;
			foreach (Transform child in t.children)
				SetDestroyed(child);
		}

		// Coroutines.

		internal static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e, co.owner.GetType().Name + " coroutine");
				more = false;
			}
			if (co.done)
				return;
			if (!more)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.wait = co.routine.Current;
			co.waitFrame = Frame;
			WaitForSeconds w = co.wait as WaitForSeconds;
			if (w != null)
				co.until = time + w.seconds;
		}

		// Resumes what waits on the end of the frame, or else what waits on a frame, on seconds or
		// on another coroutine.
		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || (co.wait is WaitForEndOfFrame) != endOfFrame)
					continue;
				if (!endOfFrame)
				{
					if (co.waitFrame >= Frame)
						continue;
					if (co.wait is WaitForSeconds && time + 1e-9 < co.until)
						continue;
					if (co.wait is Coroutine && !((Coroutine)co.wait).done)
						continue;
				}
				Advance(co);
			}
		}

		// Stops the behaviour's coroutines: all, or those that match.
		internal static void StopCoroutines(MonoBehaviour b, Predicate<Coroutine> match)
		{
			coroutines.RemoveAll(co =>
			{
				if (co.owner != b || (match != null && !match(co)))
					return false;
				co.done = true;
				return true;
			});
		}
	}
}
