/*
 * Runs an endless carousel in which three panels show any number of promotions. The three are a
 * copy to the left of the original panel, the original and a copy to its right. When a panel
 * passes minPanelPosition or maxPanelPosition, it is moved one panelsDistance beyond the panel at
 * the other end, and panelIndex steps by one modulo the promotion count. UpdateInputData turns
 * mouse button 0 into touching, dragging and swipe flags. UpdatePanelsMovement reads those flags
 * to choose between following the drag, easing to rest targets and the timed auto-advance.
 * beforeMovePanelPositions holds each panel's base or target position across these modes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AlleTro;
using UIRectExtensions;

public partial class CarouselPromotionsViewController : CrossPromotionsViewController
{
	/// <summary>
	/// Must run before ResetInitialVars and UpdatePromotionsData, which index the lists it creates.
	/// </summary>
	private void InstantiatePanels()
	{
		panelsList = new List<UIPanel>();
		panelsInitPositions = new List<Vector2>();
		beforeMovePanelPositions = new Dictionary<UIPanel, Vector2>();
        afterAnimationMovePanelPositions = new Dictionary<UIPanel, Vector2>();

		//Get the limits per side , they are gonna be always the same so they can be calculated only once.
		panelOffset = initPromotionalPanel.rightAnchor.absolute;
		maxPanelPosition = initPromotionalPanel.width;
		// Example: with a width of 400 and an offset of 20, a panel wraps once it passes below
		// -390 or above 400.
		minPanelPosition = -(initPromotionalPanel.width - panelOffset / 2);

		//First Panel
		UIPanel firstPanel = Instantiate<UIPanel>(initPromotionalPanel).GetComponent<UIPanel>();
		firstPanel.name = initPromotionalPanel.name;
		firstPanel.transform.parent = initPromotionalPanel.transform.parent;
		firstPanel.transform.localScale = Vector3.one;
		firstPanel.SetAnchorPosition(Vector2.right * minPanelPosition);

		//Third Panel
		UIPanel thirdPanel = Instantiate<UIPanel>(initPromotionalPanel).GetComponent<UIPanel>();
		thirdPanel.name = initPromotionalPanel.name;
		thirdPanel.transform.parent = initPromotionalPanel.transform.parent;
		thirdPanel.transform.localScale = Vector3.one;
		// With the same numbers, the right copy starts at 410, one half offset beyond the width.
		thirdPanel.SetAnchorPosition(Vector2.right * (initPromotionalPanel.width + panelOffset / 2));

		//Add the panels to the list
		panelsList.Add(firstPanel);
		panelsList.Add(initPromotionalPanel);
		panelsList.Add(thirdPanel);
		// The initial positions are stored in left-to-right list order, and ResetInitialVars pairs
		// them back by index.
		panelsInitPositions.Add(panelsList[0].GetAnchorPosition());
		panelsInitPositions.Add(initPromotionalPanel.GetAnchorPosition());
		panelsInitPositions.Add(thirdPanel.GetAnchorPosition());
		beforeMovePanelPositions.Add(firstPanel, firstPanel.GetAnchorPosition());
		beforeMovePanelPositions.Add(initPromotionalPanel, initPromotionalPanel.GetAnchorPosition());
		beforeMovePanelPositions.Add(thirdPanel, thirdPanel.GetAnchorPosition());

		//Get the panels offset.
		panelsDistance = panelsList[1].GetAnchorPosition().x - panelsList[0].GetAnchorPosition().x;
	}

	/// <summary>
	/// Sets panelIndex to Count - 1 so that the middle panel shows promotion 0, matching pager page
	/// 0. Example: with 5 promotions the panels show 4, 0 and 1.
	/// </summary>
	private void ResetInitialVars()
	{
		//Restore initial states
		panelIndex = promotions.Count - 1;
		lastPanelIndex = panelIndex;
		dragging = false;
		initDragging = false;
		initAnimationTimer = timeToAnimate;
		initPanning = false;
        // The list is sorted by x, so the i-th panel from the left gets the i-th initial position.
        for (int i = 0; i < panelsList.Count; ++i)
        {
            panelsList[i].SetAnchorPosition(panelsInitPositions[i]);
			beforeMovePanelPositions[panelsList[i]] = panelsList[i].GetAnchorPosition();
        }

		pagerController.SetSelectedPage(0);
		UpdatePromotionsData();
	}

	private void UpdateInputData()
	{
		if (Input.GetMouseButtonDown(0))
		{
			touching = true;
            // Input.mousePosition.y is measured from the bottom of the screen. With a value of
            // 0.3, presses in the bottom 30% start no drag but still set touching, which halts the
            // automatic motion.
            if (Input.mousePosition.y / Screen.height >= minDragableScreenHeight) {
    			initInputPosition = Input.mousePosition;
    			lastDeltaInputPosition = Vector2.zero;
    			initDragging = true;
    			dragging = true;
    			draggingTime = 0;
            }
		}
		else if (Input.GetMouseButton(0) && dragging)
		{
            draggingTime += Time.deltaTime;
			touching = true;
			initDragging = false;
			auxDeltaInput = (Vector2)Input.mousePosition - initInputPosition;
            // Smaller horizontal moves leave the last kept delta unchanged, so jitter near the
            // press point does not move the panels.
            if (Mathf.Abs(auxDeltaInput.x) > minMoveToDrag) {
                lastDeltaInputPosition = auxDeltaInput;
            }
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// Example: a 150 px drag released after 0.2 s gives 750 px/s. It counts as a swipe
			// only if maxTimeToSwipe exceeds 0.2 and minSpeedToSwipe is below 750. A rightward
			// drag sets swappingLeft.
			if (dragging && draggingTime > 0 && Mathf.Abs(lastDeltaInputPosition.x) > 0 && maxTimeToSwipe > draggingTime  && Mathf.Abs(lastDeltaInputPosition.x / draggingTime) > minSpeedToSwipe)
            {
				if (lastDeltaInputPosition.x > 0)
				{
					swappingLeft = true;
				}
				else
				{
					swappingRight = true;
				}
			}
			touching = false;
			initDragging = false;
			dragging = false;
		}
        //If has not touched limit to 1 frame, if not leave it running till input true.
        else
        {
            // Swipe flags set on release are cleared on the next frame with no button activity,
            // unless UpdateSwappingPositions consumes them first.
            touching = false;
            initDragging = false;
            dragging = false;
            swappingLeft = false;
            swappingRight = false;
        }
	}

	private void UpdatePromotionsData()
	{
		// Sorts the panels left to right so the promotions are assigned in screen order:
		// panelIndex, then panelIndex + 1, then panelIndex + 2, each modulo the count. With no
		// promotions, Mod divides by zero and throws.
		panelsList.Sort(ComparePanelsOrder);

		//Set promotions path info and image per panel.
		CarouselPanelView view;
		int orderIndex = 0;
		for (int i = 0; i < panelsList.Count; ++i)
		{
			orderIndex = Mod(panelIndex + i , promotions.Count);
            view = panelsList[i].GetComponent<CarouselPanelView>();
			view.icon.mainTexture = promotions[orderIndex].icon;
			view.image.mainTexture = promotions[orderIndex].image;
			view.order = promotions[orderIndex].order;
			view.url = promotions[orderIndex].url;
			view.title = promotions[orderIndex].title;
		}
	}
	private void UpdatePager()
	{
		// Highlights the middle panel's promotion.
		pagerController.SetSelectedPage(Mod(panelIndex + 1, promotions.Count));
	}

	private void UpdatePanelsMovement()
	{
		if (initDragging)
		{
			// The first frame of a press takes priority, so the drag always starts from fresh base
			// positions.
			OnDragReset();
		}
		else if (dragging)
		{
			UpdateDraggingPanelPositions();
		}
		else if (!touching && !animationPause)
		{
			// The countdown only runs while idle. Until it expires the panels ease toward their
			// rest targets, and after that the auto-advance takes over.
			if (!CheckTimeToAnimateTimer())
			{
				UpdateSwappingPositions();
				UpdatePanningPanelPositions();
			}
			else
			{
				UpdateAnimatingPanelPositions();
			}
		}
	}
	/// <summary>
	/// Takes each panel's current position as its drag base and resets the timers, so auto-advance
	/// waits the full delay again after every touch.
	/// </summary>
	private void OnDragReset()
	{
		foreach (UIPanel currentPanel in panelsList)
		{
			beforeMovePanelPositions[currentPanel] = currentPanel.GetAnchorPosition();
		}

		initAnimationTimer = timeToAnimate;
		moveAnimationTimer = 0;
		betweenAnimationStepsTimer = timeBetweenAnimations;
		initPanning = false;
	}
	private void UpdateDraggingPanelPositions()
	{
		//Move the panels horizontally.
		foreach (UIPanel currentPanel in panelsList)
		{
			// The delta is the total since the press, not a per-frame change, so it is added to
			// the base captured by OnDragReset.
			currentPanel.SetAnchorPosition(beforeMovePanelPositions[currentPanel] + Vector2.right * lastDeltaInputPosition.x);
		}
        foreach (UIPanel currentPanel in panelsList)
        {
			if (currentPanel.GetAnchorPosition().x < minPanelPosition)
			{
				if (panelsList[panelsList.Count - 1] == GetCenteredPanel())
				{
					currentPanel.SetAnchorPosition(GetRighterPanel().GetAnchorPosition() + Vector2.right * panelsDistance);
					// The base is set back by the current delta so that, next frame, base plus the
					// same delta puts the panel where it was just placed.
					beforeMovePanelPositions[currentPanel] = currentPanel.GetAnchorPosition() - Vector2.right * lastDeltaInputPosition.x;
					// Wrapping left shifts the promotion window one step forward.
					panelIndex = Mod(panelIndex + 1, promotions.Count);
				}
			}
			else if (currentPanel.GetAnchorPosition().x > maxPanelPosition)
			{
				if (panelsList[0] == GetCenteredPanel())
				{
					currentPanel.SetAnchorPosition(GetLefterPanel().GetAnchorPosition() - Vector2.right * panelsDistance);
					beforeMovePanelPositions[currentPanel] = currentPanel.GetAnchorPosition() - Vector2.right * lastDeltaInputPosition.x;
					panelIndex = Mod(panelIndex - 1, promotions.Count);
				}
			}
        }
	}
	/// <summary>
	/// Sets each panel's rest target to its initial slot plus an offset. A swipe shorter than half
	/// a step adds a full step, so a quick flick still changes the page. Example: with a step of
	/// 390, a 100 px rightward flick shifts the targets 390 to the right.
	/// </summary>
	private void UpdateSwappingPositions()
	{
		float offset = 0f;
		//Panning after drag
		if (swappingLeft)
		{
			swappingLeft = false;
			if (Mathf.Abs(lastDeltaInputPosition.x) < panelsDistance / 2)
			{
				offset += panelsDistance;
			}
		}
		else if (swappingRight)
		{
			swappingRight = false;
			if (Mathf.Abs(lastDeltaInputPosition.x) < panelsDistance / 2)
			{
				offset += -panelsDistance;
			}
		}
		// This reduces to offset != 0 || !initPanning. Targets are recomputed on a new swipe or
		// once after each drag, because OnDragReset clears initPanning.
		if (offset != 0 || (offset == 0 && !initPanning))
		{
			initPanning = true;
			for (int i = 0; i < panelsList.Count; ++i)
			{
				beforeMovePanelPositions[panelsList[i]] = panelsInitPositions[i] + Vector2.right * offset;
			}
		}
	}
	private void UpdatePanningPanelPositions()
	{
		panelsList.Sort(ComparePanelsOrder);
		for (int i = 0; i < panelsList.Count; ++i)
		{
			// An exponential ease. Example: at 60 fps with a multiplier of 6, each frame covers
			// 10% of the remaining gap.
			panelsList[i].SetAnchorPosition(Vector2.Lerp(panelsList[i].GetAnchorPosition(), beforeMovePanelPositions[panelsList[i]], Time.deltaTime * panningSpeedMultiplier));
			if (Vector2.Distance(panelsList[i].GetAnchorPosition(), beforeMovePanelPositions[panelsList[i]]) <= 3.0f)
			{
				// Within 3 units, an extra 60% lerp closes the slow tail of the ease.
				panelsList[i].SetAnchorPosition(Vector2.Lerp(panelsList[i].GetAnchorPosition(), beforeMovePanelPositions[panelsList[i]], 0.6f));
			}
		}

        panelsList.Sort(ComparePanelsOrder);
        foreach (UIPanel currentPanel in panelsList)
        {
			if (currentPanel.GetAnchorPosition().x < minPanelPosition)
			{
				if (panelsList[panelsList.Count - 1] == GetCenteredPanel())
				{
					// The target moves with the panel, keeping one step's spacing from the
					// rightmost panel's target.
					beforeMovePanelPositions[currentPanel] = beforeMovePanelPositions[GetRighterPanel()] + Vector2.right * panelsDistance;
					currentPanel.SetAnchorPosition(GetRighterPanel().GetAnchorPosition() + Vector2.right * panelsDistance);
					panelIndex = Mod(panelIndex + 1, promotions.Count);
				}
			}
			else if (currentPanel.GetAnchorPosition().x > maxPanelPosition)
			{
				if (panelsList[0] == GetCenteredPanel())
				{
					beforeMovePanelPositions[currentPanel] = beforeMovePanelPositions[GetLefterPanel()] - Vector2.right * panelsDistance;
					currentPanel.SetAnchorPosition(GetLefterPanel().GetAnchorPosition() - Vector2.right * panelsDistance);
					panelIndex = Mod(panelIndex - 1, promotions.Count);
				}
			}
        }
	}

	/// <summary>
	/// Once the timer reaches zero this keeps returning true, because it keeps counting down until
	/// OnDragReset or ResetInitialVars refills it.
	/// </summary>
	private bool CheckTimeToAnimateTimer()
	{
		initAnimationTimer -= Time.deltaTime;
		if (initAnimationTimer <= 0f)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Alternates two phases. While moveAnimationTimer is zero, it waits timeBetweenAnimations.
	/// Then it moves every panel one step left over animationTimeStep along animateCarouselCurve.
	/// </summary>
	private void UpdateAnimatingPanelPositions()
	{

		if (moveAnimationTimer == 0f)
		{
			if (betweenAnimationStepsTimer <= 0f)
			{
				moveAnimationTimer = animationTimeStep;
                foreach (UIPanel currentPanel in panelsList)
                {
                    beforeMovePanelPositions[currentPanel] = currentPanel.GetAnchorPosition();
                    afterAnimationMovePanelPositions[currentPanel] = currentPanel.GetAnchorPosition() - Vector2.right * panelsDistance;
                }
			}
			else
			{
				betweenAnimationStepsTimer -= Time.deltaTime;
			}
		}
		 else
		{
			moveAnimationTimer -= Time.deltaTime;
			if (moveAnimationTimer <= 0f)
			{
				// The clamp comes before the lerp below, so the last frame evaluates the curve at
				// 1 and lands exactly on the end positions.
				moveAnimationTimer = 0f;
				betweenAnimationStepsTimer = timeBetweenAnimations;
			}
			foreach (UIPanel currentPanel in panelsList)
            {
                // Example: with a 0.5 s step and 0.2 s left, the curve is evaluated at 0.6.
                currentPanel.SetAnchorPosition(Vector2.Lerp(beforeMovePanelPositions[currentPanel], afterAnimationMovePanelPositions[currentPanel], animateCarouselCurve.Evaluate(1 - moveAnimationTimer / animationTimeStep)));
            }
			panelsList.Sort(ComparePanelsOrder);
            foreach (UIPanel currentPanel in panelsList)
            {
				if (currentPanel.GetAnchorPosition().x < minPanelPosition)
				{
					if (panelsList[panelsList.Count - 1] == GetCenteredPanel())
					{
						beforeMovePanelPositions[currentPanel] = beforeMovePanelPositions[GetRighterPanel()] + Vector2.right * panelsDistance;
						// Both ends of a wrapped panel's path are shifted, so its remaining motion
						// matches the other panels.
						afterAnimationMovePanelPositions[currentPanel] = afterAnimationMovePanelPositions[GetRighterPanel()] + Vector2.right * panelsDistance;
						currentPanel.SetAnchorPosition(GetRighterPanel().GetAnchorPosition() + Vector2.right * panelsDistance);
						panelIndex = Mod(panelIndex + 1, promotions.Count);
					}
				}
				else if (currentPanel.GetAnchorPosition().x > maxPanelPosition)
				{
					if (panelsList[0] == GetCenteredPanel())
					{
						beforeMovePanelPositions[currentPanel] = beforeMovePanelPositions[GetLefterPanel()] - Vector2.right * panelsDistance;
						afterAnimationMovePanelPositions[currentPanel] = afterAnimationMovePanelPositions[GetLefterPanel()] - Vector2.right * panelsDistance;
						currentPanel.SetAnchorPosition(GetLefterPanel().GetAnchorPosition() - Vector2.right * panelsDistance);
						panelIndex = Mod(panelIndex - 1, promotions.Count);
					}
				}
            }
		}
	}
	private UIPanel GetCenteredPanel()
	{
		float smallestDistanceToCenter = float.MaxValue;
		UIPanel centeredPanel = null;
		foreach (UIPanel currentPanel in panelsList)
		{
			// The candidate gets panelOffset / 2 added, but the stored distance does not. A later
			// panel must therefore be closer by more than half the offset to win. Example: with an
			// offset of 20, a panel at 0 does not replace an earlier one at 5.
			if (Mathf.Abs(currentPanel.GetAnchorPosition().x) + panelOffset / 2 < smallestDistanceToCenter)
			{
				centeredPanel = currentPanel;
				smallestDistanceToCenter = Mathf.Abs(currentPanel.GetAnchorPosition().x);
			}
		}
		return centeredPanel;
	}
	private UIPanel GetLefterPanel()
	{
		float smallestPosition = float.MaxValue;
		UIPanel lefterPanel = null;
		foreach (UIPanel currentPanel in panelsList)
		{
			if (currentPanel.GetAnchorPosition().x < smallestPosition)
			{
				lefterPanel = currentPanel;
                smallestPosition = currentPanel.GetAnchorPosition().x;
			}
		}
		return lefterPanel;
	}
	private UIPanel GetRighterPanel()
	{
		float biggestPosition = float.MinValue;
		UIPanel righterPanel = null;
		foreach (UIPanel currentPanel in panelsList)
		{
			if (currentPanel.GetAnchorPosition().x > biggestPosition)
			{
				righterPanel = currentPanel;
				biggestPosition = currentPanel.GetAnchorPosition().x;
			}
		}
		return righterPanel;
	}

	private void SortPromotions()
	{
		//Init the sorting
		for (int i = 0; i < promotions.Count; ++i)
		{
			CarouselPromotion auxPromo = promotions[i];
			// Range with int arguments excludes the maximum, so index falls in [i, Count - 1],
			// which gives a Fisher–Yates shuffle.
			int index = UnityEngine.Random.Range (i, promotions.Count);
			promotions [i] = promotions [index];
			promotions [index] = auxPromo;
		}
		// List.Sort is not stable, so promotions that share an order value keep the random
		// relative order from the shuffle.
		promotions.Sort((iPromo1, iPromo2) => iPromo1.order.CompareTo(iPromo2.order));
	}

	private int ComparePanelsOrder(UIPanel panelA, UIPanel panelB)
	{
		// An ascending x comparison, so sorting puts the panels from left to right.
		return panelA.GetAnchorPosition().x.CompareTo(panelB.GetAnchorPosition().x);
	}

	//This Mod function its due to the lack of functionality for negative numbers in the normal one, it returns number only if the number
	//is greater than 0, else n is added as much times as necesary to achieve it.
	private int Mod(int number, int n)
	{
		// C#'s % keeps the sign of the dividend, so -1 % 5 gives -1, which becomes 4 below. A zero
		// n throws.
		int result = number % n;
		if (result < 0)
		{
			return result + n;
		}
		return result;
	}
}
