using UnityEngine;

public class ArcheryArrow : MonoBehaviour {
	/// <summary>
	/// Points this arrow added. RemoveLastArrow subtracts them again.
	/// </summary>
	public int _value;
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
