using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.Hosting;
using UIRectExtensions;

/// <summary>
/// Plays the engine's part: loads the scenes, runs frames at 60 a second and carries out typed
/// commands (see Usage). Each new Runner starts from a clean engine and from the game's static
/// fields as a fresh process has them.
/// </summary>
public class Runner
{
	public const string Usage = "commands: wait SECONDS | click NAME | hold NAME SECONDS | drag NAME DX | swipe DX | key KEY | tap | answer yes|no | pause | resume | show | quit";

	/// <summary>Also write the output to the console (the program does; tests do not).</summary>
	public bool Echo;

	StringBuilder output = new StringBuilder();

	public Runner(string prefsPath)
	{
		Host.Reset();
		Statics.Restore();
		Host.Output = Print;
		Host.PrefsPath = prefsPath;
	}

	/// <summary>True once the game asked to quit.</summary>
	public bool Quit
	{
		get { return Host.QuitRequested; }
	}

	/// <summary>Loads the loader, whose first frame loads "Game", runs the game's first frame and returns what was printed.</summary>
	public string Start()
	{
		output.Clear();
		Host.RegisterScene(Scenes.Loader, Scenes.LoaderScene);
		Host.RegisterScene(Scenes.Game, Scenes.GameScene);
		Host.LoadScene(Scenes.Loader);
		Host.Step();
		Host.Step();
		return output.ToString();
	}

	void Print(string line)
	{
		output.AppendLine(line);
		if (Echo)
			Console.WriteLine(line);
	}

	/// <summary>Carries out one command and returns what was printed meanwhile.</summary>
	public string Do(string command)
	{
		output.Clear();
		try
		{
			Run((command ?? "").Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries));
		}
		catch (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Host.Print("error: " + e.GetType().Name + ": " + e.Message);
		}
		return output.ToString();
	}

	void Run(string[] words)
	{
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0].ToLowerInvariant())
		{
			case "wait":
				Host.RunSeconds(Number(arg));
				return;
			case "click":
				Press(Control(arg), true);
				Host.Step();
				Release(Control(arg));
				Host.Step();
				return;
			case "hold":
				int cut = arg.LastIndexOf(' ');
				GameObject held = Control(arg.Substring(0, Math.Max(cut, 0)));
				Press(held, true);
				Host.RunSeconds(Number(arg.Substring(cut + 1)));
				Release(held);
				Host.Step();
				return;
			case "drag":
				int at = arg.LastIndexOf(' ');
				GameObject dragged = Control(arg.Substring(0, Math.Max(at, 0)));
				float dx = Number(arg.Substring(at + 1));
				Press(dragged, true);
				for (int i = 0; i < 5; i++)
				{
					Host.Step();
					dragged.SendMessage("OnDrag", new Vector2(dx / 5f, 0f), SendMessageOptions.DontRequireReceiver);
				}
				Host.Step();
				dragged.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				Host.RunSeconds(0.5f);
				return;
			case "swipe":
				float sx = Number(arg);
				Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
				Host.MouseDown(centre);
				Host.Step();
				for (int i = 1; i <= 6; i++)
				{
					Host.MouseMove(centre + new Vector2(sx * i / 6f, 0f));
					Host.Step();
				}
				Host.MouseUp(centre + new Vector2(sx, 0f));
				Host.RunSeconds(1f);
				return;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
				Host.KeyDown(key);
				Host.Step();
				Host.KeyUp(key);
				Host.Step();
				return;
			case "tap":
				Vector2 middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
				Host.MouseDown(middle);
				Host.Step();
				Host.MouseUp(middle);
				Host.Step();
				return;
			case "answer":
				if (Dialog.Pending == null)
				{
					Host.Print("no dialog is open");
					return;
				}
				Dialog.Answer(arg.ToLowerInvariant().StartsWith("y"));
				Host.Step();
				Host.Step();
				return;
			case "pause":
			case "resume":
				Host.ApplicationPause(words[0].ToLowerInvariant() == "pause");
				Host.Step();
				return;
			case "show":
				Host.Print(Show().TrimEnd('\n', '\r'));
				return;
			case "quit":
				Application.Quit();
				return;
		}
		Host.Print(Usage);
	}

	static float Number(string text)
	{
		return float.Parse(text.Trim(), CultureInfo.InvariantCulture);
	}

	// NGUI's press and release; a release on the pressed object is a click.
	static void Press(GameObject control, bool pressed)
	{
		control.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
	}

	static void Release(GameObject control)
	{
		Press(control, false);
		control.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	GameObject Control(string name)
	{
		GameObject found = Find(name);
		if (found == null || !found.activeInHierarchy)
			throw new ArgumentException("no control \"" + name + "\" on the screen");
		return found;
	}

	/// <summary>
	/// The object of that name: the first visible active one, else the first active one, else the
	/// first one.
	/// </summary>
	public GameObject Find(string name)
	{
		GameObject active = null, any = null;
		foreach (GameObject g in Host.SceneObjects())
		{
			if (g.name != name)
				continue;
			if (any == null)
				any = g;
			if (!g.activeInHierarchy)
				continue;
			if (Visible(g))
				return g;
			if (active == null)
				active = g;
		}
		return active ?? any;
	}

	/// <summary>
	/// What a person would see: the view, the visible labels and buttons, the carousel, an open
	/// dialog and, during a round, the board.
	/// </summary>
	public string Show()
	{
		StringBuilder s = new StringBuilder();
		View current = ViewManager.CurrentView;
		List<string> others = new List<string>();
		List<GameObject> scene = Host.SceneObjects();
		foreach (GameObject g in scene)
		{
			View v = g.GetComponent<View>();
			if (v != null && v != current && g.activeInHierarchy)
				others.Add(v.viewName.ToString());
		}
		s.Append("view: " + (current != null ? current.viewName.ToString() : "(none)"));
		s.AppendLine(others.Count > 0 ? " (with " + string.Join(", ", others) + ")" : "");
		foreach (GameObject g in scene)
		{
			if (!g.activeInHierarchy || !Visible(g))
				continue;
			UILabel label = g.GetComponent<UILabel>();
			if (label != null && label.enabled)
				s.AppendLine("label " + g.name + ": " + label.text);
			UIButton button = g.GetComponent<UIButton>();
			if (button != null)
			{
				UI2DSprite icon = g.GetComponent<UI2DSprite>();
				string look = icon != null && icon.sprite2D != null && icon.sprite2D.name != g.name ? " [" + icon.sprite2D.name + "]" : "";
				s.AppendLine("button " + g.name + " (" + (button.enabled ? "enabled" : "disabled") + ")" + look);
			}
			if (g.GetComponent<UIScrollView>() != null)
				s.AppendLine("scroll " + g.name + " (drag " + g.name + " DX)");
			TextMesh mesh = g.GetComponent<TextMesh>();
			if (mesh != null && mesh.text.Length > 0 && mesh.color.a > 0f && (g.transform.parent == null || g.transform.parent.GetComponent<TextMesh>() == null))
				s.AppendLine("text " + g.name + ": " + mesh.text);
			CarouselPanelView promotion = g.GetComponent<CarouselPanelView>();
			if (promotion != null && promotion.title != null)
				s.AppendLine("promotion " + g.name + ": " + promotion.title);
		}
		if (Dialog.Pending != null)
			s.AppendLine("dialog open: answer yes|no");
		Board(s);
		return s.ToString();
	}

	// Seen by a person: enabled widget with some alpha and some size, on a panel on the screen.
	static bool Visible(GameObject g)
	{
		UIWidget widget = g.GetComponent<UIWidget>();
		if (widget != null && (!widget.enabled || widget.FinalAlpha <= 0f))
			return false;
		for (Transform t = g.transform; t != null; t = t.parent)
		{
			if (t.localScale.x == 0f || t.localScale.y == 0f)
				return false;
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null)
			{
				Vector2 at = panel.GetAnchorPosition();
				if (Mathf.Abs(at.x) >= panel.width || Mathf.Abs(at.y) >= panel.height)
					return false;
			}
		}
		return true;
	}

	static readonly BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

	static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, Private).GetValue(o);
	}

	// The board of the round on: C cube, G goal, o coin, # obstacle, ~ special terrain, . free.
	static void Board(StringBuilder s)
	{
		GameManager game = UnityEngine.Object.FindObjectOfType<GameManager>();
		if (game == null || !game.managerIsStarted)
			return;
		int[] matrix = Field<int[]>(game, "scenarioMatrix");
		int side = Field<int>(game, "scenarioLength");
		int cube = Field<int>(game, "indexPlayer");
		int goal = Field<int>(game, "indexGoal");
		HashSet<int> coins = new HashSet<int>();
		foreach (CoinController coin in game.coinManager.GetComponentsInChildren<CoinController>())
			if (!coin.inCoroutine)
				coins.Add(coin.indexpos);
		s.AppendLine(string.Format(CultureInfo.InvariantCulture, "board (time left {0:0.0} s, cube at row {1} column {2}, goal at row {3} column {4}):",
			Math.Max(0f, Field<float>(game, "leftTime")), cube / side, cube % side, goal / side, goal % side));
		for (int row = 0; row < side; row++)
		{
			StringBuilder line = new StringBuilder("  ");
			for (int column = 0; column < side; column++)
			{
				int i = row * side + column;
				int tile = matrix[i];
				char c = i == cube ? 'C' : i == goal ? 'G' : coins.Contains(i) ? 'o' : tile == 0 ? '#' : tile == 2 ? '~' : tile == 1 ? '.' : ' ';
				line.Append(c).Append(' ');
			}
			s.AppendLine(line.ToString().TrimEnd());
		}
		s.AppendLine("  (C cube, G goal, o coin, # obstacle, ~ slow terrain, . free)");
		s.AppendLine("controls: " + Scenes.Controls[0] + " = row-1, " + Scenes.Controls[1] + " = row+1, " + Scenes.Controls[2] + " = column-1, " + Scenes.Controls[3] + " = column+1");
	}
}

/// <summary>
/// The static fields of the game's types (its scripts and the plug-ins compiled with them), as a
/// fresh process has them: recorded once, put back for each new Runner. Static readonly fields
/// cannot be written and are left out.
/// </summary>
static class Statics
{
	static List<KeyValuePair<FieldInfo, object>> values;

	public static void Restore()
	{
		if (values == null)
		{
			Record();
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> v in values)
			v.Key.SetValue(null, Copy(v.Value));
	}

	static void Record()
	{
		values = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(GameManager).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters || t.Name.Contains("<"))
				continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsLiteral && !f.IsInitOnly)
					values.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		}
	}

	// Arrays are copied and collections (empty in a fresh process) made anew, so that a run's
	// changes to them stay in that run.
	static object Copy(object value)
	{
		Array array = value as Array;
		if (array != null)
			return array.Clone();
		return value is System.Collections.IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType()) : value;
	}
}
