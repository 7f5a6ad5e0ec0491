using UnityEngine;

/// <summary>
/// Victory and failure are exclusive and reported once: whichever is queued first blocks the other.
/// A failure is also blocked by a victory that another puzzle part has queued with the GameManager.
/// </summary>
public class PuzzleBase : MonoBehaviour
{
	protected bool queuedVictory = false;
	protected bool queuedFailure = false;
	
	public void queueLevelComplete(float seconds)
	{
		if (!queuedVictory && !queuedFailure) {
			queuedVictory = true;
			GameManager.instance._queuedVictory = true;
			GameManager.instance.completedLevel(seconds);
			if (audio) {
				audio.Play();
			}
			
			GameManager.instance.VictoryParticles.SetActive(true);
		}
	}

	public void queueLevelFailed(float seconds, bool repeatable = true)
	{
		if (!queuedFailure && !queuedVictory && !GameManager.instance._queuedVictory) {
			GameManager.instance.sfxSource.PlayOneShot(GameManager.instance.failedPuzzleClip);
			queuedFailure = true;
			GameManager.instance._queuedFailure = true;
			GameManager.instance.failedLevel(repeatable,seconds);
		}
	}
	
	public virtual void resetPuzzle(){}
	public virtual void startPuzzle(){}
}
