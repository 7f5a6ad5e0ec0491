/*
 * Drives the level-failed screen: when activated it slides its panel in, shows the sad fox, and
 * fills the puzzle name, background colour, unchanged token total, a random bad-luck headline and
 * the level's failure text or a default message. Restart, shop and home buttons use the same
 * panel-idle check and pending flags, so only one restart or home navigation runs per activation.
 * The explain button borrows a named scene object as content and shows the talking fox with a
 * typewriter speech bubble, which returns to idle when the text finishes.
 */
using UnityEngine;
using System;
using TMPro;
using System.Collections.Generic;
public class UILevelFailed : UIBase
{
	
	/// <summary>
	/// Fox shown while the failure message is up; hidden when the explanation opens.
	/// </summary>
	public SmoothMoves.BoneAnimation baffles_sad;
	public UIPuzzleSpeechBubbleProUGUI SpeechBubble_Explain;	public Transform SpeechBubble_Result;
	
	public TextMeshProUGUI _BadLuckText;
	
	public TextMeshProUGUI _ChickensCounterText;
	
	public GameObject _ExplainButton;
	
	public GameObject _CompletedBG;
	
	public Transform _ContentRoot;
	private GameObject _explainContent = null;
	private Transform _previousContentParent = null;
 private float sceneTime = 0.0f;
	
	/// <summary>
	/// Set once restart or home has begun; each button handler returns early while either is set,
	/// and OnActivate clears both.
	/// </summary>
	private bool _pendingHome = false;
	private bool _pendingRestart = false;
	
	private List<string> _badLuckMessages = new List<string>();
	/// <summary>
	/// Caches the sliding panel under Root and fills the headline pool once.
	/// </summary>
	void Awake()
	{
		_panel = transform.FindChild("Root").GetComponent<UISlidingPanel>();
		
		
		_badLuckMessages.Add("OH NO, YOU GOT IT WRONG!");
		_badLuckMessages.Add("THAT'S NOT RIGHT!");
		_badLuckMessages.Add("BAD LUCK!");
		_badLuckMessages.Add("BETTER LUCK NEXT TIME!");
		_badLuckMessages.Add("I'M AFRAID THAT'S WRONG!");
		_badLuckMessages.Add("YOU GOT IT WRONG!");
		_badLuckMessages.Add("YOU MADE A MISTAKE!");
	}
	
    public void OnActivate() {
		
		_pendingHome 			= false;
		_pendingRestart 		= false;
		
        if (_panel) {
            _panel.StartAnimationIn(null);
        }		
		
		if (baffles)
			baffles.gameObject.SetActive(false);
			
		if (baffles_sad)
			baffles_sad.gameObject.SetActive(true);
			
		if (SpeechBubble_Explain)
			SpeechBubble_Explain.gameObject.SetActive(false);
			
		if (SpeechBubble_Result)
			SpeechBubble_Result.gameObject.SetActive(true);
		
        base.OnActivate();
       
		if(GameManager.instance.GetCurrentLevelData() != null)
		{
			UIPuzzlePopups.UpdatePuzzleName(transform.FindChild("Root/#_#Puzzle_Name"), GameManager.instance.GetCurrentLevelData().currentLevelName);
                        		UIPuzzlePopups.UpdateAllChildBG(transform, GameManager.instance.GetCurrentLevelData().puzzleBackColor);
            // No reward is counted on failure, so the counter shows the current ChickenTokens.
            UIPuzzlePopups.UpdateGenericTextMeshPro(transform.FindChild("Root/ChickenCounter/TextMeshPro"), GameManager.instance.ChickenTokens.ToString());
			
			string newText = "OH NO, BAD LUCK!\n\nI'm afraid that's not\nright!\n\nDo you want to try\nagain or choose\nanother puzzle?";
			
			// The level's own failure text replaces the default only when it is non-empty.
			if(GameManager.instance.GetCurrentLevelData().failure.Length > 0)
			{
				newText = GameManager.instance.GetCurrentLevelData().failure;
				
			}
			
			UIPuzzlePopups.UpdateSpeechBubbleTextPro(transform.FindChild("Root"), newText);

			if (_BadLuckText)
			{
				// Integer Random.Range excludes its upper bound, so any of the seven headlines can
				// appear.
				_BadLuckText.text = _badLuckMessages[UnityEngine.Random.Range(0, _badLuckMessages.Count)];
			}
			
			if (_ExplainButton)
			{
				// The explanation is offered only for levels that have explanation text and are
				// not repeatable.
				_ExplainButton.SetActive(GameManager.instance.GetCurrentLevelData().explaination.Length > 0 && !GameManager.instance.GetCurrentLevelData().repeatable );
				SpeechBubble_Explain.SetText(GameManager.instance.GetCurrentLevelData().explaination);
                SpeechBubble_Explain.UpdateBox();
			}
			
			if (_ChickensCounterText)
			{
				_ChickensCounterText.text = "0";
			}
			
			if (_CompletedBG)
			{
				// The completed background follows the repeatable flag too, shown only for
				// non-repeatable levels.
				_CompletedBG.SetActive(!GameManager.instance.GetCurrentLevelData().repeatable);
			}
		
		}
		
    }

    public override void prepareUI() {
    }

	void Update () {
        // The platform back button acts like the home button, guards included.
        InputHelper.ProcessBackButton(() => onPressedButtonHome());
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
		
    }
	
	public void onPressedExplain()
	{
		// bug fix, ignore pressing
		if(SpeechBubble_Explain && SpeechBubble_Explain.gameObject.activeInHierarchy)
			return;

		// Returns early above when the explain bubble is already showing; otherwise finds the
		// content by its scene name, moves it under _ContentRoot while remembering its parent, and
		// sets its height from its ExplainContent component if present.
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
		
		if (baffles_sad)
		{
			baffles_sad.gameObject.SetActive(false);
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
