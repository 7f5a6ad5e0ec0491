using UnityEngine;
using System.Collections.Generic;

public class KlondikePuzzle : PuzzleBase {
	public ParticleSystem	victoryEffect;					// Particle effect for victory
	public LayerMask 		frameLayer = 0;					// What the frame is drawn on
	
	public Material			_treeMaterial;					// Tree material
	public Material			_activeTreeMaterial;			// Active tree material
	public Material			_availableTreeMaterial;			// Available tree material
    public Material         _riverMaterial;
    public Material         _riverActiveMaterial;
    public Font             _treeFont;						// Font used in trees
    public Material         _fontMaterial;					// Font material
    private Vector3[]       _directions;					// Possible directions for checking movement
    /// <summary>
    /// Must be set in the scene before Start, which reads its material without a null check.
    /// </summary>
    public KlondikeTree     _currentTree;					// Currently selected tree
	private List<KlondikeTree> _availableTrees;				// All available trees
	
	
	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;


    private float _vertExtent;
    private float _horzExtent;
    private bool _hasScrolled;
    private Vector3 _originalCameraPosition;
    private bool _startedPuzzle;

    private float _xDistance = 0.65f;
    private float _yDistance = 0.6f;
    public float _ZoomAmount = 1;
	
	// Called when area clicked
	public void onTreeMouseDown(KlondikeTree tree) {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
	}
	
	// Called when mouse released
	public void onTreeMouseUp(KlondikeTree tree) {
        // A pan during the press turns the release into a scroll, not a tree selection.
        if (_hasScrolled)
        {
            _hasScrolled = false;
            return;
        }

         if(tree == _currentTree) {
			return;
		}
		
		
		// Only trees found by GetAvailableTrees for the current tree can be chosen; the old tree's
		// material is restored first.
		if(_availableTrees.Contains(tree)) {
            if (_currentTree)
            {
                if (_currentTree._riverTree)
                {
                    _currentTree.GetTree().renderer.material = _riverMaterial;
                }
                else
                {
                    _currentTree.GetTree().renderer.material = _treeMaterial;
                }
            }
			
			_currentTree = tree;
			// Called after changing _currentTree so reach is measured from the new tree.
			GetAvailableTrees();
			
            if (_currentTree._riverTree)
            {
                _currentTree.GetTree().renderer.material = _riverActiveMaterial;
            }
            else
            {
                _currentTree.GetTree().renderer.material = _activeTreeMaterial;
            }
		}
		
		checkSolution();
	}
	
	
	// Use this for initialization
	public void Start () {
		// Eight neighbour offsets, clockwise from forward, with diagonals combining both spacings.
		_directions = new Vector3[] {
            new Vector3(0, 0, _yDistance),
            new Vector3(_xDistance, 0, _yDistance),
            new Vector3(_xDistance, 0, 0),
            new Vector3(_xDistance, 0, -_yDistance),
            new Vector3(0, 0, -_yDistance),
            new Vector3(-_xDistance, 0, -_yDistance),
            new Vector3(-_xDistance, 0, 0),
            new Vector3(-_xDistance, 0, _yDistance)
        };
		
		// Disable particle effect emission
		victoryEffect.enableEmission = false;
		_availableTrees = new List<KlondikeTree>();
		_currentTree.GetTree().renderer.material = _activeTreeMaterial;
		
		_dragPlane = new Plane(Vector3.up, Vector3.zero);


	}

    void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
    {
        switch (e.State)
        {
            case TouchScript.Gestures.Gesture.GestureState.Began:
            case TouchScript.Gestures.Gesture.GestureState.Changed:
                TouchScript.Gestures.PanGesture gesture =  (sender as TouchScript.Gestures.PanGesture);
                Vector3 delta = new Vector3();
                delta = gesture.WorldDeltaPosition;
                delta.y = 0;
                Vector3 pos = Camera.main.transform.position;
                // The camera moves against the finger so the scene appears to follow it.
                pos -= delta;
                Camera.main.transform.position = pos;
                _hasScrolled = true;
                break;
        }
    }

    void OnScaleStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
    {
        switch (e.State)
        {
            case TouchScript.Gestures.Gesture.GestureState.Began:
            case TouchScript.Gestures.Gesture.GestureState.Changed:
                TouchScript.Gestures.ScaleGesture gesture = (sender as TouchScript.Gestures.ScaleGesture);
                _ZoomAmount *= gesture.LocalDeltaScale;
                // Zoom stays between 1 and 5 times.
                _ZoomAmount = Mathf.Clamp(_ZoomAmount, 1, 5);
                break;
        }
    }


    // Update is called once per frame
    public void Update () {

        // Runs once: when the game leaves the menu, or on the first frame when there is no
        // GameManager.
        if (!_startedPuzzle && (!GameManager.instance || GameManager.instance.gameState != GameManager.GameState.GameState_Menu))
        {
            GetAvailableTrees();
            _vertExtent = Camera.main.camera.orthographicSize;
            _horzExtent = _vertExtent * Screen.width / Screen.height;
            _originalCameraPosition = Camera.main.transform.position;

           Camera.main.GetComponent<TouchScript.Gestures.PanGesture>().StateChanged += OnStateChanged;
           Camera.main.GetComponent<TouchScript.Gestures.ScaleGesture>().StateChanged += OnScaleStateChanged;
        
            _startedPuzzle = true;
        }

        if (_startedPuzzle)
        {
            if (_ZoomAmount < 1)
            {
                _ZoomAmount = 1;
            }
            
            // Higher zoom shrinks the orthographic size, e.g. 5 at zoom 2 gives 2.5.
            Camera.main.orthographicSize = _vertExtent / _ZoomAmount; ;
            // Clamp the camera's position between the min and maximum 
            // positions such that the screen never views beyond the edges of the area.
            Vector3 position = Camera.main.transform.position;
            // Pan room grows with zoom; with horizontal extent 8 and zoom 2 x may range from -4 to
            // 4. X is centred on 0, z on the starting camera z.
            float posXMin = (_horzExtent - _horzExtent * _ZoomAmount) / 2.0f;
            float posXMax = (_horzExtent * _ZoomAmount - _horzExtent) / 2.0f;
            float posZMin = _originalCameraPosition.z + (_vertExtent - _vertExtent * _ZoomAmount) / 2.0f;
            float posZMax = _originalCameraPosition.z + (_vertExtent * _ZoomAmount - _vertExtent) / 2.0f;
            position.x = Mathf.Clamp(position.x, posXMin, posXMax);
            position.z = Mathf.Clamp(position.z, posZMin, posZMax);
            Camera.main.transform.position = position;
        }
    }
	

	public void checkSolution() {		
		// Assuming the trees are setup right, the solution is to be in a river tree
		// Checking all trees are in the right place is actually quite difficult, and almost useless
		// If the player is in a river tree, solution has been found
		bool correct = false;
		// Reaching any river tree counts as solved.
		if(_currentTree._riverTree) {
			correct = true;
		}
		
	
		// Puzzle solved? Yay! Display the message
		if (correct) {
			queueLevelComplete(2.0f);
		}
		else {
			victoryEffect.enableEmission = false;
		}	
	}
	
	
	// Find all available trees and setup their materials so the user can understand what trees are available
	void GetAvailableTrees() {
		// Reset all the tree materials
		for(int ii=0; ii<_availableTrees.Count; ii++) {
            if (_availableTrees[ii]._riverTree)
            {
                _availableTrees[ii].GetTree().renderer.material = _riverMaterial;
            }
            else
            {
                _availableTrees[ii].GetTree().renderer.material = _treeMaterial;
            }
		}
		
		_availableTrees.Clear();
		
		// River tree doesn't move
		if(_currentTree._riverTree) {
			return;
		}
		
		
        Vector3 start = new Vector3();
		for(int ii=0; ii<_directions.Length; ii++) {
			// Draw a ray to see if anything is in the way
            start = _currentTree.transform.TransformPoint(_directions[ii] * _currentTree._number);
            // Rays start at height 5 and reach 6 down, so only colliders between y 5 and -1 are
            // found.
            start.y = 5;
            RaycastHit hit;
			if(Physics.Raycast(start, Vector3.down, out hit, 6.0f)) {
                Debug.DrawRay(start, Vector3.down * 6.0f, Color.blue, 4);
				KlondikeTree kt = hit.collider.gameObject.GetComponent<KlondikeTree>();
				if(kt) {
					if(kt._riverTree) {
						// Machinery taken from other puzzle to check for intervening trees
						// Find out if intervening trees are river trees. If any are, we can't move
						bool done = true;
						// Each step short of the target is probed; a river tree in between blocks
						// that river target, but ordinary trees in between never block.
						for(int jj=_currentTree._number-1; jj>0; jj--) {
                            start = _currentTree.transform.TransformPoint(_directions[ii] * jj);
                            start.y = 5;
							if(Physics.Raycast(start, Vector3.down, out hit, 6.0f)) {
                                Debug.DrawRay(start, Vector3.down * 6.0f, Color.yellow, 4);
								KlondikeTree kt2 = hit.collider.gameObject.GetComponent<KlondikeTree>();
								if(kt2 && kt2._riverTree) {
									done = false;
									break;
								}
							}
						}
						
						if(done) {
							kt.GetTree().renderer.material = _riverActiveMaterial;
							_availableTrees.Add(kt);
						}
						
					}
					else {
						// Non-river targets without a tree object are skipped.
						if(kt.GetTree()) {
							kt.GetTree().renderer.material = _availableTreeMaterial;
							_availableTrees.Add(kt);
						}
					}
				}
			}
		}
	}
	
	
	
}
