using UnityEngine;

/// <summary>
/// Title screen. The play and credits buttons stay hidden until the title "in" animation finishes.
/// </summary>
public class UIIntro : UIBase
{
	public SmoothMoves.BoneAnimation title;
	public SmoothMoves.BoneAnimation title_buttons;
	public GameObject playButton;
	public GameObject creditsButton;
	
	// ctor
	public UIIntro() {}

	// Use this for pre initialization
	void  Awake()
	{
		// Hidden before the first frame so they cannot be pressed during the intro animation.
		playButton.SetActive(false);
		creditsButton.SetActive(false);
	}

	// Use this for initialization
	void  Start()
	{
		title.RegisterUserTriggerDelegate(AnimationEnd);
		title_buttons.RegisterUserTriggerDelegate(AnimationEnd);
		
		prepareUI();
		
		if(GameManager.instance){
			GameManager.instance.curtains.Play("open");
		}
	}

	// Overrides
	public override void  prepareUI(){}

	// Update is called once per frame
	void  Update() 
	{
		//Primarily meant for Android, however this will work on any platform.
		InputHelper.ProcessBackButton(() =>  {
			// On the title screen the back button quits the app.
			Application.Quit();
		});
	}
	
	// Called by UIController:showViewController (Member of UIBase)
	public override void OnActivate()
	{
		base.OnActivate();

		GameManager.instance.ResumeMusic();
		
		GameManager.AnalyticsLogScreen ("Intro");
		title.Play();
		title_buttons.Play();
	}

	// Called by UIController:showViewController (Member of UIBase)
	public override void OnDeactivate()
	{	
		playButton.SetActive(false);
		creditsButton.SetActive(false);
		title.Stop();
		// Rewinding lets the "in" animation and the button reveal replay on the next activation.
		title.Rewind();
		title_buttons.Stop();
		title_buttons.Rewind();
	}
	
	public void AnimationEnd(SmoothMoves.UserTriggerEvent triggerEvent)
	{
		if(triggerEvent.animationName == "in")
		{
			triggerEvent.boneAnimation.Play("loop");
			playButton.SetActive(true);
			creditsButton.SetActive(true);

		}
	}
	
	public void GoToLevelSelect()
	{
		navCtlr.navigateTo(typeof(UILevelSelect),false);
	}
	
	public void GoToFirstTimeIntro()
	{
		navCtlr.navigateTo(typeof(UIFirstTime),false);
	}
	//********** EVENT RESPONDERS **********
	
	public void onPressedButtonPlayGame()
	{	// called from title-screen so go to opening-title stuff
		// Players who finished the third intro skip the tutorial and go to level select after the
		// curtains close.
		if(GameManager.instance && GameManager.instance.Tutorial_BafflesThirdIntro){
			
			GameManager.instance.CloseCurtains(GoToLevelSelect);
		}else{
			// Starts the tutorial at its first step only if no step is pending; an unfinished
			// tutorial resumes where it stopped.
			if(GameManager.instance && GameManager.instance.Tutorial_PendingTutorialState == GameManager.PendingTutorialStateType.Tutorial_None){
			
				GameManager.instance.SetPendingTutorialState(GameManager.PendingTutorialStateType.Tutorial_BafflesFirstIntro);
			}
				
			navCtlr.navigateTo(typeof(UIFirstTime),false);	
		}
	}
	
	public void onPressedButtonCredits()
	{
		navCtlr.navigateTo(typeof(UICredits),false);
	}

}
