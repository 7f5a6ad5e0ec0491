using UnityEngine;

/** Grey spot **/
public class Grey_Spot : MonoBehaviour {
	/** Distance from red spot **/
	public float distance;
	private Red_Spot _redSpot;
	
	/**
	 * On start
	 **/
	private void Start() {
		// Takes the first Red_Spot in the scene; with none, the mouse handlers below fail on a
		// null reference.
		_redSpot = FindObjectOfType(typeof(Red_Spot)) as Red_Spot;
	}
	
	/**
	 * On mouse down
	 **/
	public void OnMouseDown() {
		// Drag state is kept by the red spot, so each grey spot only reports which disc was
		// pressed.
		_redSpot.onSpotMouseDown(this);
	}
	
	/**
	 * On mouse up
	 **/
	public void OnMouseUp() {
		_redSpot.onSpotMouseUp(this);
	}
	
	/**
	 * Update
	 **/
	private void Update() {
	}
}
