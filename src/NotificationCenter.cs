using System.Collections.Generic;

/// <summary>
/// A listener of NotificationCenter.
/// </summary>
public delegate void OnNotificationDelegate(Notification note);

/// <summary>
/// The events posted through NotificationCenter.
/// </summary>
public enum NotificationTypes
{
	onviewchanged,
	onstartgame,
	onlosegame,
	onwingame,
	onplayerdie,
	onpausegameon,
	onpausegameoff,
	onreturntofrompause,
	onenablecontinueforfree,
	oncontinueforfreetrue,
	oncontinueforfreefalse,
	onreturnfromcontinue,
	oninputdone,
	oncharacterselected,
	onincreasescore,
	onhighscorereached,
	onscoreloaded,
	onplayshake,
	ongrantcoins,
	ongrantgems
}

/// <summary>
/// Posts each notification to the listeners of its type, in the order they were added. A listener
/// whose object was destroyed is dropped.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter instance;
	private Dictionary<NotificationTypes, List<OnNotificationDelegate>> listeners = new Dictionary<NotificationTypes, List<OnNotificationDelegate>>();

	public static NotificationCenter defaultCenter
	{
		get
		{
			if (instance == null)
			{
				instance = new NotificationCenter();
			}
			return instance;
		}
	}

	public void addListener(OnNotificationDelegate newListener, NotificationTypes type)
	{
		if (!listeners.ContainsKey(type))
		{
			listeners.Add(type, new List<OnNotificationDelegate>());
		}
		listeners[type].Add(newListener);
	}

	public void postNotification(Notification note)
	{
		if (!listeners.ContainsKey(note.type))
		{
			return;
		}
		foreach (OnNotificationDelegate listener in listeners[note.type].ToArray())
		{
			UnityEngine.Object target = listener.Target as UnityEngine.Object;
			if (listener.Target is UnityEngine.Object && target == null)
			{
				listeners[note.type].Remove(listener);
				continue;
			}
			listener(note);
		}
	}
}
