/*
 * Tracks a single object inside this trigger collider and sends named messages to every observer
 * on its entry and exit, passing this script as the argument.
 */
using UnityEngine;

public class TriggerScript : MonoBehaviour {
	
    //---------------------------
	public GameObject[] observerList;
	public string callbackEnter;
	public string callbackExit;
	
	private GameObject	enteredObj;
	
	//---------------------------
	private void OnTriggerEnter(Collider otherObj)
	{
		// Only the first object is tracked. Others entering while it is inside are ignored, and
		// their exits don't match enteredObj.
		if(enteredObj==null && otherObj!=null)
		{
			enteredObj = otherObj.gameObject;
			
			// A null or empty callback name skips the broadcast while still tracking the object.
			if(callbackEnter!=null && callbackEnter.Length>0)
			{
				foreach(GameObject obj in observerList)
					obj.SendMessage(callbackEnter, this);
			}
		}
	}
	
	//---------------------------
	private void OnTriggerExit(Collider otherObj)
	{
		if(otherObj.gameObject==enteredObj)
		{
			enteredObj=null;
			
			if(callbackExit!=null && callbackExit.Length>0)
			{
				foreach(GameObject obj in observerList)
					obj.SendMessage(callbackExit, this);
			}
		}
	}
	
	//---------------------------
	public GameObject getEnteredObj()
	{
		return enteredObj;
	}
	
}
