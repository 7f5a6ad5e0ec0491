/*
 * Shows this slot's number and links its SlotScript to the slots numbered one below and one above,
 * found by object name.
 */
using UnityEngine;

public class AncientGreekAgeSlot : MonoBehaviour {
	TextMesh _ageMesh;
	// Use this for initialization
	public void Start()
	{
		_ageMesh = GetComponentInChildren<TextMesh>();
		
		// The number is the last three characters of the object name, so "block042" gives 42; the
		// neighbours checked below are limited to 1 through 100.
		int age = int.Parse(name.Substring(name.Length - 3));
		_ageMesh.text = "" + age;
		
		SlotScript slotScript = GetComponent<SlotScript>();
		
		int upAge = age - 1;
		if(upAge > 0)
		{
			GameObject upObj = GameObject.Find("block" + upAge.ToString("000"));
			if(upObj)
				slotScript.connectingSlotUp = upObj.GetComponent<SlotScript>();
		}
		
		int downAge = age + 1;
		if(downAge < 101)
		{
			GameObject downObj = GameObject.Find("block" + downAge.ToString("000"));
			if(downObj)
				slotScript.connectingSlotDown = downObj.GetComponent<SlotScript>();
		}
	}
}
