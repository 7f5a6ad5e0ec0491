/*
 * A pause button that hides its camera while a victory or failure is queued or outside the level
 * state, and shows it during a level or when no GameManager exists. During a level, the tail plays
 * "flick" at random intervals and returns to "idle" when the flick's user trigger fires. Clicking
 * pauses the game during a level, and the back button then navigates home.
 */
using UnityEngine;
using System;
using SmoothMoves;

public class GuiButtonPause : MonoBehaviour 
{
    private float _timer = 3.0f;
    public BoneAnimation _tail;
    public Camera _cam;
    
	// Use this for initialization
	void Start () 
    {
        _tail.RegisterUserTriggerDelegate(AnimationEnd);
        // Start replaces the field's default value, so the first flick comes after 20 seconds of
        // level time.
        _timer = 20.0f;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if (GameManager.instance)
        {
            if (GameManager.instance._queuedVictory || GameManager.instance._queuedFailure)
            {
                _cam.gameObject.SetActive(false);
            }
            else if (GameManager.instance.gameState == GameManager.GameState.GameState_Level)
            {            
                _timer -= Time.deltaTime;
                if (_timer < 0.0f)
                {
                    _tail.Play("flick");
                    // After each flick, the next one is scheduled 5 to 10 seconds later.
                    _timer = UnityEngine.Random.Range(5.0f, 10.0f);
                }
                _cam.gameObject.SetActive(true);

            }
            else
            {
                _cam.gameObject.SetActive(false);
            }
        }
        else
        {
            _cam.gameObject.SetActive(true);
        }

        if (GameManager.instance && GameManager.instance.gameState == GameManager.GameState.GameState_Level)
        {
            InputHelper.ProcessBackButton(() =>
            {
                GameManager.instance.navigateHome();
            });
        }
	}
    
    public void AnimationEnd(UserTriggerEvent triggerEvent)
    {
        // Triggers from other animations are ignored, so only "flick" sends the tail back to
        // "idle".
        if (triggerEvent.animationName == "flick")
        {
            _tail.Play("idle");
        }
    }
    
    void OnMouseDown()
    {
        // A click brings the next flick forward to within 2 to 3 seconds.
        _timer = UnityEngine.Random.Range(2.0f, 3.0f);
        OnGuiDown();
    }
    
    void OnGuiDown()
    {
        Debug.Log("MOUSE DOWN");
        if (GameManager.instance && GameManager.instance.gameState == GameManager.GameState.GameState_Level)
        {
            GameManager.instance.pauseGame();
        }
    }
}
