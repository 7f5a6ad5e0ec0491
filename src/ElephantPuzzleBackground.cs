/*
 * Turns the attached object slowly about the negative z axis, a little each frame.
 */
using UnityEngine;

public class ElephantPuzzleBackground : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{
		// Slowly rotate instructions
		transform.Rotate(Vector3.back, Time.deltaTime * 3f);
	}
}
