// Stand-in for Unity's Time, Input, Screen, Application, PlayerPrefs, Debug, Resources and
// Physics: frame time, the input the host feeds in, the phone's settings and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
	// Time follows the frames the host steps, never the clock.
	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return (float)Host.time; } }
		public static float timeSinceLevelLoad { get { return (float)(Host.time - Host.levelLoadTime); } }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323
	}

	public struct Touch
	{
		public int fingerId;
	}

	// What the host fed in before this frame; mouse button 0 is KeyCode.Mouse0.
	public static class Input
	{
		internal static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		internal static Vector2 pendingMouse;
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Vector3 mouse;

		internal static void NextFrame()
		{
			down = pendingDown;
			up = pendingUp;
			pendingDown = new HashSet<KeyCode>();
			pendingUp = new HashSet<KeyCode>();
			held.UnionWith(down);
			held.ExceptWith(up);
			mouse = pendingMouse;
		}

		internal static void Clear()
		{
			pendingDown.Clear();
			pendingUp.Clear();
			held.Clear();
			down.Clear();
			up.Clear();
			pendingMouse = Vector2.zero;
			mouse = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && GetKey(KeyCode.Mouse0); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && GetKeyDown(KeyCode.Mouse0); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && GetKeyUp(KeyCode.Mouse0); }
		public static Vector3 mousePosition { get { return mouse; } }
		// The host feeds no touches: the phone's taps come in as the mouse.
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 750;
		public static int height { get; internal set; } = 1334;
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	// The game runs as its Android player, on a network.
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return "com.example.game"; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void OpenURL(string url)
		{
			Host.Print("[url] " + url);
		}

		// OnApplicationQuit to every live behaviour; the preferences are written, as Unity does.
		public static void Quit()
		{
			foreach (MonoBehaviour b in Host.Behaviours())
				if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
					Host.Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			Host.QuitRequested = true;
		}
	}

	// Kept in Host.PrefsPath, one "key TAB type TAB value" line each; read at first use, written by
	// Save. Without a path they live in memory only.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (Host.PrefsPath != null && File.Exists(Host.PrefsPath))
						foreach (string line in File.ReadAllLines(Host.PrefsPath))
						{
							string[] f = line.Split('\t');
							if (f.Length != 3)
								continue;
							string v = Unescape(f[2]);
							values[Unescape(f[0])] = f[1] == "int" ? int.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : f[1] == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
						}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			if (Host.PrefsPath == null)
				return;
			StringBuilder s = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				s.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(Host.PrefsPath, s.ToString());
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("[log] " + message); }
		public static void LogWarning(object message) { Host.Print("[log] " + message); }
		public static void LogError(object message) { Host.Print("[log] " + message); }
	}

	// The game ships no resources: every load answers null.
	public static class Resources
	{
		public static Object Load(string path) { return null; }
	}

	// The scenes have no colliders: a ray hits nothing.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
	}
}
