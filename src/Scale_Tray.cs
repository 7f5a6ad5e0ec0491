using UnityEngine;

public class Scale_Tray : MonoBehaviour {
	
	public Scale_Bar _bar;
	public Transform _anchor;
	public Scale_Plate _plate;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Only drops the reference; the plate's own _tray is left unchanged.
	/// </summary>
	public void ClearPlate() {
		if(_plate) {
			_plate = null;
		}
	}
	
}
