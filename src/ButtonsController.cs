/*
 * Passes view changes to the sibling ViewManager, through instance methods for UI callbacks and
 * static ones for callers without a reference.
 */
using UnityEngine;

[RequireComponent(typeof(ViewManager))]
public class ButtonsController : MonoBehaviour
{
	/// <summary>
	/// Static, so it holds the ViewManager from the latest Awake; the static methods need an Awake
	/// to have run first.
	/// </summary>
	static ViewManager viewManager;

	void Awake()
	{
		 viewManager = GetComponent<ViewManager>();
	}

	public void ActivateView(ViewManager.ViewNames name)
	{
		viewManager.ActivateView(name);
	}

    public static void SActiveView(ViewManager.ViewNames name)
    {
        viewManager.ActivateView(name);
    }

	public void ActivateLastView()
    {
        viewManager.ActivateLastView();
	}

	public static void SActivateLastView()
    {
        viewManager.ActivateLastView();
    }
}
