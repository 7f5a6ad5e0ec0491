/*
 * Credits screen that sets its scrollbar value to 1 on activation and goes back to the previous
 * screen on close or the back button. StartTalking and OnTypewriterTextFinish switch the animation
 * between talking and idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICredits : UIBase {	
	public Scrollbar scrollBar;
	void Awake () 
	{
	}
	
	void Start () 
	{	
		prepareUI();
	}
	
	public override void prepareUI () 
	{	
			
	}
	
	// Update is called once per frame
	void Update () {
		InputHelper.ProcessBackButton(()=>{ onPressedButtonClose(); });
	}
	
	override public void OnActivate(){
		base.OnActivate();
		scrollBar.value = 1;
	}
	
	override public void OnDeactivate(){
	}
	
	public void StartTalking (){
		if(baffles){
			baffles.Play("Fox_Idle_Talk");
		}
	}
	
	public void OnTypewriterTextFinish(){
		if(baffles){
			baffles.Play("Fox_Idle");
		}
	}
	public void onPressedButtonClose(){
		navCtlr.navigateToPrevious();
	}
}
