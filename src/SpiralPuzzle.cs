using UnityEngine;

public class SpiralPuzzle : MonoBehaviour 
{
	public GameObject _ball = null;
	public GameObject _startLocaiton = null;

	// Use this for initialization
	void Start () 
	{
		// _startLocaiton must be set whenever _ball is.
		if (_ball)
			_ball.transform.position = _startLocaiton.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (_ball)
		{
			// Pause check
			if (GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level )
			{
				_ball.rigidbody.isKinematic = true;
			}
			else
			{
				_ball.rigidbody.isKinematic = false;
			}
		}
	
	}
}
