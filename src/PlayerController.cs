/*
 * Rolls a cube one grid cell at a time by tipping it 90 degrees over one of its bottom edges. A
 * direction arrives through a notification or through MovementRotationDirect, and both entry
 * points take the inCoroutine flag as a lock. RotateCube then asks gameManager whether the move is
 * allowed and starts CubeRotation. CubeRotation may drop a footprint, picks normal or slow speed
 * and easing, and reports the old and new row sums to obstaclesManager. It then animates the roll,
 * snaps the cube back onto the grid, plays the move sound and releases the lock.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerController : MonoBehaviour {

     public GameObject footPrint;
     public GameManager gameManager;

     public AnimationCurve normalAnimRot;
     public AnimationCurve slowAnimRot;

     public float normalVelRotation;
     public float slowVelRotation;

     public Transform shadowPlayer;
     /// <summary>
     /// Busy flag for one roll. It is set before RotateCube runs and cleared when CanMove refuses,
     /// when CubeRotation finishes, or by StopCube; while it is true, new directions are dropped
     /// rather than queued.
     /// </summary>
     public bool inCoroutine = false;

     public ObstaclesManager obstaclesManager;
	// Use this for initialization
	void Start () 
     {
	     // Input notifications of type oninputdone reach MovementRotation, which expects them to
	     // carry an integer direction.
	     NotificationCenter.defaultCenter.addListener(MovementRotation,NotificationTypes.oninputdone);
	}

     public void StopCube()
     {
          // Halts a roll in progress and frees the lock so the next direction is accepted at once;
          // the cube keeps whatever pose the last frame gave it.
          StopAllCoroutines();
          inCoroutine = false;
     }

     void RotateCube(int direction)
     {
          int lastTileType;
          int tileType;
          AudioClip sound;
          // CanMove is only asked once the manager has started. It fills in the tile types being
          // left and entered and the sound to play, all of which are passed on to the coroutine.
          if(gameManager.managerIsStarted && gameManager.CanMove(direction,out lastTileType,out tileType,out sound))
               StartCoroutine(CubeRotation(direction,lastTileType,tileType,sound));
          else
               inCoroutine = false;
     }

     IEnumerator CubeRotation(int direction,int lastTileType,int tileType,AudioClip sound)
     {
	     // A footprint is left only when the tile being left is of type 1, with a random lifetime
	     // between 0.5 and 2 and a random starting scale between 0.3 and 0.6.
	     if (lastTileType == 1) { 
		     var f = (GameObject)Instantiate (footPrint, Vector3.zero, footPrint.transform.localRotation);
		     f.GetComponent<FootPrintBehave> ().maxTime = UnityEngine.Random.Range (0.5f, 2);
		     f.GetComponent<FootPrintBehave> ().initialScaled = UnityEngine.Random.Range (0.3f, 0.6f);
		     f.transform.parent = transform.parent;
		     var footPos = transform.localPosition;
		     // Drops the footprint to floor height under the cube's cell, since the cube itself
		     // sits above y = 0.
		     footPos.y = 0f;
		     f.transform.localPosition = footPos;

		     f.transform.localScale = footPrint.transform.localScale;
		     f.transform.localRotation = footPrint.transform.localRotation;
	     }

		var velRotation = normalVelRotation;
		AnimationCurve currentAnim = normalAnimRot;
		// The slow speed and slow curve apply only when leaving a type 2 tile onto a type 1 or
		// type 2 tile; every other move uses the normal pair.
		if(tileType == 2 ||  tileType == 1)
		{
			if (lastTileType == 2)
			{
				velRotation = slowVelRotation;
			    currentAnim = slowAnimRot;
			}
		}
			
	     Quaternion current = transform.localRotation;

	     Vector3 pos = transform.localPosition;
	     Vector3 vpivot;
	     Vector3 rotDirection;

	     // Each direction puts the pivot on the bottom edge, half a unit down and half a unit
	     // toward the move. It also reports the rounded x + z sum of the current and target cells;
	     // for example, case 0 at (2, y, 3) passes 5 and 4.
	     switch(direction)
	     {
	     case 0:
	          vpivot = transform.localPosition - new Vector3(0,0.5f,0.5f);
	          rotDirection = -transform.parent.right;
	          obstaclesManager.ChangeOrderObstacles(Mathf.RoundToInt(
	          transform.localPosition.x) + Mathf.RoundToInt(transform.localPosition.z),
	               Mathf.RoundToInt(transform.localPosition.x) + 
	               Mathf.RoundToInt(transform.localPosition.z-1));
	          break;
	     case 1:
	          vpivot = transform.localPosition - new Vector3(0,0.5f,-0.5f);
	          rotDirection = transform.parent.right;
	          obstaclesManager.ChangeOrderObstacles(Mathf.RoundToInt(
	          transform.localPosition.x) + Mathf.RoundToInt(transform.localPosition.z),
	               Mathf.RoundToInt(transform.localPosition.x) + 
	               Mathf.RoundToInt(transform.localPosition.z+1));
	          break;
	     case 2:
	          vpivot = transform.localPosition - new Vector3(-0.5f,0.5f,0);
	          rotDirection = -transform.parent.forward;
	          obstaclesManager.ChangeOrderObstacles(Mathf.RoundToInt(
	               transform.localPosition.x) + Mathf.RoundToInt(transform.localPosition.z),
	               Mathf.RoundToInt(transform.localPosition.x+1) + 
	               Mathf.RoundToInt(transform.localPosition.z));
	          break;
	     case 3:
	          vpivot = transform.localPosition - new Vector3(0.5f,0.5f,0);
	          rotDirection = transform.parent.forward;
	          obstaclesManager.ChangeOrderObstacles(Mathf.RoundToInt(
	          transform.localPosition.x) + Mathf.RoundToInt(transform.localPosition.z),
	               Mathf.RoundToInt(transform.localPosition.x-1) + 
	               Mathf.RoundToInt(transform.localPosition.z));
	          break;
	     default:
	          vpivot = transform.localPosition - new Vector3(0,0.5f,0.5f);
	          rotDirection = -transform.parent.right;
	          obstaclesManager.ChangeOrderObstacles(Mathf.RoundToInt(
	          transform.localPosition.x) + Mathf.RoundToInt(transform.localPosition.z),
	               Mathf.RoundToInt(transform.localPosition.x) + 
	               Mathf.RoundToInt(transform.localPosition.z+1));
	          break;
	     }
	     // RotateAround works in world space, so the pivot computed in the parent's local frame is
	     // converted here.
	     vpivot = transform.parent.TransformPoint(vpivot);

	     float angle = 0f;
	     // Each frame the start pose is restored and the whole angle is applied again, so steps do
	     // not pile up. The applied angle is angle * curve(angle / 90); at velRotation 180 a roll
	     // takes about half a second.
	     while(angle < 90)
	     {
	          transform.localPosition = pos;
	          transform.localRotation = current;
		     transform.RotateAround(vpivot,rotDirection,angle*currentAnim.Evaluate(angle/90f));
	          angle += velRotation*Time.deltaTime;
	          yield return null;
	     } 
	     // The loop stops short of or past 90 by up to one frame's step, so the roll is redone
	     // from the start pose at exactly 90 degrees.
	     transform.localPosition = pos;
	     transform.localRotation = current;
	     transform.RotateAround(vpivot,rotDirection,90);
	     pos = transform.localPosition;
		// Removes float drift after the rotation by rounding x and z to whole cells and setting
		// the height to 0.65 above the floor of y; for example, y = 0.6499 becomes 0.65 and 1.66
		// becomes 1.65.
		pos.x = Mathf.RoundToInt(pos.x);
		pos.z = Mathf.RoundToInt(pos.z);
		pos.y = 0.65f + Mathf.FloorToInt(pos.y);
		transform.localPosition = pos;
		GameDataSingleton.GetInstance.audioManager.Play(sound,Vector3.zero,false);
	     // The goal check runs before the lock is freed, so no new roll can start while it is
	     // running.
	     gameManager.CheckAndChangeGoal();
	     inCoroutine = false;
     }

	void MovementRotation (Notification note)
     {
          if(!inCoroutine)
          {
               inCoroutine = true;
               // The notification must be an IntNotification; with any other type the cast gives
               // null and reading varInt throws, leaving inCoroutine stuck at true.
               IntNotification eventInt = note as IntNotification;
               RotateCube(eventInt.varInt);
          }

     }

     /// <summary>
     /// Same entry point as the notification handler, for callers that already hold a direction as
     /// an int.
     /// </summary>
     public void MovementRotationDirect(int k)
     {
          if(!inCoroutine)
          {
               inCoroutine = true;
               RotateCube(k);
          }
     }

}
