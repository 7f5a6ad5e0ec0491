using UnityEngine;

public class SnailUI : UIBase {
	private int _hours;
	
	private SnailPuzzle _puzzle;
	
	public void Start() {
		//Start
		_hours = 20;
		// With no SnailPuzzle in the scene, Update fails on a null reference.
		_puzzle = FindObjectOfType(typeof(SnailPuzzle)) as SnailPuzzle;
	}
	
	/**
	 * Prepare UI
	 **/
	public override void prepareUI() {
		//setup initial screen, answers etc. so we can show the UI as soon as the level starts
	}
	
	/**
	 * Update
	 **/
	public void Update() {
		// Submits every frame; _hours stays 20, so the level is not completed here.
		_puzzle.checkAnswer(_hours); //puzzle has no idea whats inside: oh well it's fine
	}
}
