/*
 * Per-view input that moves to another view. Depending on useBackButton, it reacts either to a
 * click that hits no 3D collider or to the Escape key. The target is either the View's
 * nextDefaultView or nextView.
 */
using UnityEngine;

[RequireComponent(typeof(View))]
public class ViewInputController : MonoBehaviour
{
	public AudioClip audioClip;

	public bool useDefaultView;

	public ViewManager.ViewNames nextView;
    public bool useBackButton;
	ViewManager.ViewNames viewDefaultFlow;

	Ray ray;

	void Start()
	{
		// Read once in Start, so later changes to the View's nextDefaultView are not picked up.
		viewDefaultFlow = GetComponent<View>().nextDefaultView;
	}

	void Update(){

        if( !useBackButton && Input.GetMouseButtonDown(0) )
        { 
            ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y));

            // Physics.Raycast normalizes the direction and has no length limit here, so a collider
            // anywhere along the ray blocks the change.
            if (!Physics.Raycast(ray.origin, ray.direction * 10f))
            {
                ChangeView();
            }
		}

        if( useBackButton && Input.GetKeyUp(KeyCode.Escape) )
        {
            ChangeView();
        }

	}


    void ChangeView() {

        if (audioClip != null)
        {
            GameDataSingleton.GetInstance.audioManager.Play(audioClip, Vector2.zero, false);
        }

        if (useDefaultView)
        {
            // Uses the static ButtonsController path, which needs ButtonsController's Awake to
            // have run.
            ButtonsController.SActiveView(viewDefaultFlow);
        }
        else
        {
            ButtonsController.SActiveView(nextView);
        }
    }
}
