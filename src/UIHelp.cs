using UnityEngine;

public class UIHelp : UIBase
{
	// ctor
	public UIHelp() {}

	// Use this for pre initialization
	void  Awake() {}

	// Use this for initialization
	void  Start()
	{
		// Help panel; it has no state of its own.
		prepareUI();
	}

	// Overrides
	public override void  prepareUI(){}

	// Update is called once per frame
	void  Update()
	{
		//Primarily meant for Android, however this will work on any platform.
		InputHelper.ProcessBackButton(() =>  {
			// The back button closes the panel the same way as its close button, returning to the
			// previous screen.
			onPressedButtonClose();
		});
	}

	// Called by UIController:showViewController (Member of UIBase)
	public override void OnActivate()
	{
		base.OnActivate();
	}
	
	// Called by UIController:showViewController (Member of UIBase)
	public override void OnDeactivate()
	{		
	}
	
	public void StartTalking()
	{
		if(baffles){
			baffles.Play("Fox_Idle_Talk");
		}
	}
	
	public void OnTypewriterTextFinish()
	{
		if(baffles){
			baffles.Play("Fox_Idle");
		}
	}

	public void onPressedButtonClose()
	{
		navCtlr.navigateToPrevious(false);
	}
	
}
