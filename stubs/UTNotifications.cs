// Stand-in for UTNotifications (the device's local notifications): scheduled notifications are
// kept by id in StandIns.NotificationsStandIn and printed; nothing is ever delivered.
using System.Collections.Generic;
using StandIns;

namespace UTNotifications
{
	public class ReceivedNotification { }

	public class Manager
	{
		public static Manager Instance { get; } = new Manager();

		/// <summary>
		/// This stub always returns true, ignores every argument and registers nothing with the
		/// device.
		/// </summary>
		public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId) { return true; }

		/// <summary>
		/// The user data and the notification profile are ignored in this stub.
		/// </summary>
		public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile)
		{
			NotificationsStandIn.Schedule(id, new NotificationsStandIn.Notification(title, text, triggerInSeconds, 0));
		}

		public void ScheduleNotificationRepeating(int firstTriggerInSeconds, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile)
		{
			NotificationsStandIn.Schedule(id, new NotificationsStandIn.Notification(title, text, firstTriggerInSeconds, intervalSeconds));
		}

		public void CancelAllNotifications() { NotificationsStandIn.Scheduled.Clear(); }
		public void SetBadge(int number) { NotificationsStandIn.Badge = number; }
	}
}

namespace StandIns
{
	public static class NotificationsStandIn
	{
		public record Notification(string Title, string Text, int FirstDelay, int Interval);

		public static readonly Dictionary<int, Notification> Scheduled = new Dictionary<int, Notification>();
		public static int Badge;

		internal static void Schedule(int id, Notification n)
		{
			Scheduled[id] = n;
			Engine.Print("notification " + id + " in " + n.FirstDelay + " s" + (n.Interval > 0 ? ", every " + n.Interval + " s" : "") + ": " + n.Title + " - " + n.Text);
		}

		public static void Reset() { Scheduled.Clear(); Badge = 0; }
	}
}
