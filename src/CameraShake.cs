/*
 * Shakes the attached transform back and forth on both axes for a set time when an onplayshake
 * notification arrives, and plays a clip as the shake starts. Each axis bounces between its start
 * coordinate plus and minus maxDisplacement, with dirDisplacement holding the current sign for
 * each axis. Update pins the transform to the position captured in Awake whenever no shake is
 * running.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
	public Vector2 maxDisplacement;
	public Vector2 speedDisplacement; 
	public float shakeDuration;
	public AudioClip shakeClip;

	private Vector2 dirDisplacement;
	private Vector3 initPosition;
	private Transform myTr;
	private bool isShaking;

	void Awake()
	{
		NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(PlayShake), NotificationTypes.onplayshake);
		
		myTr = GetComponent<Transform>();
		dirDisplacement = Vector2.one;
		initPosition = myTr.position;
		isShaking = false;
	}
	
	void MoveCamera(Vector2 axis)
	{
		// dirDisplacement flips the sign, so passing Vector2.right moves left when its x is -1;
		// speed is in units per second.
		Vector2 newSpeed = new Vector2(axis.x * speedDisplacement.x * dirDisplacement.x, axis.y * speedDisplacement.y * dirDisplacement.y);
		newSpeed *= Time.deltaTime;
		
		myTr.Translate(newSpeed);
	}

	void Update()
	{
		if (!isShaking)
		{
			ResetCamPosition();
		}
	}

	/// <summary>
	/// A new request cancels any shake in progress and starts again from the rest position, so
	/// shakes never stack.
	/// </summary>
	void PlayShake(Notification note)
	{
		isShaking = false;
		StopAllCoroutines();
		ResetCamPosition();
		StartCoroutine(PlayShakeCoroutine());
	}

	IEnumerator PlayShakeCoroutine()
	{
		float initTime = Time.timeSinceLevelLoad;
		GameDataSingleton.GetInstance.audioManager.Play(shakeClip, Vector2.zero);
		isShaking = true;

		// Ends on elapsed level time, not on frame count; WaitForEndOfFrame gives one step per
		// frame.
		while (Time.timeSinceLevelLoad < initTime + shakeDuration)
		{
			Xdisplacement();
			Ydisplacement();
			yield return new WaitForEndOfFrame();
		}

		ResetCamPosition();
		isShaking = false;
	}

	void Xdisplacement()
	{
		if(dirDisplacement.x == 1)
		{
			if(myTr.position.x < initPosition.x + maxDisplacement.x)
			{
				MoveCamera(Vector2.right);
			}
			else
			{
				dirDisplacement = new Vector2(dirDisplacement.x * -1 , dirDisplacement.y);
			}
		}
		else
		{
			if(myTr.position.x > initPosition.x - maxDisplacement.x)
			{
				MoveCamera(Vector2.right);
			}
			else
			{
				dirDisplacement = new Vector2(dirDisplacement.x * -1 , dirDisplacement.y);
			}
		}
	}

	void Ydisplacement()
	{
		if(dirDisplacement.y == 1)
		{
			if(myTr.position.y < initPosition.y + maxDisplacement.y)
			{
				MoveCamera(Vector2.up);
			}
			else
			{
				dirDisplacement = new Vector2(dirDisplacement.x, dirDisplacement.y * -1);
			}
		}
		else
		{
			if(myTr.position.y > initPosition.y - maxDisplacement.y)
			{
				MoveCamera(Vector2.up);
			}
			else
			{
				dirDisplacement = new Vector2(dirDisplacement.x, dirDisplacement.y * -1);
			}
		}
	}

	void ResetCamPosition()
	{
		myTr.position = initPosition;
	}
}
