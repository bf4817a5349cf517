/*
 * Drives the game from start to finish through Play, which starts it on a preferences file and
 * feeds it taps, clicks, drags, keys and waits; Do returns what the host printed meanwhile. Each
 * test then checks views, on-screen labels, printed service lines and GameDataSingleton values. A
 * later run is chained by starting a new Play on the earlier run's Prefs, so what one run saved is
 * what the next one reads. Tests often edit Data fields, or the GameManager's board array in
 * place, between steps to force a case such as a blocked tile or a due gift. Paid reaches into
 * Bridge by reflection to mark products bought or to raise its events.
 */
using System;
using System.IO;
using AlleTro;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

/// <summary>
/// One test a job the game offers, each run from the start through player/'s scenes.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Goes through GetInstance on every access rather than caching the instance, so each assertion
	/// sees the instance current at that moment, also after a new Play.
	/// </summary>
	static GameDataSingleton Data
	{
		get { return GameDataSingleton.GetInstance; }
	}

	[Fact]
	public void Start_RegistersServicesThenMenuShowsBestAndCoinsOnReturn()
	{
		// A first run with no prefs file given; Started holds what was printed while the game
		// started up.
		Play first = new Play();
		Assert.Contains("[analytics] event Install / - / -", first.Started);
		Assert.Contains("[ads] init", first.Started);
		Assert.Contains("[notification] all cancelled", first.Started);
		first.Do("wait 0.5");
		Assert.True(Bridge.IsStoreLoaded);
		Assert.True(Data.GameCenterAuth);
		// A brand-new player is expected to land on the warmup view, before any game is counted.
		Assert.Equal("warmup", first.View);
		Assert.True(UnityEngine.Object.FindObjectOfType<AudioManager>().sourceMusic.isPlaying);
		AudioManager music = Data.audioManager;
		// Loading the loader scene again must keep the same AudioManager that Data holds, and
		// leave exactly one in the scene, so the music object survives the load without being
		// duplicated.
		Host.LoadScene(Scenes.Loader);
		first.Do("wait 0.5");
		Assert.Same(music, Data.audioManager);
		Assert.Single(Host.SceneObjects(), o => o.GetComponent<AudioManager>() != null);
		// The clip is one second long (44100 samples at 44100 Hz). Both sources are expected to
		// exist at 1.5 s and to be destroyed by 2.1 s, when they compare equal to null.
		AudioClip slow = AudioClip.Create("Slow", 44100, 1, 44100, false);
		AudioSource atPoint = music.Play(slow, Vector3.zero, 1f, 0.5f);
		AudioSource atEmitter = music.Play(slow, music.transform, 1f, 0.5f);
		first.Do("wait 1.5");
		Assert.True(atPoint != null && atEmitter != null);
		first.Do("wait 0.6");
		Assert.True(atPoint == null && atEmitter == null);
		// Values the second run must read back: one game played, audio off and the first-time
		// experience done.
		Data.BestScore = 12;
		Data.TotalCurrency = 40;
		Data.TotalGamesPlayed = 1;
		Data.IsAudioEnabled = 0;
		Data.IsFirstTimeUserExperience = 0;
		Data.SaveData();

		// Second start on the same file: no Install event, a LoadScreen event ending its line, and
		// no music because IsAudioEnabled was saved as 0.
		Play again = new Play(first.Prefs);
		Assert.DoesNotContain("Install", again.Started);
		Assert.Matches(@"(?m)\[analytics\] event LoadScreen / Start / Start\r?$", again.Started);
		Assert.False(UnityEngine.Object.FindObjectOfType<AudioManager>().sourceMusic.isPlaying);
		again.ToMenu();
		Assert.Equal("12", again.Label("BestScore"));
		Assert.Equal("40", again.Label("TotalCoins"));
	}

	[Fact]
	public void WarmUp_ShownInOrderThenMenu_SkippedOnceAGameWasPlayed()
	{
		Play first = new Play();
		// Two tutorial screens in order, one tap each, then the menu.
		Assert.Contains("HOW TO PLAY", first.Show());
		first.Do("tap");
		Assert.Contains("ROLL THE CUBE", first.Show());
		Assert.DoesNotContain("HOW TO PLAY", first.Show());
		first.Do("tap");
		Assert.Equal("mainmenu", first.View);

		// One counted game is enough for the next start to skip the tutorial and open on the menu.
		Data.TotalGamesPlayed = 1;
		Data.SaveData();
		Play again = new Play(first.Prefs);
		Assert.Equal("mainmenu", again.View);
		Assert.DoesNotContain("HOW TO PLAY", again.Show());
	}

	[Fact]
	public void PlayARound_BoardGeneratedClockRunsScoreCounts()
	{
		Play play = new Play().ToMenu();
		GameManager game = play.StartRound();
		Assert.Equal("gameplay", play.View);
		string screen = play.Show();
		Assert.Contains("board", screen);
		Assert.Contains("C", screen);
		Assert.Contains("G", screen);
		// The board holds scenarioLength tiles a side in one flat array, so 5 a side gives 25
		// entries.
		int side = Play.Field<int>(game, "scenarioLength");
		Assert.Equal(side * side, Play.Field<int[]>(game, "scenarioMatrix").Length);
		play.Do("wait 3");
		// After 3 s the score is expected to lie between 2 and 4 and leftTime between 16 and 18.
		// If the clock starts at 20 s, 3 s leaves 17, and the bar fill of 17 / 20 = 0.85 falls
		// inside the 0.75 to 0.92 bound.
		Assert.InRange(int.Parse(play.Label("Score")), 2, 4);
		Assert.InRange(Play.Field<float>(game, "leftTime"), 16f, 18f);
		Assert.InRange(play.Game.Find("TimeBar").GetComponent<UI2DSprite>().fillAmount, 0.75f, 0.92f);
	}

	[Fact]
	public void MoveTheCube_RollsOneTileOntoFreeTilesAndTheEdgeStopsIt()
	{
		Play play = new Play().ToMenu();
		GameManager game = play.StartRound();
		int start = Play.Field<int>(game, "indexPlayer");
		// A left roll from the start is expected to leave indexPlayer unchanged.
		play.Do("click left", "wait 0.6");
		Assert.Equal(start, Play.Field<int>(game, "indexPlayer"));

		int[] board = Play.Field<int[]>(game, "scenarioMatrix");
		// Writing into the live board array changes the game's own board, and PathToGoal then
		// plans a route from that board.
		board[start] = 1;
		string control = Play.PathToGoal(game)[0];
		play.Do("click " + control);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<FootPrintBehave>());
		play.Do("wait 0.6");
		int side = Play.Field<int>(game, "scenarioLength");
		// Play.Step gives the index one tile from start in the direction at that index of
		// Scenes.Controls on a board of side tiles.
		Assert.Equal(Play.Step(start, Array.IndexOf(Scenes.Controls, control), side), Play.Field<int>(game, "indexPlayer"));
		Vector3 cube = game.player.localPosition;
		// Whole-number x and z show the roll has ended on the grid rather than partway through.
		Assert.Equal(Mathf.RoundToInt(cube.x), cube.x);
		Assert.Equal(Mathf.RoundToInt(cube.z), cube.z);

		int at = Play.Field<int>(game, "indexPlayer");
		// The test takes the control whose index differs only in the last bit (0 and 1, 2 and 3)
		// as the opposite direction.
		string back = Scenes.Controls[Array.IndexOf(Scenes.Controls, control) ^ 1];
		// With the start tile set back to 0, the roll back is expected to be refused. So 0 marks a
		// tile the cube can't enter, and 1 a tile it can.
		board[start] = 0;
		play.Do("click " + back, "wait 0.6");
		Assert.Equal(at, Play.Field<int>(game, "indexPlayer"));
		board[start] = 1;
		// With the start free again and the current tile set to 2, the roll back is expected to
		// still be under way after 0.35 s, while the earlier rolls had ended within 0.6 s.
		board[at] = 2;
		play.Do("click " + back, "wait 0.35");
		Assert.True(game.player.GetComponent<PlayerController>().inCoroutine);
	}

	[Fact]
	public void Goal_AddsComboSecondsAndANewGoalWithCoins()
	{
		Play play = new Play().ToMenu();
		GameManager game = play.StartRound();
		int goal = Play.Field<int>(game, "indexGoal");
		var path = Play.PathToGoal(game);
		play.Do("wait 3");
		// Every step but the last is rolled first, so leftTime is read just before the goal is
		// reached.
		play.Roll(path.GetRange(0, path.Count - 1));
		float left = Play.Field<float>(game, "leftTime");
		play.Roll(path.GetRange(path.Count - 1, 1));
		// A range is checked because the clock keeps running during the last roll. With left at
		// 15.0, a +2 s bonus and 0.4 s spent rolling gives 16.6, inside 16 to 17.
		Assert.InRange(Play.Field<float>(game, "leftTime"), left + 1f, left + 2f);
		Assert.Equal(1, game.currentComboLevel);
		Assert.NotEqual(goal, Play.Field<int>(game, "indexGoal"));
		Assert.Contains("COMBO x1", UnityEngine.Object.FindObjectOfType<ComboTextScript>().GetComponent<TextMesh>().text);
		Assert.Equal("+ 2", UnityEngine.Object.FindObjectOfType<TimeAddScript>().transform.GetChild(1).GetComponent<TextMesh>().text);
		// Each coin the level counts must exist as a CoinController under coinManager.
		Assert.True(Play.Field<int>(game, "totalnumberCoinInThisLevel") == game.coinManager.GetComponentsInChildren<CoinController>().Length);
		play.TakeACoin(game);
		Assert.Equal("1", play.Label("Coins"));
	}

	[Fact]
	public void RoundEnd_CoinsAddedGamesCountedInterstitialThenGiftBanner()
	{
		// A returning player with three games, so this round is the fourth. Waiting 26 s lets the
		// clock run out.
		Play play = Play.Returning(3);
		GameManager game = play.StartRound();
		play.Roll(Play.PathToGoal(game));
		play.TakeACoin(game);
		string printed = play.Do("wait 26");
		Assert.Contains("[ads] video Die-player", printed);
		Assert.Equal(4, Data.TotalGamesPlayed);
		Assert.Equal(1, Data.TotalCurrency);
		Assert.Equal("beforesurprisebox", play.View);
		// A fresh start on the same file still reads 4, so the count was saved when the round
		// ended without an explicit SaveData.
		new Play(play.Prefs);
		Assert.Equal(4, Data.TotalGamesPlayed);
	}

	[Fact]
	public void ScoreScreen_BestNewBestAchievementAndDoubleCoins()
	{
		Play play = Play.Returning(1);
		Play.NoGiftDue();
		play.StartRound();
		string printed = play.Do("wait 26");
		Assert.Equal("score", play.View);
		Assert.DoesNotContain("[ads] video Die-player", printed);
		// With no moves the round's score is expected to be 20. That beats the saved best, so
		// NewBest shows and the first iOS achievement is reported.
		Assert.Equal("BEST 20", play.Label("BestScore"));
		Assert.Equal("20", play.Label("LastScore"));
		Assert.Contains("label NewBest", play.Show());
		Assert.Contains("[achievement] " + AppData.GetInstance.iosAchievements[0], printed);

		// Between the two checks only the last game's coins change, from 0 to 7, so DoubleCoins is
		// expected only when that value is above 0. Doubling takes the total from 7 to 14.
		Data.TotalGamesPlayed = 4;
		play.Do("click Home");
		ButtonsController.SActiveView(ViewManager.ViewNames.score);
		Assert.DoesNotContain("button DoubleCoins", play.Show());
		Data.LastGameCurrency = 7;
		Data.TotalCurrency = 7;
		play.Do("click Home");
		ButtonsController.SActiveView(ViewManager.ViewNames.score);
		play.Do("wait 0.5");
		play.Do("click DoubleCoins", "wait 0.5");
		Assert.Equal(14, Data.TotalCurrency);
		Assert.Equal("14", play.Label("TotalCoins"));
	}

	[Fact]
	public void Share_FromMenuAndScoreScreen()
	{
		Play play = Play.Returning(1);
		// The share text is one of two, so the pattern accepts either.
		Assert.Matches(@"\[share\] (Roll the cube with me!|Can you reach more flags than me\?)", play.Do("click Share"));
		Data.LastScore = 33;
		ButtonsController.SActiveView(ViewManager.ViewNames.score);
		// The score-screen text carries LastScore, here 33.
		Assert.Matches(@"\[share\] (I rolled the cube for 33 seconds\. Can you beat it\?|My new record: 33 seconds of rolling!)", play.Do("wait 0.2", "click Share"));
	}

	[Fact]
	public void Shop_FocusBuyWithGemsSelectAndMoneyPurchaseFails()
	{
		Play play = Play.Returning(1);
		Data.TotalGems = 30;
		// Dragging the list left by one CharacterSpacing is expected to focus the next character,
		// index 1.
		play.Do("click Shop", "drag Characters -" + Scenes.CharacterSpacing, "wait 1");
		Assert.Equal(1, Data.FocusedCharacter);
		Assert.Equal("Panda", play.Label("CharacterName"));
		// With 30 gems the gem purchase is disabled and a click buys nothing. No product is marked
		// paid, so the money purchase reports failure.
		Assert.Contains("button BuyWithGems (disabled)", play.Show());
		play.Do("click BuyWithGems");
		Assert.Equal(0, Data.HaveCharacter01);
		Assert.Contains("[message] Purchase Failed: An error occurred", play.Do("click BuyWithMoney", "wait 0.2"));

		Data.TotalGems = 100;
		play.Do("click Back", "click Shop", "wait 0.5");
		Assert.Contains("button BuyWithGems (enabled)", play.Show());
		// With 100 gems the character costs 40, leaving 60.
		play.Do("click BuyWithGems");
		Assert.Equal(1, Data.HaveCharacter01);
		Assert.Equal(60, Data.TotalGems);
		// The purchase reaches the prefs file at once, in the key, tab, type, tab, value line form
		// that PlayerPrefs.Save writes.
		Assert.Contains("HaveCharacter01\tint\t1", File.ReadAllText(play.Prefs));
		play.Do("click Select");
		Assert.Equal(1, Data.SelectedCharacter);
		CharactersManager characters = Play.Any<CharactersManager>();
		// Selecting a character puts its texture on the player material.
		Assert.Same(characters.characters[1], characters.playerMat.mainTexture);
	}

	[Fact]
	public void Gacha_BoxForCoinsAdAndRouletteGiveGems()
	{
		Play play = Play.Returning(1);
		Data.TotalCurrency = 40;
		// The box costs 30 coins (40 to 10) and grants one of four gem amounts.
		play.Do("click Gacha", "click OpenBox", "wait 2");
		Assert.Equal(10, Data.TotalCurrency);
		Assert.Contains(Data.TotalGems, new[] { 5, 15, 30, 50 });
		Assert.Equal(Data.TotalGems.ToString(), play.Label("TotalGems"));
		play.Do("tap");
		Assert.Equal("mainmenu", play.View);

		int gems = Data.TotalGems;
		// A second box is expected to grant nothing until the ad is watched. Stopping the roulette
		// then adds 10 gems.
		play.Do("click Gacha", "click OpenBox", "wait 2");
		Assert.Equal(gems, Data.TotalGems);
		Assert.Contains("[ads] video Grant-gems", play.Do("click WatchAd", "wait 1"));
		Assert.True(Data.TotalGems > gems);
		gems = Data.TotalGems;
		play.Do("click StopRoulette", "wait 10");
		Assert.Equal(gems + 10, Data.TotalGems);
		Assert.Equal((gems + 10).ToString(), play.Label("TotalGems"));
	}

	[Fact]
	public void FreeGift_FirstACharacterThenCoins()
	{
		// A new player's first gift is expected to be character 6, which also becomes the selected
		// one.
		Play play = new Play().ToMenu();
		play.StartRound();
		play.Do("wait 26");
		Assert.Equal("beforesurprisebox", play.View);
		play.Do("click OpenGift", "wait 0.5", "tap", "wait 4");
		Assert.Equal(1, Data.HaveCharacter06);
		Assert.Equal(6, Data.SelectedCharacter);
		play.Do("tap", "wait 0.5");
		Assert.Equal("score", play.View);

		// Setting LastFreeGiftTime to "0" makes a gift due again. This time it is coins: the total
		// gains the last game's coins plus the amount shown.
		Data.LastFreeGiftTime = "0";
		int coins = Data.TotalCurrency;
		play.Do("click Replay", "wait 28");
		Assert.Equal("beforesurprisebox", play.View);
		play.Do("click OpenGift", "wait 0.5");
		int amount = int.Parse(play.Label("Amount"));
		play.Do("tap", "wait 4");
		Assert.Equal(coins + Data.LastGameCurrency + amount, Data.TotalCurrency);
	}

	[Fact]
	public void BuyCharacterBanner_WhenCoinsCoverThePriceAfterTwoGames()
	{
		Play play = Play.Returning(1);
		Play.NoGiftDue();
		Data.TotalCurrency = 40;
		play.StartRound();
		play.Do("wait 26");
		// With 40 coins the round ends on the beforeshop banner, and GoShop leads to the shop.
		Assert.Equal("beforeshop", play.View);
		play.Do("click GoShop");
		Assert.Equal("shop", play.View);
		// With 39 coins the next round, lost at once by the Alpha2 test key, is expected to go
		// straight to score without the banner.
		Data.TotalCurrency = 39;
		play.Do("click Back");
		play.StartRound();
		play.Do("key Alpha2", "wait 1.5");
		Assert.Equal("score", play.View);
	}

	[Fact]
	public void RateUsBanner_RateLaterNever()
	{
		// A player with four games, so this round is the fifth, is expected to see the rate
		// button.
		Play play = Play.Returning(4);
		Play.NoGiftDue();
		play.StartRound();
		play.Do("wait 26");
		Assert.Contains("button Rate (enabled)", play.Show());
		Assert.Contains("[store] rate page", play.Do("click Rate"));
		Assert.Equal(1, Data.IsRateUsDone);
		Assert.DoesNotContain("button Rate ", play.Show());

		// After IsRateUsDone is cleared, Never must still keep the rate button away on the next
		// score screen.
		Data.IsRateUsDone = 0;
		play.Do("click Home");
		ButtonsController.SActiveView(ViewManager.ViewNames.score);
		play.Do("click Never", "click Home");
		ButtonsController.SActiveView(ViewManager.ViewNames.score);
		Assert.DoesNotContain("button Rate ", play.Show());
	}

	[Fact]
	public void Settings_SoundOffOnRestoreRateAndLeaderboards()
	{
		Play play = Play.Returning(1);
		// Options opens and closes the settings buttons. After closing them and going to the shop
		// and back, Sound is expected to stay hidden.
		play.Do("click Options", "wait 1", "click Options", "click Shop", "click Back", "wait 1");
		Assert.DoesNotContain("button Sound", play.Show());
		play.Do("click Options", "wait 1");
		Assert.Contains("button Sound", play.Show());
		AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
		play.Do("click Sound");
		Assert.False(audio.sourceMusic.isPlaying);
		Assert.Equal(0, Data.IsAudioEnabled);
		// Switching sound off stops the music, shows the SoundOff look and saves 0 to the file at
		// once.
		Assert.Contains("button Sound (enabled) [SoundOff]", play.Show());
		Assert.Contains("IsAudioEnabled\tint\t0", File.ReadAllText(play.Prefs));
		play.Do("click Sound");
		Assert.True(audio.sourceMusic.isPlaying);
		Assert.Equal(1, Data.IsAudioEnabled);
		Assert.Contains("[message] Restore Succeeded", play.Do("click Restore", "wait 0.2"));
		Assert.Contains("[store] rate page", play.Do("click RateUs"));
		Assert.Contains("[leaderboard]", play.Do("click Leaderboards"));

		// A signed-out player gets a dialog first. Answering yes signs in and opens the
		// leaderboard.
		Data.GameCenterAuth = false;
		Assert.Contains("[dialog] Leaderboard", play.Do("click Leaderboards"));
		Assert.Contains("[leaderboard]", play.Do("answer yes", "wait 0.5"));
		Assert.True(Data.GameCenterAuth);
		play.Do("click Options", "wait 1");
		Assert.DoesNotContain("button Sound", play.Show());
	}

	[Fact]
	public void BackKey_QuitDialogAndBackButtonViews()
	{
		Play play = Play.Returning(1);
		ButtonsController.SActiveView(ViewManager.ViewNames.score);
		// Escape on the score screen asks to quit. In the shop it goes back to the menu, and on
		// the menu it asks to quit again.
		Assert.Contains("[dialog] Quit", play.Do("key Escape"));
		play.Do("answer no", "click Home");
		play.Do("click Shop");
		play.Do("key Escape");
		Assert.Equal("mainmenu", play.View);
		Assert.Contains("[dialog] Quit", play.Do("key Escape"));
		Data.TotalCurrency = 9;
		// Quitting saves, so the 9 coins are read back on the next start.
		play.Do("answer yes");
		Assert.True(play.Game.Quit);
		Assert.Contains("TotalCoins", File.ReadAllText(play.Prefs));
		new Play(play.Prefs);
		Assert.Equal(9, Data.TotalCurrency);
	}

	[Fact]
	public void Carousel_LoadsShowsItselfTurnsAndOpensAPromotion()
	{
		Play play = Play.Returning(1);
		// The carousel is expected to be loaded and shown after 6 s.
		play.Do("wait 6");
		string screen = play.Show();
		Assert.Contains("button ShowCarousel", screen);
		Assert.Contains("promotion Panel", screen);
		string pager = play.Label("Pager");
		// The pager moves on by itself within 8 s, and also on a swipe.
		play.Do("wait 8");
		Assert.NotEqual(pager, play.Label("Pager"));
		pager = play.Label("Pager");
		play.Do("swipe -300");
		Assert.NotEqual(pager, play.Label("Pager"));
		string printed = play.Do("click Panel");
		Assert.Contains("[store] page https://", printed);
		Assert.Contains("[analytics] event CrossPromotion_Carousel", printed);
		play.Do("click CloseCarousel", "wait 1");
		Assert.DoesNotContain("promotion Panel", play.Show());
		play.Do("click ShowCarousel", "wait 1");
		Assert.Contains("promotion Panel", play.Show());
	}

	[Fact]
	public void WeChat_ShowsAndHides()
	{
		Play play = Play.Returning(1);
		Assert.DoesNotContain("WeChat Text", play.Show());
		play.Do("click WeChat");
		Assert.Contains("WeChat Text", play.Show());
		play.Do("click CloseWeChat");
		Assert.DoesNotContain("WeChat Text", play.Show());
		play.Do("click WeChat");
		Assert.Contains("WeChat Text", play.Show());
	}

	[Fact]
	public void PauseSchedulesGiftNotificationsResumeCancelsQuitSaves()
	{
		Play play = Play.Returning(1);
		string paused = play.Do("pause");
		// Two notifications on pause: 172800 s is two days and 432000 s five days.
		Assert.Contains("[notification] in 172800 s: ☀ FREE gift after one game ☀", paused);
		Assert.Contains("[notification] in 432000 s", paused);
		Assert.Contains("[notification] all cancelled", play.Do("resume"));
		Data.TotalGems = 77;
		// Quit is expected to save, so a fresh start reads 77 gems back.
		play.Do("quit");
		Assert.True(play.Game.Quit);
		new Play(play.Prefs);
		Assert.Equal(77, Data.TotalGems);
	}

	[Fact]
	public void StoreAnswers_PaidCharacterUnlocksAndStartUpSyncFollowsTheStore()
	{
		Play play = Play.Returning(1);
		// Once marked paid, the money purchase unlocks character 2, and the RemoveAds purchase
		// removes ads.
		Paid.Mark(AppData.GetInstance.Character02);
		play.Do("click Shop", "drag Characters -" + (2 * Scenes.CharacterSpacing), "wait 1", "click BuyWithMoney", "wait 0.2");
		Assert.Equal(1, Data.HaveCharacter02);
		Paid.Mark(AppData.GetInstance.RemoveAds);
		play.Do("click RemoveAds", "wait 0.2");
		Assert.Equal(1, Data.AreAdsRemoved);

		// In the restarted run only RemoveAds is marked paid. Start-up sync is expected to restore
		// AreAdsRemoved and to take back HaveCharacter05, which no purchase backs.
		Data.HaveCharacter05 = 1;
		Data.AreAdsRemoved = 0;
		Data.SaveData();
		Play again = new Play(play.Prefs, () => Paid.Mark(AppData.GetInstance.RemoveAds));
		again.Do("wait 0.5");
		Assert.Equal(1, Data.AreAdsRemoved);
		Assert.Equal(0, Data.HaveCharacter05);
	}

	[Fact]
	public void GameServices_SignInReplaysAchievementsAndLoadedScoreRefreshesLabels()
	{
		Play first = new Play();
		Data.Achievement00 = true;
		Data.BestScore = 21;
		Data.SaveData();
		Play play = new Play(first.Prefs);
		// A stored achievement is expected to be reported again at start, once the player is
		// signed in.
		string printed = play.Started + play.Do("wait 0.5");
		Assert.Contains("[achievement] " + AppData.GetInstance.androidAchievements[0], printed);
		ButtonsController.SActiveView(ViewManager.ViewNames.score);
		play.Do("wait 0.2");
		// The label is cleared so that only the auth event can refill it with the saved best of
		// 21.
		play.Game.Find("BestScore").GetComponent<UILabel>().text = "";
		Paid.Raise("OnGameCenterAuth", true);
		play.Do("wait 0.2");
		Assert.Equal("21", play.Label("BestScore"));
		// A disconnect event is expected to sign the player out.
		Paid.Raise("OnPlayerDisconnected");
		Assert.False(Data.GameCenterAuth);
	}

	[Fact]
	public void TestKeys_WinDiePauseResumeAndStateLabel()
	{
		Play play = Play.Returning(1);
		Play.NoGiftDue();
		play.StartRound();
		Assert.Equal("State: playing", play.Label("State"));
		// Alpha3 toggles pause, Alpha2 loses the round and Alpha1 wins it. Losing counts a game,
		// taking two to 2.
		play.Do("key Alpha3");
		Assert.Equal("State: pauseGame", play.Label("State"));
		play.Do("key Alpha3", "wait 1.2");
		Assert.Equal("State: playing", play.Label("State"));
		play.Do("key Alpha2");
		Assert.Equal("State: loseGame", play.Label("State"));
		play.Do("wait 1.5");
		Assert.NotEqual("gameplay", play.View);
		Assert.Equal(2, Data.TotalGamesPlayed);

		play.Do("click Replay", "wait 1.5");
		play.Do("key Alpha1");
		Assert.Equal("State: winGame", play.Label("State"));
	}

	[Fact]
	public void WorldMoves_DecorationsCameraShadowAndReflectionFollow()
	{
		Play play = Play.Returning(1);
		Transform logo = UnityEngine.Object.FindObjectOfType<UpMove>().transform;
		play.Do("wait 2.5");
		// The logo is expected to take more than two heights in eight samples 0.25 s apart.
		Assert.True(play.Distinct(8, "wait 0.25", () => logo.position.y) > 2);
		GradientBackground background = UnityEngine.Object.FindObjectOfType<GradientBackground>();
		background.colorGradients[1].SetKeys(new GradientColorKey[5], null);
		Play.Any<ScenarioManager>().NextScenario();
		GameManager game = play.StartRound();
		MovementTrunkTree trunk = UnityEngine.Object.FindObjectOfType<MovementTrunkTree>();
		float angle = trunk.minAngle;
		// Disabling and enabling the trunk's mover must leave minAngle as it was.
		trunk.enabled = false;
		trunk.enabled = true;
		Assert.Equal(angle, trunk.minAngle);
		Transform cloud = UnityEngine.Object.FindObjectOfType<CloudMovementScript>().transform;
		Vector3 at = cloud.localPosition;
		Transform bush = UnityEngine.Object.FindObjectOfType<DecorationMovement>().transform;
		play.Do("wait 9");
		Assert.NotEqual(at, cloud.localPosition);
		// The bush is expected to change scale within three samples 0.1 s apart.
		Assert.True(play.Distinct(3, "wait 0.1", () => bush.localScale) > 1);
		play.Roll(Play.PathToGoal(game).GetRange(0, 1));
		Vector3 cube = game.player.localPosition;
		Vector3 shadow = UnityEngine.Object.FindObjectOfType<ShadowPlayer>().transform.localPosition;
		// After one roll the shadow keeps the cube's x and z at height 0.14, and the reflection
		// sits one unit below the cube.
		Assert.Equal(new Vector3(cube.x, 0.14f, cube.z), shadow);
		Assert.Equal(cube.y - 1, UnityEngine.Object.FindObjectOfType<ReflectCube>().transform.localPosition.y, 3);
		Assert.True(UnityEngine.Object.FindObjectOfType<GridHexaGenerator>().GetComponent<MeshFilter>().mesh.vertices.Length > 0);
		Assert.NotNull(Play.Field<UnityEngine.Rendering.CommandBuffer>(UnityEngine.Object.FindObjectOfType<ReflectEffectManager>(), "commandBuffer"));
	}

	[Fact]
	public void FreeStuff_OpensTheStorePageWhenTheAppIsNotInstalled()
	{
		Play play = Play.Returning(1);
		// The button is expected to open a web page until a package check succeeds, and then the
		// app's own link.
		Assert.Contains("[url] https://example.com/apps/freegame", play.Do("click FreeStuff"));
		UnityEngine.Object.FindObjectOfType<NGUIFreeStuffButtons>().checkPackageInstalled(new AN_PackageCheckResult { IsSucceeded = true });
		Assert.Contains("[url] freegame://open", play.Do("click FreeStuff"));
	}

	[Fact]
	public void SavedData_DefaultsSaveLoadAndReset()
	{
		// Defaults for a new player: character 0 owned, audio on, first-time experience on.
		Play play = new Play();
		Assert.Equal(1, Data.HaveCharacter00);
		Assert.Equal(1, Data.IsAudioEnabled);
		Assert.Equal(1, Data.IsFirstTimeUserExperience);
		Data.TotalGems = 12;
		Data.HaveCharacter11 = 1;
		Data.Char11InGamePurchased = 1;
		Data.Achievement03 = true;
		Data.IsRateUsCancelled = 1;
		Data.SaveData();
		new Play(play.Prefs);
		Assert.Equal(12, Data.TotalGems);
		Assert.Equal(1, Data.IsRateUsCancelled);
		Assert.Equal(1, Data.HaveCharacter11);
		Assert.True(Data.Achievement03);
		// After ResetData the next start reads the saved values as empty again.
		Data.ResetData();
		new Play(play.Prefs);
		Assert.Equal(0, Data.TotalGems);
		Assert.Equal(0, Data.HaveCharacter11);
	}

	[Fact]
	public void LibraryCalls_ExtensionsSurrogateVersionsCameraRectEnvelopesAndChallenges()
	{
		Play play = Play.Returning(1);
		GameObject root = new GameObject("Root");
		GameObject child = new GameObject("Child");
		child.transform.parent = root.transform;
		child.transform.localPosition = Vector3.one;
		child.transform.localScale = 2 * Vector3.one;
		UILabel label = child.AddComponent<UILabel>();
		// ResetTransform sets the child's local position back to zero and its scale back to one.
		child.transform.ResetTransform();
		Assert.Equal(Vector3.zero, child.transform.localPosition);
		Assert.Equal(Vector3.one, child.transform.localScale);
		// GetAllItems finds the label on root's child.
		Assert.Same(label, root.GetAllItems<UILabel, UILabel>());

		UIRectExtensions.AnchorExtensions.SetAnchorPosition(label, new Vector2(40f, -20f));
		Assert.Equal(new Vector2(40f, -20f), UIRectExtensions.AnchorExtensions.GetAnchorPosition(label));

		Texture2D texture = new Texture2D(8, 4);
		texture.name = "icon.png";
		System.Runtime.Serialization.SerializationInfo info = new System.Runtime.Serialization.SerializationInfo(typeof(Texture2D), new System.Runtime.Serialization.FormatterConverter());
		Texture2DSerializationSurrogate surrogate = new Texture2DSerializationSurrogate();
		// The stub's texture keeps only its size, so the round trip through the surrogate is
		// checked on width, 8.
		surrogate.GetObjectData(texture, info, new System.Runtime.Serialization.StreamingContext());
		Texture2D back = (Texture2D)surrogate.SetObjectData(null, info, new System.Runtime.Serialization.StreamingContext(), null);
		Assert.Equal(8, back.width);

		BuildVersionControl versions = ScriptableObject.CreateInstance<BuildVersionControl>();
		// The same build version twice counts DevelopmentVersion up to 2. A new version starts it
		// again at 1.
		versions.OnNewAndroidBuild("1.7");
		versions.OnNewAndroidBuild("1.7");
		Assert.Equal(2, versions.DevelopmentVersion);
		versions.OnNewAndroidBuild("1.8");
		Assert.Equal(1, versions.DevelopmentVersion);

		// A rect 667 pixels tall on the stub screen, which is 1334 pixels high, gives the gameplay
		// camera a rect y of 0.5 (667 / 1334). An empty rect leaves y at 0.
		GamePlayScreen.GetInstance.ChangeCameraRect(new Rect(0, 0, 750, 667));
		Assert.Equal(0.5f, GamePlayScreen.GetGameplayCamera().rect.y, 3);
		GamePlayScreen.GetInstance.ChangeCameraRect(new Rect(0, 0, 0, 0));
		Assert.Equal(0f, Camera.main.rect.y);

		play.Do("wait 1");
		UITexture image = UnityEngine.Object.FindObjectOfType<EnvelopContentSize>().GetComponent<UITexture>();
		// The texture's aspect ratio, width over height, is copied to the UITexture.
		Assert.Equal(image.mainTexture.width / (float)image.mainTexture.height, image.aspectRatio, 3);
		Assert.Equal(UnityEngine.UI.AspectRatioFitter.AspectMode.EnvelopeParent, UnityEngine.Object.FindObjectOfType<EnvelopContentSizeUnityUI>().fitter.aspectMode);

		play.Do("click Shop", "drag Characters -600");
		Transform list = play.Game.Find("Characters").transform;
		Vector3 dragged = list.localPosition;
		// Reset is expected to move the dragged list away from where the drag left it.
		list.GetComponent<GUIScrollView>().Reset();
		Assert.NotEqual(dragged, list.localPosition);
		play.Do("click Back");
		Assert.Equal(Application.version, play.Label("Version"));
		Assert.True(UICamera.list.TrueForAll(c => c.useMouse && c.useTouch));

		Data.GameCenterAuth = false;
		// While signed out nothing is printed and the achievement is not stored.
		Assert.Equal("", Play.Capture(() => { ChallengesManager.UpdateLeaderBoard(30); ChallengesManager.GetInstance.UnlockAchievement(2); }));
		Assert.False(Data.Achievement02);
		Data.GameCenterAuth = true;
		Assert.Contains("[leaderboard] score 30 to " + AppData.GetInstance.leaderboardId, Play.Capture(() => ChallengesManager.UpdateLeaderBoard(30)));
		string achievement = "[achievement] " + AppData.GetInstance.androidAchievements[2];
		// Signed in, achievement 2 is reported once, and a second unlock prints nothing. Index 7
		// prints nothing either.
		Assert.Contains(achievement, Play.Capture(() => ChallengesManager.GetInstance.UnlockAchievement(2)));
		Assert.Equal("", Play.Capture(() => ChallengesManager.GetInstance.UnlockAchievement(2)));
		Assert.Equal("", Play.Capture(() => ChallengesManager.GetInstance.UnlockAchievement(7)));
		// The stored achievement 2 is reported again by the next start.
		Play again = new Play(play.Prefs);
		Assert.True(Data.Achievement02);
		Assert.False(Data.Achievement03);
		Assert.Contains(achievement, again.Started + again.Do("wait 0.5"));
	}
}

/// <summary>
/// What only a test may do to the store: mark a product paid. Nothing outside tests/ can.
/// </summary>
static class Paid
{
	public static void Mark(string product)
	{
		// purchasedProducts is a private static set on Bridge. Purchases made after a product is
		// added here succeed in the tests above.
		var paid = (System.Collections.Generic.HashSet<string>)typeof(Bridge).GetField("purchasedProducts", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
		paid.Add(product);
	}

	/// <summary>Raises one of the bridge's events, as the phone would.</summary>
	public static void Raise(string name, params object[] args)
	{
		var field = typeof(Bridge).GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
		((Delegate)field.GetValue(null)).DynamicInvoke(args);
	}
}
