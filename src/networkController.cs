using UnityEngine;

/// <summary>
/// Connects to the game server when the match scene starts, joins a random room or opens a
/// two-player room, and tells the game who hosts and when the other player leaves.
/// </summary>
public class networkController : MonoBehaviour {

	void Start () {
		PhotonNetwork.ConnectUsingSettings ("1.0");
	}

	void OnJoinedLobby () {
		PhotonNetwork.JoinRandomRoom ();
	}

	void OnPhotonRandomJoinFailed (object[] codeAndMsg) {
		RoomOptions roomOptions = new RoomOptions ();
		roomOptions.MaxPlayers = 2;
		PhotonNetwork.CreateRoom (null, roomOptions, null);
	}

	void OnJoinedRoom () {
		gameInfoController.control.imHost = PhotonNetwork.isMasterClient;
		GameObject.Find ("GAME").GetComponent<gamePlayController> ().checkPlayer ();
		// The second player starts the match clock for both.
		if (!PhotonNetwork.isMasterClient) {
			gameInfoController.control.syncTwoPlayesIn ();
			gameInfoController.control.syncTimer ();
		}
	}

	void OnPhotonPlayerDisconnected (PhotonPlayer otherPlayer) {
		// The player left in a running match wins.
		if (gameInfoController.control.twoPlayersIn && !gameInfoController.control.gameOver) {
			gameInfoController.control.syncGameOver ();
		}
	}
}
