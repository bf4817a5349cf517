/*
 * Each frame writes 'State: ' plus the level-state enum name, from a CoreLogic found in the scene,
 * into this UILabel.
 */
using UnityEngine;

public class GameStateLabels : MonoBehaviour
{

		private CoreLogic logic;
		private UILabel stateLabel;
	
	#region METHODS UNITY
	
		private void Awake ()
		{
				stateLabel = GetComponent<UILabel> ();
				logic = FindObjectOfType<CoreLogic> ();
		}

		private void Update ()
		{
				stateLabel.text = "State: " + logic.currentLevelState.ToString ();
		}

	#endregion

}
