/*
 * Trigger zone that captures the first collider to enter and raises its rigidbody drag to 5. While
 * that collider stays, the zone pulls it toward its center, and it frees the collider on exit.
 * Each capture asks SpotTheDogPuzzle whether every spot is now filled.
 */
using UnityEngine;

public class SpotTheDogSpot : MonoBehaviour {

    public Collider _currentCollider;
    private SpotTheDogPuzzle _puzzle;

    void Start() {
        _puzzle = FindObjectOfType(typeof(SpotTheDogPuzzle)) as SpotTheDogPuzzle;
    }

    void OnTriggerEnter(Collider other) {
        
        //collider needs to be kinematic for this to work??
        if (_currentCollider == null) {
            Debug.Log(other);
            // While a collider is held, other entering colliders are ignored.
            _currentCollider = other;
            other.rigidbody.drag = 5f;
            _puzzle.checkSolution();
        }
    }

    void OnTriggerStay(Collider other) {
        if (_currentCollider != null && other == _currentCollider) {
            // The pull grows with the offset: a ball 0.2 units away gets 9.1 units/s² toward the
            // center.
            other.rigidbody.AddForce((transform.position - other.rigidbody.position) * 45.5f, ForceMode.Acceleration);
        }
    }

    void OnTriggerExit(Collider other) {
        if (_currentCollider != null && other == _currentCollider) {
            other.rigidbody.drag = 0f;
            _currentCollider = null;
        }
    }

    void Update() {
				
    }





}
