using UnityEngine;

public class AccelerometerRecogniser : MonoBehaviour
{
	Vector3	tilt;

	public float maxTiltAngle = 20f;
	public float gravityScale = 1f;

	private void
	Start ()
	{
		// This sets gravity for the whole physics scene, not just this body.
		Physics.gravity = new Vector3 (0f, -9.81f * gravityScale, 0f);
	}

	private void
	FixedUpdate ()
	{
		// Tilting runs only in the level state, or when there is no GameManager.
		if (GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level) {
			return;
		}

		// Get the maximum angle that can be moved this frame
		float maxAngleThisFrame = Time.fixedDeltaTime * maxTiltAngle;

		// Grab the acceleration
		float z = Input.acceleration.x * -maxTiltAngle;
		float x = Input.acceleration.y * maxTiltAngle;

		// Create that tilt
		Quaternion targetRotation = Quaternion.Euler(x, 0f, z);

		// Tilt towards that
		rigidbody.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, maxAngleThisFrame));
	}
}
