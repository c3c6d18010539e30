using UnityEngine;

/// <summary>
/// On every unit, base and cannon. unitType: -1 base, 0 cannon, 1 to 5 units, 10001 and 10002 the
/// ranged unit1 and unit2. gamePlayController moves, fights and counts the units on the host.
/// </summary>
public class unitScript : MonoBehaviour {

	public int unitType;
	public int hp;
	public GameObject myCurrentEnemy;
	public bool currentlyFighting;

	int shownHp;

	void Start () {
		shownHp = hp;
	}

	/// <summary>
	/// On the host, a base's or cannon's hp change is shown once: 1 p1Base, 2 p2Base, 3 p1Cannon,
	/// 4 p2Cannon.
	/// </summary>
	void Update () {
		if (hp == shownHp || (unitType != -1 && unitType != 0) || !gameInfoController.control.imHost) {
			return;
		}
		shownHp = hp;
		gamePlayController game = GameObject.Find ("GAME").GetComponent<gamePlayController> ();
		if (gameObject == game.p1Base) { game.showBaseHP (1, hp); }
		if (gameObject == game.p2Base) { game.showBaseHP (2, hp); }
		if (gameObject == game.p1Cannon) { game.showBaseHP (3, hp); }
		if (gameObject == game.p2Cannon) { game.showBaseHP (4, hp); }
	}

	/// <summary>
	/// The other player's copy of this unit shows the same fighting animation.
	/// </summary>
	public void syncAimationForP2 (bool fighting) {
		PhotonView photonView = PhotonView.Get(this);
		photonView.RPC("syncAimationForP2RPC", PhotonTargets.Others, fighting);
	}

	[PunRPC]
	void syncAimationForP2RPC (bool fighting) {
		GetComponent<Animator>().SetBool("currentlyFighting", fighting);
	}

	public void animatorEnableOrDisable (bool on) {
		PhotonView photonView = PhotonView.Get(this);
		photonView.RPC("animatorEnableOrDisableRPC", PhotonTargets.All, on);
	}

	[PunRPC]
	void animatorEnableOrDisableRPC (bool on) {
		GetComponent<Animator>().enabled = on;
	}
}
