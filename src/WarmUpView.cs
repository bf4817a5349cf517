/*
 * View for warm-up screens that registers its own handler instead of running the base Awake. It
 * reacts to view changes only while its ID matches one in ViewManager's gameViews. When it does,
 * it runs the base handler and then, at the end of the frame, asks ViewManager to swap in the next
 * queued warm-up view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WarmUpView : View {

    [Header("Solo se muestra la primera vez que arranca el juego")]
    public bool onlyFirstTime;

    ViewManager viewManager;
    bool firstTimeEnabled;

    protected override void Awake()
    {
        // Registers the listener here instead of calling base.Awake, and also caches the
        // ViewManager.
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(this.OnViewChanged), NotificationTypes.onviewchanged); //Notification listener de la vista que se mostro!
        viewManager = FindObjectOfType<ViewManager>();
        firstTimeEnabled = true;
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnViewChanged(Notification note)
    {
        List<View> views = viewManager.gameViews;
        for (int i = 0; i < views.Count; i++)
        {
            // Matching by ID means this view only handles notifications while it is still in
            // gameViews.
            if( this.ID == views[i].ID )
            {
                base.OnViewChanged(note);
                StartCoroutine( ChangeWarmUpView() );
                break;
            }
        }
    }

    IEnumerator ChangeWarmUpView()
    {
        // Waits until the end of the frame so the gameViews list is changed only after this
        // handler returns.
        yield return new WaitForEndOfFrame();
        viewManager.ChangeWarmUpView();
    }
}
