using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

//This is for the use of old school Input events and the NGUI combination since obviously old Input does not contemplate using new
//UnityEvents since this matches NGUI.
public class BlockNGUIEventsController : MonoBehaviour
{
    private bool touching = false;
    private List<UICamera> disabledCameras = new List<UICamera>();

	private void Update()
	{
		if (IsTouchingUnityUI ())
        {
            Debug.Log("Touching: true");
			if (!touching)
			{
				touching = true;
				SetNGUICamerasEnabled (false);
			}
        }
        else if (touching)
		{
            Debug.Log("Touching: false");
			touching = false;
			SetNGUICamerasEnabled (true);
        }
	}

    private void SetNGUICamerasEnabled(bool enabled)
    {
        foreach (UICamera currentCamera in UICamera.list)
        {
            currentCamera.useMouse = enabled;
            currentCamera.useTouch = enabled;
			if (!enabled && !disabledCameras.Contains(currentCamera))
			{
				disabledCameras.Add(currentCamera);
			}
        }
		if (enabled)
		{
			foreach (UICamera currentCamera in disabledCameras)
			{
	            currentCamera.useMouse = enabled;
	            currentCamera.useTouch = enabled;
			}
			disabledCameras.Clear();
		}
    }

    private bool IsTouchingUnityUI()
    {
		if (EventSystem.current != null)
		{
			//Iterate all touches
			foreach (Touch currentTouch in Input.touches)
			{
				if (EventSystem.current.IsPointerOverGameObject(currentTouch.fingerId))
				{
		            return true;
		        }
			}
        }
		return false;
    }
}
