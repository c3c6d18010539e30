/*
 * Builds the end-of-match screen from match results kept on the shared gameInfoController.control
 * object. Start runs once when the scene loads: it draws two bar graphs of recorded alive-unit
 * values, shows victory or defeat, updates the game counters and reports achievements on a win,
 * shows this player's score, then resets the live scores and leaves the Photon room. setMyGraph
 * and setEnemyGraph each sample 20 evenly spaced points from one recording list, turn them into
 * bar heights and clear that list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class gameOverGraphManager : MonoBehaviour {
	/// <summary>
	/// Bars for the local player's recording, set left to right by setMyGraph. Must hold at least
	/// 20 objects, each with a RectTransform.
	/// </summary>
	public GameObject[] meArmyGraph;
	/// <summary>
	/// Bars for the other player's recording, filled the same way by setEnemyGraph. Needs at least
	/// 20 entries with RectTransforms.
	/// </summary>
	public GameObject[] enemyArmyGraph;
	public GameObject victoryOrLossTXT;
	public GameObject scoreTXT;
	public GameObject submitScoreBTN;
	public GameObject starsPanel;


	/// <summary>
	/// Waits one second of scaled time before showing the stars panel. It is started only on a win,
	/// so the panel appears a moment after the result text.
	/// </summary>
	private IEnumerator delayStarsPanel (){
		yield return new WaitForSeconds(1f);
		starsPanel.SetActive(true);
	}

	void Start(){
		// Both graphs are drawn only when the local player's recording has entries. The sampling
		// code reads index 0 and the last index.
		if (gameInfoController.control.aliveUnitsRecordingP1.Count > 0) {
			setMyGraph ();
			setEnemyGraph ();
		}



		// Against a bot the submit-score button is hidden. The won-game counter and the
		// achievement reports below are also skipped in that case.
		if(gameInfoController.control.isPlayingWithBot){
			submitScoreBTN.SetActive(false);
		}

		//victoryorloss
		if(gameInfoController.control.iWonGame){
			StartCoroutine(delayStarsPanel());
			victoryOrLossTXT.GetComponent<Text>().text="VICTORY";
			gameInfoController.control.numberOfGamesTotalPlayed++;
			if(!gameInfoController.control.isPlayingWithBot){
				gameInfoController.control.numberOfGamesWon++;
				gameInfoController.control.Save();

				//ACHIEVEMENTS
				Social.ReportProgress("ACHIEVEMENT_ID_FIRST_WIN", 100.0, (bool success) => {});
				// The else-if makes these two mutually exclusive, and artillery-only is checked
				// first. If both factory flags are set and both "apart from" flags are false, only
				// the artillery achievement is reported.
				if(gameInfoController.control.builtAtLeastOneArtilleryFactory && !gameInfoController.control.builtSomethingApartFromArtillery){
					Social.ReportProgress("ACHIEVEMENT_ID_ARTILLERY_ONLY", 100.0, (bool success) => {});				
				}else if(gameInfoController.control.builtAtLeastOneJeepFactory && !gameInfoController.control.builtSomethingApartFromJeep){
					Social.ReportProgress("ACHIEVEMENT_ID_JEEP_ONLY", 100.0, (bool success) => {});				
				}
				// Each threshold is checked on its own, so the wins achievements stack. At 50 wins
				// the 5, 10 and 50 achievements are all reported again after this win, each at 100
				// percent. The callbacks ignore whether the report succeeded.
				if(gameInfoController.control.numberOfGamesWon>=5){
					Social.ReportProgress ("ACHIEVEMENT_ID_WINS_5", 100.0, (bool success) => {});
				}
				if(gameInfoController.control.numberOfGamesWon>=10){
					Social.ReportProgress ("ACHIEVEMENT_ID_WINS_10", 100.0, (bool success) => {});
				}
				if(gameInfoController.control.numberOfGamesWon>=50){
					Social.ReportProgress ("ACHIEVEMENT_ID_WINS_50", 100.0, (bool success) => {});
				}
				if(gameInfoController.control.numberOfGamesWon>=100){
					Social.ReportProgress ("ACHIEVEMENT_ID_WINS_100", 100.0, (bool success) => {});					
				}
				if(gameInfoController.control.numberOfGamesWon>=500){
					Social.ReportProgress ("ACHIEVEMENT_ID_WINS_500", 100.0, (bool success) => {});					
				}				
				if(gameInfoController.control.numberOfGamesWon>=1338){
					Social.ReportProgress ("ACHIEVEMENT_ID_WINS_1338", 100.0, (bool success) => {});					
				}
			}

		}else if (!gameInfoController.control.iWonGame){
			victoryOrLossTXT.GetComponent<Text>().text="DEFEAT";
			gameInfoController.control.numberOfGamesTotalPlayed++;
			// On defeat the stars panel is hidden at once, and the delayed coroutine is never
			// started.
			starsPanel.SetActive(false);
		}

		//score
		if(gameInfoController.control.imHost){
			scoreTXT.GetComponent<Text>().text = "Your score: "+gameInfoController.control.scoreP1.ToString("n0");
		}
		if(!gameInfoController.control.imHost){
			scoreTXT.GetComponent<Text>().text = "Your score: "+gameInfoController.control.scoreP2.ToString("n0");
		}			

		//continue, back to main menu, etc.
		gameInfoController.control.scoreP1TEMP = gameInfoController.control.scoreP1;
		gameInfoController.control.scoreP2TEMP = gameInfoController.control.scoreP2;
		gameInfoController.control.scoreP1 = 0;
		gameInfoController.control.scoreP2 = 0;
		// The session is left and disconnected, and offline mode is switched off, so the next
		// connection starts from a fresh online state.
		PhotonNetwork.LeaveRoom();
		PhotonNetwork.Disconnect();
		PhotonNetwork.offlineMode = false;
		PhotonHandler.StartFallbackSendAckThread();
	}

	void setMyGraph(){
		// total is the last valid index. Each of the 20 samples reads index (int)(total *
		// fraction), truncated toward zero, at fractions 0.05 through 1.0. With 101 entries total
		// is 100, so the samples are indices 5, 10, …, 100. With 38 entries total is 37, and 37 *
		// 0.05 = 1.85 truncates to index 1. With a single entry every sample reads index 0, and
		// all bars get the same height.
		int total = gameInfoController.control.aliveUnitsRecordingP1.Count-1;
		float idx1 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.05f)];float idx2 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.1f)];float idx3 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.15f)];float idx4 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.2f)];float idx5 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.25f)];float idx6 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.3f)];float idx7 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.35f)];float idx8 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.4f)];float idx9 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.45f)];float idx10 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.5f)];float idx11 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.55f)];float idx12 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.6f)];float idx13 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.65f)];float idx14 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.7f)];float idx15 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.75f)];float idx16 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.8f)];float idx17 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.85f)];float idx18 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.9f)];float idx19 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 0.95f)];float idx20 = gameInfoController.control.aliveUnitsRecordingP1 [(int)(total * 1f)];

		// Each sample is divided by 100 to get an anchor fraction, so a recorded 50 becomes 0.5.
		// Values above 100 give anchors above 1, which can push a bar past its parent's top edge.
		float y1 = idx1 / 100f;float y2 = idx2 / 100f;float y3 = idx3 / 100f;float y4 = idx4 / 100f;float y5 = idx5 / 100f;float y6 = idx6 / 100f;float y7 = idx7 / 100f;float y8 = idx8 / 100f;float y9 = idx9 / 100f;float y10 = idx10 / 100f;float y11 = idx11 / 100f;float y12 = idx12 / 100f;float y13 = idx13 / 100f;float y14 = idx14 / 100f;float y15 = idx15 / 100f;float y16 = idx16 / 100f;float y17 = idx17 / 100f;float y18 = idx18 / 100f;float y19 = idx19 / 100f;float y20 = idx20 / 100f;

		// Only anchorMax is set. The x value places each bar's right edge at the matching 0.05
		// step of the parent's width, and y sets the top edge to the sampled fraction of its
		// height. Where the bar starts depends on its anchorMin, which this code leaves as it is.
		meArmyGraph [0].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.05f, y1);
		meArmyGraph [1].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.1f, y2);
		meArmyGraph [2].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.15f, y3);
		meArmyGraph [3].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.2f, y4);
		meArmyGraph [4].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.25f, y5);
		meArmyGraph [5].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.3f, y6);
		meArmyGraph [6].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.35f, y7);
		meArmyGraph [7].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.4f, y8);
		meArmyGraph [8].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.45f, y9);
		meArmyGraph [9].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, y10);
		meArmyGraph [10].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.55f, y11);
		meArmyGraph [11].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.6f, y12);
		meArmyGraph [12].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.65f, y13);
		meArmyGraph [13].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.7f, y14);
		meArmyGraph [14].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.75f, y15);
		meArmyGraph [15].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.8f, y16);
		meArmyGraph [16].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.85f, y17);
		meArmyGraph [17].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.9f, y18);
		meArmyGraph [18].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.95f, y19);
		meArmyGraph [19].GetComponent<RectTransform> ().anchorMax = new Vector2 (1f, y20);

		// The recording is cleared after drawing, so the next match starts an empty list. A later
		// Start with nothing recorded would skip both graphs.
		gameInfoController.control.aliveUnitsRecordingP1.Clear ();//empty list
	}

	void setEnemyGraph(){
		// Same sampling as setMyGraph, applied to the other player's recording. It reads index
		// (int)(total * fraction) for fractions 0.05 through 1.0. This list is not checked for
		// being empty before use.
		int total = gameInfoController.control.aliveUnitsRecordingP2.Count-1;
		float idx1 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.05f)];float idx2 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.1f)];float idx3 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.15f)];float idx4 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.2f)];float idx5 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.25f)];float idx6 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.3f)];float idx7 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.35f)];float idx8 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.4f)];float idx9 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.45f)];float idx10 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.5f)];float idx11 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.55f)];float idx12 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.6f)];float idx13 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.65f)];float idx14 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.7f)];float idx15 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.75f)];float idx16 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.8f)];float idx17 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.85f)];float idx18 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.9f)];float idx19 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 0.95f)];float idx20 = gameInfoController.control.aliveUnitsRecordingP2 [(int)(total * 1f)];

		float y1 = idx1 / 100f;float y2 = idx2 / 100f;float y3 = idx3 / 100f;float y4 = idx4 / 100f;float y5 = idx5 / 100f;float y6 = idx6 / 100f;float y7 = idx7 / 100f;float y8 = idx8 / 100f;float y9 = idx9 / 100f;float y10 = idx10 / 100f;float y11 = idx11 / 100f;float y12 = idx12 / 100f;float y13 = idx13 / 100f;float y14 = idx14 / 100f;float y15 = idx15 / 100f;float y16 = idx16 / 100f;float y17 = idx17 / 100f;float y18 = idx18 / 100f;float y19 = idx19 / 100f;float y20 = idx20 / 100f;

		// Bar x positions match the local graph step for step, so each pair of bars shows the same
		// points in the two recordings.
		enemyArmyGraph [0].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.05f, y1);
		enemyArmyGraph [1].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.1f, y2);
		enemyArmyGraph [2].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.15f, y3);
		enemyArmyGraph [3].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.2f, y4);
		enemyArmyGraph [4].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.25f, y5);
		enemyArmyGraph [5].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.3f, y6);
		enemyArmyGraph [6].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.35f, y7);
		enemyArmyGraph [7].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.4f, y8);
		enemyArmyGraph [8].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.45f, y9);
		enemyArmyGraph [9].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, y10);
		enemyArmyGraph [10].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.55f, y11);
		enemyArmyGraph [11].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.6f, y12);
		enemyArmyGraph [12].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.65f, y13);
		enemyArmyGraph [13].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.7f, y14);
		enemyArmyGraph [14].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.75f, y15);
		enemyArmyGraph [15].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.8f, y16);
		enemyArmyGraph [16].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.85f, y17);
		enemyArmyGraph [17].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.9f, y18);
		enemyArmyGraph [18].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.95f, y19);
		enemyArmyGraph [19].GetComponent<RectTransform> ().anchorMax = new Vector2 (1f, y20);

		// Clearing this list as well leaves both recordings empty for the next match.
		gameInfoController.control.aliveUnitsRecordingP2.Clear ();//empty list
	}
}
