using UnityEngine;

/// <summary>
/// Acts as a clickable answer: its renderer is shown as a highlight while pressed and hidden when
/// the pointer leaves or the click completes. A completed click submits the answer value to the
/// MultipleChoicePuzzle found at start.
/// </summary>
public class MultipleChoiceAnswerButton : MonoBehaviour {

	public int answer; 

	private MultipleChoicePuzzle _puzzle; 

    public bool rendererIsOverlayEffect = true; 

	// Use this for initialization
	public void Start () {
		_puzzle = FindObjectOfType(typeof(MultipleChoicePuzzle)) as MultipleChoicePuzzle; 
	}

	public void OnMouseDown()
	{
        if (rendererIsOverlayEffect)
            renderer.enabled = true;
	}

	public void OnMouseExit()
	{
        if (rendererIsOverlayEffect)
            renderer.enabled = false;
	}

	public void OnMouseUpAsButton()
	{
        if (rendererIsOverlayEffect)
            renderer.enabled = false;
		_puzzle.submitAnswer(answer); 
	}
}
