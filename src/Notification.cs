using UnityEngine;

/// <summary>
/// Message posted through NotificationCenter. The type identifies the event, and userInfo carries
/// an optional payload that is null unless the two-argument constructor is used.
/// </summary>
public class Notification
{
		/// <summary>
		/// The type of the notification.
		/// </summary>
		public NotificationTypes type;
		/// <summary>
		/// The user info, is a generic object which can contain data copied to the listeners.
		/// </summary>
		public System.Object userInfo;
		#region CONSTRUCTORS
		/// <summary>
		/// Constructor for Spontaneous notifications.
		/// </summary>
		/// <param name="type">Type.</param>
		public Notification (NotificationTypes type)
		{
				this.type = type;
				
		}
		/// <summary>
		/// Constructor for Conditional notification, which will be triggered when the condition is satisfies.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="userInfo">An object which will be sended to the listeners.</param>
		public Notification (NotificationTypes type, object userInfo)
		{
				this.type = type;
				this.userInfo = userInfo;
		}

		#endregion

		#region GETS_SETS
	/// <summary>
	/// Wraps the public type field, so both always hold the same value.
	/// </summary>
	public NotificationTypes Type
	{
		get
		{
			return this.type;
		}
		set
		{
			this.type = value;
		}
	}
	#endregion
}

/// <summary>
/// Typed payload variants each hold one value in their own field and leave userInfo null, so
/// listeners must cast to the subclass to read it.
/// </summary>
public class BoolNotification: Notification
{
	public bool varBool;
	/// <summary>
		/// Constructor for Conditional notification, which will be triggered when the condition is satisfies.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="varBool">Bool.</param>
		public BoolNotification (NotificationTypes type, bool varBool) : base (type)
		{
				this.varBool = varBool;
		}
}

public class IntNotification: Notification
{
	public int varInt;
	/// <summary>
		/// Constructor for Conditional notification, which will be triggered when the condition is satisfies.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="varInt">Integer.</param>
		public IntNotification (NotificationTypes type, int varInt) : base (type)
		{
				this.varInt = varInt;
		}
}

public class FloatNotification: Notification
{
	public float varFloat;
	/// <summary>
		/// Constructor for Conditional notification, which will be triggered when the condition is satisfies.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="varFloat">Float.</param>
		public FloatNotification (NotificationTypes type, float varFloat) : base (type)
		{
				this.varFloat = varFloat;
		}
}

public class Vector3Notification: Notification
{
		public Vector3 varVector3;
		/// <summary>
		/// Constructor for Conditional notification, which will be triggered when the condition is satisfies.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="varVector3">Vector3.</param>
		public Vector3Notification (NotificationTypes type, Vector3 varVector3) : base (type)
		{
				this.varVector3 = varVector3;
		}
}

public class StringNotification : Notification
{
		public string varString;
		/// <summary>
		/// Constructor for Conditional notification, which will be triggered when the condition is satisfies.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="varString">string.</param>
		public StringNotification (NotificationTypes type, string varString) : base (type)
		{
				this.varString = varString;
		}
}
