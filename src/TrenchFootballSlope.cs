using UnityEngine;

public class TrenchFootballSlope : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
	}
	void OnTriggerStay(Collider other)
	{
		// Pushes along -z on every physics step while inside. The collider needs a rigidbody.
		other.rigidbody.AddForce(Vector3.back*10);
	}
	void OnTriggerExit(Collider other)
	{
	
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
