/*
 * A clock on the time puzzle board whose number is set by the puzzle. It shows the number in a
 * child text mesh if there is one, and every frame it points its Hand child at the stored hour.
 */
using UnityEngine;

public class TimeClock : MonoBehaviour
{
	private bool _moving;
	private GameObject _hand;
	private TimePuzzle _puzzle;
	private Vector3 _targetLocalPosition;
	private int _hour;
	private float _size = 2.95f;
	private float _width = 4.0f;
	private float _height = 3.0f;
	
	// Use this for initialization
	void Start()
	{
		_hand = transform.FindChild("Hand").gameObject;
		_targetLocalPosition = transform.localPosition;
		_puzzle = FindObjectOfType(typeof(TimePuzzle)) as TimePuzzle;
	}
	
	public int GetNumber()
	{
		return _hour;
	}
	
	public void SetNumber(int number)
	{
		if(GetComponentInChildren<TextMesh>())
		{
			GetComponentInChildren<TextMesh>().text = number.ToString();
		}

		// The text shows the unreduced number while the stored hour is reduced mod 12, so 14
		// displays as 14 and stores 2. A negative number stays negative because C# % keeps the
		// sign.
		_hour = number % 12;
	}
	
	public void StartMoving()
	{
	}
	
	private bool IsInsideFrame()
	{
		if(transform.localPosition.z <= (_height - 1.0f) * _size)
		{
			if(transform.localPosition.z >= -(_height - 1.0f) * _size)
			{
				if(transform.localPosition.x <= (_width - 1.0f) * _size)
				{
					if(transform.localPosition.x >= -(_width - 1.0f) * _size)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}

	// Update is called once per frame
	void Update()
	{
		float delta = 40.0f * Time.deltaTime;

		if(_hand)
		{
			Vector3 eulerAngles = _hand.transform.localEulerAngles;

			// The hand turns 30 degrees per hour plus a half turn, so hour 3 gives 270 degrees.
			eulerAngles.y = (_hour % 12) * 30.0f;
			eulerAngles.y+= 180.0f;
			_hand.transform.localEulerAngles = eulerAngles;
		}
	}
	
	public bool IsMoving()
	{
		return _moving;
	}
}
