/*
 * Shows one chicken category on a level card as a count label plus a tick, toggled and recoloured
 * by completion.
 */
using UnityEngine;

public class LevelSelectChicken : MonoBehaviour {

	public Color _completedColour;
	public Color _incompletedColour;
	
	private Transform tick;
	private TMPro.TextMeshPro number;

	void Awake () 
	{
		tick = transform.FindChild ("tick");

		Transform numberTrans = transform.FindChild ("number");
		if (numberTrans)
		{
			number = numberTrans.GetComponent<TMPro.TextMeshPro>();
		}
	}
	
	void Update () 
	{
	}

	public void SetNumOfChickens(int chickens)
	{
		if(number)
		{
			number.text = chickens.ToString();
		}
	}

	/// <summary>
	/// The tick and number children are found once in Awake; a missing one is skipped.
	/// </summary>
	public void SetCompleted(bool completed)
	{
		if(tick)
		{
			tick.gameObject.SetActive(completed);
		}

		if(number)
		{
			if (completed)
			{
				number.color = _completedColour;
			}
			else
			{
				number.color = _incompletedColour;
			}
		}
	}
}
