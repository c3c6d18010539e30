/*
 * Private helpers, reachable only by name-based calls such as animation events, that play the nuke
 * sound or hide this object.
 */
using UnityEngine;

public class nukeAnimationFunctionsScript : MonoBehaviour {

	void playSound () {
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.nukeSound;
		audioController.control.GetComponent<AudioSource>().Play();
	}
	void setInactive(){
		gameObject.SetActive (false);
	}
}
