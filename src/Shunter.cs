/*
 * Turns a section of track half a turn about y, carrying its blocks, then gives the blocks to the
 * slots in reverse order. shunt checks that each block lies wholly within this section, parents
 * the blocks here and starts the turn. Update slerps toward the target; at the end it returns the
 * blocks to the track, rewrites slot occupancy and asks the puzzle to check the solution.
 * isTrainPuzzle_Shunting is set while the section turns.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shunter : MonoBehaviour
{
	public GameObject track;
	public List<SlotScript> slots;
	
	bool _shunting;
	float _shuntInterpolation;
	Quaternion _targetRotation;
	
	SlidingBlockInputHandler _puzzle;
	
	public void shunt()
	{
		if (_shunting == true)
			return;
		
		bool valid = true;
		
		// A block that also holds a slot outside this section would be split by the turn, so any
		// such block cancels the shunt.
		foreach (var slot in slots)
		{
			if (slot.blockCurrent != null)
			{
				foreach (var blockSlot in slot.blockCurrent.occupiedSlots)
				{
					if (slots.Find(s => s == blockSlot) == null)
						valid = false;
				}
			}
		}
		
		if (valid == true)
		{
			_shunting = true;
			_puzzle.isTrainPuzzle_Shunting = true;
			_shuntInterpolation = 0.0f;
			// The target is fixed once: a half turn about the local y axis from the starting
			// rotation.
			_targetRotation = this.transform.rotation*Quaternion.AngleAxis(180.0f, Vector3.up);
			
			foreach (SlotScript slot in this.slots)
			{
				if (slot.blockCurrent)
				{
					slot.blockCurrent.transform.parent = this.transform;
				}
			}
		}
	}
	
	// Use this for initialization
	public void Start ()
	{
		this._shunting = false;
		this._shuntInterpolation = 0.0f;
		this._targetRotation = Quaternion.identity;
		
		this._puzzle = GameObject.FindObjectOfType(typeof(SlidingBlockInputHandler)) as SlidingBlockInputHandler;
		this._puzzle.isTrainPuzzle_Shunting = false;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (this._shunting == true)
		{
			if (this._shuntInterpolation >= 1.0f)
			{
				this._shuntInterpolation = 1.0f;
				var blocks = new List<SlidingBlock>();
				
				foreach (SlotScript slot in this.slots)
				{
					blocks.Add(slot.blockCurrent);
					if (slot.blockCurrent)
					{
						slot.blockCurrent.transform.parent = this.track.transform;
					}
				}
				
				// Reversing matches the half turn: slots holding A, empty, B end up holding B,
				// empty, A.
				blocks.Reverse();
				
				// Free up all the old slots
				for (int i = 0; i < blocks.Count; ++i)
				{
					if (blocks[i])
					{
						// All old slots are freed before any are taken, so freeing one block's old
						// slot cannot clear a slot that another block has just taken.
						blocks[i].occupiedSlots.ForEach( s => s.occupySlot(null));
						blocks[i].occupiedSlots.Clear();
					}
				}
				
				// Occupy new slots
				for (int i = 0; i < blocks.Count; ++i)
				{
					if (blocks[i])
					{
						// Each block ends up in the slot at its reversed index.
						blocks[i].occupiedSlots.Add(slots[i]);
						blocks[i].occupiedSlots.ForEach( s => s.occupySlot(blocks[i]));
					}
				}
				
				this._shunting = false;
				_puzzle.isTrainPuzzle_Shunting = false;
				_puzzle.checkSolution();
			}
			
			Quaternion rot = this.transform.rotation;
			
			// Slerps from the current rotation by a smoothstepped fraction, easing in and out. The
			// fraction reaches 1 after about a second, and that frame lands exactly on the target.
			rot = Quaternion.Slerp(rot, this._targetRotation, Mathf.SmoothStep(0.0f, 1.0f, this._shuntInterpolation));
			
			this.transform.rotation = rot;
			
			this._shuntInterpolation += Time.deltaTime;
		}
	}
}
