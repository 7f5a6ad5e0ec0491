using UnityEngine;
using System;

public class LevelEvaluator : PuzzleBase {
	
	/// <summary>
	/// -1 means every trigger must be occupied. Any other value is the exact count required.
	/// </summary>
	public int solutionTriggerCount = -1;
	public enum EvalType
	{
		Standard,
		Alternating,
		Tag
	}
	public EvalType evalType;
	
	public TriggerScript[] triggers;
	private int numTriggered;
	
	public ParticleSystem levelCompleteFanfare;
	public GameObject emptyPegPrototype;
	
	// Use this for initialization
	void Start () {
		// Initialize the trigger counter
		numTriggered = 0;
		
		// Turn off particle effect at start
		if (levelCompleteFanfare) {
			levelCompleteFanfare.Stop();
		}
		
		// Grab all of the pegs in the level
		_pegs = FindObjectsOfType(typeof(NodeJumpScript)) as NodeJumpScript[];
	}
	
	/// <summary>
	/// Holds only the pegs that exist at Start. Pegs created later are not in this array.
	/// </summary>
	NodeJumpScript[] _pegs;
	
	// Update is called once per frame
	void Update () {
	}
	
	// Called when a trigger is entered
	private void TriggerEnterCallback( TriggerScript sender ) {
		
		if (sender == null)
		{
			return;
		}
		
		numTriggered++;
		checkLevelComplete();
	}
	
	// Called when a trigger is exited
	private void TriggerExitCallback( TriggerScript sender) {
		if (sender == null)
		{
			return;
		}
		
		numTriggered--;
		checkLevelComplete();
	}
	
	public void destroyShark(GameObject sharkVictim) {
		// Remove from the jump nodes
		foreach (NodeJumpScript node in _pegs) {
			node.sharks.Remove(sharkVictim);
		}
		
		// Position of the shark
		Vector3 pos = sharkVictim.transform.position;
		// Rotation of the empty peg
		Quaternion q = emptyPegPrototype.transform.rotation;
		// Replace with the empty peg
		GameObject emptyPeg = Instantiate(emptyPegPrototype, pos, q) as GameObject;
		
		// Add the peg to the empty pegs
		foreach (NodeJumpScript node in _pegs) {
			node.emptyNodes.Add(emptyPeg);
		}
		
		// Recounted from the first peg's shark list, which is kept in step with every peg above.
		// This needs at least one peg.
		numTriggered = _pegs[0].sharks.Count;
		Debug.Log(numTriggered);
		checkLevelComplete();
	}
	
	private void checkLevelComplete() {
		// Check if the level is complete
		if (isLevelComplete()) {
			Debug.Log("OMG YOU WON!!!!!");
			queueLevelComplete(2f);
		}
	}
	
	private bool isLevelComplete()
	{
		// && binds tighter than ||, so the level is complete when all triggers are filled under
		// the -1 setting, or when the count equals solutionTriggerCount.
		if(solutionTriggerCount == -1 && numTriggered == triggers.Length
			|| numTriggered == solutionTriggerCount)
		{
			// Check if level is solved
			switch (evalType)
			{
				case EvalType.Standard:
					return true;
				
				case EvalType.Alternating:
					bool result = true;
					bool swap = false;
					// Only even-indexed triggers are checked. Each must hold an object and match
					// the first one in being tagged or untagged.
					for (int i = 0; i < triggers.Length; i += 2) {
						GameObject obj = triggers[i].getEnteredObj();
						if (obj == null) {
							result = false;
							break;
						}
						Debug.Log("obj tag = " + obj.tag);
						if (i == 0) {
							// obj should have a non default tag
							swap = !(obj.tag.CompareTo("Untagged") == 0);
						} else {
							// If swap true, tag should be non default
							// Otherwise, tag should be default
							result &= (swap) ? !(obj.tag.CompareTo("Untagged") == 0)
								: (obj.tag.CompareTo("Untagged") == 0);
						}
					}
					return result;
				
				case EvalType.Tag:
					bool tagsMatch = true;
					for (int i = 0; i < triggers.Length; i++) {
						// An untagged trigger accepts anything, even nothing. Every other trigger
						// must hold an object with its own tag.
						if (triggers[i].tag == "Untagged") {
							continue;
						}
						GameObject obj = triggers[i].getEnteredObj();
						if (obj == null) {
							tagsMatch = false;
							break;
						}
						if (triggers[i].tag.CompareTo(obj.tag) != 0) {
							tagsMatch = false;
						}
					}
					return tagsMatch;
				
				default:
					break;
			}
		}
		
		return false;
	}
}
