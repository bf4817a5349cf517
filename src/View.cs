/*
 * Base class for a UI screen. Each view listens for the onviewchanged notification that
 * ViewManager posts. It turns its own GameObject on when the notified view is itself or listed in
 * compatibleViews, and off otherwise. Subclasses override Awake, OnEnable and OnDisable and call
 * the base versions.
 */
using UnityEngine;

public class View : MonoBehaviour
{

    [Header("Propiedades de View")]
    public ViewManager.ViewNames viewName;
    public bool inGame;

	bool active;
	int id;
    int enabledTimes;

    [Tooltip("Views con las que es compatible esta view. Si se activa una view que está en esta lista, esta view no se desactivará.")]
    [Space(20)]
	public ViewManager.ViewNames[] compatibleViews;

    
    [Header("La vista que se cargara por defecto al cerrar esta")]
    public ViewManager.ViewNames nextDefaultView;

    #region MonoBehaviour
    protected virtual void Awake() //Se agrega el notification listener
    {


        // A subclass that overrides Awake must call base.Awake or register the listener itself, as
        // WarmUpView does, or it will never follow view changes.
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(this.OnViewChanged), NotificationTypes.onviewchanged);
    }


    protected virtual void Start(){

    }
    #endregion

    #region Distpatchers
    protected virtual void OnViewChanged(Notification note)
	{
		// The notification is taken as an IntNotification whose varInt holds a ViewNames value
		// cast to int.
		IntNotification nt = note as IntNotification;

		// A compatible match wins and returns early, keeping this view on even when the notified
		// view is a different one.
		for (int i = 0; i < compatibleViews.Length; i++)
		{
			if (compatibleViews[i] == (ViewManager.ViewNames)nt.varInt)
			{
				Active = true;
				return;
			}
		}

		if (nt.varInt == (int)viewName) { //Si la nueva va es esta
			Active = true;
		}
		else {
			Active = false;
		}
    }
    #endregion

    #region Funciones hijas
    public virtual void OnDisable()
    {
    }

    public virtual void OnEnable()
    {
        // Counts enables, so subclasses must call base.OnEnable for the count to advance.
        enabledTimes++;
    }
    #endregion

    #region Region setters y getters
    public bool Active
	{
		get{
			return active;
		}
		set{
			// Setting Active also turns the GameObject on or off, which makes Unity call OnEnable
			// or OnDisable on this view.
			active = value;
			gameObject.SetActive(value);
		}
	}

	public int ID
	{
		get{
			return id;
		}
		set{
			id = value;
		}
	}

    public int EnabledTimes
    {
        get
        {
            return enabledTimes;
        }
        set
        {
            enabledTimes = value;
        }
    }
    #endregion
}
