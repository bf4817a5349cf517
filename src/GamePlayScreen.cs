/*
 * Lazy singleton found on the object named GameplayCamera, with a cached Camera and a helper that
 * shifts the gameplay and main camera viewports up.
 */
using UnityEngine;

public class GamePlayScreen : MonoBehaviour
{
    public ScreenBounds screenBounds;

    private GamePlayScreen() { }

    private static GamePlayScreen instance = null;
    private Camera gameplayCamera;

    public static GamePlayScreen GetInstance
    {
        get
        {
            if(instance == null)
            {
                instance = GameObject.Find("GameplayCamera").GetComponent<GamePlayScreen>();
            }

            return instance;
        }
    }

    public static Camera GetGameplayCamera()
    {
        if (GetInstance.gameplayCamera == null)
        {
            GetInstance.gameplayCamera = GetInstance.GetComponent<Camera>();
        }

        return GetInstance.gameplayCamera;
    }

    public static void GetBounds()
    {
        Debug.Log("bounds...");
    }

    /// <summary>
    /// When width and height are both 0 or below, full-screen viewports are restored. Otherwise the
    /// bottom edge moves to height / Screen.height; for example, 150 px on a 1920 px screen gives
    /// 0.078, so both cameras start above that strip.
    /// </summary>
    public void ChangeCameraRect(Rect newCameraRect)
    {
        if (newCameraRect.width <= 0 && newCameraRect.height <= 0)
        {
            GetGameplayCamera().rect = new Rect(0, 0, 1, 1);
            Camera.main.rect = new Rect(0, 0, 1, 1);
        }
        else
        {
            float valueToSet = newCameraRect.height / Screen.height;
            GetGameplayCamera().rect = new Rect(0, valueToSet, 1, 1);
            Camera.main.rect = new Rect(0, valueToSet, 1, 1);
        }        
    }
}
