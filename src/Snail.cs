using UnityEngine;
using UnityEngine.UI;

/**
 * Class Snail
 *
 * Can be added to any snail objects in the scene to start the puzzle.
 **/
public class Snail : MonoBehaviour {

	/** Snail sleeping material **/
	public Material sleepingMaterial;
	
	private Vector3 _startPosition;
	private Material _awakeMaterial;
	
	private bool _asleep;

	/**
     * On start
     **/
    public void Start() {
		_startPosition = transform.position;
	    // Keeps the starting material so waking can restore it.
	    _awakeMaterial = renderer.material;
        _asleep = false;
	}

	/**
	 * Update
	 **/
	public void Update() {
		Vector3 newPos = transform.position;

        // Falls asleep once y reaches the negated start height.
        if (newPos.y >= -_startPosition.y) {
            _asleep = true;
        }

        // Wakes at or below the start height, so it moves between start y and -start y; this needs
        // a negative start y.
        if (newPos.y <= _startPosition.y) {
            _asleep = false;
        }

        if (_asleep) {
            renderer.material = sleepingMaterial;
            // Slides down at 32 units per second while asleep and climbs at 16 while awake.
            newPos.y += Time.deltaTime * -32;
        } else {
            renderer.material = _awakeMaterial;
            newPos.y += Time.deltaTime * 16f;
        }

        transform.position = newPos;
	}
}
