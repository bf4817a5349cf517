/*
 * Builds the game's two scenes from code, for Runner to register under the names Loader and Game
 * and then load. LoaderScene adds a handful of root objects, among them the AudioManager with a
 * looping music source. GameScene builds the cameras, the scenery, a UI Root holding ViewManager
 * and every view under "Views", and, through BuildGameplay, the world a round is played in. Order
 * matters: Scenery comes first because its GradientBackground goes to the scenarios, and
 * BuildGameplay runs before the shop and score views because they read the CharactersManager it
 * returns. The helpers at the end create each object, sprite, tween and button in one call and
 * wire buttons' onClick to methods by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using AlleTro;
using VN = ViewManager.ViewNames;

/// <summary>
/// The game's two scenes as their scene files would hold them: the loader and "Game". Placeholder
/// art (blank textures, sprites and materials) and silent clips stand in for the assets.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Runner.Start uses both names, registering each with its builder and loading Loader first; a
	/// different name here would register a different scene.
	/// </summary>
	public const string Loader = "Loader";
	public const string Game = "Game";

	/// <summary>
	/// The index of a name is the character index used throughout: the 12 textures and sprites in
	/// BuildGameplay, the 12 shop slots and prices, and freeCharIndex. For example,
	/// CharacterNames[6] is "Astronaut", the character the surprise box offers.
	/// </summary>
	public static readonly string[] CharacterNames = { "Classic", "Panda", "Robot", "Pirate", "Ninja", "Chef",
		"Astronaut", "Zombie", "Knight", "Wizard", "Viking", "King" };
	// The controls by OnPressedControl.index: 0 row-1, 1 row+1, 2 column-1, 3 column+1.
	public static readonly string[] Controls = { "up", "down", "left", "right" };
	/// <summary>
	/// Shop slot i sits at x = i * 300, so the last slot, 11, is at 3300. The shop's centring and
	/// sound thresholds are derived from it: 300 / 3 = 100 and 300 / 2 = 150.
	/// </summary>
	public const int CharacterSpacing = 300;

	/// <summary>
	/// Every object here is made with a null parent, so each is a scene root.
	/// </summary>
	public static void LoaderScene()
	{
		Obj("AppEventHandler", null).AddComponent<AppEventHandler>();
		GameObject audio = Obj("AudioManager", null);
		AudioSource music = audio.AddComponent<AudioSource>();
		music.clip = Clip("Music", 60f);
		music.loop = true;
		// AudioManager gets the AudioSource added just above on the same object as its music
		// source, played at volume 0.6.
		AudioManager manager = audio.AddComponent<AudioManager>();
		manager.sourceMusic = music;
		manager.sourceMusicVolume = 0.6f;
		Obj("GoogleAnalyticsV3", null).AddComponent<GoogleAnalyticsV3>();
		Obj("CrossPromotionsController", null).AddComponent<CrossPromotionsController>();
	}

	/// <summary>
	/// The steps run in this order because later ones read what earlier ones made. The shop's slots
	/// use characters.selectionCharacters filled by BuildGameplay, the no-ads view's buy button
	/// targets the ShopView, and the main menu's WeChat button is only wired at the end, once its
	/// view exists.
	/// </summary>
	public static void GameScene()
	{
		// Cameras: the interface camera is the main one; the world has its own.
		GameObject mainCamera = Obj("Main Camera", null);
		// The MainCamera tag is what makes Camera.main return this camera.
		mainCamera.tag = "MainCamera";
		Camera uiCamera = mainCamera.AddComponent<Camera>();
		uiCamera.orthographic = true;
		// An orthographic size is half the visible height, so at half the screen height one world
		// unit is one pixel. On a screen 1080 pixels tall it is 540.
		uiCamera.orthographicSize = Screen.height / 2f;
		mainCamera.AddComponent<UICamera>();
		CameraShake shake = mainCamera.AddComponent<CameraShake>();
		shake.maxDisplacement = new Vector2(8f, 8f);
		shake.speedDisplacement = new Vector2(300f, 300f);
		shake.shakeDuration = 0.3f;
		shake.shakeClip = Clip("Shake");
		GameObject gameplayCamera = Obj("GameplayCamera", null);
		Camera worldCamera = gameplayCamera.AddComponent<Camera>();
		worldCamera.orthographic = true;
		// A size of 6 shows 12 world units from the top of the view to its bottom.
		worldCamera.orthographicSize = 6f;
		gameplayCamera.AddComponent<GamePlayScreen>();
		gameplayCamera.AddComponent<CameraController>();

		GradientBackground background = Scenery();

		// The root of the interface: views, their switch, the free gift and the forks' conditions.
		GameObject root = Obj("UI Root", null);
		ViewManager viewManager = root.AddComponent<ViewManager>();
		// Takes the ButtonsController already on the root if there is one, else adds it, so every
		// ActivateView button below targets the same instance.
		ButtonsController bc = root.GetComponent<ButtonsController>() ?? root.AddComponent<ButtonsController>();
		viewManager.firstView = VN.mainmenu;
		root.AddComponent<FreeGiftManager>().timeBetweenNextGift = new int[] { 0, 300, 3600 };
		// The fork conditions sit on an object that stays active: BuyCharBannerFork reads the
		// shop's prices in OnEnable, which finds the ShopView only while it is active (at load).
		GiftBannerFork giftFork = root.AddComponent<GiftBannerFork>();
		// The two forks are handed to ViewForkManager in BuildGameplay, gift first. Each NextView
		// names the banner view built near the end of GameScene.
		giftFork.NextView = VN.beforesurprisebox;
		BuyCharBannerFork buyFork = root.AddComponent<BuyCharBannerFork>();
		buyFork.NextView = VN.beforeshop;
		root.AddComponent<BlockNGUIEventsController>();
		GameObject views = Obj("Views", root.transform);
		// Each view below is created as a child of this object.
		viewManager.rootFolder = views;

		// Warm-up views, shown until a game is played.
		WarmUpView tutorial = View<WarmUpView>(Obj("WarmUp Tutorial", views.transform), VN.warmup, VN.warmup);
		tutorial.onlyFirstTime = true;
		Label(tutorial, "Tutorial Title", "HOW TO PLAY");
		Label(tutorial, "Tutorial Text", "Roll the cube to the flag before the time runs out. Take every coin on the way for a combo.");
		Label(tutorial, "Tutorial Tap", "Tap to continue");
		// Neither the back button nor the default view is used; this input leads to the next
		// warm-up view.
		ViewInput(tutorial, false, false, VN.warmup);
		WarmUpView title = View<WarmUpView>(Obj("WarmUp Title", views.transform), VN.warmup, VN.mainmenu);
		title.onlyFirstTime = true;
		Label(title, "Title", "ROLL THE CUBE");
		Label(title, "Title Tap", "Tap to start");
		ViewInput(title, false, false, VN.mainmenu);

		// Main menu.
		MainMenuView menu = View<MainMenuView>(Obj("MainMenu", views.transform), VN.mainmenu, VN.gameplay);
		menu.mediaMessage = new string[] { "Roll the cube with me!", "Can you reach more flags than me?" };
		// Set runs the configuration inline and hands the UpMove back. With a Loop wrap mode the
		// Bump curve, 0 to 1 and back to 0, repeats instead of playing once.
		Sprite2D(menu, "Logo").gameObject.AddComponent<UpMove>().Set(u => { u.anim = Bump(); u.anim.postWrapMode = WrapMode.Loop; u.maxPos = 10f; u.maxTime = 2f; u.offset = 450f; });
		Label(menu, "Best Caption", "BEST");
		// The view keeps the label so it can write the score into it; "0" is only the text before
		// that.
		menu.bestScore = Label(menu, "BestScore", "0");
		Label(menu, "Coins Caption", "COINS");
		menu.totalCoins = Label(menu, "TotalCoins", "0");
		// Wire makes an EventDelegate for bc.ActivateView. Since that method takes a parameter,
		// its first parameter is given VN.gameplay, so a click switches to the gameplay view.
		UIButton play = Button(menu, "Play", bc, "ActivateView", VN.gameplay);
		ClickTween(play);
		ShineAnimation shine = Sprite2D(play, "Shine").gameObject.AddComponent<ShineAnimation>();
		shine.disabledTime = 3;
		shine.displacement = new Vector3(200f, 0f, 0f);
		shine.displacementSpeed = 3f;
		// ClickTween gives the button its swell-on-click tween; NoAds below gets none.
		ClickTween(Button(menu, "Shop", bc, "ActivateView", VN.shop));
		ClickTween(Button(menu, "Gacha", bc, "ActivateView", VN.gacha));
		Button(menu, "NoAds", bc, "ActivateView", VN.noads);
		Button(menu, "Share", menu, "ShareMedia");
		// Built with a null target, so no click handler yet. The WeChat view is created at the end
		// of GameScene, and this button is wired there.
		UIButton weChatButton = Button(menu, "WeChat", null, null);
		UIButton freeStuff = Button(menu, "FreeStuff", null, null);
		NGUIFreeStuffButtons free = freeStuff.gameObject.AddComponent<NGUIFreeStuffButtons>();
		free.SchemeAndroidToTest = "com.example.freegame";
		free.AndroidWebToOpen = "https://example.com/apps/freegame";
		free.AndroidUriToOpen = "freegame://open";
		// Wired separately because NGUIFreeStuffButtons only exists once it has been added to the
		// button's own object above.
		Wire(freeStuff, free, "OpenURL");
		Label(menu, "Version", "").gameObject.AddComponent<GUIBuildVersion>();

		GameObject gameplay = Obj("GamePlay", views.transform);
		// The GamePlay object gets its view component inside BuildGameplay. The two forks go to
		// its ViewForkManager, and the returned CharactersManager feeds the shop and score views.
		CharactersManager characters = BuildGameplay(gameplay, giftFork, buyFork, worldCamera, background);

		// Shop.
		ShopView shop = View<ShopView>(Obj("Shop", views.transform), VN.shop, VN.mainmenu);
		// With the back button on and no default view, leaving the shop leads to the main menu.
		ViewInput(shop, true, false, VN.mainmenu);
		// One price per character, matched by index to CharacterNames. Classic, index 0, costs 0,
		// Wizard, index 9, costs 150, and King, index 11, costs 200. BuyCharBannerFork reads these
		// prices.
		shop.charactersPrice = new int[] { 0, 40, 40, 60, 60, 80, 80, 100, 100, 150, 150, 200 };
		shop.purchaseColorButton_Disabled = Color.gray;
		shop.disabledButtons = Color.gray;
		shop.unlockCharacterAudio = Clip("Unlock");
		Label(shop, "Gems Caption", "GEMS");
		shop.currentGemsLabel = Label(shop, "Gems", "0");
		GameObject list = Obj("Characters", shop.transform);
		// The UIScrollView is what makes Runner.Show list "scroll Characters (drag Characters
		// DX)". Runner's drag command then sends OnDrag to this object by its name.
		list.AddComponent<UIScrollView>();
		list.AddComponent<GUIScrollView>();
		ShopCharacter shopCharacter = list.AddComponent<ShopCharacter>();
		shopCharacter.charactersNames = CharacterNames;
		shopCharacter.maxScale = 1.2f;
		shopCharacter.minScale = 0.8f;
		shopCharacter.speedScale = 10f;
		shopCharacter.thresholdToCenter = CharacterSpacing / 3f;
		shopCharacter.thresholdToPlaySound = CharacterSpacing / 2f;
		shopCharacter.audioWhenDrag = true;
		shopCharacter.centerCharAudio = Clip("Character Centered");
		shopCharacter.centerCharAudioVolume = 0.5f;
		// The loop below fills both this array and the slots, one look and one silhouette per
		// character.
		shop.charactersBlackSprite = new UI2DSprite[12];
		for (int i = 0; i < 12; i++)
		{
			GameObject slot = Obj("Character " + i, list.transform);
			// Slot 4, for example, sits at x = 4 * 300 = 1200.
			slot.transform.localPosition = new Vector3(i * CharacterSpacing, 0f, 0f);
			UI2DSprite look = Sprite2D(slot, "Look");
			// This relies on BuildGameplay having already filled selectionCharacters. Before that
			// the array would not exist.
			look.sprite2D = characters.selectionCharacters[i];
			ShopCharacterMovement move = look.gameObject.AddComponent<ShopCharacterMovement>();
			move.maxDisplacement = 10f;
			move.speedDisplacement = 20f;
			move.speedRotation = 90f;
			shop.charactersBlackSprite[i] = Sprite2D(slot, "Silhouette");
		}
		// The label starts on the first character's name, Classic.
		shopCharacter.characterNameLabel = Label(shop, "CharacterName", CharacterNames[0]);
		shopCharacter.characterNameLabel.gameObject.AddComponent<I2.Loc.Localize>();
		shop.playButton = Button(shop, "Select", shop, "SelectCharacter");
		// A second delegate is appended after SelectCharacter, so the Select button chooses the
		// character and also switches to the gameplay view.
		Wire(shop.playButton, bc, "ActivateView", VN.gameplay);
		shop.coinPurchaseButton = Button(shop, "BuyWithGems", shop, "PurchaseCharacterWithGameCoins");
		shop.coinPurchaseButton.gameObject.AddComponent<UIPlayTween>();
		shop.coinPurchaseLabel = Label(shop.coinPurchaseButton, "GemPrice", "0");
		shop.moneyPurchaseButton = Button(shop, "BuyWithMoney", shop, "TryPurchaseCharacterWithMoney");
		shop.charactersMoneyPrice = Label(shop.moneyPurchaseButton, "MoneyPrice", "");
		shop.unlockAllButton = Button(shop, "UnlockAll", shop, "TryToUnlockAllCharacters");
		shop.unlockAllButton.gameObject.AddComponent<UIPlayTween>();
		shop.removeAdsButton = Button(shop, "RemoveAds", shop, "TryToRemoveAds");
		shop.removeAdsButton.gameObject.AddComponent<UIPlayTween>();
		Button(shop, "Back", bc, "ActivateView", VN.mainmenu);

		// Score.
		ScoreView score = View<ScoreView>(Obj("Score", views.transform), VN.score, VN.mainmenu);
		// The score view gets the same CharactersManager the gameplay world uses.
		score.characterManager = characters;
		score.gamesBetweenAds = 3;
		score.grantCoinsInitAClip = Clip("Coins Start");
		score.grantCoinsLoopAClip = Clip("Coins Loop");
		score.mediaMessage00 = new string[] { "I rolled the cube for ", "My new record: " };
		score.mediaMessage01 = new string[] { " seconds. Can you beat it?", " seconds of rolling!" };
		score.lastScore = Label(score, "LastScore", "0");
		score.bestScore = Label(score, "BestScore", "BEST 0");
		score.bestScore.gameObject.AddComponent<I2.Loc.Localize>();
		// The view keeps this label's GameObject, not the UILabel.
		score.newBestScoreLabel = Label(score, "NewBest", "NEW BEST!").gameObject;
		Label(score, "Coins Caption", "COINS");
		score.currentCoins = Label(score, "CurrentCoins", "0");
		Label(score, "Total Caption", "TOTAL");
		score.totalCoins = Label(score, "TotalCoins", "0");
		score.characterSprite = Sprite2D(score, "Character");
		// Tween sets a scale tween's object to its from value, here zero. The character sprite,
		// and its shadow below, start at zero scale, which Runner's Visible treats as hidden until
		// the tween plays.
		score.characterTweenScale = Tween<TweenScale>(score.characterSprite, 0.4f, Vector3.zero, Vector3.one);
		score.characterShadowTweenScale = Tween<TweenScale>(Sprite2D(score, "Character Shadow"), 0.4f, Vector3.zero, Vector3.one);
		UIButton doubleCoins = Button(score, "DoubleCoins", null, null);
		// The DoubleCoins button is wired here rather than through Button so that its own
		// GameObject is passed as AddCoinsAd's argument.
		Wire(doubleCoins, score, "AddCoinsAd", doubleCoins.gameObject);
		score.doubleCoinButton = doubleCoins.gameObject;
		// Position and rotation tweens only store from and to, unlike scale tweens, so the button
		// stays where it is until they play.
		score.doubleCoinButtonTweenPosition = Tween<TweenPosition>(doubleCoins, 0.5f, new Vector3(0f, -200f, 0f), Vector3.zero);
		score.doubleCoinButtonTweenRotation = Tween<TweenRotation>(doubleCoins, 0.5f, new Vector3(0f, 0f, -15f), Vector3.zero);
		ClickTween(Button(score, "Replay", bc, "ActivateView", VN.gameplay));
		Button(score, "Home", bc, "ActivateView", VN.mainmenu);
		Button(score, "Shop", bc, "ActivateView", VN.shop);
		Button(score, "Gacha", bc, "ActivateView", VN.gacha);
		Button(score, "Share", score, "ShareMedia");

		BuildGacha(Obj("Gacha", views.transform), bc);

		// No-ads offer.
		NoadsView noAds = View<NoadsView>(Obj("NoAds", views.transform), VN.noads, VN.mainmenu);
		ViewInput(noAds, true, true, VN.mainmenu);
		Label(noAds, "NoAds Text", "Play without ads");
		// Uses the shop's own remove-ads handler, which is why the shop is built before this view.
		Button(noAds, "BuyNoAds", shop, "TryToRemoveAds");
		// ActivateLastView takes no parameter, so Wire sets no argument.
		Button(noAds, "Back", bc, "ActivateLastView");

		BuildDropDown(Obj("DropDown", views.transform));
		BuildCarousel(Obj("CrossPromo", views.transform));
		BuildSurpriseBox(Obj("SurpriseBox", views.transform));

		// The banners over the score screen: rate us.
		ScoreBannerView scoreBanner = View<ScoreBannerView>(Obj("ScoreBanner", views.transform), VN.scorebanner, VN.score, VN.score);
		GameObject rate = Obj("RateUs", scoreBanner.transform);
		RateUs_Banner rateUs = rate.AddComponent<RateUs_Banner>();
		rateUs.sessionGamesBeforeRating = 1;
		rateUs.totalGamesBeforeRating = 3;
		// The returned tween is not kept; it stays disabled on the RateUs object.
		Tween<TweenPosition>(rateUs, 0.4f, new Vector3(0f, -400f, 0f), Vector3.zero);
		Label(rate, "RateUs Text", "Do you like the game? Rate us!");
		Button(rate, "Rate", rateUs, "RateUsButton");
		Button(rate, "Later", rateUs, "RateLaterButton");
		Button(rate, "Never", rateUs, "RateNeverButton");
		// The score banner has only this one banner.
		scoreBanner.banners = new Banner[] { rateUs };

		// The banners the gameplay view's forks lead to.
		SurpriseBoxBannerView giftBanner = View<SurpriseBoxBannerView>(Obj("GiftBanner", views.transform), VN.beforesurprisebox, VN.surprisebox);
		giftBanner.initAnim = Tween<TweenScale>(Sprite2D(giftBanner, "Gift"), 0.3f, Vector3.zero, Vector3.one);
		Label(giftBanner, "Gift Text", "FREE GIFT!");
		ClickTween(Button(giftBanner, "OpenGift", bc, "ActivateView", VN.surprisebox));
		// The name beforeshop is buyFork.NextView's target. Both of its buttons leave it, for the
		// shop or back to the score.
		ShopBannerView shopBanner = View<ShopBannerView>(Obj("ShopBanner", views.transform), VN.beforeshop, VN.score);
		ViewInput(shopBanner, true, true, VN.score);
		shopBanner.initAnim = Tween<TweenScale>(Sprite2D(shopBanner, "Character"), 0.3f, Vector3.zero, Vector3.one);
		Label(shopBanner, "ShopBanner Text", "You have the coins for a new character!");
		Button(shopBanner, "GoShop", bc, "ActivateView", VN.shop);
		Button(shopBanner, "NoThanks", bc, "ActivateView", VN.score);

		// WeChat panel, over the main menu, hidden until shown.
		GameObject weChat = Obj("WeChat", views.transform);
		// The panel is added before the view, so the view's object already has its UIPanel when
		// the view is added.
		weChat.AddComponent<UIPanel>();
		WeChatView weChatView = View<WeChatView>(weChat, VN.wechat, VN.mainmenu, VN.mainmenu);
		Label(weChatView, "WeChat Text", "Follow us on WeChat: example-games");
		Button(weChatView, "CloseWeChat", weChatView, "Hide");
		// Wires the main menu's WeChat button, built earlier with no target, now that the view it
		// opens exists.
		Wire(weChatButton, weChatView, "Show");
	}

	// The gameplay view: the level logic on the view itself (CoreLogic first, so it wakes before
	// GamePlayView's first OnEnable), the HUD, the four controls and the world of a round.
	static CharactersManager BuildGameplay(GameObject view, ViewForkOption gift, ViewForkOption buy, Camera worldCamera, GradientBackground background)
	{
		// All five delays are one second, and there is no free continue.
		CoreLogic logic = view.AddComponent<CoreLogic>();
		logic.timeToStartPlaying = 1f;
		logic.timeToCloseIfLose = 1f;
		logic.timeToCloseIfWin = 1f;
		logic.timeAfterPause = 1f;
		logic.timeAfterContinueForFree = 1f;
		logic.hasContinueForFree = false;
		// Its player controller is set further down, once the player exists. The four controls
		// below get this instance.
		InputController input = view.AddComponent<InputController>();
		view.AddComponent<DemoInput>();
		View<GamePlayView>(view, VN.gameplay, VN.score);
		// Gift first, then buy, the same two objects added to the UI Root in GameScene.
		view.AddComponent<ViewForkManager>().differentForkOption = new ViewForkOption[] { gift, buy };

		GameObject hud = Obj("HUD", view.transform);
		UIPanel hudPanel = hud.AddComponent<UIPanel>();
		hudPanel.alpha = 0f;  // faded in by GameManager when a round starts, out when it ends
		UILabel scoreText = Label(hud, "Score", "0");
		UILabel coinText = Label(hud, "Coins", "0");
		UI2DSprite timeBar = Sprite2D(hud, "TimeBar");
		// The fill is a child of the bar sprite. Only the bar goes to GameManager.
		Sprite2D(timeBar, "TimeBar Fill");
		Transform clock = Sprite2D(hud, "Clock").transform;
		// The State label starts empty and hangs directly under the view, not the HUD, so the HUD
		// panel's alpha of zero does not hide it.
		Label(view, "State", "").gameObject.AddComponent<GameStateLabels>();
		GameObject controls = Obj("Controls", view.transform);
		for (int i = 0; i < 4; i++)
		{
			// Each control is named from Controls, so "click up" in Runner finds the object named
			// "up", the one with index 0 (row - 1).
			OnPressedControl control = Sprite2D(controls, Controls[i]).gameObject.AddComponent<OnPressedControl>();
			control.inputController = input;
			control.index = i;
			control.maxTimePressed = 0.2f;
			control.animPressed = Linear();
			control.maxScaleVar = 0.1f;
			control.maxOpaVar = 0.3f;
		}

		GameObject world = Obj("World", view.transform);
		GameManager game = world.AddComponent<GameManager>();
		ScenarioManager scenarios = world.AddComponent<ScenarioManager>();
		CharactersManager characters = world.AddComponent<CharactersManager>();
		world.AddComponent<RecordScoreController>().minScoreToRecord = 1;
		characters.playerMat = Mat("Player");
		characters.playerReflectMat = Mat("Player Reflection");
		// Both arrays have 12 entries, in the same order as CharacterNames, each asset named after
		// its character.
		characters.characters = new Texture2D[12];
		characters.selectionCharacters = new Sprite[12];
		for (int i = 0; i < 12; i++)
		{
			characters.characters[i] = Tex(CharacterNames[i]);
			characters.selectionCharacters[i] = Spr(CharacterNames[i]);
		}
		scenarios.background = background;
		// Two boards: a full one with sand, rocks and sand rocks, and one with cut corners, grass
		// and trees. The grass one gets an empty array for obstaclesInTerrain, not null. The
		// ambient and terrain step sounds below and the scenery's two gradients are listed in the
		// same order, beach or sand first.
		scenarios.scenarios = new Scenario[] {
			new Scenario { scenario = BoardOf(false), terrain = Sprites("Sand", 2), obstacles = Sprites("Rock", 3), obstaclesInTerrain = Sprites("Sand Rock", 1) },
			new Scenario { scenario = BoardOf(true), terrain = Sprites("Grass", 2), obstacles = Sprites("Tree", 3), obstaclesInTerrain = new Sprite[0] }
		};

		Transform board = Obj("Board", world.transform).transform;
		GameObject player = Obj("Player", board);
		// The player uses the CharactersManager's own material object, so any change made to
		// playerMat shows on the cube.
		player.AddComponent<MeshRenderer>().sharedMaterial = characters.playerMat;
		PlayerController pc = player.AddComponent<PlayerController>();
		GameObject shadow = Obj("Shadow", board);
		shadow.AddComponent<SpriteRenderer>().sprite = Spr("Shadow");
		ShadowPlayer shadowPlayer = shadow.AddComponent<ShadowPlayer>();
		shadowPlayer.player = player.transform;
		shadowPlayer.originalScale = Vector3.one;
		GameObject reflection = Obj("Reflection", board);
		MeshRenderer reflectionRenderer = reflection.AddComponent<MeshRenderer>();
		reflectionRenderer.sharedMaterial = characters.playerReflectMat;
		reflection.AddComponent<ReflectCube>().player = player.transform;
		ReflectEffectManager reflect = reflection.AddComponent<ReflectEffectManager>();
		reflect.cam = worldCamera;
		reflect.rend = reflectionRenderer;
		// Set adds the wave's SpriteRenderer inline and passes the object on for WaveCubeBehave.
		WaveCubeBehave wave = Obj("Wave", board).Set(g => g.AddComponent<SpriteRenderer>().sprite = Spr("Wave")).AddComponent<WaveCubeBehave>();
		wave.anim = Linear();
		wave.maxTime = 2f;

		GameObject obstaclesRoot = Obj("Obstacles Manager", board);
		ObstaclesManager obstacles = obstaclesRoot.AddComponent<ObstaclesManager>();
		obstacles.scenarioManager = scenarios;
		obstacles.goalTransform = Obj("Goal", obstaclesRoot.transform).transform;
		// Tile leaves the flag inactive; only the Goal object above it is active.
		GameObject flag = Tile("Flag", obstacles.goalTransform);
		GoalController goal = flag.AddComponent<GoalController>();
		goal.baseScale = 1f;
		goal.varScale = 0.15f;
		goal.animGoal = Bump();
		goal.maxTime = 1f;
		obstacles.obstaclesTransform = Obj("Obstacles", obstaclesRoot.transform).transform;
		// 100 obstacle tiles, as many as the cells of a 10 x 10 board, so a board with an obstacle
		// on every cell still has a tile for each. All start inactive.
		for (int i = 0; i < 100; i++)
			Tile("Obstacle " + i, obstacles.obstaclesTransform);
		obstacles.terrainTransform = Obj("Terrain", obstaclesRoot.transform).transform;
		// 50 pooled terrain tiles, also inactive until placed.
		for (int i = 0; i < 50; i++)
			Tile("Terrain " + i, obstacles.terrainTransform);
		GameObject coins = Obj("Coins", board);
		CoinManager coinManager = coins.AddComponent<CoinManager>();
		coinManager.coinPrefab = CoinPrefab();
		// Coins are placed under the CoinManager's object. Runner.Board lists, from this manager's
		// children, the coins whose inCoroutine is false.
		obstacles.coinsTransform = coins.transform;

		input.playerController = pc;
		pc.footPrint = FootPrintPrefab();
		pc.gameManager = game;
		// One is constant at 1, so both rotation curves are flat. The slow rotation speed below is
		// half the normal one.
		pc.normalAnimRot = One();
		pc.slowAnimRot = One();
		pc.normalVelRotation = 360f;
		pc.slowVelRotation = 180f;
		pc.shadowPlayer = shadow.transform;
		pc.obstaclesManager = obstacles;

		game.characterManager = characters;
		game.scenarioManager = scenarios;
		game.coinManager = coinManager;
		game.player = player.transform;
		game.camera = worldCamera;
		game.obstaclesManager = obstacles;
		game.obstacleRandom = 0.5f;
		game.terrainRandom = 0.5f;
		game.environmentsSounds = new AudioClip[] { Clip("Beach", 1f), Clip("Forest", 1f) };
		game.coinSound = Clip("Coin");
		game.goalSound = Clip("Goal");
		game.comboSound = Clip("Combo");
		game.stepNormalSounds = new AudioClip[] { Clip("Step 1"), Clip("Step 2") };
		game.stepTerrainSounds = new GameManager.StepSounds[] {
			new GameManager.StepSounds { audios = new AudioClip[] { Clip("Sand Step 1"), Clip("Sand Step 2") } },
			new GameManager.StepSounds { audios = new AudioClip[] { Clip("Grass Step 1"), Clip("Grass Step 2") } }
		};
		game.scoreText = scoreText;
		game.coinText = coinText;
		game.progressBarTime = timeBar;
		game.timerSprite = clock;
		game.comboText = ComboTextPrefab();
		game.timeAdd = TimeAddPrefab();
		// This curve runs from 1 at time 0 down to 0.2 at time 1.
		game.animTimerSprite = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0.2f));
		game.maxFreqTimerSprite = 10f;
		game.maxScaleTimerSprite = 0.1f;
		game.scalingPlayer = Linear();
		// This is the HUD panel created with alpha 0 above.
		game.gameplayPanel = hudPanel;
		return characters;
	}

	// The gacha: a box bought with coins (or an ad) that gives gems, and the roulette.
	static void BuildGacha(GameObject view, ButtonsController bc)
	{
		// The view first: ViewInputController requires a View and would add a plain one. The first
		// input (the one GachaView switches) leaves on a tap; the second on the back key.
		GachaView gacha = View<GachaView>(view, VN.gacha, VN.mainmenu);
		ViewInput(gacha, false, true, VN.mainmenu);
		ViewInput(gacha, true, false, VN.mainmenu);
		// The box costs 30 coins. The Cost label shows "0" until the view writes the price.
		gacha.costGacha = 30;
		gacha.giftSound = Clip("Gift");
		// The roulette below gets this same array, so both draw from the same three gem sprites.
		gacha.possibleGemsSprite = Sprites("Gems", 3);
		Label(gacha, "Coins Caption", "COINS");
		gacha.totalCoins = Label(gacha, "TotalCoins", "0");
		Label(gacha, "Gems Caption", "GEMS");
		gacha.totalGems = Label(gacha, "TotalGems", "0");
		GameObject box = Obj("GiftBox", view.transform);
		gacha.animBox = box.AddComponent<Animator>();
		box.AddComponent<GifEvents>().gacha = gacha;
		// ActiveAnim lasts 1.2 s with one event, AnimationEvent, at 1 s. DisableAnim lasts 0.1 s
		// and has none. GifEvents on the same object holds the gacha view.
		Host.SetAnimatorClip(gacha.animBox, "ActiveAnim", 1.2f, (1f, "AnimationEvent"));
		Host.SetAnimatorClip(gacha.animBox, "DisableAnim", 0.1f);
		gacha.particleSprite = Sprite2D(gacha, "Rays").transform;
		// Zero scale keeps the rays out of Runner.Show until something scales them up.
		gacha.particleSprite.localScale = Vector3.zero;
		gacha.particleSprite.gameObject.AddComponent<GUIRotate>().Set(r => { r.rotationSpeed = 30f; r.rotationType = RotationType.Type.Pitch_Z; });
		UILabel earned = Label(gacha, "Earned", "YOU GOT");
		// Each of these four scale tweens sets its object to zero scale, so YOU GOT, the gem, the
		// value and the tap prompt all start hidden.
		gacha.tweenScaleLabelEarned = Tween<TweenScale>(earned, 0.3f, Vector3.zero, Vector3.one);
		gacha.gemSprite = Sprite2D(gacha, "Gem");
		gacha.tweenScaleSprite = Tween<TweenScale>(gacha.gemSprite, 0.3f, Vector3.zero, Vector3.one);
		gacha.labelValue = Label(gacha, "Value", "");
		gacha.tweenScaleLabelValue = Tween<TweenScale>(gacha.labelValue, 0.3f, Vector3.zero, Vector3.one);
		gacha.tweenScaleLabelTap = Tween<TweenScale>(Label(gacha, "TapToContinue", "Tap to continue"), 0.3f, Vector3.zero, Vector3.one);
		UIButton open = Button(gacha, "OpenBox", gacha, "ObtainGemsByCoins");
		gacha.costGachaLabel = Label(gacha, "Cost", "0");
		UIButton ad = Button(gacha, "WatchAd", gacha, "AdTrigger");
		UIButton back = Button(gacha, "Back", bc, "ActivateView", VN.mainmenu);
		// The two arrays match by index: open, ad and back.
		gacha.buttons = new UIButton[] { open, ad, back };
		gacha.buttonsAnimatedAlpha = new AnimatedAlpha[] { open.gameObject.AddComponent<AnimatedAlpha>(), ad.gameObject.AddComponent<AnimatedAlpha>(), back.gameObject.AddComponent<AnimatedAlpha>() };

		GameObject wheel = Obj("Roulette", view.transform);
		RouletteScript roulette = wheel.AddComponent<RouletteScript>();
		roulette.transforms = new Transform[4];
		// Four slots, each with its own gem sprite child.
		for (int i = 0; i < 4; i++)
		{
			roulette.transforms[i] = Obj("Slot " + i, wheel.transform).transform;
			Sprite2D(roulette.transforms[i], "Slot Gem");
		}
		roulette.sprites = gacha.possibleGemsSprite;
		roulette.waitTime = 0.1f;
		roulette.anim = Linear();
		roulette.scaleAnim = Bump();
		roulette.animTime = 0.6f;
		roulette.inixpos = 300f;
		roulette.endxpos = -300f;
		roulette.smallscale = new Vector3(0.5f, 0.5f, 0.5f);
		roulette.bigscale = Vector3.one;
		roulette.timeScaling = 1f;
		roulette.decreasingTimeScaling = 0.5f;
		roulette.gacha = gacha;
		Button(gacha, "StopRoulette", roulette, "StopRoulette");
	}

	// The settings drop-down over the main menu and the score: its option icons are its buttons.
	static void BuildDropDown(GameObject view)
	{
		// Compatible with both the main menu and the score, so the drop-down can be open over
		// either.
		DropDownView dropDownView = View<DropDownView>(view, VN.dropdown, VN.mainmenu, VN.mainmenu, VN.score);
		dropDownView.soundOnSprite = Spr("SoundOn");
		dropDownView.soundOffSprite = Spr("SoundOff");
		GameObject panel = Obj("Settings", view.transform);
		DropDown dropDown = panel.AddComponent<DropDown>();
		dropDownView.dropDownAndroid = dropDown;
		UIButton options = Button(panel, "Options", dropDown, "OnOptionsClicked");
		// The wheel turns from 0 to 180 degrees about z.
		dropDown.wheelIconTween = Tween<TweenRotation>(Sprite2D(options, "Wheel"), 0.3f, Vector3.zero, new Vector3(0f, 0f, 180f));
		UI2DSprite back = Sprite2D(panel, "Options Background");
		back.fillAmount = 0f;
		dropDown.backgroundTween = Tween<TweenPosition>(back, 0.3f, Vector3.zero, new Vector3(0f, -250f, 0f));
		UIButton sound = Button(panel, "Sound", dropDownView, "SwitchAudio");
		// Button builds every button on a UI2DSprite, so the Sound button's own sprite is the one
		// the view swaps between its on and off sprites.
		dropDownView.soundUISprite = sound.GetComponent<UI2DSprite>();
		// Four icons: Sound, Restore, RateUs and Leaderboards, each the UI2DSprite of its button.
		dropDown.tweenIcons = new UI2DSprite[] {
			dropDownView.soundUISprite,
			Button(panel, "Restore", dropDownView, "RestorePurchases").GetComponent<UI2DSprite>(),
			Button(panel, "RateUs", dropDownView, "RateUs").GetComponent<UI2DSprite>(),
			Button(panel, "Leaderboards", dropDownView, "ShowLeaderBoards").GetComponent<UI2DSprite>()
		};
	}

	// The cross-promotion carousel over the main menu: a show button and the main panels, of
	// which the one for the screen's shape is used.
	static void BuildCarousel(GameObject view)
	{
		CrossPromoView promo = View<CrossPromoView>(view, VN.crosspromo, VN.mainmenu, VN.mainmenu);
		CarouselPromotionsViewController carousel = Obj("Carousel", view.transform).AddComponent<CarouselPromotionsViewController>();
		carousel.showButton = Button(promo, "ShowCarousel", carousel, "ShowView").gameObject;
		// MainPanel makes each of the three panels inactive. Which one is shown is up to the
		// carousel controller.
		carousel.mainPanelPortrait = MainPanel(view, "Carousel Portrait", carousel);
		carousel.mainPanelPortraitSmall = MainPanel(view, "Carousel Portrait Small", carousel);
		carousel.mainPanelLandscape = MainPanel(view, "Carousel Landscape", carousel);
		carousel.mainPanelShowTime = 0.4f;
		carousel.mainPanelShowCurve = Linear();
		carousel.mainPanelHideTime = 0.4f;
		carousel.mainPanelHideCurve = Linear();
		carousel.minDragableScreenHeight = 0.2f;
		carousel.minMoveToDrag = 10f;
		carousel.minMoveToDragFlag = 20f;
		carousel.maxTimeToSwipe = 0.5f;
		carousel.minSpeedToSwipe = 500f;
		carousel.panningSpeedMultiplier = 10f;
		carousel.animateCarouselCurve = Linear();
		carousel.timeToAnimate = 4f;
		carousel.animationTimeStep = 0.5f;
		carousel.timeBetweenAnimations = 3f;
		// The promo banner uses Unity UI components, RawImage and AspectRatioFitter, rather than
		// NGUI's. The fitter is handed to EnvelopContentSizeUnityUI along with the image.
		GameObject banner = Obj("Promo Banner", view.transform);
		RawImage image = banner.AddComponent<RawImage>();
		image.texture = Tex("Promo Banner");
		EnvelopContentSizeUnityUI envelop = banner.AddComponent<EnvelopContentSizeUnityUI>();
		envelop.image = image;
		envelop.fitter = banner.AddComponent<AspectRatioFitter>();
	}

	static UIPanel MainPanel(GameObject view, string name, CarouselPromotionsViewController carousel)
	{
		GameObject main = Obj(name, view.transform);
		// Set inactive before its components are added, so their Awake waits until the panel is
		// activated. Until then Runner's Control rejects its buttons as not on the screen.
		main.SetActive(false);
		UIPanel panel = main.AddComponent<UIPanel>();
		// The promotion panel sits two levels down, under CarouselPromotionsPanels. Its
		// CarouselPanelView title is what Runner.Show prints as "promotion".
		GameObject promotion = Obj("Panel", Obj("CarouselPromotionsPanels", main.transform).transform);
		UIPanel promotionPanel = promotion.AddComponent<UIPanel>();
		CarouselPanelView panelView = promotion.AddComponent<CarouselPanelView>();
		panelView.icon = Obj("Icon", promotion.transform).AddComponent<UITexture>();
		panelView.image = Obj("Image", promotion.transform).AddComponent<UITexture>();
		panelView.image.gameObject.AddComponent<EnvelopContentSize>().targetRoot = promotion.transform;
		Label(main, "Pager", "").gameObject.AddComponent<CarouselPagerController>();
		Button(main, "CloseCarousel", carousel, "HideView");
		// Returns the outer panel on the main object, not the inner promotion panel.
		return panel;
	}

	// The free gift: SurpriseBoxView and its input on one object, the animated box beside them.
	static void BuildSurpriseBox(GameObject view)
	{
		// The input is added before the view, both on the same object.
		SurpriseBoxInput input = view.AddComponent<SurpriseBoxInput>();
		SurpriseBoxView box = View<SurpriseBoxView>(view, VN.surprisebox, VN.score);
		// Both arrays have four entries.
		box.amountOfFreeCoins = new int[] { 10, 25, 50, 100 };
		box.probFreeCoins = new int[] { 0, 50, 80, 95 };
		// Index 6 is Astronaut in CharacterNames, the name the CharacterName label starts with
		// below.
		box.freeCharIndex = 6;
		box.grantCoinsInitAClip = Clip("Coins Start");
		box.grantCoinsLoopAClip = Clip("Coins Loop");
		Label(box, "Coins Caption", "COINS");
		box.totalCoins = Label(box, "TotalCoins", "0");
		input.tapLabel = Label(box, "TapToOpen", "Tap to open your gift");
		input.congratzLabel_00 = Label(box, "Congratulations", "CONGRATULATIONS!");
		input.congratzLabel_01 = Label(box, "Congratulations Text", "You got a gift");
		// Runner.Show lists a label only while it is enabled, so these two do not show until the
		// game enables them.
		input.congratzLabel_00.enabled = false;
		input.congratzLabel_01.enabled = false;
		box.amountOfCoinsLabel = Label(box, "Amount", "");
		box.coinSprite = Obj("Coin", view.transform).AddComponent<UISprite>();
		box.characterSprite = Obj("Character", view.transform).AddComponent<UISprite>();
		box.charName = Label(box, "CharacterName", CharacterNames[box.freeCharIndex]);
		input.continueLabel = Label(box, "Continue", "Tap to continue");
		GameObject gift = Obj("GiftBox", view.transform);
		input.giftBoxanimator = gift.AddComponent<Animator>();
		SurpriseBoxEvent events = gift.AddComponent<SurpriseBoxEvent>();
		events.input = input;
		events.view = box;
		events.confettiPSystem = Obj("Confetti", view.transform).AddComponent<ParticleSystem>();
		events.snowConfettiPSystem = Obj("Snow Confetti", view.transform).AddComponent<ParticleSystem>();
		events.openBoxAClip = Clip("Open Box");
		events.labelsAClip = Clip("Labels");
		// ActiveAnim lasts 2 s, with seven events in time order from 0 s to 2 s, the last,
		// FinishEvent, at the clip's very end.
		Host.SetAnimatorClip(input.giftBoxanimator, "ActiveAnim", 2f, (0f, "OnInitAnim"), (0.3f, "PlayOpenBoxClip"), (0.6f, "OnBoxOpen"),
			(0.8f, "AddCoins"), (1f, "LaunchSnowConfetti"), (1.2f, "PlayLabelsClip"), (2f, "FinishEvent"));
		Host.SetAnimatorClip(input.giftBoxanimator, "DisableAnim", 0.2f);
	}

	// The world around the board, always there: background, grid, clouds, trees, sun and flash.
	static GradientBackground Scenery()
	{
		// A scene root outside the UI, so it stays whatever view is shown.
		GameObject scenery = Obj("Scenery", null);
		scenery.AddComponent<MeshRenderer>().sharedMaterial = Mat("Background");
		GradientBackground background = scenery.AddComponent<GradientBackground>();
		background.colorGradients = new Gradient[] { Gradient(new Color(1f, 0.85f, 0.5f), new Color(0.3f, 0.7f, 1f)), Gradient(new Color(0.6f, 0.9f, 0.5f), new Color(0.1f, 0.4f, 0.2f)) };
		GameObject grid = Obj("Grid", scenery.transform);
		grid.AddComponent<MeshFilter>();
		grid.AddComponent<MeshRenderer>().sharedMaterial = Mat("Grid");
		grid.AddComponent<GridHexaGenerator>();
		for (int i = 0; i < 2; i++)
			Obj("Cloud " + i, scenery.transform).Set(g => g.AddComponent<SpriteRenderer>().sprite = Spr("Cloud")).AddComponent<CloudMovementScript>();
		MovementTrunkTree trunk = Obj("Palm Trunk", scenery.transform).AddComponent<MovementTrunkTree>();
		trunk.littleRandom = true;
		trunk.minAngle = -4f;
		trunk.maxAngle = 4f;
		trunk.rotationTime = 3f;
		trunk.anim = Bump();
		// The coconut is made as a prefab, not an object in the scene, and is given to
		// CocoInstantior on the palm trunk below.
		GameObject coco = Host.CreatePrefab("Coco");
		coco.AddComponent<SpriteRenderer>().sprite = Spr("Coco");
		CocoThrow fall = coco.AddComponent<CocoThrow>();
		fall.anim = Linear();
		fall.vel = 0.05f;
		fall.maxTime = 2f;
		Obj("Coco Tree", trunk.transform).AddComponent<CocoInstantior>().coco = coco;
		RandomRotation leaves = Obj("Palm Leaves", trunk.transform).AddComponent<RandomRotation>();
		leaves.mirror = true;
		DecorationMovement bush = Obj("Bush", scenery.transform).AddComponent<DecorationMovement>();
		bush.littleRandom = true;
		bush.minScale = Vector3.one;
		bush.maxScale = new Vector3(1.05f, 1.1f, 1f);
		bush.scalingTime = 2f;
		bush.anim = Bump();
		GameObject flash = Obj("Flash", scenery.transform);
		flash.AddComponent<MeshRenderer>().sharedMaterial = Mat("Flash");
		flash.AddComponent<FlashScript>().anim = Bump();
		Obj("Sun", scenery.transform).Set(g => g.AddComponent<SpriteRenderer>().sprite = Spr("Sun")).AddComponent<SunShinessScript>();
		return background;
	}

	// Prefabs.

	static GameObject CoinPrefab()
	{
		GameObject coin = Host.CreatePrefab("Coin");
		coin.AddComponent<SpriteRenderer>().sprite = Spr("Coin");
		// The coin prefab is placed with RecollocateObstacles, at width 1, like the board tiles.
		Recollocate(coin);
		CoinController c = coin.AddComponent<CoinController>();
		c.animPos = Linear();
		c.animScale = Linear();
		c.anim = Bump();
		c.bouncyTime = 1f;
		c.minY = 0f;
		c.maxY = 0.3f;
		// Coins head to (-4, 8, 0).
		c.finalPos = new Vector3(-4f, 8f, 0f);
		c.maxTimeToMark = 0.5f;
		Obj("Coin Glow", coin.transform).AddComponent<SpriteRenderer>().sprite = Spr("Coin Glow");
		return coin;
	}

	static GameObject FootPrintPrefab()
	{
		GameObject print = Host.CreatePrefab("FootPrint");
		print.AddComponent<SpriteRenderer>().sprite = Spr("FootPrint");
		print.AddComponent<FootPrintBehave>().anim = Linear();
		return print;
	}

	static GameObject ComboTextPrefab()
	{
		GameObject combo = Host.CreatePrefab("ComboText");
		// Runner.Show skips a TextMesh whose parent has one, so this prefab's shadow text, a child
		// TextMesh, is not printed twice.
		combo.AddComponent<TextMesh>();
		combo.AddComponent<I2.Loc.Localize>();
		ComboTextScript script = combo.AddComponent<ComboTextScript>();
		script.scaleCurve = Linear();
		script.maxScale = 1f;
		script.maxTimeScale = 0.3f;
		script.waitTime = 0.5f;
		script.transCurve = Linear();
		script.maxTimeTrans = 0.5f;
		Obj("ComboText Shadow", combo.transform).AddComponent<TextMesh>();
		return combo;
	}

	static GameObject TimeAddPrefab()
	{
		GameObject add = Host.CreatePrefab("TimeAdd");
		TimeAddScript script = add.AddComponent<TimeAddScript>();
		script.scaleCurve = Linear();
		script.maxScale = 1f;
		script.maxTimeScale = 0.3f;
		script.waitTime = 0.5f;
		script.transCurve = Linear();
		script.maxTimeTrans = 0.5f;
		Obj("TimeAdd Clock", add.transform).AddComponent<SpriteRenderer>().sprite = Spr("Clock");
		GameObject text = Obj("TimeAdd Text", add.transform);
		text.AddComponent<TextMesh>();
		// The shadow's parent, TimeAdd Text, has a TextMesh, so Show skips it. TimeAdd Text's own
		// parent has none, so Show prints that text.
		Obj("TimeAdd Shadow", text.transform).AddComponent<TextMesh>();
		return add;
	}

	// Helpers.

	static T Set<T>(this T o, System.Action<T> set)
	{
		set(o);
		// Handing back the same object lets a setup run inline in a chain, as in
		// Obj(...).Set(...).AddComponent<...>().
		return o;
	}

	static GameObject Obj(string name, Component parent)
	{
		// With a null parent the object becomes a scene root at its default transform.
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			// Setting the parent keeps the world position, so the three resets below put the child
			// on the parent's origin at unit scale, whatever the parent's own transform is.
			g.transform.parent = parent.transform;
			g.transform.localPosition = Vector3.zero;
			g.transform.localRotation = Quaternion.identity;
			g.transform.localScale = Vector3.one;
		}
		return g;
	}

	static T View<T>(GameObject g, VN name, VN next, params VN[] compatible) where T : View
	{
		// With no compatible views passed, params gives an empty array rather than null. Every
		// view built here is marked inGame.
		T view = g.AddComponent<T>();
		view.viewName = name;
		view.inGame = true;
		view.nextDefaultView = next;
		view.compatibleViews = compatible;
		return view;
	}

	static ViewInputController ViewInput(Component view, bool backButton, bool defaultView, VN next)
	{
		ViewInputController input = view.gameObject.AddComponent<ViewInputController>();
		input.useBackButton = backButton;
		input.useDefaultView = defaultView;
		input.nextView = next;
		return input;
	}

	static UILabel Label(Component parent, string name, string text)
	{
		UILabel label = Obj(name, parent.transform).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UILabel Label(GameObject parent, string name, string text)
	{
		// Forwards through the transform, which is a Component, to the overload above. Sprite2D
		// and Button do the same.
		return Label(parent.transform, name, text);
	}

	static UI2DSprite Sprite2D(Component parent, string name)
	{
		UI2DSprite sprite = Obj(name, parent.transform).AddComponent<UI2DSprite>();
		// The sprite gets its object's name. Runner.Show prints a button's sprite in brackets only
		// when its name differs from the button's, so a button shows one only after its sprite is
		// swapped, for example to one named SoundOff.
		sprite.sprite2D = Spr(name);
		return sprite;
	}

	static UI2DSprite Sprite2D(GameObject parent, string name)
	{
		return Sprite2D(parent.transform, name);
	}

	// A button as the inspector wires it: its sprite, and onClick calling target.method (with the
	// argument, for a method that takes one).
	static UIButton Button(Component parent, string name, MonoBehaviour target, string method, object argument = null)
	{
		// A button is a UI2DSprite object with a UIButton added. A null target leaves its onClick
		// empty.
		UIButton button = Sprite2D(parent, name).gameObject.AddComponent<UIButton>();
		if (target != null)
			Wire(button, target, method, argument);
		return button;
	}

	static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method, object argument = null)
	{
		return Button(parent.transform, name, target, method, argument);
	}

	static void Wire(UIButton button, MonoBehaviour target, string method, object argument = null)
	{
		EventDelegate call = new EventDelegate(target, method);
		// Only the first parameter is set. A method with no parameters ignores the argument.
		if (call.parameters.Length > 0)
			call.parameters[0].value = argument;
		// Each Wire appends, so a button wired twice, like the shop's Select, calls both methods
		// in the order they were added.
		button.onClick.Add(call);
	}

	// A tween that waits for its script to play it.
	static T Tween<T>(Component on, float duration, Vector3 from, Vector3 to) where T : UITweener
	{
		T tween = on.gameObject.AddComponent<T>();
		tween.duration = duration;
		// Disabled so it does not play as soon as it is created; the scripts that hold it start
		// it.
		tween.enabled = false;
		// Callers pass only TweenPosition, TweenRotation or TweenScale; the last branch takes T to
		// be TweenScale.
		if (tween is TweenPosition)
		{
			(tween as TweenPosition).from = from;
			(tween as TweenPosition).to = to;
		}
		else if (tween is TweenRotation)
		{
			(tween as TweenRotation).from = from;
			(tween as TweenRotation).to = to;
		}
		else
		{
			(tween as TweenScale).from = from;
			(tween as TweenScale).to = to;
			// Only a scale tween moves the object to its start now. A from of zero hides it until
			// the tween plays.
			on.transform.localScale = from;
		}
		return tween;
	}

	// GUIButtonEvents with a click tween: the button swells and comes back.
	static void ClickTween(UIButton button)
	{
		// One tween, 0.1 s long, scaling x and y from 1 to 1.1. Its start is unit scale, so the
		// button stays at scale 1 until clicked.
		button.gameObject.AddComponent<GUIButtonEvents>().onClickTweens = new UITweener[] {
			Tween<TweenScale>(button, 0.1f, Vector3.one, new Vector3(1.1f, 1.1f, 1f))
		};
		button.transform.localScale = Vector3.one;
	}

	static void Recollocate(GameObject g)
	{
		g.AddComponent<RecollocateObstacles>().width = 1f;
	}

	// A board tile of the pools: a sprite placed by RecollocateObstacles, off until used.
	static GameObject Tile(string name, Transform parent)
	{
		GameObject tile = Obj(name, parent);
		tile.AddComponent<SpriteRenderer>();
		Recollocate(tile);
		// Pooled tiles start inactive. Runner.Find can still return one, but Control rejects it.
		tile.SetActive(false);
		return tile;
	}

	// A 10 x 10 board of free tiles; the second has its corners cut off (-1). The cube starts at
	// row 8, column 0, which stays free.
	static int[] BoardOf(bool cutCorners)
	{
		// Every cell starts at 1, which Runner.Board prints as '.'.
		int[] board = new int[100];
		for (int i = 0; i < 100; i++)
			board[i] = 1;
		if (cutCorners)
			foreach (int i in new int[] { 0, 1, 10, 8, 9, 19, 80 + 9, 90 + 8, 90 + 9, 90, 91 })
				board[i] = -1;
		return board;
	}

	static AnimationCurve Linear()
	{
		// Rises straight from 0 at time 0 to 1 at time 1.
		return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	}

	static AnimationCurve One()
	{
		// Stays at 1 all along.
		return new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
	}

	static AnimationCurve Bump()
	{
		// Rises from 0 to a peak of 1 at half time, then falls back to 0 by time 1.
		return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
	}

	static Gradient Gradient(Color top, Color bottom)
	{
		Gradient g = new Gradient();
		// The top colour is at time 0 and the bottom at time 1, both fully opaque.
		g.SetKeys(new GradientColorKey[] { new GradientColorKey(top, 0f), new GradientColorKey(bottom, 1f) },
			new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) });
		return g;
	}

	static Texture2D Tex(string name)
	{
		Texture2D t = new Texture2D(2, 2);
		t.name = name;
		return t;
	}

	static Sprite Spr(string name)
	{
		// The sprite covers the whole 2 x 2 texture, with its pivot at the centre, and takes the
		// same name as the texture.
		Sprite s = Sprite.Create(Tex(name), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		// Numbered from 1, giving for example "Sand 1" and "Sand 2".
		for (int i = 0; i < count; i++)
			sprites[i] = Spr(name + " " + (i + 1));
		return sprites;
	}

	static Material Mat(string name)
	{
		// Every material uses the built-in Unlit/Texture shader and differs only in its name.
		Material m = new Material(Shader.Find("Unlit/Texture"));
		m.name = name;
		return m;
	}

	// A silent clip.
	static AudioClip Clip(string name, float seconds = 0.2f)
	{
		// Mono at 44100 samples a second, not streamed. The default 0.2 s gives 8820 samples, and
		// the 60 s music gives 2,646,000.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}
}
