/*
 * Shows a puzzle's hint panel, found in the scene by the name given to SetHint, and routes its
 * buttons to shop, options, level select, restart or resume. OnActivate and StartSlideIn look up
 * the hint and its sliding Root panel; onSlideOutHide hides the hint and drops both references, so
 * the next activation looks them up again.
 */
using UnityEngine;
using System.Reflection;

public class UIHint : UIBase
{
	// local variables
	private string _hintName;
	private UIPuzzleHint _hint;
	
	// ctor
	public UIHint() {}

	// Use this for initialization
	void Start()
	{
		prepareUI();
	}

	public void AnimationEnd(SmoothMoves.UserTriggerEvent triggerEvent)
	{
		// When the fox's intro animation fires its trigger, it switches to the long idle loop.
		if(triggerEvent.animationName == "in")
		{
			baffles.Play("loop-long");
		}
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
			onPressedButtonBack();
		});
	}

	//********** EVENT RESPONDERS **********
	
	public void onPressedButtonShop(UIButton sender)
	{
		navCtlr.navigateTo(typeof(UIShop),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	
	public void onPressedButtonHint1(UIButton sender)
	{
		_hint.Show();
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	
	public void onPressedButtonHint2(UIButton sender)
	{
		
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	
	public void onPressedButtonBack()
	{
		navCtlr.navigateTo(typeof(UIOptions),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}

	public void onPressedButtonResume()
	{
		onSlideOutHide();
		GameManager.instance.resumeGame();
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	
	public void onPressedButtonHome(UIButton sender)
	{
		navCtlr.navigateTo(typeof(UILevelSelect),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}

	public void onPressedButtonRestart()
	{
		// The level to restart is identified by the hint name.
		GameManager.instance.restartLevel(_hintName);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	
	public void SetHint(string name)
	{
		_hintName = name;
	}
	
	/// <summary>
	/// Needs SetHint first, since the lookup uses _hintName; setup runs only while no hint is
	/// cached.
	/// </summary>
	public void OnActivate()
	{
		if(_hint == null)
		{
			_hint = GameObject.Find(_hintName).GetComponent<UIPuzzleHint>();
			_hint.Show();
			// Scrolls after a short delay rather than at once; ScrollToTop is invoked by name, so
			// renaming it breaks this call.
			Invoke("ScrollToTop",0.15f);
			if(!baffles){
				baffles = _hint.transform.FindChild("Root/baffles").GetComponent<SmoothMoves.BoneAnimation>();
			}
			baffles.RegisterUserTriggerDelegate(AnimationEnd);
			
			_panel = _hint.transform.FindChild("Root").GetComponent<UISlidingPanel>();
		}
	}
	
	public void StartSlideIn(){
		
		GameObject go = GameObject.Find(_hintName);
		_hint = go.GetComponent<UIPuzzleHint>();
		if(_hint){
			_hint.Show();
			_panel = go.transform.FindChild("Root").GetComponent<UISlidingPanel>();
			if(_panel){
				// ScrollToTop runs as the slide-in's completion callback.
				_panel.StartAnimationIn(ScrollToTop);
			}
			
		}
	}
	
	private void ScrollToTop(){
		if(_hint){
			Transform scrollbar = _hint.transform.FindChild("Root/SpeechBubblePro/Canvas/Scrollbar");
			if(scrollbar){
				scrollbar.gameObject.GetComponent<UnityEngine.UI.Scrollbar>().value = 1.0f;
			}
		}
	}
	
	public void onSlideOutHide(){
		
		if(_hint){
			_hint.Hide();
		}
		_hint = null;
		_panel = null;
	}
	
	public void StartSlideOutAndHide(){
		
		if(_panel){
			// Hiding waits for the out animation to finish; with no panel cached, nothing is
			// hidden.
			_panel.StartAnimationOut(onSlideOutHide);
		}
	}
	
	public void OnDeactivate()
	{
		StartSlideOutAndHide();
	}
}
