using UnityEngine;

public class MountainGoatAnimations : MonoBehaviour {
	public AudioClip land;
	public AudioClip jump;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayJump () {
		// Plays only when an AudioSource is attached.
		if (audio) {
			audio.PlayOneShot(jump);
		}
	}

	public void PlayLand () {
		if (audio) {
			audio.PlayOneShot(land);
		}
	}
}
