/*
 * Each frame turns key presses into notifications, choosing which keys to read from the level
 * state of the CoreLogic on the same object; it only posts them and never sets that state itself.
 */
using UnityEngine;

public class DemoInput : MonoBehaviour
{
		private CoreLogic logic;
	
		#region METHODS UNITY
	
		private void Awake ()
		{
				// Update reads logic without a null check, so a CoreLogic must sit on this
				// GameObject.
				logic = GetComponent<CoreLogic> ();
		}
	

		private void Update ()
		{
				GetInputFromKeyboard ();
		}

		#endregion

		#region METHODS
	
		private void GetInputFromKeyboard()
		{
				if (logic.currentLevelState == CoreLogic.LevelState.continueforfree) {
						if (Input.GetKeyDown (KeyCode.Y)) {
								NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.oncontinueforfreetrue));
						} else if (Input.GetKeyDown (KeyCode.N)) {
								NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.oncontinueforfreefalse));
						}
				} else {
						// Alpha3 resumes here but pauses in the branch below, so one key toggles
						// pause without posting both in one press.
						if (logic.currentLevelState == CoreLogic.LevelState.pauseGame) {
								if (Input.GetKeyDown (KeyCode.Alpha3)) {
										NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.onpausegameoff));
								}
						} else {
								if (Input.GetKeyDown (KeyCode.Alpha1)) {
										NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.onwingame));
								} else if (Input.GetKeyDown (KeyCode.Alpha2)) {
										NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.onplayerdie));
								} else if (Input.GetKeyDown (KeyCode.Alpha3)) {
										NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.onpausegameon));
								}
						}
				}

			
		}


		#endregion
}
