/*
 * Drives Google Play Games sign-in, sign-out, leaderboard, achievements and score submission
 * through Unity's Social API from menu buttons. Sign-in state is kept in
 * gameInfoController.control as playerSignedIn and autoSignIn, which every authentication callback
 * sets together and saves, while loginbutton and logOutbutton are toggled to match. Start
 * activates the Play Games platform before any Authenticate call, so later Social calls go through
 * it. Leaderboard and achievement buttons sign in first when the cached flag is false and open
 * their UI only once authentication succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms.Impl;


using UnityEngine.UI;
public class leaderBoardController : MonoBehaviour {
	public GameObject loginbutton;
	public GameObject logOutbutton;
	/// <summary>
	/// Leaderboard ID shared by score reporting and by opening the leaderboard UI.
	/// </summary>
	private string leaderboard = "YOUR_LEADERBOARD_ID";
	// Use this for initialization
	void Start () {
		Debug.Log ("score p1: "+gameInfoController.control.scoreP1);
		Debug.Log ("score p2: "+gameInfoController.control.scoreP2);

		// The logout button stays hidden until an authentication callback reports success.
		logOutbutton.SetActive(false);
		// Activate makes PlayGamesPlatform the active Social platform, so it must run before the
		// Authenticate calls below or in the button handlers.
		GooglePlayGames.PlayGamesPlatform.Activate ();
		// Silent sign-in only runs if the saved flag is set; a failure clears the flags, so a
		// failed attempt is not repeated on every scene load until the player taps sign in.
		if (gameInfoController.control.autoSignIn) {
			Social.localUser.Authenticate ((bool success) => {
				if (success){
					Debug.Log("google logged in");
					loginbutton.SetActive(false);
					logOutbutton.SetActive(true);
					gameInfoController.control.playerSignedIn = true;
					// Keeping autoSignIn true after success means the next Start signs in silently
					// again.
					gameInfoController.control.autoSignIn = true;
					gameInfoController.control.Save();
					
				} else {
					Debug.Log("google fail log in");
					gameInfoController.control.playerSignedIn = false;
					gameInfoController.control.autoSignIn = false;
					gameInfoController.control.Save();
				}
				
			});
		}
	}
	
	public void signInGoogle(){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		Debug.Log ("clicked sign in");
		
		
		// Both callback branches overwrite this flag, and only the callback saves it.
		gameInfoController.control.autoSignIn = true;
		Social.localUser.Authenticate ((bool success) => {
			if (success){
				Debug.Log("google logged in");
				loginbutton.SetActive(false);
				logOutbutton.SetActive(true);
				gameInfoController.control.playerSignedIn = true;
				gameInfoController.control.autoSignIn = true;
				gameInfoController.control.Save();
			} else {
				Debug.Log("google fail log in");
				gameInfoController.control.playerSignedIn = false;
				gameInfoController.control.autoSignIn = false;
				gameInfoController.control.Save();
			}
			
		});
	}
	public void showLeaderBoard(){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		// Uses the cached flag rather than asking the platform, so the UI opens without a new
		// authentication round trip.
		if(gameInfoController.control.playerSignedIn == true)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
		} else {
			// Same sign-in handling as signInGoogle, but the leaderboard opens only on success; on
			// failure nothing is shown.
			Social.localUser.Authenticate ((bool success) => {
				if (success){
					Debug.Log("google logged in");
					loginbutton.SetActive(false);
					logOutbutton.SetActive(true);
					gameInfoController.control.playerSignedIn = true;
					gameInfoController.control.autoSignIn = true;
					gameInfoController.control.Save();
					
					PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
				} else {
					Debug.Log("google fail log in");
					gameInfoController.control.playerSignedIn = false;
					gameInfoController.control.autoSignIn = false;
					gameInfoController.control.Save();
				}
				
			});
		}
	}
	public void showAchievements(){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		if(gameInfoController.control.playerSignedIn == true)
		{
			Social.ShowAchievementsUI ();
	}
	else
	{
			// Signs in first, as showLeaderBoard does, and opens the achievements UI only on
			// success.
			Social.localUser.Authenticate ((bool success) => {
				if (success){
					Debug.Log("google logged in");
					loginbutton.SetActive(false);
					logOutbutton.SetActive(true);
					gameInfoController.control.playerSignedIn = true;
					gameInfoController.control.autoSignIn = true;
					gameInfoController.control.Save();
					
					Social.ShowAchievementsUI ();
				} else {
					Debug.Log("google fail log in");
					gameInfoController.control.playerSignedIn = false;
					gameInfoController.control.autoSignIn = false;
					gameInfoController.control.Save();
				}
				
			});
		}

	}
	public void signOut(){
		// Clearing both flags and saving stops Start from trying a silent sign-in on the next
		// scene load.
		PlayGamesPlatform.Instance.SignOut ();
		
		loginbutton.SetActive(true);
		logOutbutton.SetActive(false);
		gameInfoController.control.autoSignIn = false;
		gameInfoController.control.playerSignedIn = false;
		gameInfoController.control.Save();
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		
	}
	/// <summary>
	/// btn is the pressed submit button: it is hidden after a successful report and tinted red on
	/// failure, so it stays available for another try.
	/// </summary>
	public void clickSubmitScore(GameObject btn){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
	
	if (gameInfoController.control.playerSignedIn == true) {
		

			// The host reports scoreP1TEMP and the other player reports scoreP2TEMP, so each
			// device submits only its own player's score.
			if (gameInfoController.control.imHost) {
				Social.ReportScore (gameInfoController.control.scoreP1TEMP, leaderboard, (bool success) => {
					if (success) {
							PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderboard);
							btn.SetActive (false);
					} else {
							Debug.Log ("fail submit");
							btn.GetComponent<Image> ().color = Color.red;
					}
				});
			} else if (gameInfoController.control.imHost == false) {
				Social.ReportScore (gameInfoController.control.scoreP2TEMP, leaderboard, (bool success) => {
					if (success) {
						PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderboard);
						btn.SetActive (false);
					} else {
							Debug.Log ("fail submit");
							btn.GetComponent<Image> ().color = Color.red;
					}
				});

		}
	}
	else {
		// When not signed in, this only starts sign-in; the score is not reported until the button
		// is pressed again.
		signInGoogle();
	}

	}
	/// <summary>
	/// Coroutine that waits four seconds and then opens the default leaderboard UI through Social.
	/// </summary>
	IEnumerator delayOpenLeaderboardiOS()
	{
		yield return new WaitForSeconds(4);
		Social.ShowLeaderboardUI ();
	}

}
