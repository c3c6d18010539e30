// Stand-in for Unity Ads (UnityEngine.Advertisements, an ad service): an ad is "shown" by a printed
// line and answers StandIns.AdsStandIn.NextResult (Finished unless a test chose otherwise).
using System;
using StandIns;
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static void Initialize(string gameId, bool testMode) { AdsStandIn.Initialized = true; }
		public static bool IsReady(string placementId) { return AdsStandIn.Initialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Print("ad shown");
			options?.resultCallback?.Invoke(AdsStandIn.NextResult);
		}
	}
}

namespace StandIns
{
	public static class AdsStandIn
	{
		public static ShowResult NextResult = ShowResult.Finished;
		public static bool Initialized;

		public static void Reset() { NextResult = ShowResult.Finished; Initialized = false; }
	}
}
