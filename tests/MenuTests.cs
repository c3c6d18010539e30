/*
 * Drives the menu scene (scene 0), its panels and its dialogs through Session commands. Each test
 * checks the printed output, the gameInfoController profile, and the static state of AdsStandIn,
 * StoreStandIn, PlayGamesStandIn and NotificationsStandIn. Many tests change the profile and then
 * Relaunch to see what the profile file keeps: name, privacy answer, wins, owned and picked base
 * icons, and the auto sign-in flag. BackToMenu, GiveUp and Loads drive repeated scene loads, and
 * the rating-prompt tests count those loads.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using StandIns;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Here Game is the gameInfoController profile, not the match's gamePlayController.
	/// </summary>
	static gameInfoController Game { get { return gameInfoController.control; } }

	/// <summary>Joins a match, gives up and goes back: one more menu load in the same run.</summary>
	static string BackToMenu(Session s) { return s.Run("click join", "wait 1", "click disconnect", "click restart"); }

	/// <summary>Joins and gives up: the game-over screen, whose menuManager counts a load too.</summary>
	static string GiveUp(Session s) { return s.Run("click join", "wait 1", "click disconnect"); }

	/// <summary>
	/// Runs BackToMenu count times and returns everything printed, so callers can check that a
	/// dialog never appeared across all the loads.
	/// </summary>
	static string Loads(Session s, int count)
	{
		string printed = "";
		for (int i = 0; i < count; i++) printed += BackToMenu(s);
		return printed;
	}

	[Fact]
	public void ProfileIsKeptBetweenLaunches()
	{
		Session first = new Session();
		first.Run("answer YES", "type InputFieldName Ann");
		// Set directly and saved, so Relaunch must read them back from the file.
		gameInfoController.control.numberOfGamesWon = 3;
		gameInfoController.control.boughtBaseIcon[2] = true;
		gameInfoController.control.basePicked = 2;
		gameInfoController.control.Save();

		Session next = first.Relaunch();
		Assert.Equal("Ann", gameInfoController.control.playerNameTemp);
		Assert.Equal(3, gameInfoController.control.numberOfGamesWon);
		Assert.True(gameInfoController.control.boughtBaseIcon[2]);
		Assert.True(gameInfoController.control.acceptedPrivacy);
		string screen = next.Run("show");
		Assert.Contains("image tick2", screen);
		Assert.DoesNotContain("image lock2\n", screen);
	}

	[Fact]
	public void SaveFileNamingAnotherTypeIsRefused()
	{
		Session first = new Session();
		// Writes a BinaryFormatter file holding a List<string> where the profile is expected, so
		// Load throws SerializationException. The session still accepts a name afterwards, and the
		// next launch reads the new save.
		using (FileStream file = File.Create(Path.Combine(first.Data, "playerInfo.dat")))
			new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<string> { "x" });
		Assert.Throws<SerializationException>(() => gameInfoController.control.Load());
		first.Run("answer YES", "type InputFieldName Cid");
		string next = first.Relaunch().Run("show");
		Assert.Contains("field InputFieldName: \"Cid\"", next);
		Assert.DoesNotContain("Privacy Policy", next);
	}

	[Fact]
	public void PrivacyNoticeShowsUntilAccepted()
	{
		Session first = new Session();
		// The privacy dialog appears on a first launch. NO opens the policy page and leaves the
		// dialog up, while YES closes it and is remembered across Relaunch.
		Assert.Contains("dialog \"Privacy Policy\"", first.Printed());
		string no = first.Run("answer NO");
		Assert.Contains("open URL: ", no);
		Assert.Contains("privacy-policy", no);
		Assert.Contains("dialog \"Privacy Policy\"", first.Run("show"));
		Assert.Contains("dialog answered: YES", first.Run("answer YES"));
		Assert.DoesNotContain("Privacy Policy", first.Run("show"));
		Assert.DoesNotContain("Privacy Policy", first.Relaunch().Printed());
	}

	[Fact]
	public void NameShowsOnNextLaunch()
	{
		Session first = new Session();
		first.Run("answer YES", "type InputFieldName Ann");
		Assert.Contains("field InputFieldName: \"Ann\"", first.Relaunch().Run("show"));
	}

	[Fact]
	public void BaseIconChoice()
	{
		Session s = new Session();
		// base3 is locked, so the tap opens the buy panel and icon 1 stays picked.
		string screen = s.Run("answer YES", "click base3", "show");
		Assert.Contains("button watchAd", screen);
		Assert.Contains("image tick1\n", screen);
		Assert.DoesNotContain("image tick3\n", screen);
		Assert.Equal(1, Game.basePicked);
		// The ad grants and picks icon 2, and base1 moves the tick back. join saves this, so after
		// Relaunch icon 2 is unlocked, icon 3 is locked, and icon 1 is picked.
		screen = s.Run("click watchAd", "click closeWon", "click base1", "show"); // owns icon 2, picks 1 again
		Assert.Contains("image tick1\n", screen);
		Assert.DoesNotContain("image tick2\n", screen);
		s.Run("click join");
		screen = s.Relaunch().Run("show");
		Assert.DoesNotContain("image lock2\n", screen);
		Assert.Contains("image lock3\n", screen);
		Assert.Contains("image tick1\n", screen);
		Assert.DoesNotContain("image tick2\n", screen);
	}

	[Fact]
	public void AdWinsTheNextIcon()
	{
		Session s = new Session();
		// The tap on locked base5 opens the panel, but a finished ad grants icon 2, the next in
		// the fixed order, not 5.
		string screen = s.Run("answer YES", "click base5", "click watchAd", "show");
		Assert.Contains("ad shown", screen);
		Assert.Contains("image tick2\n", screen);
		Assert.DoesNotContain("image lock2\n", screen);
		Assert.Contains("image wonIcon (0.27, 0.47, 0.74, 1)", screen); // icon 2's blue
		Assert.DoesNotContain("wonIcon", s.Run("click closeWon", "show"));

		// A skipped ad grants nothing.
		AdsStandIn.NextResult = ShowResult.Skipped;
		screen = s.Run("click base5", "click watchAd", "show");
		Assert.Contains("ad shown", screen);
		Assert.DoesNotContain("wonIcon", screen);
		Assert.False(Game.boughtBaseIcon[3]);

		// No save call was made, yet Relaunch keeps icon 2 owned and picked, so the grant saved
		// itself.
		s.Relaunch();
		Assert.True(Game.boughtBaseIcon[2]);
		Assert.False(Game.boughtBaseIcon[3]);
		Assert.Equal(2, Game.basePicked);
	}

	[Fact]
	public void BuyAllIcons()
	{
		Session s = new Session();
		string screen = s.Run("answer YES", "click base2", "click buyAll", "show");
		// Before payment the store reports "not paid" and nothing unlocks.
		Assert.Contains("store: buy Unlock All Icons - not paid", screen);
		Assert.Contains("image lock2\n", screen);
		Assert.DoesNotContain(true, Game.boughtBaseIcon);

		// Once that product is marked paid, the same tap unlocks every icon, reports the
		// achievement at 100, and is kept across Relaunch.
		StoreStandIn.MarkPaid("com.pz.multiplayertankbattles1338.unlockallicons");
		screen = s.Run("click base2", "click buyAll", "show");
		Assert.DoesNotContain("image lock", screen);
		Assert.All(Game.boughtBaseIcon, owned => Assert.True(owned));
		Assert.Equal(100.0, PlayGamesStandIn.Achievements["CgkInaK_wbMeEAIQBQ"]);
		s.Relaunch();
		Assert.All(Game.boughtBaseIcon, owned => Assert.True(owned));
	}

	[Fact]
	public void RestorePurchases()
	{
		Session s = new Session();
		string screen = s.Run("answer YES", "click settings", "click restore", "show");
		// Restoring with nothing bought reports 0. Afterwards closeSettings is shown without the
		// restore button, and no icon is owned.
		Assert.Contains("store: restore transactions, 0 restored", screen);
		Assert.Contains("button closeSettings", screen);
		Assert.DoesNotContain("button restore", screen);
		Assert.DoesNotContain(true, Game.boughtBaseIcon);
	}

	[Fact]
	public void RatingPromptAnswers()
	{
		Session s = new Session();
		s.Run("answer YES");
		// Worked count: the launch is load 1, and each BackToMenu adds a game-over load and a menu
		// load (2 + 2), so GiveUp's game-over screen is load 6. RATED opens the store page.
		Loads(s, 2);
		Assert.Contains("dialog \"Cool game?\"", GiveUp(s));
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.pz.multiplayertankbattles1338", s.Run("answer RATED"));
		s.Run("click restart");
		Loads(s, 2);
		Assert.Contains("dialog \"Cool game?\"", GiveUp(s));
		// After DECLINED, three more round trips, six loads, bring no prompt.
		s.Run("answer DECLINED", "click restart");
		Assert.DoesNotContain("Cool game?", Loads(s, 3));
	}

	[Fact]
	public void SettingsAndLinks()
	{
		Session s = new Session();
		s.Run("answer YES");
		string screen = s.Run("click settings", "show");
		// Every settings button prints a click sound. The two other-game buttons open their store
		// pages.
		Assert.Contains("sound: click", screen);
		Assert.Contains("button closeSettings", screen);
		Assert.Contains("open URL: https://belneto699480564.wordpress.com/privacy-policy/", s.Run("click privacy"));
		foreach (var (button, page) in new[] { ("otherGame1", "id=com.pz.craftyMountain"), ("otherGame2", "id=com.jalrovik.sttt") })
		{
			string tap = s.Run("click " + button);
			Assert.Contains("open URL: ", tap);
			Assert.Contains(page, tap);
			Assert.Contains("sound: click", tap);
		}
		screen = s.Run("click closeSettings", "show");
		Assert.Contains("sound: click", screen);
		Assert.DoesNotContain("button closeSettings", screen);
		Assert.Contains("button settings", screen);
	}

	[Fact]
	public void SignInAndOut()
	{
		Session s = new Session();
		// A first launch signs in automatically. Signing out is remembered, so the next launch
		// stays signed out with autoSignIn false until signIn sets it again.
		Assert.Contains("Play Games: signed in", s.Printed());
		string screen = s.Run("answer YES", "show");
		Assert.Contains("button signOut", screen);
		Assert.DoesNotContain("button signIn", screen);

		screen = s.Run("click signOut", "show");
		Assert.Contains("Play Games: signed out", screen);
		Assert.Contains("button signIn", screen);
		Assert.DoesNotContain("button signOut", screen);

		s = s.Relaunch();
		Assert.DoesNotContain("Play Games: signed in", s.Printed());
		Assert.False(Game.autoSignIn);
		screen = s.Run("click signIn", "show");
		Assert.Contains("Play Games: signed in", screen);
		Assert.Contains("button signOut", screen);
		Assert.DoesNotContain("button signIn", screen);
		Assert.True(Game.autoSignIn);
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInWhenNeeded()
	{
		Session s = new Session();
		s.Run("answer YES", "click signOut");
		// While signed out, leaderboard and achievements each sign in first and then show.
		string shown = s.Run("click leaderboard");
		Assert.Contains("Play Games: signed in", shown);
		Assert.Contains("Play Games leaderboard YOUR_LEADERBOARD_ID", shown);
		s.Run("click signOut");
		shown = s.Run("click achievements");
		Assert.Contains("Play Games: signed in", shown);
		Assert.Contains("Play Games achievements:", shown);
		Assert.DoesNotContain("not signed in", shown);
	}

	[Fact]
	public void RemindersAreRenewedOnEachMenuLoad()
	{
		Session s = new Session();
		s.Run("answer YES");
		// A menu load replaces the old slot-7 reminder and badge 4. Worked: afterwards the badge
		// is 0 and only slots 1 and 2 hold reminders, at 21600 s (6 h) and 259200 s (3 days), with
		// fourth fields 0 and 259200.
		NotificationsStandIn.Scheduled[7] = new NotificationsStandIn.Notification("old", "old", 60, 0);
		NotificationsStandIn.Badge = 4;
		BackToMenu(s);
		Assert.Equal(0, NotificationsStandIn.Badge);
		Assert.Equal(new[] { 1, 2 }, NotificationsStandIn.Scheduled.Keys.OrderBy(k => k));
		string text = "Come and destroy your oponent!";
		Assert.Equal(new NotificationsStandIn.Notification("Tanks are on stand by.", text, 6 * 3600, 0), NotificationsStandIn.Scheduled[1]);
		Assert.Equal(new NotificationsStandIn.Notification("Tanks are on stand by.", text, 3 * 86400, 3 * 86400), NotificationsStandIn.Scheduled[2]);
	}

	[Fact] // locks[k] is icon k+2, ticks[k] icon k+1: at launch and on click
	public void LocksAndTicksMatchTheirIcons()
	{
		Session first = new Session();
		first.Run("answer YES");
		// Owns every odd icon from 3 to 29, saved and relaunched, so even icons 2–28 must show a
		// lock at launch.
		for (int n = 3; n <= 29; n += 2) Game.boughtBaseIcon[n] = true;
		Game.Save();
		Session s = first.Relaunch();
		string screen = s.Run("show");
		for (int n = 2; n <= 29; n++)
			Assert.Equal(n % 2 == 0, screen.Contains("image lock" + n + "\n"));
		for (int n = 2; n <= 29; n++)
		{
			screen = s.Run("click base" + n, "show");
			// A locked icon opens the buy panel, which is closed before the next tap. An owned one
			// is picked, with exactly one tick on screen.
			if (n % 2 == 0) { Assert.Contains("button watchAd", screen); s.Run("click closeBuy"); continue; }
			Assert.Equal(n, Game.basePicked);
			Assert.Single(screen.Split('\n'), line => line.StartsWith("image tick"));
			Assert.Contains("image tick" + n + "\n", screen);
		}
	}

	[Fact] // each finished ad grants the first icon still locked in the fixed order
	public void AdsUnlockIconsInTheFixedOrder()
	{
		int[] order = { 2, 3, 4, 7, 16, 27, 24, 20, 21, 22, 23, 26, 29, 18, 25, 19, 17, 13, 28, 14, 15, 11, 5, 6, 8, 9, 10, 12 };
		Session s = new Session();
		s.Run("answer YES");
		foreach (int n in order)
		{
			// base12 is tapped every time. It stays locked until the last grant, so each finished
			// ad grants the next icon and picks it, and the owned count is n's position in order
			// plus 1.
			string screen = s.Run("click base12", "click watchAd", "show");
			Assert.Equal(n, Game.basePicked);
			Assert.Equal(order.TakeWhile(i => i != n).Count() + 1, Game.boughtBaseIcon.Count(owned => owned));
			Assert.DoesNotContain("image lock" + n + "\n", screen);
			Assert.Contains("image tick" + n + "\n", screen);
			// The won-icon panel shows sprite icon0 for icons 2–4 and iconN for higher ones.
			Assert.Equal("icon" + (n <= 4 ? 0 : n), GameObject.Find("wonIcon").GetComponent<Image>().sprite.name);
			s.Run("click closeWon");
		}
	}

	[Fact] // the prompt comes on the 6th load of a menuManager scene (menu or game over), not the 5th, and the count starts again
	public void RatingPromptEverySixthMenuLoad()
	{
		Session s = new Session();
		s.Run("answer YES");
		Assert.DoesNotContain("Cool game?", Loads(s, 2));
		Assert.Contains("dialog \"Cool game?\"", GiveUp(s));
		// REMIND also resets the count. restart (1), two round trips (4) and GiveUp (1) reach load
		// 6 again.
		s.Run("answer REMIND", "click restart");
		Assert.DoesNotContain("Cool game?", Loads(s, 2));
		Assert.Contains("dialog \"Cool game?\"", GiveUp(s));
	}

	[Fact] // a refused sign-in clears both flags and saves them
	public void RefusedSignInClearsTheFlags()
	{
		Session s = new Session();
		s.Run("answer YES", "click signOut");
		// A refused sign-in clears both flags. A later leaderboard tap signs in and sets both. The
		// menu load in BackToMenu then tries to sign in, is refused again, and clears them, and
		// Relaunch shows autoSignIn false was kept.
		PlayGamesStandIn.RefuseSignIn = true;
		string screen = s.Run("click signIn", "show");
		Assert.Contains("sign-in refused", screen);
		Assert.False(Game.autoSignIn);
		Assert.False(Game.playerSignedIn);
		Assert.Contains("button signIn", screen);
		Assert.DoesNotContain("button signOut", screen);

		PlayGamesStandIn.RefuseSignIn = false;
		s.Run("click leaderboard");
		Assert.True(Game.playerSignedIn && Game.autoSignIn);
		PlayGamesStandIn.RefuseSignIn = true;
		Assert.Contains("sign-in refused", BackToMenu(s));
		Assert.False(Game.autoSignIn || Game.playerSignedIn);
		s.Relaunch();
		Assert.False(Game.autoSignIn);
	}
}
