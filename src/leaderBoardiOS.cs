/*
 * Holds a static self-reference, a static leaderboard slot, login and logout button references,
 * leaderboard name and ID strings and a native achievement-report import; the class defines no
 * methods.
 */
using System.Runtime.InteropServices;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class leaderBoardiOS : MonoBehaviour {
	public static leaderBoardiOS control;
	static ILeaderboard m_Leaderboard = null;
	public GameObject loginbutton;
	public GameObject logOutbutton;
	
	/// <summary>
	/// "__Internal" binds to a native function linked into the app binary, as on iOS builds.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _ReportAchievement(string achievementID, float progress);
	string _leaderboardName = "myleaderboard";
	string _leaderboardID = "com.pz.multiplayertankbattles1338.myleaderboard";
}
