/*
 * A puzzle block that passes its mouse down, drag and up events to the input handler and registers
 * itself in its starting slots. A child found by name is hidden at start and toggled by onHintShow
 * and onHintHide.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlidingBlock : MonoBehaviour {
	
	protected Transform _IDTransform;
	
	public SlidingBlockInputHandler inputHandler;
	
	public bool isTrainCart = false;
	/// <summary>
	/// The slots this block covers. Start marks each one as occupied by it, and Shunter rewrites
	/// the list after a shunt.
	/// </summary>
	public List <SlotScript> occupiedSlots = new List<SlotScript>();
	public List <SlotScript> inpassableSlots = new List<SlotScript>();
	
  public void onHintShow(){
  	if(_IDTransform) {
  		_IDTransform.gameObject.SetActive(true);
  	}
  }
  
  public void onHintHide(){
	if(_IDTransform) {
  		_IDTransform.gameObject.SetActive(false);
	}
  }
	
	public void Start()
	{
		_IDTransform = transform.FindChild("#_#ID");
		if(_IDTransform) {
			_IDTransform.gameObject.SetActive(false);
		}
		foreach(SlotScript slot in occupiedSlots) {
			slot.occupySlot(this);
		}
	}
	
	public void OnMouseDown()
	{
		Debug.Log("SlidingBlock::OnMouseDown()");
		inputHandler.onBlockMouseDown(this);
		if(audio) {
		audio.Play();
	  }
	}
	
	public void OnMouseDrag()
	{
		Debug.Log("SlidingBlock::OnMouseDrag()");
		inputHandler.onBlockMouseDrag(this);
	}
	
	public void OnMouseUp()
	{
		Debug.Log("SlidingBlock::OnMouseUp()");
		inputHandler.onBlockMouseUp(this);
	}
}
