/*
 * Runs one play session on a square grid of tile codes, where 0 is an obstacle and 1 and 2 are
 * walkable. A start notification triggers StartManager, which resets counters, copies the selected
 * scenario, places the player, generates obstacles and picks a goal, then fades in and starts the
 * per-frame UpdateLogic timer loop. While that loop runs, callers use CanMove to step the player
 * and CheckAndChangeGoal to collect coins; reaching the goal raises difficulty, adds time and
 * builds a new layout. When the 20-second clock runs out, StopManager stores score and currency
 * and plays the exit fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameManager : MonoBehaviour {
	public CharactersManager characterManager;
	public ScenarioManager scenarioManager;
	public CoinManager coinManager;

	public Transform player;
	public Camera camera;
	public ProceduralGenerationWorld procWorld;
	public ObstaclesManager obstaclesManager;

	#region Variables
	[Header("Procedural World - Main Parameters")]
	public int ostacleIterations;
	public float obstacleRandom;
	public int terrainIterations;
	public float terrainRandom;
	public int totalnumberCoinInThisLevel;
	public int numberCoinsGatheredInThisLevel;
	public int currentComboLevel;

	[Header("Sounds")]
	public AudioClip[] environmentsSounds;
	public AudioClip coinSound;
	public AudioClip goalSound;
	public AudioClip comboSound;
	public AudioClip[] stepNormalSounds;
	public StepSounds[] stepTerrainSounds;
	
	/// <summary>
	/// Seconds remaining, kept in the range 0 to 20 by the clamps in CheckAndChangeGoal; the round
	/// ends once it drops below zero.
	/// </summary>
	private float leftTime;
	/// <summary>
	/// Elapsed play time plus goal bonuses; its whole-second floor is the displayed and stored
	/// score.
	/// </summary>
	private float totalTime;
	private int totalCoins;
	/// <summary>
	/// Unmodified scenario layout; terrain tiles (code 2) and obstacle sprite choice are read from
	/// it.
	/// </summary>
	private int[] originalScenarioMatrix;
	/// <summary>
	/// Working layout, indexed as x + scenarioLength * y; obstacles (code 0) and walkability are
	/// read from it.
	/// </summary>
	private int[] scenarioMatrix;
	private int scenarioLength;
	private List<int> goalIndexes;
	private int indexPlayer;
	private int indexGoal;
	/// <summary>
	/// Alternates between 0 and 1 so consecutive steps use two different step clips.
	/// </summary>
	private int indexStepSounds;
	public UILabel scoreText;
	public UILabel coinText;
	public UI2DSprite progressBarTime;
	public GameObject comboText;
	public Transform timerSprite;
	public GameObject timeAdd;

	public AnimationCurve animTimerSprite;
	public float maxFreqTimerSprite;
	public float maxScaleTimerSprite;
	public float timerTimer;

	private AudioSource audioEnvironment;
	public AnimationCurve scalingPlayer;
	public UIPanel gameplayPanel;

	private Coroutine updateLogicCor;

	[HideInInspector]
	public bool managerIsStarted;

	[System.Serializable]
	public struct StepSounds {
		public AudioClip[] audios;
	}

	[Header("Procedural World - Difficult Parameters")]
	public int[] comboLevels = new int[]{10,20,30,40};
	public float[] proportionObstaclesLeves = new float[]{0.5f,0.7f,0.8f,0.9f,1.0f};
	public int[] obstaclesIterationsLevels = new int[]{10,10,10,10,10};
	public int[] numberIterationsTerrain = new int[]{1,1,2,3,4};
	public float[] proportionCoinsLevels = new float[]{0.1f,0.3f,0.5f,0.7f};
	public int[] secondsLevels = new int[]{2,3,4,5,6};

	public int currentCoinLevel;
	public int currentDifficultLevel;
	public int currentCoinDifficultLevel;
	#endregion

	#region Start / Main Logic / Stop
	void Awake()
	{
		// StartManager runs only when an onstartgame notification arrives, not on its own at scene
		// load.
		NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(StartManager), NotificationTypes.onstartgame);
	}

	void InitializeValues()
	{
		scoreText.text = "0";
		coinText.text = "0";
		// 20 seconds is also the full-bar value: UpdateLogic divides leftTime by 20 for the
		// progress bar fill.
		leftTime = 20f;
		progressBarTime.fillAmount = 1f;
		progressBarTime.transform.GetChild(0).GetComponent<UI2DSprite>().fillAmount = 1f;

		totalCoins = 0;
		totalTime = 0f;
		GameDataSingleton.GetInstance.CurrentScore = 0;
		currentComboLevel = 0;
		currentDifficultLevel = 0;
		currentCoinLevel = 0;
		currentCoinDifficultLevel = 0;
		timerTimer = 0f;
	}

	void StartManager(Notification note)
	{
		if(GameDataSingleton.GetInstance.IsFirstTimeUserExperience == 1){
			// The label is one-based, so selectedScenario 0 is logged as "Level1".
			AlleTro.Bridge.logEventGoogleAnalytics("Game","Level" + (scenarioManager.selectedScenario + 1).ToString(),"Start_ftue");
		} else{
			AlleTro.Bridge.logEventGoogleAnalytics("Game","Level" + (scenarioManager.selectedScenario + 1).ToString(),"Start");
		}
		AlleTro.Bridge.logScreenGoogleAnalytics("Gameplay");
		
		managerIsStarted = true;
		InitializeValues();

		// This must run before the fade-in coroutine, which starts UpdateLogic, because
		// UpdateLogic and CanMove need the layout and scenarioLength set here.
		ChangeScenario();
		
		StartCoroutine(InitGamePlayCoroutine());
	}
		
	void StopManager()
	{
		if(GameDataSingleton.GetInstance.IsFirstTimeUserExperience == 1){
			AlleTro.Bridge.logEventGoogleAnalytics("Game","Level" + (scenarioManager.selectedScenario + 1).ToString(),"End_ftue");
			// The first-time flag is cleared only after the end event is logged, so the whole
			// first round is reported with the _ftue labels.
			GameDataSingleton.GetInstance.IsFirstTimeUserExperience =0;
		} else{
			AlleTro.Bridge.logEventGoogleAnalytics("Game","Level" + (scenarioManager.selectedScenario + 1).ToString(),"End");
		}
		managerIsStarted = false;

		coinManager.CleanCoinsNextGoal();

		player.GetComponent<PlayerController>().StopCube();
		// updateLogicCor is assigned when InitGamePlayCoroutine finishes its fade-in.
		StopCoroutine(updateLogicCor);

		StartCoroutine(EndGamePlayCoroutine());
		// Row and column 1000 place the goal marker far outside any grid, which hides it between
		// rounds.
		obstaclesManager.SetGoal(1000, 1000);
			
		GameDataSingleton.GetInstance.LastGameCurrency = totalCoins; 
		GameDataSingleton.GetInstance.TotalCurrency += totalCoins; 
		// The score is whole seconds: a totalTime of 37.8 stores 37.
		GameDataSingleton.GetInstance.LastScore = Mathf.FloorToInt(totalTime);
		
		AlleTro.Bridge.logEventGoogleAnalytics ("Dead_" + (scenarioManager.selectedScenario+1).ToString(), GameDataSingleton.GetInstance.LastGameCurrency.ToString(), GameDataSingleton.GetInstance.LastScore.ToString());
	}

	IEnumerator UpdateLogic()
	{
		while (managerIsStarted)
		{
			// The check comes before this frame's decrement, so the round ends on the frame after
			// leftTime goes negative.
			if (leftTime < 0 )
			{
				audioEnvironment.Stop();
				StopManager();
				yield break;
			}
				
			coinText.text = totalCoins.ToString();
			totalTime += Time.deltaTime;

			leftTime -= Time.deltaTime;
			scoreText.text = Mathf.FloorToInt(totalTime).ToString();
			// CurrentScore is reset to 0 at start, so this posts once for each new whole second; a
			// bonus that adds several seconds at once still posts only one notification.
			if (Mathf.FloorToInt(totalTime) > GameDataSingleton.GetInstance.CurrentScore) {
				GameDataSingleton.GetInstance.CurrentScore = Mathf.FloorToInt(totalTime);
				NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onincreasescore));
			}
			// Lerp(target, current, t) with t = 10 * deltaTime mostly takes the target: at 60 fps
			// t is about 0.17, so the fill moves 83% of the way to leftTime / 20 this frame.
			progressBarTime.fillAmount = Mathf.Lerp(leftTime/20,progressBarTime.fillAmount, 10f * Time.deltaTime);
			progressBarTime.transform.GetChild(0).GetComponent<UI2DSprite>().fillAmount = Mathf.Lerp(leftTime/20,progressBarTime.fillAmount, 10f * Time.deltaTime);

			Vector3 vscale = Vector3.one;
			// The pulse phase advances at a rate the curve sets from the remaining fraction of
			// time, so the timer icon can beat faster or slower as time runs out.
			timerTimer +=  maxFreqTimerSprite * animTimerSprite.Evaluate(leftTime / 20f) * Time.deltaTime;
			// Scale swings between 1 - maxScaleTimerSprite and 1 + maxScaleTimerSprite.
			vscale *= 1f + maxScaleTimerSprite * Mathf.Sin(timerTimer);
			timerSprite.localScale = vscale;

			yield return null;
		}
	}
	#endregion
	
	#region Gameplay Auxiliar Methods
	/// <summary>
	/// Directions 0 and 1 move one row down or up in index terms, and 2 and 3 move one column left
	/// or right. Off-grid moves return false before any state changes. Otherwise the step clip
	/// index toggles even when the target is an obstacle, and indexPlayer changes only when the
	/// target tile is 1 or 2. Example with scenarioLength 10 and indexPlayer 83: x = 3, y = 8;
	/// direction 0 gives 73, direction 1 gives 93, direction 2 gives 82 and direction 3 gives 84.
	/// </summary>
	public bool CanMove(int direction, out int lastTileType, out int tileType, out AudioClip sound)
	{
		sound = new AudioClip();

		int x = indexPlayer % scenarioLength;
		int y = (indexPlayer-x) / scenarioLength;

		tileType = -1;
		lastTileType = scenarioMatrix[indexPlayer];
		int nIndexPlayer;

		switch (direction)
		{
			case 0:
				if (y > 0)
					nIndexPlayer = x + scenarioLength * (y - 1);
				else
					return false;
				break;
			case 1:
				if (y < scenarioLength - 1)
					nIndexPlayer = x + scenarioLength * (y + 1);
				else
					return false;
				break;
			case 2:
				if (x > 0)
					nIndexPlayer = (x-1) + scenarioLength * y;
				else
					return false;
				break;
			case 3:
				if (x < scenarioLength - 1)
					nIndexPlayer = (x+1) + scenarioLength * y;
				else
					return false;
				break;
			default:
				nIndexPlayer = 0;
				break;
		}

		tileType = scenarioMatrix[nIndexPlayer];

		// stepNormalSounds, and each terrain entry's audios, need at least two clips because
		// indexStepSounds takes the values 0 and 1.
		if (tileType == 1)
			sound = stepNormalSounds[indexStepSounds];
		else if (tileType == 2)
			sound = stepTerrainSounds[scenarioManager.selectedScenario].audios[indexStepSounds];
		
		indexStepSounds = (indexStepSounds + 1) % 2;

		if (tileType == 1 || tileType == 2) {
			indexPlayer = nIndexPlayer;
			return true;
		} else {
			return false;
		}
	}

	public void CheckAndChangeGoal()
	{
		// The coin at the player's current cell is counted whenever CheckCoins reports true,
		// whether or not the goal is reached on this call.
		if(coinManager.CheckCoins(indexPlayer,scenarioLength)){
			GameDataSingleton.GetInstance.audioManager.Play(coinSound,Vector3.zero,false);
			numberCoinsGatheredInThisLevel++;
			totalCoins++;
		}

		if (indexPlayer == indexGoal) {
			currentComboLevel++;

			// With the default comboLevels {10,20,30,40}, goals 10, 20 and 30 raise the difficulty
			// to 1, 2 and 3. At goal 40 it reaches 4 and is clamped back to 3, the last index of
			// comboLevels.
			if(currentComboLevel == comboLevels[currentDifficultLevel]){
				currentDifficultLevel++;
			}
			
			if(currentDifficultLevel > comboLevels.Length - 1){
				currentDifficultLevel = comboLevels.Length - 1;
			}

			// This also holds when the new layout spawned no coins, because 0 equals 0.
			if(numberCoinsGatheredInThisLevel  == totalnumberCoinInThisLevel)
			{
				GameDataSingleton.GetInstance.audioManager.Play(comboSound,Vector3.zero,false);
				currentCoinLevel++;

				// The bonus uses the coin difficulty from before this goal's update below. With
				// the default secondsLevels, leftTime 17 at coin difficulty 0 becomes 19; leftTime
				// 19.5 becomes 21.5 and is clamped to 20.
				leftTime += secondsLevels[currentCoinDifficultLevel];
				leftTime = Mathf.Clamp(leftTime,0,20);

				GameObject obj = Instantiate(comboText,player.position,Quaternion.identity) as GameObject;
				Vector3 textPosition = obj.transform.localPosition;
				textPosition.y += 0.75f;
				textPosition.z = -10;
				obj.transform.localPosition = textPosition;
				obj.transform.parent = transform;
				obj.GetComponent<ComboTextScript>().SetValCombo(currentCoinLevel);
				obj.GetComponent<ComboTextScript>().StartComponent();

				obj = Instantiate(timeAdd,player.position,Quaternion.identity) as GameObject;
				textPosition = obj.transform.localPosition;
				textPosition.y += 0.4f;
				textPosition.z = -10;
				obj.transform.localPosition = textPosition;
				obj.transform.parent = transform;
				obj.GetComponent<TimeAddScript>().SetValText(secondsLevels[currentCoinDifficultLevel]);
				obj.GetComponent<TimeAddScript>().StartComponent();

				// The score bonus is coins gathered times the difficulty level: 5 coins at
				// difficulty 2 add 10 seconds, and nothing is added at difficulty 0.
				totalTime += numberCoinsGatheredInThisLevel * currentDifficultLevel;
			} 
			else
			{
				GameDataSingleton.GetInstance.audioManager.Play(goalSound,Vector3.zero,false);
				// Missing any coin resets the coin streak and its difficulty, so the next goal's
				// bonus starts again from secondsLevels[0].
				currentCoinDifficultLevel = 0;
				currentCoinLevel = 0;

				leftTime ++;
				leftTime = Mathf.Clamp(leftTime,0,20);

				GameObject obj = Instantiate(timeAdd,player.position,Quaternion.identity) as GameObject;
				Vector3 textPosition = obj.transform.localPosition;
				textPosition.y += 0.4f;
				textPosition.z = -10;
				obj.transform.localPosition = textPosition;
				obj.transform.parent = transform;
				obj.GetComponent<TimeAddScript>().SetValText(1);
				obj.GetComponent<TimeAddScript>().StartComponent();
			}
			
			// The coin streak climbs the same comboLevels thresholds as the goal count, and it
			// also stops at index 3.
			if(currentCoinLevel == comboLevels[currentCoinDifficultLevel]){
				currentCoinDifficultLevel++;
			}
			
			if(currentCoinDifficultLevel > comboLevels.Length - 1){
				currentCoinDifficultLevel = comboLevels.Length - 1;
			}

			List<int> coinIndexs = new List<int>();
			// This replaces procWorld, so the coin and pathfinding calls below work on the new
			// layout built with the updated difficulty.
			GenerateAnScenary();
			procWorld.CelullarAutomataCoins(ref coinIndexs);
			// PathFinding starts at the player's cell, takes 20 as an argument, and writes the new
			// goal index; the coin list is passed by reference.
			procWorld.PathFinding(indexPlayer,20, ref indexGoal,ref coinIndexs);

			// The count is read after PathFinding, which receives coinIndexs by reference.
			totalnumberCoinInThisLevel = coinIndexs.Count;
			numberCoinsGatheredInThisLevel =0;

			// The previous goal's coins are cleared before new ones spawn. The CheckCoins call
			// that follows discards its result, so a coin there is not counted.
			coinManager.CleanCoinsNextGoal();

			coinManager.CheckCoins(indexPlayer,scenarioLength);

			int gx = indexGoal % scenarioLength;
			int gy = (indexGoal-gx) / scenarioLength;
			// SetGoal takes the row first and then the column.
			obstaclesManager.SetGoal(gy,gx);
	
			coinManager.SpawnACoin(coinIndexs.Count,coinIndexs,scenarioLength);
		}
	}
	#endregion

	#region Scenario Auxiliar Methods
	private void ChangeScenario()
	{
		obstaclesManager.gameObject.SetActive(true);
		// The returned source is kept so UpdateLogic can stop the looping ambient sound when time
		// runs out.
		audioEnvironment = GameDataSingleton.GetInstance.audioManager.Play(environmentsSounds[scenarioManager.selectedScenario],Vector3.zero,true);
		scenarioMatrix = new int[scenarioManager.GetCurrentScenario().scenario.Length];
		originalScenarioMatrix = new int[scenarioManager.GetCurrentScenario().scenario.Length];

		for(int i = 0; i < scenarioMatrix.Length; i++)
		{
			scenarioMatrix[i] = scenarioManager.GetCurrentScenario().scenario[i];
			originalScenarioMatrix[i] = scenarioManager.GetCurrentScenario().scenario[i];
		}
		
		// The layout is read as a square: 100 cells give a side of 10. A cell count that is not a
		// perfect square leaves trailing cells outside the addressed grid.
		scenarioLength = Mathf.FloorToInt(Mathf.Sqrt(scenarioMatrix.Length));
		
		// The order matters: the generator receives indexPlayer, and goal candidates exist only
		// after GenerateAnScenary fills goalIndexes.
		SetInitialPositionPlayer();
		GenerateAnScenary();
		SetInitialPositionGoal();
		
		// Both arguments hold the same value, so ChangeOrderTransform takes its non-upward branch.
		obstaclesManager.ChangeOrderObstacles(Mathf.RoundToInt(transform.localPosition.x) + Mathf.RoundToInt(transform.localPosition.z), Mathf.RoundToInt(transform.localPosition.x) + Mathf.RoundToInt(transform.localPosition.z));
	}

	private void SetInitialPositionPlayer()
	{
		characterManager.SetCharacter();
		// The player starts in column 0 of row 8; with scenarioLength 10 that is index 80. The
		// grid therefore needs at least nine rows.
		indexPlayer = 0 + scenarioLength* 8;

		int x = indexPlayer % scenarioLength;
		int y = (indexPlayer-x) / scenarioLength;

		// Columns map to negative local x and rows to local z, the same convention
		// ObstaclesManager uses for its tiles.
		player.localPosition = new Vector3(-x, 0.65f,y);
	}

	private void SetInitialPositionGoal()
	{
		indexGoal = goalIndexes[Random.Range(0, goalIndexes.Count)];

		// This loop ends only if goalIndexes holds at least one index other than the player's.
		while(indexPlayer == indexGoal)
			indexGoal = goalIndexes[Random.Range(0, goalIndexes.Count)];

		int gx = indexGoal % scenarioLength;
		int gy = (indexGoal-gx) / scenarioLength;		
		obstaclesManager.SetGoal(gy,gx);
	}

	private void GenerateAnScenary()
	{
		ostacleIterations = obstaclesIterationsLevels[currentDifficultLevel];
		// Obstacle settings and terrain iterations come from the goal difficulty, and coin density
		// comes from the coin difficulty.
		procWorld = new ProceduralGenerationWorld(originalScenarioMatrix,scenarioMatrix,scenarioLength,indexPlayer,ostacleIterations,obstacleRandom,numberIterationsTerrain[currentDifficultLevel],terrainRandom, proportionObstaclesLeves[currentDifficultLevel], proportionCoinsLevels[currentCoinDifficultLevel]);
		procWorld.CellularAutomataTerrain();
		procWorld.CellularAutomataObstacles();

		// The visible obstacles and terrain are refreshed from the arrays after both automata have
		// run.
		obstaclesManager.SetObstacles(originalScenarioMatrix,scenarioMatrix, scenarioLength);
		obstaclesManager.SetTerrain(originalScenarioMatrix,scenarioLength);

		goalIndexes = new List<int>();
		procWorld.FilterGoals(ref goalIndexes);
	}
	
	IEnumerator InitGamePlayCoroutine()
	{
		float time = 0f;
		float maxTime = 0.5f;
		Vector3 v = Vector3.zero;
		player.transform.localScale = v;
		gameplayPanel.alpha = 0f;
		// Waiting one frame lets the zero scale and transparent panel show before the grow
		// animation begins.
		yield return null;
		
		while(time < maxTime)
		{
			v = scalingPlayer.Evaluate( time / maxTime) * Vector3.one;
			player.transform.localScale = v;
			gameplayPanel.alpha = time / maxTime;
			time += Time.deltaTime;
			yield return null;
		}

		gameplayPanel.alpha = 1f;
		player.transform.localScale = v;
		// The handle is stored so StopManager can stop exactly this loop.
		updateLogicCor = StartCoroutine(UpdateLogic());
	}
	
	IEnumerator EndGamePlayCoroutine()
	{
		float time = 0f;
		float maxTime = 2f;
		Vector3 v = Vector3.one;
		player.transform.localScale = v;
		gameplayPanel.alpha = 0.5f;
		
		while(time < maxTime)
		{
			// The shrink mirrors the spawn curve, and the panel alpha restarts from 1 on the first
			// frame.
			v = (1f-scalingPlayer.Evaluate(time / maxTime)) * Vector3.one;
			player.transform.localScale = v;
			gameplayPanel.alpha = 1f - time/maxTime;
			time += Time.deltaTime;
			yield return null;
		}
		
		// A count of 0 also passes the modulo test. In this branch onplayerdie is not posted here.
		if (GameDataSingleton.GetInstance.TotalGamesPlayed % 3 == 0 && GameDataSingleton.GetInstance.AreAdsRemoved == 0)
		{
			AdsManagerYomob.GetInstance.ShowVideo("Die-player");
			yield return new WaitForSeconds(1f);
			gameplayPanel.alpha = 0f;
			player.transform.localScale = Vector3.zero;	
			// The player is parked far off-screen and rotated half a turn about Y after the round
			// ends.
			player.localPosition = new Vector3(10000,10000,0);
			player.localRotation = Quaternion.AngleAxis(-180f,new Vector3(0,1,0));
			scenarioManager.NextScenario();
			obstaclesManager.gameObject.SetActive(false);
		}
		else{
			gameplayPanel.alpha = 0f;
			player.transform.localScale = Vector3.zero;	
			player.localPosition = new Vector3(10000,10000,0);
			player.localRotation = Quaternion.AngleAxis(-180f,new Vector3(0,1,0));
			yield return new WaitForSeconds(1f);
			scenarioManager.NextScenario();
			obstaclesManager.gameObject.SetActive(false);
			NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onplayerdie));
		}
	}
	#endregion
	
}
