/*
 * Drives the aim briefing screen. OnActivate finds the #_#Aim object, caches its panel, speech
 * bubbles and animation, loads the level's aim text and sets the aim game state. If no aim
 * component exists, it resumes straight away. ShowAimBubble reveals a bubble and plays the talking
 * animation until the text-finish callback returns it to idle. The back and resume paths branch on
 * navCtlr.levelSelectBriefing(): from level select they return to level selection or start the
 * chosen level, and otherwise they open options or resume the game.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.UI;
using SmoothMoves;


public class UIAim : UIBase {
	
	public UIHistory	_historyUI = null;
	
	
	// Use this for initialization
	void Start () {
		prepareUI();
	}
	
	void OnLevelWasLoaded(){
		Debug.Log(" AIM Level LOADED!");
	}
	
	public override void prepareUI () {
	}
	
	// Update is called once per frame
	void Update () {
		InputHelper.ProcessBackButton(()=>{ onPressedButtonBack(); });
	}
	
	public void onPressedButtonBack(){
		// Backing out of a level-select briefing also puts the game back in menu state.
		if(navCtlr.levelSelectBriefing()){
			navCtlr.navigateTo(typeof(UILevelSelect));
			GameManager.instance.gameState = GameManager.GameState.GameState_Menu;
		}else{
			navCtlr.navigateTo(typeof(UIOptions));
		}
	
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
	}
	
	public void onPressedButtonHome(UIButton sender){
		navCtlr.navigateTo(typeof(UILevelSelect));
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
	}
	
	
	
	public void startSlideOutHistory()
	{
		// Taps are ignored while the panel is animating, and history opens only once the slide-out
		// completes.
		if(_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle)
			return;
			
		_historyUI.StartSlideIn();
		
		_panel.StartAnimationOut(onPressedButtonHistory);
	}


	
	public void onPressedButtonHistory(){
	
		navCtlr.navigateTo(typeof(UIHistory));
	}
	
	public void onPressedButtonShop(UIButton sender){
		navCtlr.navigateTo(typeof(UIShop));
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
	}
	
	public void slideOutButtonResume()
	{
		// A level-select briefing skips the slide-out and resumes at once.
		if(_aim && !navCtlr.levelSelectBriefing())
			_panel.StartAnimationOut(onPressedButtonResume);
		else
			onPressedButtonResume();
	}
	
	public void onPressedButtonResume(){
		
		if(_aim)
			_aim.Hide();
		
		// This starts the selected level and plays the aim object's audio, or otherwise resumes
		// the paused game.
		if(navCtlr.levelSelectBriefing()){
			
			GameManager.instance.playLevel(navCtlr.selectedLevel());
			
			if(_aim && _aim.audio)
				_aim.audio.Play();
		}else{
			GameManager.instance.resumeGame();
			Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
		}
		
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
	}
	
	private UIPuzzleAim _aim;
	private UIButton _historyButton;
	private UITextInstance _historyText;
	
	private Transform _speechBubble;
	private Transform _speechBubblePro;
	public void OnActivate() {
		Debug.Log("Aim - OnActivate");
		
		if(GameManager.instance){
			// Difficulty resets to 0 each time the aim screen opens.
			GameManager.instance.CurrentDifficultyLevel = 0;
		}
		
		
		GameObject go = GameObject.Find("#_#Aim");
		if(go)
		{
			_aim = go.GetComponent<UIPuzzleAim>();
			if(_aim){
				_aim.UpdateRoot();
			
				_aim.Show();
				_panel = go.transform.FindChild("Root").GetComponent<UISlidingPanel>();
				_speechBubble = go.transform.FindChild("Root/SpeechBubble");
	
				if(_speechBubble)
					_speechBubble.gameObject.SetActive(false);
					
				_speechBubblePro = go.transform.FindChild("Root/SpeechBubblePro");
				
				if(_speechBubblePro){
					string aimText = GameManager.instance.GetCurrentLevelData().aim;
					// Levels whose currentLevelID is empty get the history hint appended to the
					// aim text.
					if(GameManager.instance.GetCurrentLevelData().currentLevelID == string.Empty){ 
						aimText += "\n\nTap the HISTORY button below if you want to find out who invented this ingenious puzzle...";	
					}
					
					// This bubble receives its text and callback but stays hidden.
					// _speechBubblePro is then replaced by the SpeechBubbleProUGUI lookup, which
					// is null if that child is missing.
					_speechBubblePro.GetComponent<UIPuzzleSpeechBubblePro>().SetText(aimText, onAimTextFinish);
					_speechBubblePro.gameObject.SetActive(false);
				}
				
				_speechBubblePro = go.transform.FindChild("Root/SpeechBubbleProUGUI");
				
				if(_speechBubblePro){
					string aimText = GameManager.instance.GetCurrentLevelData().aim;
					if(GameManager.instance.GetCurrentLevelData().currentLevelID == string.Empty){ 
						aimText += "\n\nTap the HISTORY button below if you want to find out who invented this ingenious puzzle...";	
					}
					
					_speechBubblePro.gameObject.SetActive(false);
					
					// The text is stored while the bubble is hidden, and ShowAimBubble sets it
					// again with the finish callback.
					_speechBubblePro.GetComponent<UIPuzzleSpeechBubbleProUGUI>()._text.text = aimText;
				}	
					
				baffles = go.transform.FindChild("Root/baffles").GetComponent<SmoothMoves.BoneAnimation>();
				
				_aim.Init();
			}
			
			// The history tab is hidden when the scene has no #_#History object.
			if(GameObject.Find("#_#History")==null)
				go.transform.FindChild("Root/BubbleBack/History_Tab").gameObject.SetActive(false);
			
		}
		
		if(_aim==null)
			onPressedButtonResume();
		else
		{
			if(navCtlr.levelSelectBriefing())
			{
				// Level-select briefings show the bubble after 0.15 seconds, and StartSlideIn
				// shows it after its slide-in animation.
				Invoke("ShowAimBubble", .15f);
			}
			
			if(GameManager.instance)
					GameManager.instance.gameState = GameManager.GameState.GameState_LevelAim;
		}
	}
	
	public void ShowAimBubble()
	{
		if(_speechBubble)
		{
			// The plain bubble is used when there is no UGUI bubble or its text is empty. The
			// block below still runs whenever _speechBubblePro exists.
			if(!_speechBubblePro || (_speechBubblePro.gameObject.GetComponent<UIPuzzleSpeechBubbleProUGUI>().GetText().Length==0))
			{
				_speechBubble.gameObject.SetActive(true);
				UIPuzzleSpeechBubble bubble = _speechBubble.GetComponent<UIPuzzleSpeechBubble>();
				if(bubble){
					bubble.SetCallBack(onAimTextFinish);
					if(baffles)
					{
						StartTalking();
					}
				}
			}
		}
		
		if(_speechBubblePro){
			UIPuzzleSpeechBubbleProUGUI bubble = _speechBubblePro.GetComponent<UIPuzzleSpeechBubbleProUGUI>();
			if(bubble){
				
				string aimText = GameManager.instance.GetCurrentLevelData().aim;
				if(GameManager.instance.GetCurrentLevelData().currentLevelID == string.Empty){ 
					aimText += "\n\nTap the HISTORY button below if you want to find out who invented this ingenious puzzle...";	
				}
					
				bubble.SetText(aimText, onAimTextFinish);
				_speechBubblePro.gameObject.SetActive(true);
				
				if(baffles)
				{
					StartTalking();
				}
			}
		}
	}
	
	private void StartTalking(){
		// onAimTextFinish switches the animation back to idle when the bubble text finishes.
		baffles.Play("Fox_Idle_Talk");
	}
	
	public void onAimTextFinish(){
		if(baffles){
			baffles.Play("Fox_Idle");
		}
	}
	
	public void StartSlideIn(){
		Debug.Log("StartSlideIn?");
		
		// The aim object is looked up here when it is not cached yet.
		if(_aim==null)
		{
			GameObject go = GameObject.Find("#_#Aim");
			_aim = go.GetComponent<UIPuzzleAim>();
		}
		
		if(_aim)
		{
			_aim.Show();
			if(_panel == null)
				_panel = GameObject.Find("#_#Aim").transform.FindChild("Root").GetComponent<UISlidingPanel>();
				
			// ShowAimBubble runs when the slide-in completes, which reveals the bubbles hidden
			// below. The back button stays hidden.
			if(_panel)
				_panel.StartAnimationIn(ShowAimBubble);
			
			_speechBubble = _aim.transform.FindChild("Root/SpeechBubble");
		
			if(_speechBubble)
				_speechBubble.gameObject.SetActive(false);
			
			_speechBubblePro = _aim.transform.FindChild("Root/SpeechBubbleProUGUI");
			
			if(_speechBubblePro){
				_speechBubblePro.gameObject.SetActive(false);
			}
			
			Transform backButton = _aim.transform.FindChild("Root/BackButton");
			if(backButton){
				backButton.gameObject.SetActive(false);
			}
		}
	}
	
	public void onSlideOutHide(){
		if(_aim)
			_aim.Hide();
	}
	
	public void StartSlideOutAndHide()
	{
		if(_panel)
			_panel.StartAnimationOut(onSlideOutHide);
	
	}
	
	/// <summary>
	/// Deactivation hides the aim object immediately, without a slide-out.
	/// </summary>
	public void OnDeactivate() {
		onSlideOutHide();
	}
}
