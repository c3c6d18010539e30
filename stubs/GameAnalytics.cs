// Stand-in for GameAnalytics (analytics service): a design event is printed, nothing is sent.
using StandIns;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName) { Engine.Print("analytics: " + eventName); }
	}
}
