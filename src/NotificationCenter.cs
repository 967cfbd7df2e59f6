/*
 * A static event hub keeps one multicast delegate per NotificationType in an array indexed by the
 * enum's integer value. Listeners add and remove themselves by type. Post calls every delegate
 * subscribed to that type with a Notification, and Reset drops all subscriptions.
 */
using UnityEngine;
using System;

public class Notification
{
	public NotificationType type;
	public object data;

	public Notification (NotificationType type)
	{
		this.type = type;
	}

	public Notification (NotificationType type, object userInfo)
	{
		this.type = type;
		data = userInfo;
	}
}

public enum NotificationType
{
	UpdateMonsterUI,
	GameStart,
	GameEnded,
	InternetConnectivityChange
}

public delegate void OnNotificationDelegate (Notification note);

public class NotificationCenter
{
	/// <summary>
	/// The array is sized from the enum count, so enum values must stay consecutive from 0 for the
	/// cast indexes to fit.
	/// </summary>
	private static OnNotificationDelegate[] listeners = new OnNotificationDelegate [Enum.GetValues(typeof(NotificationType)).Length];

	public static void AddListener (OnNotificationDelegate newListenerDelegate, NotificationType type)
	{
		int index = (int)type;
		listeners [index] += newListenerDelegate;
	}

	public static void RemoveListener (OnNotificationDelegate listenerDelegate, NotificationType type)
	{
		int index = (int)type;
		// Removing a delegate that was never added leaves the entry unchanged.
		listeners [index] -= listenerDelegate;
	}

	public static void Post (NotificationType type)
	{
		Notification note = new Notification (type);
		Post (note);
	}

	public static int GetListenerCount (NotificationType notType)
	{
		OnNotificationDelegate listenerDelegate = listeners [(int)notType];
		if (listenerDelegate == null)
			return 0;
		Delegate[] invList = listenerDelegate.GetInvocationList ();
		
		return invList.Length;
	}
	
	public static void Post (NotificationType type, object dataObject)
	{
		Notification note = new Notification (type, dataObject);
		Post (note);
	}

	public static void Reset ()
	{
		listeners = new OnNotificationDelegate [Enum.GetValues(typeof(NotificationType)).Length];
	}
  
	public static void Post (Notification note)
	{
		int index = (int)note.type;
		
		if (listeners [index] != null) {
			// Listeners run synchronously in subscription order, and one that throws stops the
			// rest.
			listeners [index](note);
		}
	}
}
