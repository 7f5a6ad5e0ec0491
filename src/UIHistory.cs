/*
 * Presents the current level's history text held in the scene object named "#_#History", either
 * sliding in or shown directly, and decides where to go next. The text goes into the speech bubble
 * only when the level data has history. The navigation controller's level-select briefing flag
 * decides whether Resume starts the selected level or resumes the game, and whether Back returns
 * to level select or to options.
 */
using UnityEngine;
using System.Reflection;

public class UIHistory : UIBase
{
	private UIPuzzleHistory _history;
	
	public UIAim _aimUI;
	
	// ctor
	public UIHistory() {}
	
	// Use this for initialization
	void Start()
	{
		prepareUI();
	}
	
	// Overrides
	public override void  prepareUI()
	{
		
	}
	
	// Update is called once per frame
	void  Update()
	{
		//Primarily meant for Android, however this will work on any platform.
		InputHelper.ProcessBackButton(() =>  {
			onPressedButtonResume();
		});
	}
	
	//********** EVENT RESPONDERS **********
	
	public void onPressedButtonHome(UIButton sender)
	{
		navCtlr.navigateTo(typeof(UILevelSelect),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	
	public void StartSlideIn()
	{
		// Unlike OnActivate, this always looks the object up again and keeps the speech bubble
		// hidden; _Contents is hidden whenever the level has history text.
		_history = GameObject.Find("#_#History").GetComponent<UIPuzzleHistory>();
		if(_history){
			_history.Show();
			_history.Init();
			
			Transform speechbubble = _history.transform.FindChild("Root/SpeechBubblePro");
			if(speechbubble){
				speechbubble.gameObject.SetActive(false);
			}
			if(GameManager.instance.GetCurrentLevelData().history.Length>0){
				if(_history.transform.FindChild("Root/_Contents")){
					_history.transform.FindChild("Root/_Contents").gameObject.SetActive(false);
				}
			}
			
			_panel = _history.transform.FindChild("Root").GetComponent<UISlidingPanel>();
			if(_panel){
				_panel.StartAnimationIn(null);
			}
			// The back button is shown only when this briefing was opened from level select.
			bool levelSelectBriefing = navCtlr.levelSelectBriefing();
			//back
			Transform btnBack = _history.transform.FindChild("Root/BackButton");
			if(btnBack){
				btnBack.gameObject.SetActive(levelSelectBriefing);
			}
			
		}
	}
	
	public void startSlideOutAim(){
		
		_aimUI.StartSlideIn();
		// The aim view slides in while this panel slides out; navigation to UIAim happens only
		// once the out animation completes.
		_panel.StartAnimationOut(onPressedButtonAim);
	}
	
	public void onPressedButtonAim()
	{
		
		navCtlr.navigateTo(typeof(UIAim),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	
	public void onPressedButtonResume()
	{
		if(_history){
			_history.Hide();
		}
		
		// From level select, the chosen level is started; otherwise the running game is resumed.
		if(navCtlr.levelSelectBriefing()){
			GameManager.instance.playLevel(navCtlr.selectedLevel());
		}else{
			GameManager.instance.resumeGame();
			Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
		}
		
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}

	public void onPressedButtonBack()
	{
		if(navCtlr.levelSelectBriefing()){
			navCtlr.navigateTo(typeof(UILevelSelect),false);
		}else{
			navCtlr.navigateTo(typeof(UIOptions),false);
		}
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	


	public void OnActivate()
	{
		if(_history==null){
			_history = GameObject.Find("#_#History").GetComponent<UIPuzzleHistory>();
		}
		if(_history){
			_history.Show();
			_history.Init();
			
		}
		
		// Expects the history object to have been found above, since it is used here without a
		// check.
		Transform speechbubble = _history.transform.FindChild("Root/SpeechBubblePro");
		if(speechbubble){
			if(GameManager.instance.GetCurrentLevelData().history.Length>0){
				speechbubble.GetComponent<UIPuzzleSpeechBubbleProUGUI>().SetText(GameManager.instance.GetCurrentLevelData().history, null);
				if(_history.transform.FindChild("Root/_Contents")){
					_history.transform.FindChild("Root/_Contents").gameObject.SetActive(false);
				}
				speechbubble.gameObject.SetActive(true);
				// The scroll is reset after the text is filled, so a long history starts at
				// scrollbar value 1.0.
				speechbubble.GetComponent<UIPuzzleSpeechBubbleProUGUI>()._scrollBar.GetComponent<UnityEngine.UI.Scrollbar>().value = 1.0f;
			}else{
				speechbubble.gameObject.SetActive(false);
			}
		}
		
		_panel = _history.transform.FindChild("Root").GetComponent<UISlidingPanel>();
	}
	
	public void onSlideOutHide(){
		if(_history){
			_history.Hide();
		}
	}
	
	public void StartSlideOutAndHide(){
		
		if(_panel){
			_panel.StartAnimationOut(onSlideOutHide);
		}
	}
	
	public void OnDeactivate()
	{
		// Hides at once, without the slide-out animation that StartSlideOutAndHide uses.
		onSlideOutHide();
	}
}
