/*
 * Drives a two-tap surprise box screen with two flags. The first Space press or left click hides
 * the tap prompt, shows both congratulation labels and fires the ActiveAnim trigger; later taps
 * are ignored until AnimHasFinished shows the continue prompt. The next tap then calls
 * DisableView, which fires DisableAnim, restores the starting labels and flags, and switches to
 * the score view.
 */
using UnityEngine;

public class SurpriseBoxInput : MonoBehaviour 
{
    public Animator giftBoxanimator;

    public UILabel continueLabel;
    public UILabel tapLabel;

    public UILabel congratzLabel_00;
    public UILabel congratzLabel_01;

    private bool isTapped;
    private bool isAnimFinished;

    private void Awake()
    {
        isTapped = false;
        isAnimFinished = false;
        continueLabel.enabled = false;
        tapLabel.enabled = true;
    }

    private void Update()
    {
        if (!isTapped)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
            {
                isTapped = true;
                tapLabel.enabled = false;

                congratzLabel_00.enabled = true;
                congratzLabel_01.enabled = true;

                giftBoxanimator.SetTrigger("ActiveAnim");
            }
        }
        else
        {
            if (isAnimFinished)
            {
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
                {
                    DisableView();
                }
            }
        }
    }

    public void AnimHasFinished()
    {
        continueLabel.enabled = true;
        isAnimFinished = true;
    }

    public void DisableView()
    {
        giftBoxanimator.SetTrigger("DisableAnim");

        congratzLabel_00.enabled = false;
        congratzLabel_01.enabled = false;

        // Resetting both flags lets the screen start again from the first tap the next time it is
        // shown.
        isTapped = false;
        isAnimFinished = false;
        continueLabel.enabled = false;
        tapLabel.enabled = true;

        ButtonsController.SActiveView(ViewManager.ViewNames.score);
    }
}
