/*
 * Places the ball at its start point and, when enabled, locks the screen to whichever landscape
 * side the device is in. It makes the ball kinematic, freezing its physics, whenever the game
 * manager reports a state other than level play.
 */
using UnityEngine;

public class TrenchFootball : MonoBehaviour 
{
	public GameObject _ball = null;
	public GameObject _startLocaiton = null;

	// Use this for initialization
	void Start () 
	{
		if (_ball)
			_ball.transform.position = _startLocaiton.transform.position;
	}
	
	public void OnEnable() 
	{
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
		}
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
