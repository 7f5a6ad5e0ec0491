using UnityEngine;

/// <summary>
/// Holds no behaviour; it can serve as a marker component.
/// </summary>
public class UIPuzzleScrollBar : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
