/*
 * On start, initializes the UTNotifications manager, clears pending notifications and the badge,
 * then schedules one single and one repeating reminder.
 */
using UnityEngine;
using System.Collections.Generic;

public class Notifications : MonoBehaviour {


	List<UTNotifications.ReceivedNotification> m_receivedNotifications = new List<UTNotifications.ReceivedNotification>();

	// Use this for initialization
	void Start () {

		Initialize();
		// Cancelling before scheduling means each launch replaces the reminders set by the
		// previous launch instead of adding to them.
		CancelAll();
		CreateScheduledNotifications();
	}

	protected void Initialize()
	{
		UTNotifications.Manager Instance = UTNotifications.Manager.Instance;
		
		bool success = Instance.Initialize(true, 0, false);
		Debug.Log("UTNotifications Initialize: " + success);
	}

	protected void CreateScheduledNotifications()
	{
		// 21600 equals 6*60*60, the same form as the three-day value below.
		UTNotifications.Manager.Instance.ScheduleNotification(21600, "Tanks are on stand by." , "Come and destroy your oponent!", 1, null,  "mainprof");

		Dictionary<string, string> userData = new Dictionary<string, string>();
		userData.Add("user", "data");

		// The first delay and the repeat interval are both 60*60*24*3 = 259200.
		UTNotifications.Manager.Instance.ScheduleNotificationRepeating(60*60*24*3, 60*60*24*3, "Tanks are on stand by.", "Come and destroy your oponent!", 2, null,  "mainprof");
	}

	
	protected void CancelAll()
	{
		//cancel all scheduled notifications
		UTNotifications.Manager.Instance.CancelAllNotifications();
		
		//reset badge
		UTNotifications.Manager.Instance.SetBadge(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
