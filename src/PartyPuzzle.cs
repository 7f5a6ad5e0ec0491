/*
 * Runs a picture puzzle made of pieces. The win button calls CheckSolution, which succeeds when
 * the short and long snapping pieces sit on one of two anchor pairs. It then queues completion
 * after three seconds and marks the puzzle finished. Each frame Update rewrites the top text and
 * also records a start time once buttons are registered and no touch is down. It notes when the
 * answer view becomes active and plays the sound of any win button hit by a new touch.
 */
using UnityEngine;

public class PartyPuzzle : PuzzleBase
{
	public System.Collections.Generic.List<PartyPuzzleWinButton> _buttons;
	public SnappingPuzzlePiece _longPiece;
	public SnappingPuzzlePiece _shortPiece;
	
	public UnityEngine.GameObject _anchor1;
	public UnityEngine.GameObject _anchor2;
	public UnityEngine.GameObject _anchor3;
	public UnityEngine.GameObject _anchor4;
	public UnityEngine.ParticleSystem fanfare;
	public TMPro.TextMeshPro _topText;

	public GameObject answerRoot;
	
	private bool _finished= false;
	private SnappingPuzzlePiece[] _puzzlePieces;
	private bool _viewedAnswer = false;
	private bool _highlight = false;
	private float _startTime = -1;
	
	
	
	public void AddPiece(PartyPuzzleWinButton button)
	{
		if(!_buttons.Contains(button))
		{
			_buttons.Add(button);
		}
	}
	
	public void Update()
	{
		if(_finished)
		{
			// The highlighted phrase turns yellow only when a third hint has been spent,
			// highlighting is on and the pieces are anchored; every other case shows it in red.
			_topText.text = "This picture is made up of 3 pieces - A, B and C. When they are arranged like this <#ff0000>all 15 ladies</color> are at the party.";
		}
		else if(GameManager.instance && GameManager.instance.GetCurrentLevelData().hintsSpent.Count > 2 && GameManager.instance.GetCurrentLevelData().hintsSpent[2] > 0 && _highlight)
		{
			if(PiecesAreAnchored())
			{
				_topText.text = "This picture is made up of 3 pieces - A, B and C. When they are arranged like this <#ffff00>all 15 ladies</color> are at the party.";
			}
			else
			{
				_topText.text = "This picture is made up of 3 pieces - A, B and C. When they are arranged like this <#ff0000>all 15 ladies</color> are at the party.";
			}
		}
		else
		{
			_topText.text = "This picture is made up of 3 pieces - A, B and C. When they are arranged like this <#ff0000>all 15 ladies</color> are at the party.";
		}
		
	    // -1 means the start time is unset, so it is recorded only once.
	    if( Input.touchCount == 0 && _buttons.Count>0 && _startTime == -1 ) {
			_startTime = Time.time;
		}

		if (!_viewedAnswer && answerRoot.activeInHierarchy){
			_viewedAnswer = true;		
		}
		foreach (Touch touch in Input.touches)
        {
			if(touch.phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				// RaycastAll reaches win buttons even when other colliders lie in front of them.
				RaycastHit[] hits = Physics.RaycastAll(ray);
			
				foreach (RaycastHit hit in hits){
					
					if(hit.collider.gameObject.GetComponent<PartyPuzzleWinButton>())
					   hit.collider.gameObject.GetComponent<PartyPuzzleWinButton>().PlaySound();
				
				}
			}
        }
	}
	
	public void CheckSolution()
	{
		if(PiecesAreAnchored() && !_finished)
		{
			queueLevelComplete(3.0f);
			_finished = true;
			// After a finish, _finished blocks another check, and the cleared list stops the
			// start-time test from matching.
			_buttons.Clear();
		}
	}
	
	public bool PiecesAreAnchored()
	{
		// Two arrangements pass: short on anchor 4 with long on 3, or short on 2 with long on 1.
		// Short on 4 with long on 1 fails.
		if(_shortPiece.GetComponent<SnappingPuzzlePiece>().GetCurrentAnchor() == _anchor4 && 
			_longPiece.GetComponent<SnappingPuzzlePiece>().GetCurrentAnchor() == _anchor3)			
        {
			return true;		
		}
		else if(_shortPiece.GetComponent<SnappingPuzzlePiece>().GetCurrentAnchor() == _anchor2 &&
				_longPiece.GetComponent<SnappingPuzzlePiece>().GetCurrentAnchor() == _anchor1)		
        {
			return true;
		}
		return false;
	}
	
	public void HighlightLadies()
	{
		_highlight = true;
	}
	
	/// <summary>
	/// Resuming the game turns highlighting on for the rest of the level.
	/// </summary>
	public void gameWasResumed()
	{
		HighlightLadies();
	}
	
	public void Start()
	{
		_puzzlePieces = FindObjectsOfType(typeof(SnappingPuzzlePiece)) as SnappingPuzzlePiece[];
		// Start replaces any list set in the inspector with an empty one; buttons then register
		// through AddPiece, which skips duplicates.
		_buttons = new System.Collections.Generic.List<PartyPuzzleWinButton>();
		fanfare.enableEmission = false;
		_finished = false;
		_viewedAnswer = false;
		_highlight = false;
	}
}
