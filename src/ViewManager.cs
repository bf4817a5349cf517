using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches screens: it keeps the managed views, the current and previous view, and announces every
/// change.
/// </summary>
[RequireComponent(typeof(ButtonsController))]
public class ViewManager : MonoBehaviour
{
    public enum ViewNames{
		warmup,
		mainmenu,
		gameplay,
		shop,
        score,
        gacha,
        noads,
        dropdown,
        crosspromo,
        surprisebox,
        scorebanner,
        beforesurprisebox,
        beforeshop,
        wechat,
        total
    }

    [Tooltip("La primera view que se activará si no hay warmup views")]
    public ViewNames firstView;

    [Tooltip("GameObjet que contiene todas las views")]
	public GameObject rootFolder;
    [HideInInspector]
    public List<View> warmupViews;

    [HideInInspector]
    public List<View> gameViews;

	/// <summary>
	/// Static so the static getters can read them. They are shared by every ViewManager.
	/// </summary>
	static View currentView;
	static View lastView;
	IntNotification OnViewChanged;

	#region MonoBehaviour
	void Awake()
	{
        OnViewChanged = new IntNotification(NotificationTypes.onviewchanged, 0);
	}

	void Start()
	{
		ConfigureViews();

		GetWarmUpViews();

        // Only the first warmup view is put into gameViews. The rest wait and are added one at a
        // time by ChangeWarmUpView.
        if (warmupViews.Count > 0)
        {
            gameViews.Add(warmupViews[0]);
            warmupViews.RemoveAt(0);
            ActivateView(ViewNames.warmup);
        }
        else
        {
            ActivateView(firstView);
        }
	}
	#endregion

	/// <summary>
	/// Only direct children of rootFolder with inGame set are managed. IDs are the list positions
	/// at this moment, and every view starts inactive.
	/// </summary>
	void ConfigureViews(){

		foreach( Transform child in rootFolder.transform ){
			//Es parte del ingamehud
			View possibleChild = child.GetComponent<View>();

			if( possibleChild && possibleChild.inGame ){
				gameViews.Add(possibleChild);
			}
		}

		for (int i = 0; i < gameViews.Count; i++)
        {
			if (gameViews[i].inGame) {
				 gameViews[i].ID = i;
                 gameViews[i].Active = false;
			}
		}
	}

	/// <summary>
	/// Takes every warmup view out of gameViews. onlyFirstTime views are dropped once a game has
	/// been played, and the others are queued in order. i-- keeps the index right after RemoveAt.
	/// </summary>
	void GetWarmUpViews(){
		for (int i = 0; i < gameViews.Count; i++)
        {
            if (gameViews[i].viewName == ViewNames.warmup)
            {
                // A view named warmup must carry a WarmUpView.
                if(gameViews[i].GetComponent<WarmUpView>().onlyFirstTime
                  && GameDataSingleton.GetInstance.TotalGamesPlayed > 0)
                {
                    gameViews[i].Active = false;
                }
                else
                {
                    warmupViews.Add(gameViews[i]);
                }

                gameViews.RemoveAt(i);
				i--;
            }
		}
	}


    public void ActivateView(ViewNames name)
    {
        bool hasView = false;
        int viewID = 0;

        // Forks come from the view being left, and are skipped on the first activation when there
        // is no current view yet.
        if (currentView != null) // Cuando ya no sea el primer inicio de la aplicación
        {
            CheckIfNextViewNeedsFork(ref name);
        }

        // Matches the first view with that name, which a fork may have changed.
        for (int i = 0; i < gameViews.Count; i++)
        {
            if (gameViews[i].viewName == name)
            {
                hasView = true;
                viewID = i;
                break;
            }
        }

        	// When no view has the name, the current view stays on and the view at position 0 is
        	// also turned on. currentView and lastView are left unchanged, but on the first
        	// activation the view at position 0 becomes the current one.
        	if (!hasView)
            {
                if (currentView == null)
                    currentView = gameViews[viewID];
                currentView.Active = true;
                gameViews[viewID].Active = true;
            }
            else
            {
                if (currentView != null) // Cuando ya no sea el primer inicio de la aplicación
                {
                    currentView.Active = false;
                }

                // lastView moves only on a real switch, so repeated ActivateLastView calls go back
                // and forth between two views.
                lastView = currentView;
                currentView = gameViews[viewID];
                currentView.Active = true;
            }


        // Mandamos un mensaje para que todos los "desactiven" todas las vistas a excepciones de los compatibles con la actual
        OnViewChanged.varInt = (int)currentView.viewName;
        NotificationCenter.defaultCenter.postNotification(OnViewChanged);
	}

    /// <summary>
    /// Drops the current warmup from gameViews and adds the next queued one. It does not activate
    /// it.
    /// </summary>
    public void ChangeWarmUpView()
    {
        // Quitamos de las game views
        if (currentView != null && currentView.viewName == ViewNames.warmup)
        {
            gameViews.Remove(currentView);
        }

        if (warmupViews.Count > 0)
        {
            gameViews.Add(warmupViews[0]);
            warmupViews.RemoveAt(0);
        }
    }


    /// <summary>
    /// Ask for extra conditions to see if show view or not.
    /// </summary>
    void CheckIfNextViewNeedsFork( ref ViewNames newViewName )
    {
        ViewForkManager viewForkManager = currentView.GetComponent<ViewForkManager>();

		if (viewForkManager != null)
        {
			viewForkManager.EvaluateForkOptions( ref newViewName );
		}
    }

    /// <summary>
    /// Needs at least one switch since start, because lastView is set only then.
    /// </summary>
    public void ActivateLastView()
    {
		ActivateView(lastView.viewName);
	}

	#region Getters y setters
	public static View LastView
	{
		get
        {
			return lastView;
		}
	}

	public static View CurrentView
	{
		get
        {
			return currentView;
		}
	}
	#endregion
}
