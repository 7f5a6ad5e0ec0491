using UnityEngine;

public class FlamingoField : MonoBehaviour {
	public float SpinForce = 10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerStay(Collider other)
	{
		// Force grows linearly with distance from centre: a ball at the edge of a field scaled 4
		// on x (radius 2) gets factor 1, halfway gets 0.5.
		float ForceMag = Vector3.Magnitude((transform.position - other.transform.position))/(transform.localScale.x /2);
		// Crossing down with the centre direction gives a horizontal tangent, so balls circle the
		// field rather than fall inward.
		other.attachedRigidbody.AddForce(Vector3.Cross(Vector3.down,(transform.position - other.transform.position) ).normalized * SpinForce * ForceMag,ForceMode.Acceleration);
	}
}
