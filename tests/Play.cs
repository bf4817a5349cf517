using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game from the start, through player/'s scenes, on a prefs file of its own.
/// </summary>
public class Play
{
	public readonly Runner Game;
	public readonly string Prefs;
	public readonly string Started;

	// The runs' prefs files, removed when the tests end.
	static readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	static Play()
	{
		Directory.CreateDirectory(Folder);
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Folder, true);
	}

	/// <summary>A new start; before it, setup may change what a fresh process has (the store).</summary>
	public Play(string prefs = null, Action setup = null)
	{
		Prefs = prefs ?? Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".prefs");
		Game = new Runner(Prefs);
		if (setup != null)
			setup();
		Started = Game.Start();
	}

	/// <summary>A player who saw the warm-up and played the given games.</summary>
	public static Play Returning(int gamesPlayed = 1)
	{
		Play first = new Play();
		Data.TotalGamesPlayed = gamesPlayed;
		Data.IsFirstTimeUserExperience = 0;
		Data.SaveData();
		return new Play(first.Prefs).ToMenu();
	}

	/// <summary>The first gift given and the next not due yet: no gift banner after a round.</summary>
	public static void NoGiftDue()
	{
		Data.FreeGiftIndex = 1;
		Data.LastFreeGiftTime = DateTime.Now.Ticks.ToString();
	}

	public static GameDataSingleton Data
	{
		get { return GameDataSingleton.GetInstance; }
	}

	/// <summary>What the action printed at once.</summary>
	public static string Capture(Action action)
	{
		string printed = "";
		Action<string> output = UnityEngine.Hosting.Host.Output;
		UnityEngine.Hosting.Host.Output = line => printed += line + "\n";
		action();
		UnityEngine.Hosting.Host.Output = output;
		return printed;
	}

	/// <summary>How many different values the reading gives, read after each of the waits.</summary>
	public int Distinct<T>(int reads, string wait, Func<T> read)
	{
		HashSet<T> seen = new HashSet<T>();
		for (int i = 0; i < reads; i++)
		{
			Do(wait);
			seen.Add(read());
		}
		return seen.Count;
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		string printed = "";
		foreach (string command in commands)
			printed += Game.Do(command);
		Assert.DoesNotContain("error:", printed);
		Assert.DoesNotContain("[exception]", printed);
		return printed;
	}

	public string View
	{
		get { return ViewManager.CurrentView.viewName.ToString(); }
	}

	public string Show()
	{
		return Game.Show();
	}

	public string Label(string name)
	{
		return Game.Find(name).GetComponent<UILabel>().text;
	}

	public Play ToMenu()
	{
		for (int i = 0; i < 6 && View != "mainmenu"; i++)
			Do("tap");
		Assert.Equal("mainmenu", View);
		return this;
	}

	/// <summary>Play pressed and the start delay over: the board is on.</summary>
	public GameManager StartRound()
	{
		Do("click Play", "wait 1.5");
		GameManager game = UnityEngine.Object.FindObjectOfType<GameManager>();
		Assert.True(game.managerIsStarted);
		return game;
	}

	/// <summary>The first component of that type in the scene, on an active object or not.</summary>
	public static T Any<T>() where T : Component
	{
		foreach (GameObject g in UnityEngine.Hosting.Host.SceneObjects())
			if (g.GetComponent<T>() != null)
				return g.GetComponent<T>();
		return null;
	}

	public static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	/// <summary>The shortest path of free tiles from the cube to the goal, as control names.</summary>
	public static List<string> PathToGoal(GameManager game)
	{
		return PathTo(game, Field<int>(game, "indexGoal"));
	}

	/// <summary>The shortest path of free tiles from the cube to the tile, as control names (empty if none).</summary>
	public static List<string> PathTo(GameManager game, int to)
	{
		int[] board = Field<int[]>(game, "scenarioMatrix");
		int side = Field<int>(game, "scenarioLength");
		int from = Field<int>(game, "indexPlayer");
		Dictionary<int, int> came = new Dictionary<int, int> { { from, -1 } };
		Queue<int> open = new Queue<int>();
		open.Enqueue(from);
		while (open.Count > 0 && !came.ContainsKey(to))
		{
			int at = open.Dequeue();
			for (int d = 0; d < 4; d++)
			{
				int next = Step(at, d, side);
				if (next >= 0 && (board[next] == 1 || board[next] == 2) && !came.ContainsKey(next))
				{
					came[next] = at;
					open.Enqueue(next);
				}
			}
		}
		List<string> path = new List<string>();
		for (int at = to; came.ContainsKey(at) && came[at] >= 0; at = came[at])
			for (int d = 0; d < 4; d++)
				if (Step(came[at], d, side) == at)
					path.Insert(0, Scenes.Controls[d]);
		return path;
	}

	/// <summary>The tile one move away in direction d (0 row-1, 1 row+1, 2 column-1, 3 column+1), or -1.</summary>
	public static int Step(int at, int d, int side)
	{
		int x = at % side, y = at / side;
		if (d == 0) y--; else if (d == 1) y++; else if (d == 2) x--; else x++;
		return x < 0 || y < 0 || x >= side || y >= side ? -1 : x + side * y;
	}

	/// <summary>Rolls the cube to the nearest coin it can reach.</summary>
	public void TakeACoin(GameManager game)
	{
		List<string> best = null;
		foreach (CoinController coin in game.coinManager.GetComponentsInChildren<CoinController>())
		{
			List<string> path = PathTo(game, coin.indexpos);
			if (path.Count > 0 && (best == null || path.Count < best.Count))
				best = path;
		}
		Roll(best);
	}

	/// <summary>Rolls the cube along the path, one tile a move.</summary>
	public void Roll(IEnumerable<string> path)
	{
		foreach (string control in path)
			Do("click " + control, "wait 0.6");
	}
}
