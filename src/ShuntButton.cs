/*
 * Clicking this object (pressing and releasing over it) makes the linked Shunter shunt.
 */
using UnityEngine;

public class ShuntButton : MonoBehaviour {

	public Shunter shunter;
	
	void OnMouseUpAsButton()
	{
		shunter.shunt();
	}
}
