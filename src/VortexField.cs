using UnityEngine;

/// <summary>
/// While a collider with a rigidbody stays in the trigger, accelerates it around the field's
/// centre, perpendicular to the line to the centre, scaled by SpinForce and by distance.
/// </summary>
public class VortexField : MonoBehaviour {

	public float SpinForce = 10.0f; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider other)
	{
		float distance = Vector3.Magnitude(transform.position - 	other.transform.position); 
		// Distance becomes a fraction of half the x scale: a half-width of 5 and a body 2.5 away
		// gives 0.5, so the body gets half of SpinForce, and a body at the centre gets no push.
		distance = distance / (transform.localScale.x/2); 
		if(other && other.attachedRigidbody)
		{
			other.attachedRigidbody.AddForce (Vector3.Cross(Vector3.down, transform.position - 			other.transform.position).normalized * SpinForce * distance, 			ForceMode.Acceleration); 
		}
	}
}
