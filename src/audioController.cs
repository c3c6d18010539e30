using UnityEngine;

/// <summary>
/// Holds the game's sounds; every script plays them through the AudioSource on this object. One
/// instance lives across scenes, as gameInfoController does.
/// </summary>
public class audioController : MonoBehaviour {

	public static audioController control;

	public AudioClip clickSound;
	public AudioClip menuSwipeSound;
	public AudioClip unlockBaseSound;
	public AudioClip gameStartSound;
	public AudioClip nukeSound;
	public AudioClip[] tankExplodeSound;

	void Awake () {
		// The first instance is kept; a copy from a reloaded scene removes itself.
		if (control == null) {
			DontDestroyOnLoad(gameObject);
			control = this;
		} else if (control != this) {
			Destroy(gameObject);
		}
	}
}
