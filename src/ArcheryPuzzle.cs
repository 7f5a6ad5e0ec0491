/*
 * Each ring click adds that ring's value to a running total and spawns an arrow at the hit point,
 * kept in a list so the newest can be undone. The level completes when the total is exactly 100;
 * the score text is refreshed every physics step.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArcheryPuzzle : PuzzleBase {
	public ParticleSystem victoryEffect;
	public TextMesh _Score;
    private bool _showGUI;
    public Material _arrowMaterial;
	public Transform _arrow;
	public AudioClip _clip1;
	public AudioClip _clip2;
	public AudioClip _erase;
	List<Transform> _arrows;
	Vector3 _hitLocation;
	Plane  _dragPlane;
	int _totalScore;

	public void onRingMouseDown(ArcheryRing ring)
	{
		RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Physics.Raycast(ray, out hit, 20);
        // The arrow is spawned at the negation of this value, which is the hit point minus the
        // ring's position.
        _hitLocation = ring.transform.position - hit.point;

		_totalScore += ring._value;

		Transform a = Instantiate(_arrow, -_hitLocation, Quaternion.identity) as Transform;
		a.GetComponent<ArcheryArrow>()._value = ring._value;
		// Names count up from Arrow0, using the list size before this arrow is added.
		a.name = "Arrow" + _arrows.Count.ToString();
		_arrows.Add(a);

		if(audio) {
			if(_arrows.Count % 2 == 0) {
				audio.clip = _clip1;
			} else {
				audio.clip = _clip2;
			}
			audio.Play();
		}
        checkSolution();
    }

	public void onRingMouseUp(ArcheryRing ring)
	{
	}

    public void OnEnable()
    {
        _showGUI = true;
    }
    public void OnDisabled()
    {
        _showGUI = false;
    }

	// Use this for initialization 
	void Start () {
		_arrows = new List<Transform>();
		victoryEffect.enableEmission = false;
		_dragPlane = new Plane(Vector3.up, Vector3.zero);
	}
	
	void FixedUpdate () 
	{
		_Score.text = _totalScore.ToString();
    }
	
    public void RemoveLastArrow()
	{
		if(_arrows.Count > 0) {
			// Undo subtracts the value stored on the newest arrow, then destroys it and drops it
			// from the list.
			_totalScore -= _arrows[_arrows.Count - 1].GetComponent<ArcheryArrow>()._value;
			Destroy(_arrows[_arrows.Count - 1].gameObject);
			_arrows.RemoveAt(_arrows.Count - 1);
			if(audio)
				audio.PlayOneShot(_erase);
		}
	}

    void checkSolution()
    {
        bool bComplete = true;

		if(_totalScore != 100)
			bComplete = false;
        
		if (bComplete == true)
        {
			queueLevelComplete(2f);
        }
        else
        {
			victoryEffect.enableEmission = false;
        }
    }
}
