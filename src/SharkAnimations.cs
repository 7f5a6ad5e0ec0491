/*
 * Drives a shark's dive and death. Eating kills the assigned victim once, then clears the
 * reference so repeat calls do nothing. Dying disables the parent's collider before starting the
 * "die" animation.
 */
using UnityEngine;

public class SharkAnimations : MonoBehaviour {

	public AudioClip SHARK_SPLASH_CLIP;

	public SharkAnimations victim;
	private void Start () {
	}

	private void Update () {
	
	}

	public void CleanUp() {
		transform.parent.GetComponent<NodeJumpScript>().cleanupShark();
	}

	public void StartDying()
	{
		transform.parent.collider.enabled = false;
		GetComponent<Animator>().SetTrigger("die");
	}

	public void EatShark()
	{
		if (victim != null) {
			victim.StartDying();
			victim = null;
		}
	}

	public void StartDive() {
		// Prefers the game manager's shared effects source and falls back to this object's own
		// audio source.
		if (GameManager.instance && GameManager.instance.sfxSource) {
			GameManager.instance.sfxSource.PlayOneShot(SHARK_SPLASH_CLIP);
		} else {
			audio.PlayOneShot(SHARK_SPLASH_CLIP);
		}
	}
}
