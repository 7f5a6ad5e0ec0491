/*
 * Tilts a balance beam toward the heavier tray and keeps each tray on its anchor. Each frame the
 * target angle is chosen from which trays hold plates and their _weight, and the beam eases toward
 * it.
 */
using UnityEngine;

public class Scale_Bar : MonoBehaviour {
	
	public Scale_Tray tray_left;
			public Scale_Tray tray_right;
			public Transform anchor_left;
			public Transform anchor_right;
			
	private float targetAngle;
	private float rotateVelocity;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		float maxAngle = 30;
		
		// An empty tray counts as lighter than any plate, so loading only the left gives +30 and
		// only the right gives -30.
		if(tray_left._plate == null && tray_right._plate == null) {
			targetAngle = 0;
		} else if(tray_left._plate == null) {
			targetAngle = -maxAngle;
		} else if(tray_right._plate == null) {
			targetAngle = maxAngle;
		} else if(tray_left._plate._weight == tray_right._plate._weight) {
			targetAngle = 0;
		} else if(tray_left._plate._weight > tray_right._plate._weight) {
			targetAngle = maxAngle;
		} else {
			targetAngle = -maxAngle;
		}
		
		
		// Settles in about 1.5 s, and the eulerAngles.z wrap is handled, e.g. 350 is treated as
		// -10.
		transform.rotation = Quaternion.Euler(new Vector3(0,0,Mathf.SmoothDampAngle(transform.eulerAngles.z, targetAngle, ref rotateVelocity, 1.5f )));
		tray_left.transform.position = anchor_left.transform.position;
		tray_right.transform.position = anchor_right.transform.position;
	}
	
}
