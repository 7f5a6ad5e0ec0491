using UnityEngine;

/// <summary>
/// Holds references for the multiple-choice UI and prepares nothing itself.
/// </summary>
public class BusUI : UIBase
{
	public MultipleChoicePuzzle puzzle; 
	public UIToolkit puzzleAssets; 
	
	// Use this for initialization
	private void Start () {
		prepareUI(); 
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	public override void prepareUI()
	{
	}
}
