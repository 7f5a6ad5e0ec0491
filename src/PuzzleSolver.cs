using UnityEngine;

public class PuzzleSolver : PuzzleBase {
	public ParticleSystem solutionEffect;
	
	private PuzzlePiece[] _pieces;
	
	private Vector3[] _pieceAnimStartPositions;
	private Quaternion[] _pieceAnimStartRotations;
	
	private bool _solved;
	
	private float _animTimer;
	
	void Start () {
		solutionEffect.enableEmission = false;
		
		//I have no idea if this really synchronizes with the layout of the scene in the editor, so we'll populate and save this when we solve it
		_pieces = FindObjectsOfType(typeof(PuzzlePiece)) as PuzzlePiece[];
		
		// Start arrays match the piece order from FindObjectsOfType, so they index together.
		_pieceAnimStartPositions = new Vector3[_pieces.Length];
		_pieceAnimStartRotations = new Quaternion[_pieces.Length];
		
		_solved = false;
		_animTimer = 0;
	}
	
	void Update () {
		if(_solved) {
			//flying into position sequence
			for (int a = 0; a < _pieces.Length; a++) {
				// SmoothStep eases in and out; the timer gains 2 per second, so the fly-in takes
				// half a second.
				_pieces[a].transform.position = Vector3.Lerp(_pieceAnimStartPositions[a], _pieces[a].finishingPosition(), Mathf.SmoothStep(0, 1, _animTimer));
				_pieces[a].transform.rotation = Quaternion.Lerp(_pieceAnimStartRotations[a], _pieces[a].finishingRotation(), Mathf.SmoothStep(0, 1, _animTimer));
			}
			
			_animTimer += Time.deltaTime * 2.0F;
			_animTimer = Mathf.Clamp01(_animTimer);
			
		} else {
		
		
			//can we check for unlocked stuff intelligently? Maybe an event in the future. Or we can check for proximity
			bool solved = true;
			
			//go through each piece
			foreach(PuzzlePiece piece in _pieces) {			
			
				//for each lock in the piece 
				foreach(PuzzlePieceLock thelock in piece.locks) {
					PuzzlePieceLock cl = thelock; //so an inline function can access this, weird: https://issuetracker.unity3d.com/issues/using-a-foreach-loop-variable-inside-an-anonymous-function-results-in-a-compiler-error
					//see if any of the keys are close enough to the position of the lock
					bool closeEnough = false;
					
					foreach(GameObject key in cl.keys) {
						GameObject ck = key; //for inline
						
						Vector3 distance = (ck.transform.position - cl.transform.position); //is this right? or do we need to localize it somehow to the pieces
						
						//take the average of the scale of the two objects, and make visible in simulation
						float keyBounds = cl.transform.lossyScale.x * 0.5F;
						float anchorBounds = ck.transform.lossyScale.x * 0.5F;
						
						if(distance.magnitude <= (keyBounds + anchorBounds)) {
							closeEnough = true;
							break;
						}
					}
					
					// Every lock on every piece must be satisfied, or nothing is solved.
					if(!closeEnough) {
						solved = false;
					}
				}
			}
		
			//complete
			if(solved) {
				solve();
			}
		}
	}
	
	
	/// <summary>
	/// Runs once; _solved stops later checks and starts the fly-in.
	/// </summary>
	private void solve() {
		//we could animate them into their "closed" state? or just snap them together, then do a nice circling thing
		_solved = true;
			
		//we have to disable the piece scripts so they don't try to lock in their correct position
		for (int a = 0; a < _pieces.Length; a++) {
			// Poses are captured before disabling so the animation starts from where the player
			// left each piece.
			_pieceAnimStartPositions[a] = _pieces[a].transform.position;
			_pieceAnimStartRotations[a] = _pieces[a].transform.rotation;
		
			_pieces[a].disable();
			_pieces[a].setFinishing();
		}
		
		queueLevelComplete(4.0F);
	}
	
	
}
