/*
 * Runs the share screen. On activation it slides the panel in, tints the child backgrounds with
 * the level's colour and starts AskAFriendSetup.Capture. Capture writes the screenshot file that
 * each share button posts through the native bindings, and each button then logs an analytics
 * event naming its service. Deactivation clears the screenshot sprite.
 */
using UnityEngine;
using System.Reflection;

public class UIAskAFriend : UIBase {
	// Use this for initialization
	void Awake () {
		// The panel is cached here, where the share-button guards and the slide-out use it.
		_panel = transform.FindChild("Root").GetComponent<UISlidingPanel>();
	}
	
	public override void prepareUI () {	
	}
	
	public override void OnActivate() {
		base.OnActivate();
		if(_panel)
			_panel.StartAnimationIn();
			
		UIPuzzlePopups.UpdateAllChildBG(transform.FindChild("Root"), GameManager.instance.GetCurrentLevelData().puzzleBackColor);
		// The share buttons read the file at GameManager.ScreenShotFilePath, which the capture
		// started here writes at the end of a frame.
		GameManager.instance.AskAFriend.Capture();

		GameManager.AnalyticsLogScreen("AskAFriend");
	}
	
	public override void OnDeactivate()
	{
		GameManager.instance.AskAFriend.LevelScreenShot.sprite = null;
	}
	
	// Update is called once per frame
	void Update () {
		InputHelper.ProcessBackButton(()=>{ onPressedButtonBack(); });
	}
	
	private void AnalyticsLogEvent(string socialService)
	{
		GameManager.LevelData data = GameManager.instance.GetCurrentLevelData();
		// The event records the service along with the level id and the number of unlocked hints.
		GameManager.AnalyticsLogEvent("AskAFriend", socialService, data.currentLevelID, data.NumHintsUnlocked);
	}
	
	public void onPressedButtonFacebook(){
		// Taps are ignored while the panel is mid-animation, here and in each share button below.
		if(_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle)
			return;
			
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
		//--- Post Screenshot ---
		SocialNativeBindings.PostFacebook("Please help me solve this Baffles Classic Puzzle! \nYou can download the app for FREE", GameManager.ScreenShotFilePath, GameManager.AskAFriendUrl);
	
		AnalyticsLogEvent("Facebook");
	}
	
	public void onPressedButtonTwitter(){
		if(_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle)
			return;
			
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
		//--- Post Screenshot ---
		SocialNativeBindings.PostTwitter("Please help me solve this Baffles Classic Puzzle! \nYou can download the app for FREE", GameManager.ScreenShotFilePath, GameManager.AskAFriendUrl);
		
		AnalyticsLogEvent("Twitter");
	}

	public void onPressedButtonEmail(){
		if(_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle)
			return;
			
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
		//--- Post Screenshot ---
		SocialNativeBindings.SendEmail("Help me solve a puzzle!", "Please help me solve this Baffles Classic Puzzle! \nYou can download the app for FREE at www.puzzlegame.example", null, GameManager.ScreenShotFilePath, "image/png", "attachment.png");
		AnalyticsLogEvent("Email");
	}
	
	public void onPressedButtonMessage(){
		if(_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle)
			return;
			
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
		//--- Post Screenshot ---
		SocialNativeBindings.SendMessage("Help me solve a puzzle!", "Please help me solve this Baffles Classic Puzzle! \nYou can download the app. for FREE at www.puzzlegame.example", null, GameManager.ScreenShotFilePath, "public.image", "attachment.png");
		AnalyticsLogEvent("Message");
	}
	
	public void startSlideOutBack()
	{
		// Back navigation happens only after the slide-out animation finishes.
		_panel.StartAnimationOut(onPressedButtonBack);
	}

	public void onPressedButtonBack(){
		// This is reached from the Android back button each frame check in Update and from the
		// slide-out callback.
		navCtlr.navigateToPrevious();
		Debug.Log( MethodBase.GetCurrentMethod().Name+" called!");
	}

	
}
