/*
 * Runs one level as a small state machine driven by notifications. EnableLogic enters starting,
 * which waits timeToStartPlaying, then switches to playing, enables the InputController and posts
 * onstartgame. A player death leads straight to loseGame, or with hasContinueForFree to
 * continueforfree until a true or false answer arrives; pause on and off toggle input, with a
 * delay on return. Win and lose both lock gameplay, update the game counters, wait, and then open
 * the current view's next default view. Input stays off outside playing, and DisableLogic cancels
 * the delayed steps, which run as coroutines.
 */
using UnityEngine;
using System.Collections;

public class CoreLogic : MonoBehaviour
{
    [Space(20)]
    public LevelState currentLevelState;

    [Range(0,10)]
    [Space(20)]
    public float timeToCloseIfLose;
    [Space(5)]
    [Range(0, 10)]
    public float timeToCloseIfWin;

    [Range(0, 10)]
    [Space(5)]
    public float timeToStartPlaying;

    [Space(5)]
    [Range(0,10)]
    public float timeAfterPause;

    [Range(0, 10)]
    [Space(5)]
    public float timeAfterContinueForFree;

    [Header("Has continue for 'free'?")]
    public bool hasContinueForFree;

    public enum LevelState
    {
        nogame,
        starting,
        playing, 
        loseGame,
        winGame,
        pauseGame,
        continueforfree
    }

    /// <summary>
    /// Must sit on the same GameObject. Awake disables it, so no input is read before StartGame
    /// finishes.
    /// </summary>
    protected InputController inputController;

    //Notifications
    protected Notification OnStartLevel, OnLoseGame, OnReturnFromPause, OnContinueForFree, OnReturnFromContinue;

    protected void Awake()
    {
        OnStartLevel = new Notification(NotificationTypes.onstartgame);
        OnLoseGame = new Notification(NotificationTypes.onlosegame);
        OnReturnFromPause = new Notification(NotificationTypes.onreturntofrompause);
        OnContinueForFree = new Notification(NotificationTypes.onenablecontinueforfree);
        OnReturnFromContinue = new Notification(NotificationTypes.onreturnfromcontinue);

        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnPlayerDie), NotificationTypes.onplayerdie);
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnWinGame), NotificationTypes.onwingame);
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnPauseGameOn), NotificationTypes.onpausegameon);
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnPauseGameOff), NotificationTypes.onpausegameoff);
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnContinueForFreeTrue), NotificationTypes.oncontinueforfreetrue);
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnContinueForFreeFalse), NotificationTypes.oncontinueforfreefalse);

        inputController = GetComponent<InputController>();
        inputController.enabled = false;
    }

    public void DisableLogic()
    {
        // Disabling a MonoBehaviour does not stop its coroutines, so pending waits are cancelled
        // first; otherwise StartGame or a resume could re-enable input after shutdown.
        StopAllCoroutines();
        inputController.enabled = false;
        Action(LevelState.nogame);
        this.enabled = false;
    }

    public void EnableLogic()
    {
        Action(LevelState.starting);
        this.enabled = true;
    }

    /// <summary>
    /// Sets the state and runs its side effects. Starting and the two end states launch coroutines,
    /// while the other cases only record the state; any value without a case, such as nogame, ends
    /// as nogame.
    /// </summary>
    private void Action(LevelState nextState)
    {
        currentLevelState = nextState;

        switch (nextState)
        {
            case LevelState.pauseGame:
                currentLevelState = LevelState.pauseGame;
                break;

            case LevelState.continueforfree:

                currentLevelState = LevelState.continueforfree;
                break;

            case LevelState.starting:

                currentLevelState = LevelState.starting;
                StartCoroutine(StartGame());
                break;

            case LevelState.playing:

                currentLevelState = LevelState.playing;
                break;

            case LevelState.winGame:

                currentLevelState = LevelState.winGame;
                LockGameplay();
                StartCoroutine(CloseView(true));
                break;

            case LevelState.loseGame:
                currentLevelState = LevelState.loseGame;
                LockGameplay();
                StartCoroutine(CloseView(false));
                break;

            default:
                currentLevelState = LevelState.nogame;
                break;
        }
    }

    /// <summary>
    /// Adds the finished game to the total and session counters; the free-coins and video counters
    /// advance only while their flags are 0. Saves right away, so the counts survive leaving the
    /// level.
    /// </summary>
    private void LockGameplay()
    {
        inputController.enabled = false;

        GameDataSingleton.GetInstance.TotalGamesPlayed++;
        GameDataSingleton.GetInstance.GamesPlayedSession++;

        if (GameDataSingleton.GetInstance.CanRecieveFreeCoins == 0)
        {
            GameDataSingleton.GetInstance.GamesPlayedAfterFreeCoins++;
        }

        if(GameDataSingleton.GetInstance.CanSeeNewVideo == 0)
        {
            GameDataSingleton.GetInstance.GamesPlayedAfterVideo++;
        }

        GameDataSingleton.GetInstance.SaveData();
    }

    private IEnumerator CloseView(bool gameWon)
    {
        // Example: with timeToCloseIfWin 2 at level time 10 s, a win closes the view at 12 s; a
        // loss uses timeToCloseIfLose instead.
        float time = Time.timeSinceLevelLoad + timeToCloseIfWin;

        if (!gameWon)
        {
            time = Time.timeSinceLevelLoad + timeToCloseIfLose;
        }

        while (Time.timeSinceLevelLoad < time)
        {
            // Checks the deadline about once per frame.
            yield return new WaitForSeconds(0);
        }

        if (!gameWon)
        {
            // Only a loss posts onlosegame here, after the delay; a win posts nothing before the
            // view switch.
            NotificationCenter.defaultCenter.postNotification(OnLoseGame);
        }

        ButtonsController.SActiveView(ViewManager.CurrentView.nextDefaultView);
    }

    /// <summary>
    /// The state becomes playing before input is enabled and onstartgame is posted, so listeners
    /// already see playing.
    /// </summary>
    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(timeToStartPlaying);

        Action(LevelState.playing);
        inputController.enabled = true;
        NotificationCenter.defaultCenter.postNotification(OnStartLevel);
    }

    private IEnumerator FinishPausetime()
    {
        yield return new WaitForSeconds(timeAfterPause);

        inputController.enabled = true;
        NotificationCenter.defaultCenter.postNotification(OnReturnFromPause);
        Action(LevelState.playing);
    }

    private IEnumerator ContinueForFreeWaitingTime()
    {
        yield return new WaitForSeconds(timeAfterContinueForFree);

        inputController.enabled = true;
        NotificationCenter.defaultCenter.postNotification(OnReturnFromContinue);
        Action(LevelState.playing);
    }

    /// <summary>
    /// Received when player dies
    /// </summary>
    private void OnPlayerDie(Notification note)
    {
        // Input stays off while the continue offer is shown. OnContinueForFreeTrue resumes after
        // timeAfterContinueForFree, and OnContinueForFreeFalse ends the game in loseGame.
        if (hasContinueForFree)
        {
            Action(LevelState.continueforfree);
            inputController.enabled = false;
            NotificationCenter.defaultCenter.postNotification(OnContinueForFree);
        }
        else
        {
            Action(LevelState.loseGame);
        }
    }

    /// <summary>
    /// Received when a game is won
    /// </summary>
    private void OnWinGame(Notification note)
    {
        Action(LevelState.winGame);
    }

    private void OnPauseGameOn(Notification note)
    {
        inputController.enabled = false;
        Action(LevelState.pauseGame);
    }

    /// <summary>
    /// Input and the playing state come back only after timeAfterPause.
    /// </summary>
    private void OnPauseGameOff(Notification note)
    {
        StartCoroutine(FinishPausetime());
    }

    private void OnContinueForFreeTrue(Notification note)
    {
        StartCoroutine(ContinueForFreeWaitingTime());
    }

    private void OnContinueForFreeFalse(Notification note)
    {
        Action(LevelState.loseGame);
    }
}
