using UnityEngine;

public class RollingBall : MonoBehaviour {
	
	public Transform StartingPosition;
	
	public float maxSpeed = 10f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Restarts the rolling loop whenever a level is in play.
		if (GameManager.instance != null && GameManager.instance.gameState == GameManager.GameState.GameState_Level && audio != null && !audio.isPlaying)
			audio.Play();
		
		if (audio != null && rigidbody != null && maxSpeed != 0)
		{
			// Volume grows with squared speed over maxSpeed; at speed 2 with maxSpeed 10 the
			// volume is 0.4.
			audio.volume = rigidbody.velocity.sqrMagnitude/maxSpeed;
		}
	}
}
