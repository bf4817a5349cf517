/*
 * Checks single game rules by starting a run through Play and then driving views, events and
 * objects directly, often reaching private fields and methods by reflection to set up states a
 * player could not easily reach. Most tests begin with Play.Returning(1), so the warm-up is done
 * and the main menu is on. Tests that finish a round also call Play.NoGiftDue, so no gift banner
 * interrupts. Reflection looks fields up by name, so names such as indexPlayer or Random's rng
 * must match the game's fields, or the lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AlleTro;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths the jobs rest on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// The same shared save-data object that Play.Data returns, so values set here are what the
	/// game reads and saves.
	/// </summary>
	static GameDataSingleton Data
	{
		get { return GameDataSingleton.GetInstance; }
	}

	/// <summary>A random source whose whole numbers come out as asked.</summary>
	class FixedRandom : System.Random
	{
		public int Value;

		/// <summary>
		/// Returns Value whatever the bounds, even outside them. Only this overload is replaced, so
		/// the parameterless Next and NextDouble keep the base behaviour.
		/// </summary>
		public override int Next(int min, int max)
		{
			return Value;
		}
	}

	/// <summary>Runs the action with Random's whole numbers fixed to the value.</summary>
	static void WithRandom(int value, Action action)
	{
		// UnityEngine.Random draws through this private static field, so swapping it fixes every
		// Range-style whole-number draw made inside the action. The real source is kept and put
		// back once the action returns.
		FieldInfo rng = typeof(UnityEngine.Random).GetField("rng", BindingFlags.Static | BindingFlags.NonPublic);
		object real = rng.GetValue(null);
		rng.SetValue(null, new FixedRandom { Value = value });
		action();
		rng.SetValue(null, real);
	}

	[Fact]
	public void ViewManager_LastViewGoesBackAndForthCompatibleViewsStayOn()
	{
		Play play = Play.Returning(1);
		Assert.Contains("dropdown", play.Show().Split('\n')[0]);
		play.Do("click Shop");
		// Going to the last view switches between the two most recent views: from shop it goes
		// back to mainmenu, and a second call returns to shop.
		ButtonsController.SActivateLastView();
		Assert.Equal("mainmenu", play.View);
		ButtonsController.SActivateLastView();
		Assert.Equal("shop", play.View);
		play.Do("click Back", "click Play");
		// The main menu's first Show line has the dropdown, and once Play is pressed it must be
		// gone.
		Assert.DoesNotContain("dropdown", play.Show().Split('\n')[0]);
	}

	[Fact]
	public void CoreLogic_ContinueForFreeYesResumesNoLosesAndAGameCountsOnce()
	{
		Play play = Play.Returning(1);
		Play.NoGiftDue();
		play.StartRound();
		CoreLogic logic = UnityEngine.Object.FindObjectOfType<CoreLogic>();
		// With a free continue granted, the Alpha2 key is expected to stop play at the
		// continueforfree state instead of losing.
		logic.hasContinueForFree = true;
		play.Do("key Alpha2");
		Assert.Equal(CoreLogic.LevelState.continueforfree, logic.currentLevelState);
		play.Do("key Y", "wait 1.2");
		Assert.Equal(CoreLogic.LevelState.playing, logic.currentLevelState);
		play.Do("key Alpha2", "key N");
		Assert.Equal(CoreLogic.LevelState.loseGame, logic.currentLevelState);
		play.Do("wait 30");
		// Returning(1) stored 1 game. The round that was continued once still adds a single game,
		// giving 2 in total and 1 for the session.
		Assert.Equal(2, Data.TotalGamesPlayed);
		Assert.Equal(1, Data.GamesPlayedSession);
		Assert.Equal("score", play.View);
	}

	[Fact]
	public void Generation_ObstaclesNeverOnTheCubeAndTheGoalIsReachable()
	{
		for (int run = 0; run < 40; run++)
		{
			// With side 10, the start tile 80 is row 8, column 0. Every tile starts at 1, so any 0
			// afterwards was placed by generation. The fifth constructor argument is run % 4, so
			// the 40 runs cycle through four values.
			int side = 10, seed = 8 * side;
			int[] original = new int[side * side], board = new int[side * side];
			for (int i = 0; i < board.Length; i++)
				original[i] = board[i] = 1;
			ProceduralGenerationWorld world = new ProceduralGenerationWorld(original, board, side, seed, 10, 0.3f, run % 4, 0.5f, 0.9f, 0.5f);
			world.CellularAutomataTerrain();
			world.CellularAutomataObstacles();
			Assert.NotEqual(0, board[seed]);
			List<int> coins = new List<int>();
			world.CelullarAutomataCoins(ref coins);
			int goal = -1;
			world.PathFinding(seed, 20, ref goal, ref coins);
			Assert.NotEqual(seed, goal);
			// The goal must differ from the start and be a point that is both filled and allowed.
			// Every coin tile must be non-zero.
			Assert.True(world.pointsInPlane[goal].fill && world.pointsInPlane[goal].allowed);
			foreach (int coin in coins)
				Assert.NotEqual(0, board[coin]);
		}
	}

	[Fact]
	public void GameManager_EdgesAndObstaclesRefuseTheTimeClampsAt20AndCombosRaiseTheDifficulty()
	{
		Play play = Play.Returning(1);
		GameManager game = play.StartRound();
		int[] board = Play.Field<int[]>(game, "scenarioMatrix");
		int side = Play.Field<int>(game, "scenarioLength");
		int cube = Play.Field<int>(game, "indexPlayer");
		int lastTile, tile;
		AudioClip sound;
		// Direction numbers follow Play.Step (2 column-1, 3 column+1). The start tile is expected
		// to sit on the edge, so moving in direction 2 is refused.
		Assert.False(game.CanMove(2, out lastTile, out tile, out sound));
		board[cube + 1] = 0;
		Assert.False(game.CanMove(3, out lastTile, out tile, out sound));
		// A refused move must leave indexPlayer unchanged. The next case shows that a tile of 2 is
		// accepted and moves the cube one tile.
		Assert.Equal(cube, Play.Field<int>(game, "indexPlayer"));
		board[cube + 1] = 2;
		Assert.True(game.CanMove(3, out lastTile, out tile, out sound));
		Assert.Equal(cube + 1, Play.Field<int>(game, "indexPlayer"));
		// Tile 3 is in row 0, so direction 0 (row-1) leads off the top edge. indexPlayer is set
		// back afterwards so the goal check below starts from cube + 1.
		typeof(GameManager).GetField("indexPlayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, 3);
		Assert.False(game.CanMove(0, out lastTile, out tile, out sound));
		typeof(GameManager).GetField("indexPlayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, cube + 1);

		// With the goal on the cube and the combo one short of its first level, reaching the goal
		// must add time but cap it at 20 (19.5 plus any bonus gives 20). It must also raise the
		// difficulty and coin levels to 1.
		typeof(GameManager).GetField("indexGoal", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, cube + 1);
		typeof(GameManager).GetField("leftTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, 19.5f);
		game.currentComboLevel = game.comboLevels[0] - 1;
		game.CheckAndChangeGoal();
		Assert.Equal(20f, Play.Field<float>(game, "leftTime"));
		Assert.Equal(1, game.currentDifficultLevel);
		Assert.Equal(1, game.currentCoinLevel);
		Assert.Equal(side * side, board.Length);
	}

	[Fact]
	public void GameManager_RoundsGoRoundTheScenarios()
	{
		Play play = Play.Returning(1);
		Play.NoGiftDue();
		play.StartRound();
		ScenarioManager scenarios = UnityEngine.Object.FindObjectOfType<ScenarioManager>();
		Assert.Equal(0, scenarios.selectedScenario);
		// The round ends within 26 seconds. The next scenario is 1, and after a replay it wraps
		// back to 0.
		play.Do("wait 26");
		Assert.Equal(1, scenarios.selectedScenario);
		play.Do("click Replay", "wait 1.5");
		// After Replay the first board tile is expected to be -1.
		Assert.Equal(-1, Play.Field<int[]>(UnityEngine.Object.FindObjectOfType<GameManager>(), "scenarioMatrix")[0]);
		play.Do("wait 26");
		Assert.Equal(0, scenarios.selectedScenario);
	}

	[Fact]
	public void Score_NewRecordPostsHighScoreAndEachThresholdUnlocksItsOwnAchievement()
	{
		Play play = Play.Returning(1);
		Play.NoGiftDue();
		bool record = false;
		NotificationCenter.defaultCenter.addListener(note => record = true, NotificationTypes.onhighscorereached);
		// A best of 2 is low enough that a few seconds of play pass it, which must post
		// onhighscorereached.
		Data.BestScore = 2;
		play.StartRound();
		play.Do("wait 4");
		Assert.True(record);

		Data.BestScore = 30;
		Data.LastScore = 75;
		// A jump from a best of 30 to 75 must print achievements 1 and 2 but not 0, and the best
		// becomes 75.
		string printed = Play.Capture(() => ButtonsController.SActiveView(ViewManager.ViewNames.score));
		Assert.Contains("[achievement] " + AppData.GetInstance.iosAchievements[1], printed);
		Assert.Contains("[achievement] " + AppData.GetInstance.iosAchievements[2], printed);
		Assert.DoesNotContain("[achievement] " + AppData.GetInstance.iosAchievements[0], printed);
		Assert.Equal(75, Data.BestScore);
	}

	[Fact]
	public void FreeGift_FirstAlwaysThenOnlyAfterItsWait()
	{
		Play play = Play.Returning(1);
		FreeGiftManager gifts = Data.freeGiftManager;
		Data.FreeGiftIndex = 0;
		Data.LastFreeGiftTime = DateTime.Now.Ticks.ToString();
		// Gift index 0 is given even right after the last gift. Index 1 needs
		// timeBetweenNextGift[1] seconds, so the time is set 5 seconds past that.
		Assert.True(gifts.CanGiveAFreeGift());
		Data.FreeGiftIndex = 1;
		Assert.False(gifts.CanGiveAFreeGift());
		Data.LastFreeGiftTime = DateTime.Now.AddSeconds(-gifts.timeBetweenNextGift[1] - 5).Ticks.ToString();
		Assert.True(gifts.CanGiveAFreeGift());
		// A gift that was just allowed counts as given, so an immediate second check refuses.
		Assert.False(gifts.CanGiveAFreeGift());
		Data.FreeGiftIndex = 9;
		// Tick count 0 makes any wait long past. Index 9 is pulled back to the last entry of
		// timeBetweenNextGift.
		Data.LastFreeGiftTime = "0";
		Assert.True(gifts.CanGiveAFreeGift());
		Assert.Equal(gifts.timeBetweenNextGift.Length - 1, Data.FreeGiftIndex);
	}

	[Fact]
	public void SurpriseBox_CoinPickBetweenAndAtThresholds()
	{
		Play play = Play.Returning(1);
		Play.NoGiftDue();
		SurpriseBoxView box = Play.Any<SurpriseBoxView>();
		int[] probabilities = box.probFreeCoins;
		// A roll just above threshold 1 (taken as below threshold 2) must pick amount 1, and a
		// roll exactly at threshold 2 must pick amount 2.
		WithRandom(probabilities[1] + 1, () => ButtonsController.SActiveView(ViewManager.ViewNames.surprisebox));
		Assert.Equal(box.amountOfFreeCoins[1].ToString(), play.Label("Amount"));
		ButtonsController.SActiveView(ViewManager.ViewNames.mainmenu);
		WithRandom(probabilities[2], () => ButtonsController.SActiveView(ViewManager.ViewNames.surprisebox));
		Assert.Equal(box.amountOfFreeCoins[2].ToString(), play.Label("Amount"));
		int coins = Data.TotalCurrency;
		play.Do("tap", "wait 4");
		Assert.Equal(coins + box.amountOfFreeCoins[2], Data.TotalCurrency);
		// Collecting adds amount 2 to the coins and moves the gift index from 1, set by NoGiftDue,
		// to 2.
		Assert.Equal(2, Data.FreeGiftIndex);
	}

	[Fact]
	public void Store_EachErrorItsMessageRestoreResultAndUnlockAll()
	{
		Play play = Play.Returning(1);
		string id = AppData.GetInstance.Character01;
		Dictionary<string, string> messages = new Dictionary<string, string> {
			{ "BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE", "In App Purchases are not enabled on this device." },
			{ "BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED", "There is a purchase of this product in progress." },
			{ "BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE", "An error occurred while handling your purchase." },
			{ "BILLING_RESPONSE_RESULT_DEVELOPER_ERROR", "An error occurred while handling your purchase." },
			{ "BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED", "An error occurred while handling your purchase." },
			{ "BILLING_RESPONSE_RESULT_ERROR", "An error occurred while handling your purchase." }
		};
		// Each billing error must show the same text whether it arrives with a failed transaction
		// or a failed consume.
		foreach (KeyValuePair<string, string> error in messages)
		{
			Assert.Contains("[message] Purchase Failed: " + error.Value, Play.Capture(() => Paid.Raise("OnTransactionComplete", "FAILED", id, error.Key, false)));
			Assert.Contains("[message] Purchase Failed: " + error.Value, Play.Capture(() => Paid.Raise("OnProductConsumed", false, id, error.Key)));
		}
		// A user cancel shows no message at all, and no failure grants character 01.
		Assert.DoesNotContain("[message]", Play.Capture(() => Paid.Raise("OnTransactionComplete", "FAILED", id, "USER_CANCELED", false)));
		Assert.Contains("[message] Restore Failed", Play.Capture(() => Paid.Raise("OnRestoreComplete", false)));
		Assert.Equal(0, Data.HaveCharacter01);

		Paid.Raise("OnTransactionComplete", "PURCHASED", AppData.GetInstance.UnlockAll, "", true);
		Assert.Equal(1, Data.AllCharsUnlocked);
		Assert.Equal(1, Data.HaveCharacter11);
		// Unlock all sets the flag and character 11. Dragging the carousel back 11 spacings brings
		// that character into view, where Select is offered and UnlockAll is disabled.
		play.Do("click Shop", "drag Characters -" + (11 * Scenes.CharacterSpacing), "wait 1");
		Assert.Contains("button Select", play.Show());
		Assert.Contains("button UnlockAll (disabled)", play.Show());
	}

	[Fact]
	public void Carousel_PagesWrapRoundAndPromotionsAreSortedByOrder()
	{
		Play play = Play.Returning(1);
		play.Do("wait 1");
		CarouselPromotionsViewController carousel = UnityEngine.Object.FindObjectOfType<CarouselPromotionsViewController>();
		List<CarouselPromotion> promotions = Play.Field<List<CarouselPromotion>>(carousel, "promotions");
		for (int i = 1; i < promotions.Count; i++)
			Assert.True(promotions[i - 1].order <= promotions[i].order);
		MethodInfo mod = typeof(CarouselPromotionsViewController).GetMethod("Mod", BindingFlags.Instance | BindingFlags.NonPublic);
		// Mod wraps both ways: with 3 promotions, Mod(-1, 3) is 2 and Mod(3, 3) is 0.
		Assert.Equal(promotions.Count - 1, mod.Invoke(carousel, new object[] { -1, promotions.Count }));
		Assert.Equal(0, mod.Invoke(carousel, new object[] { promotions.Count, promotions.Count }));
		// Pins which link has order 2, so a mix-up in the loaded promotions fails here.
		Assert.Equal("https://play.example.com/store/apps/details?id=com.example.game2.android", promotions.Find(p => p.order == 2).url);
	}

	[Fact]
	public void NotificationCenter_DropsListenersOfDestroyedObjects()
	{
		Play play = Play.Returning(1);
		Dictionary<NotificationTypes, List<OnNotificationDelegate>> listeners = Play.Field<Dictionary<NotificationTypes, List<OnNotificationDelegate>>>(NotificationCenter.defaultCenter, "listeners");
		int before = listeners[NotificationTypes.onplayshake].Count;
		GameObject listener = new GameObject("Listener");
		listener.AddComponent<CameraShake>();
		Assert.Equal(before + 1, listeners[NotificationTypes.onplayshake].Count);
		// Destroy only takes effect after the frame, hence the wait. The dead listener must be
		// dropped when the next notification is posted, bringing the count back to its earlier
		// value.
		UnityEngine.Object.Destroy(listener);
		play.Do("wait 0.1");
		NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onplayshake));
		Assert.Equal(before, listeners[NotificationTypes.onplayshake].Count);
	}
}
