using UnityEngine;

/// <summary>
/// Stores a question and a flag, and calls an empty prepareUI at start.
/// </summary>
public class ParadeGroundUI : UIBase
{
	public string questionString; 
	public bool  isParis; 
	// Use this for initialization
	private void Start () 
	{
		prepareUI (); 
	}

	public override void prepareUI()
	{
	}
}
