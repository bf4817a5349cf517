/*
 * Runs a slide-in carousel of cross-promotions built on NGUI panels. NotifyInitialized picks a
 * layout from the screen shape and notes any show-on-start request, and NotifyLoadedPromotions
 * later fills the pages, the pager and the show button. ShowView and HideView animate the panel
 * through MoveUIPanel, and inMainPanelTransition blocks a second transition until the end callback
 * clears it. Update drives input and page movement only after a show has finished and only when
 * more than one promotion is loaded. A static show-on-start flag lets the first instance's load
 * ask for an automatic show and tell a waiting caller whether it happened.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AlleTro;
using UIRectExtensions;

public partial class CarouselPromotionsViewController : CrossPromotionsViewController
{
    public delegate void NotifyCarouselShownOnStart(bool shown);

    /// <summary>
    /// Option string in the loaded promotion that requests the automatic show, which then waits
    /// SHOW_ON_START_DELAY seconds (4.5).
    /// </summary>
    public static string SHOW_ON_START_KEY = "SHOW_ON_START";
    public static float SHOW_ON_START_DELAY = 4.5f;

	/// <summary>
	/// These are static, so they outlive a single instance: timesInitialized counts every
	/// NotifyInitialized call across all instances.
	/// </summary>
	public static bool mustShowOnStart = false;
	public static int timesInitialized = 0;

    //Promtional panel data.
    [Space(2.0f)]
    [Header("Generic vars")]
	public GameObject showButton;

    public UIPanel mainPanelPortrait;
    public UIPanel mainPanelPortraitSmall;
    public UIPanel mainPanelLandscape;
	private UIPanel mainPanel;
	private CarouselPagerController pagerController;
	private UIPanel initPromotionalPanel;
	private List<CarouselPromotion> promotions;
	private bool hasBeenShowed = false;
    /// <summary>
    /// Starts true, so ShowView and HideView do nothing until NotifyInitialized has finished.
    /// </summary>
    private bool inMainPanelTransition = true;
	/// <summary>
	/// Set when a show-on-start check arrives before promotions have loaded, so that
	/// NotifyLoadedPromotions can carry out the show.
	/// </summary>
	private bool showOnLoadIfMustShowOnStart = false;
	private NotifyCarouselShownOnStart notifyShownOnStart;

	//Main panel move data.
	private Vector2 hidePosition;
	private Vector2 showPosition;

    [Space(2.0f)]
    [Header("Main panel vars")]
	public float mainPanelShowTime;
	public AnimationCurve mainPanelShowCurve;
	public float mainPanelHideTime;
	public AnimationCurve mainPanelHideCurve;

	//Input data.
	private bool touching;
	private bool initDragging;
	private bool dragging;
	private Vector2 auxDeltaInput;
	private Vector2 initInputPosition;
	private Vector2 lastDeltaInputPosition;
    /// <summary>
    /// A drag only counts once the last horizontal delta exceeds minMoveToDragFlag, in either
    /// direction.
    /// </summary>
    public bool isDragging { get { return dragging && Mathf.Abs(lastDeltaInputPosition.x) > minMoveToDragFlag; } }
	private float draggingTime;
	private bool swappingLeft;
	private bool swappingRight;
	private bool animationPause = false;

    [Space(2.0f)]
    [Header("Input vars")]
    public float minDragableScreenHeight;
	public float minMoveToDrag;
    public float minMoveToDragFlag;
    public float maxTimeToSwipe;
	public float minSpeedToSwipe;
	public float panningSpeedMultiplier;

	//Animation data.
	private float initAnimationTimer;
	private float moveAnimationTimer;
	private float betweenAnimationStepsTimer;

    [Header("Animation vars")]
    [Space(2.0f)]
    public AnimationCurve animateCarouselCurve;
	public float timeToAnimate;
	public float animationTimeStep;
	public float timeBetweenAnimations;

	//Panels data.
	private Dictionary<UIPanel, Vector2> afterAnimationMovePanelPositions;
	private float maxPanelPosition;
	private float minPanelPosition;
	private float panelsDistance;
	private float panelOffset;
	private float lastPanelIndex;
	private int panelIndex;
	private List<UIPanel> panelsList;
	private List<Vector2> panelsInitPositions;
	private Dictionary<UIPanel, Vector2> beforeMovePanelPositions;
	private bool initPanning;

	protected override void NotifyInitialized()
	{
		//Set main panel
		if (Screen.width > Screen.height) {
			mainPanel = mainPanelLandscape;
		} else {
            // Landscape is any screen wider than tall. Portrait screens narrower than 750 pixels
            // use the small layout, so a 720 x 1280 screen gets mainPanelPortraitSmall.
            if (Screen.width >= 750) {
                mainPanel = mainPanelPortrait;
            } else {
                mainPanel = mainPanelPortraitSmall;
            }
		}
		// The panel is activated before the lookups because GetComponentInChildren skips inactive
		// objects by default, and the anchors must resolve against the chosen layout.
		mainPanel.gameObject.SetActive(true);
		//After anchoring recalculate the size
		initPromotionalPanel = mainPanel.transform.FindChild("CarouselPromotionsPanels").FindChild("Panel").GetComponent<UIPanel>();
		pagerController = mainPanel.GetComponentInChildren<CarouselPagerController>();
		showButton.SetActive(false);
		mainPanel.ResetAndUpdateAnchors();
		initPromotionalPanel.ResetAndUpdateAnchors();

		//Create 3 panels to be able to spin the carousel as many times as the user wants.
		InstantiatePanels();

		//Get main panel positions for movement , always the same.
		showPosition = Vector2.zero;
		// Hiding moves the panel one width to the right, just off-screen; the show animation then
		// lerps it back to zero.
		hidePosition = Vector2.right * mainPanel.width;
		mainPanel.SetAnchorPosition(hidePosition);
		mainPanel.gameObject.SetActive(false);
		mainPanel.gameObject.SetActive(true);

		//Finish init.
        inMainPanelTransition = false;

		initPanning = false;
        initDragging = false;
        dragging = false;
        touching = false;

		timesInitialized++;
		// At this point promotions are still null because Start requests them afterwards. Unless
		// an earlier instance left mustShowOnStart set, this call only records that the load
		// should show the carousel.
		ShowIfMustShowOnStart(null);
	}

	protected override void NotifyLoadedPromotions(Promotions loadedPromotion)
	{
		if (loadedPromotion != null && loadedPromotion.IsValidPromotion<CarouselPromotion>())
		{
			//Store CrossPromotions, that are despendent of Parse.com
			promotions = loadedPromotion.GetPromotionList<CarouselPromotion>();
			SortPromotions();

			//Initialize carousel pager.
			pagerController.Initialize(promotions.Count);

			//Set show button true.
			showButton.SetActive(true);

			//Update Promotional path info and images.
			panelIndex = promotions.Count - 1;
			UpdatePromotionsData();

			//If only one promotion carousel is unecessary
			if (promotions.Count == 1)
			{
				pagerController.gameObject.SetActive(false);
			}

			// Only the first instance ever initialized reads the show-on-start option; later
			// instances ignore it.
			if (timesInitialized == 1)
			{
				if (loadedPromotion.options != null && loadedPromotion.options.Contains(SHOW_ON_START_KEY))
				{
					mustShowOnStart = true;
					if (showOnLoadIfMustShowOnStart)
					{
						ShowIfMustShowOnStart(notifyShownOnStart);
					}
				}
				else if (notifyShownOnStart != null)
				{
					// Without the option, the waiting caller learns that no show will happen, and
					// its callback is dropped.
					notifyShownOnStart(false);
					notifyShownOnStart = null;
				}
			}
		}
	}

	private void Update()
	{
        if (!inMainPanelTransition && mainPanel.gameObject.activeSelf && hasBeenShowed && promotions.Count > 1)
		{
			UpdateInputData();
			UpdatePanelsMovement();
			// Page data and the pager refresh only on frames where the index has changed.
			if (lastPanelIndex != panelIndex)
			{
				lastPanelIndex = panelIndex;
				UpdatePromotionsData();
				UpdatePager();
			}
		}
	}

	//To show and dissapear have to send the From - To positions , while the Time - Curve stays always the same.
	public void ShowView()
	{
        // Also allowed while the panel is active but has never finished showing, which is the
        // state NotifyInitialized leaves it in, off-screen.
        if (!inMainPanelTransition && (!mainPanel.gameObject.activeSelf || !hasBeenShowed))
		{
            inMainPanelTransition = true;
			mainPanel.gameObject.SetActive(true);

			ResetInitialVars();

            StartCoroutine(MoveUIPanel(mainPanel, hidePosition, showPosition, mainPanelShowTime, mainPanelShowCurve, NotifyEndShow));

			// Clears the game-opened mark so that closing without a choice logs "None".
			CrossPromotionsExternal.OpenCarousel();
		}
	}

	public void ShowIfMustShowOnStart(NotifyCarouselShownOnStart carouselShownEvent)
	{
		notifyShownOnStart = carouselShownEvent;
		if (mustShowOnStart)
		{
			mustShowOnStart = false;
			showOnLoadIfMustShowOnStart = false;
			if (!mainPanel.gameObject.activeSelf || !hasBeenShowed)
			{
				// The caller hears true as soon as the delayed show is scheduled, before the panel
				// moves. If the panel is already shown, it hears false.
				StartCoroutine(ShowDelayed(SHOW_ON_START_DELAY));
				if (notifyShownOnStart != null)
				{
					notifyShownOnStart(true);
				}
			}
			else if (notifyShownOnStart != null)
			{
				notifyShownOnStart(false);
			}
		}
		else if (promotions == null)
		{
			// The request is kept, together with its callback, until NotifyLoadedPromotions knows
			// whether the option is set.
			showOnLoadIfMustShowOnStart = true;
		}
		else if (notifyShownOnStart != null)
		{
			notifyShownOnStart(false);
		}
	}

	private IEnumerator ShowDelayed(float time)
	{
		yield return new WaitForSeconds(time);
		ShowView();
	}

	public bool IsActive()
	{
		return mainPanel != null && mainPanel.gameObject.activeSelf && hasBeenShowed;
	}

	public void HideView()
	{
        // Hiding needs only an active panel, so a show that is still waiting on its delay can be
        // hidden.
        if (!inMainPanelTransition && mainPanel.gameObject.activeSelf)
		{
            inMainPanelTransition = true;
            StartCoroutine(MoveUIPanel(mainPanel, showPosition, hidePosition, mainPanelHideTime, mainPanelHideCurve, NotifyEndHide));
			CrossPromotionsExternal.CloseCarousel();
		}
	}
	public void NotifyEndShow()
	{
        inMainPanelTransition = false;
		hasBeenShowed = true;
	}
	public void NotifyEndHide()
	{
		inMainPanelTransition = false;
		mainPanel.gameObject.SetActive(false);
	}

    public delegate void NotifyEndMovementCallback();

	public IEnumerator MoveUIPanel(UIPanel panel, Vector2 positionFrom, Vector2 positionTo, float time, AnimationCurve curve, NotifyEndMovementCallback callback)
	{
        // The timer counts down from time to 0, so the curve is sampled from 0 to 1. With time 0.5
        // and a 0.1 s frame, the timer becomes 0.4 and the curve is evaluated at 0.2. Clamping the
        // timer at 0 puts the last frame exactly on positionTo.
        float timer = time;
        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            if (timer < 0f)
            {
                timer = 0f;
            }
            panel.SetAnchorPosition(Vector2.Lerp(positionFrom, positionTo, curve.Evaluate(1 - timer / time)));
            yield return null;
        }
        // If time is 0 or less, the loop is skipped and the callback runs without moving the
        // panel.
        callback();
        yield break;
	}

	public void ShowPromotionGame(string title, int order, string url)
	{
		// OpenCarouselPromotionGame calls OnShowingGameClosed right after the store request, so
		// this pause ends immediately.
		animationPause = true;
		CrossPromotionsExternal.OpenCarouselPromotionGame(title, order, url, OnShowingGameClosed);
	}

	public void OnShowingGameClosed()
	{
		animationPause = false;
	}
}
