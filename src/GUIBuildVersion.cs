using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class GUIBuildVersion : MonoBehaviour
{
    void OnEnable()
    {
        #if UNITY_EDITOR || UNITY_STANDALONE

        GetComponent<UILabel>().enabled = false;

        #else

        GetComponent<UILabel>().text = Application.version;

        #endif
    }
}
