/*
 * Turns a cog by applying torque from the device's sideways acceleration on each physics step, and
 * freezes the body as kinematic outside the level state or before the linked puzzle starts.
 */
using UnityEngine;

public class CogScript : MonoBehaviour 
{
    public CogWheelPuzzle puzzle;
    public float maxTorque = 20.0f;
    public float maxAngularVelocity = 2.0f;
	// Use this for initialization
	void Start () 
    {
        rigidbody.maxAngularVelocity = maxAngularVelocity;
	}
	
	private void FixedUpdate () 
    {
        // Disable cog movement outside of level, and before the puzzle has started
        if ((GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level) || 
            (puzzle && !puzzle.PuzzleStarted))
        {
            rigidbody.isKinematic = true;
        }
        else
        {
            rigidbody.isKinematic = false;
        }
        
        Debug.Log("accelerometer x = " + Input.acceleration.x);
        // With maxTorque 20, a reading of 0.5 gives 0.5 * -20 = -10, which is negated and applied
        // as +10 about local z, and readings beyond ±1 are clamped first.
        float accelerometerValue = Mathf.Clamp(Input.acceleration.x, -1, 1) * -maxTorque;
        rigidbody.AddRelativeTorque(0.0f, 0.0f, - accelerometerValue);
	}
}
