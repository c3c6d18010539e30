/*
 * Over Photon, every client replays this object's Animator, plays a one-shot explosion sound at
 * 0.3 volume and, two seconds later, moves the object to x 5000.
 */
using UnityEngine;
using System.Collections;

public class fireworksScript : MonoBehaviour {

	
	public void resetItems(){
		PhotonView photonView = PhotonView.Get(this);
		photonView.RPC("resetItemsRPC", PhotonTargets.All);
	}
	
	[PunRPC]
	void resetItemsRPC(){ 
		
		GetComponent<Animator>().Play(0);
		playSound();
		StartCoroutine(delayRemove());

	}

	void playSound(){
		GetComponent<AudioSource>().PlayOneShot(audioController.control.tankExplodeSound[0],0.3f);
	}

	IEnumerator delayRemove(){
		yield return new WaitForSeconds(2f);
		transform.position = new Vector2(5000f,0f);	
	}
	
}
