/*
 * Drives the level-complete screen: when activated it slides its panel in, swaps the fox to its
 * win pose, and fills the puzzle name, background colour, congratulation line and chicken counters
 * from the current level data. If the puzzle had not been completed before, a delayed invoke
 * starts a count of about one second in Update that moves the reward out of the remaining-reward
 * text and into the total counter. Restart, shop and home buttons all check the panel state and
 * the pending flags, so only one restart or home navigation runs per activation. The explain
 * button borrows a named scene object as content and shows the talking fox beside a typewriter
 * speech bubble.
 */
using UnityEngine;
using System;
using TMPro;
using System.Collections.Generic;

public class UILevelComplete : UIBase
{
    private float sceneTime = 0.0f;
	private int amountGained;
	/// <summary>
	/// Total shown when the count starts; amountGained is added to it during the count, so the
	/// count ends at originalAmount + amountGained.
	/// </summary>
	private int originalAmount;
	private bool animateChickens = false;
	
	/// <summary>
	/// Runs down from 1 to 0 during the reward count, and 1 - chickenTimer is the share of
	/// amountGained already shown; reset to 1 on activation and when a count ends.
	/// </summary>
	private float chickenTimer = 1.0f;
	
	public TextMeshPro _chickenCounter;

	public UIPuzzleSpeechBubbleProUGUI SpeechBubble_Explain;	public Transform SpeechBubble_Result;
	public TextMeshProUGUI _CongratsText;
	public TextMeshProUGUI _ChickensWonText;    public TextMeshProUGUI _ChickensCounterText;
	public Color32 _CompeletedColor;
	public Color32 _NormalColor;
    public GameObject _ChickensCounterTick;
    public GameObject _ExplainButton;
	public GameObject _CompletedBG;
	public SmoothMoves.BoneAnimation _bafflesWin;
	public Transform _ContentRoot;
	/// <summary>
	/// Scene object currently borrowed by onPressedExplain, with the parent it came from in the
	/// next field; destroyExplainContent uses the pair to put it back.
	/// </summary>
	private GameObject _explainContent = null;
	private Transform _previousContentParent = null;
	/// <summary>
	/// Set once restart or home has begun; each button handler returns early while either is set,
	/// and OnActivate clears both.
	/// </summary>
	private bool _pendingHome = false;
	private bool _pendingRestart = false;
	
	private List<string> _CongratsMessages = new List<string>();
	private List<string> _FinishedMessages = new List<string>();

	
	/// <summary>
	/// Caches the sliding panel under the child Root and fills the message pools once; OnActivate
	/// picks from _CongratsMessages each time the screen opens.
	/// </summary>
	void Awake()
	{
		_panel = transform.FindChild("Root").GetComponent<UISlidingPanel>();		
		
		_CongratsMessages.Add("CONGRATULATIONS!");
		_CongratsMessages.Add("I KNEW YOU COULD DO IT!");
		_CongratsMessages.Add("WELL DONE!");
		_CongratsMessages.Add("YOU'RE SO CLEVER!");
		_CongratsMessages.Add("YOU'RE A GENIUS!");
		_CongratsMessages.Add("HEY, YOU DID IT!");
		_CongratsMessages.Add("I KNEW YOU WERE SMART!");
		
		_FinishedMessages.Add("Try the next puzzle!");
		_FinishedMessages.Add("Nothing can stop you!");
		
		Debug.Log(_CongratsMessages.Count);

	}
	
	// Use this for initialization
	void Start ()
    {
        
	}
	
    public void OnActivate() {
		
		// Clears state left from a previous showing so the buttons respond again and no count is
		// in progress.
		_pendingHome 			= false;
		_pendingRestart 		= false;
		animateChickens 		= false;
		chickenTimer = 1.0f;
		base.OnActivate();
        if (_panel) {
            _panel.StartAnimationIn(null);
        }		
		
		if (baffles)
			baffles.gameObject.SetActive(false);
			
		if (_bafflesWin)
			_bafflesWin.gameObject.SetActive(true);
			
		if (SpeechBubble_Explain)
			SpeechBubble_Explain.gameObject.SetActive(false);
			
		if (SpeechBubble_Result)
			SpeechBubble_Result.gameObject.SetActive(true);
		
		if(GameManager.instance.GetCurrentLevelData() != null)
		{
			UIPuzzlePopups.UpdatePuzzleName(transform.FindChild("Root/#_#Puzzle_Name"), GameManager.instance.GetCurrentLevelData().currentLevelName);
                        		UIPuzzlePopups.UpdateAllChildBG(transform, GameManager.instance.GetCurrentLevelData().puzzleBackColor);
			
			// An already completed puzzle pays nothing: the total stays at ChickenTokens and the
			// completed background shows at once.
			if(GameManager.instance._queuedPuzzleAlreadyCompleted)
			{
				originalAmount = (GameManager.instance.ChickenTokens);
				amountGained =  0;
				_CompletedBG.SetActive(true);
			}
			else
			{
                // The reward for the current difficulty is taken off ChickenTokens so the count
                // climbs back to it; with 40 tokens and a reward of 5 the counter starts at 35 and
                // ends at 40.
                originalAmount = (GameManager.instance.ChickenTokens - GameManager.instance.GetCurrentLevelData().levelChickens[GameManager.instance.CurrentDifficultyLevel]);
                amountGained =  GameManager.instance.GetCurrentLevelData().levelChickens[GameManager.instance.CurrentDifficultyLevel];
				_CompletedBG.SetActive(false);
			}
            
            if (_ChickensCounterTick)
            {
               // For a repeat win the tick shows now; for a new win Update shows it when the count
               // ends.
               _ChickensCounterTick.SetActive(GameManager.instance._queuedPuzzleAlreadyCompleted);
            }
            
            
			
			UIPuzzlePopups.UpdateGenericTextMeshPro(transform.FindChild("Root/ChickenCounter/TextMeshPro"), originalAmount.ToString());
			
			if (_ChickensCounterText)
			{
                // Shows the full reward still to be counted, in the completed colour when it was
                // already earned.
                _ChickensCounterText.text = GameManager.instance.GetCurrentLevelData().levelChickens[GameManager.instance.CurrentDifficultyLevel].ToString();
				if(GameManager.instance._queuedPuzzleAlreadyCompleted){
					_ChickensCounterText.color = _CompeletedColor;
				} else {
					_ChickensCounterText.color = _NormalColor;					
				}
			}
			
			if (_CongratsText)
			{
				// Random.Range with integer bounds excludes the upper bound, so any of the seven
				// messages can be picked.
				_CongratsText.text = _CongratsMessages[UnityEngine.Random.Range(0, _CongratsMessages.Count)];
			}
			
			if (_ExplainButton)
			{
				// The explain button is shown only when the level has explanation text; the bubble
				// is filled now even while hidden.
				_ExplainButton.SetActive(GameManager.instance.GetCurrentLevelData().explaination.Length > 0);
				SpeechBubble_Explain.SetText(GameManager.instance.GetCurrentLevelData().explaination);
                SpeechBubble_Explain.UpdateBox();
			}
		
			// Only a new win with a positive reward starts the count, 2.25 seconds after
			// activation.
			if(amountGained > 0)
				Invoke("AnimateChickens",2.25f);
		}
    }

    public override void prepareUI() {
    }

    void Update () {
		if (animateChickens)
		{
			if (chickenTimer > 0)
			{
                
				if (_chickenCounter) {
                 
					// With amountGained 10 and chickenTimer 0.65, the total shows originalAmount +
					// 3, since 10 × 0.35 is truncated to 3.
					int newAmount = originalAmount + (int)(amountGained * (1.0f - chickenTimer));
					_chickenCounter.text = (newAmount).ToString();
					// The timer only runs down inside this check, which holds because
					// AnimateChickens starts the count only when _chickenCounter is set.
					chickenTimer = chickenTimer - Time.deltaTime;
				}
				
				if (_ChickensCounterText)
				{
					// Remaining reward read from the timer after this frame's decrement; with 10
					// gained and the timer now at 0.65 it shows 7.
					_ChickensCounterText.text = ((amountGained) - (int)(amountGained * (1.0f - chickenTimer))).ToString();
				}
			}
			else
			{
				// Once the timer passes zero the exact final values are written, since the
				// truncated count can stop short, and the timer is reset for the next showing.
				animateChickens = false;
				chickenTimer = 1.0f;
	            _chickenCounter.text = (originalAmount + amountGained).ToString();
                
                if (_ChickensCounterTick)
                {
                    _ChickensCounterTick.SetActive(true);
                }
                
				if (_ChickensCounterText)
				{
					_ChickensCounterText.text = "0";
					_ChickensCounterText.color = _CompeletedColor;
				}
				
				if (_CompletedBG)
				{
					_CompletedBG.SetActive(true);
				}
                
			}
			
		}
		
        // The platform back button acts like the home button, guards included.
        InputHelper.ProcessBackButton(() => onPressedButtonHome());
	}
	
	void AnimateChickens()
	{		 
    // Starts the count only when the total counter exists, playing its attached sound if it has
    // one.
    if (_chickenCounter) {
		if(_chickenCounter.audio)
			_chickenCounter.audio.Play();
		
		animateChickens = true;
    }
	}
	
	/// <summary>
	/// Returns borrowed explain content to its former parent, and does nothing when none is
	/// borrowed; restart and home call it before leaving.
	/// </summary>
	void destroyExplainContent() {
		if (_explainContent) {
			_explainContent.transform.parent = _previousContentParent;
			_explainContent = null;
			_previousContentParent = null;
		}
	}
	
	void onSlideOutRestart() {
	}



    public void onPressedButtonRestart() {
        // Ignored while the panel is still sliding or another navigation is pending; setting
        // _pendingRestart blocks further presses until the next OnActivate.
        if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle)
        {
            return;
        }
		
		if (_pendingHome) {
			return;
		}
		
		if (_pendingRestart) {
			return;
		}
		destroyExplainContent();
		_pendingRestart = true;
		GameManager.instance.restartLevel(string.Empty);		
        Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
    }   
	
	public void onPressedButtonShop()
	{
        if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
            return;
        }
		
		if (_pendingHome) {
			return;
		}
		
		if (_pendingRestart) {
			return;
		}
		
		// Shop sets no pending flag, so it does not block later button presses.
		navCtlr.navigateTo(typeof(UIShop));
	}
	
	/// <summary>
	/// Goes to level select and turns off the victory particles, but only when a navigation
	/// controller is set.
	/// </summary>
	public void onCurtainClosedHome() {
	    if (navCtlr) {
	      
	      navCtlr.navigateTo(typeof(UILevelSelect));

			GameManager.instance.VictoryParticles.SetActive(false);
		
        }
	}
	
	public void onPressedButtonHome()
    {
        if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle)
        {
            return;
        }
		
		if (_pendingHome) {
			return;
		}
		
		if (_pendingRestart) {
			return;
		}
		
		destroyExplainContent();
		_pendingHome = true;
		
		navCtlr.navigateTo(typeof(UILevelSelect));
		
		// Home also turns off the shared victory particles after requesting level select.
		GameManager.instance.VictoryParticles.SetActive(false);
    }

	public void onPressedExplain
		()
	{
		// bug fix, ignore pressing
		if(SpeechBubble_Explain && SpeechBubble_Explain.gameObject.activeInHierarchy)
			return;

		// Returns early above when the explain bubble is already showing, so the content is not
		// borrowed twice; otherwise finds the content by its scene name, moves it under
		// _ContentRoot while remembering its parent, and sets its height from its ExplainContent
		// component if present.
		GameObject explain = GameObject.Find("#_#ExplainContent");
		
		if (explain && _ContentRoot) {
			_previousContentParent = explain.transform.parent;
			explain.transform.parent = _ContentRoot;
			_explainContent = explain;
			
			if(explain.GetComponent<ExplainContent>())
			{
				Vector3 pos = _explainContent.transform.localPosition;
				pos.y = explain.GetComponent<ExplainContent>().YPosition;
				_explainContent.transform.localPosition = pos;
			}
			
		}			
		
		if (baffles)
		{
			baffles.gameObject.SetActive(true); // fix odd animation
			// The talking animation starts 0.25 seconds after the fox object is activated.
			Invoke("StartBafflesTalking", 0.25f);
		}
		
		if (_bafflesWin)
		{
			_bafflesWin.gameObject.SetActive(false);
		}
		
		if (SpeechBubble_Explain)
		{
			SpeechBubble_Explain.gameObject.SetActive(true);			
			// The bubble calls OnTypewriterTextFinish when its text is done, which returns the fox
			// to idle.
			SpeechBubble_Explain.SetText(GameManager.instance.GetCurrentLevelData().explaination, OnTypewriterTextFinish);
		}
		
		if (SpeechBubble_Result)
		{
			SpeechBubble_Result.gameObject.SetActive(false);
		}	
	}
	
	public void StartBafflesTalking()
	{
		baffles.Play("Fox_Idle_Talk");
	}
	
	public void OnTypewriterTextFinish()
	{
		// Acts only if idle is not already playing; if state 1 is playing, its frame is copied
		// into state 0 before state 1 stops, so the switch keeps the current pose.
		if (baffles && !baffles.IsPlaying("Fox_Idle"))
		{
			if (baffles.IsPlaying(1))
			{
				baffles.mAnimationStates[0].frame = baffles.mAnimationStates[1].frame; // force frame match up
				baffles.Stop(1);
			}
			
			baffles.Play("Fox_Idle");
		}
	}

}
