using UnityEngine;


/// <summary>
/// Base for a fork rule: EvaluateFork decides whether it applies, and NextView is where it sends
/// the player when it does.
/// </summary>
public abstract class ViewForkOption : MonoBehaviour
{
    public ViewManager.ViewNames NextView;
    public abstract bool EvaluateFork();
}
