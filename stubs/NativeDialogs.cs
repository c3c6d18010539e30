// Stand-in for the native dialog plug-in (MobileNativeDialog, MobileNativeRateUs): a dialog is
// printed when it opens and stays open in StandIns.DialogsStandIn until the host or a test answers
// it; the answer closes it and raises OnComplete once. RATED also opens the app page.
using System;
using System.Collections.Generic;
using StandIns;

public enum MNDialogResult { RATED, REMIND, DECLINED, YES, NO }

public class MobileNativeDialog
{
	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message, string yes, string no)
	{
		DialogsStandIn.Open(title, message, new[] { MNDialogResult.YES, MNDialogResult.NO }, new[] { yes, no }, r => OnComplete?.Invoke(r));
	}
}

public class MobileNativeRateUs
{
	public event Action<MNDialogResult> OnComplete;
	readonly string title, message;
	string appUrl;

	public MobileNativeRateUs(string title, string message) { this.title = title; this.message = message; }
	public void SetAndroidAppUrl(string url) { appUrl = url; }

	public void Start()
	{
		DialogsStandIn.Open(title, message, new[] { MNDialogResult.RATED, MNDialogResult.REMIND, MNDialogResult.DECLINED }, null, r =>
		{
			if (r == MNDialogResult.RATED && appUrl != null) UnityEngine.Application.OpenURL(appUrl);
			OnComplete?.Invoke(r);
		});
	}
}

namespace StandIns
{
	public static class DialogsStandIn
	{
		class Dialog { public string Line; public MNDialogResult[] Results; public Action<MNDialogResult> Complete; }
		static readonly List<Dialog> open = new List<Dialog>();

		internal static void Open(string title, string message, MNDialogResult[] results, string[] labels, Action<MNDialogResult> complete)
		{
			string buttons = "";
			for (int i = 0; i < results.Length; i++) buttons += (i > 0 ? ", " : "") + results[i] + (labels == null ? "" : " \"" + labels[i] + "\"");
			Dialog d = new Dialog { Line = "dialog \"" + title + "\": " + message + " [" + buttons + "]", Results = results, Complete = complete };
			open.Add(d);
			Engine.Print(d.Line);
		}

		public static bool Answer(MNDialogResult r)
		{
			for (int i = open.Count - 1; i >= 0; i--)
			{
				Dialog d = open[i];
				if (Array.IndexOf(d.Results, r) < 0) continue;
				open.RemoveAt(i);
				Engine.Print("dialog answered: " + r);
				d.Complete(r);
				return true;
			}
			return false;
		}

		public static string Describe()
		{
			List<string> lines = open.ConvertAll(d => d.Line);
			return string.Join("\n", lines);
		}

		public static void Reset() { open.Clear(); }
	}
}
