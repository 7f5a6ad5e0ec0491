/*
 * Base class for screens driven by a navigation controller, where subclasses supply prepareUI and
 * override OnActivate and OnDeactivate. prepareUI runs on Start and again on every re-enable after
 * a disable. The static helpers apply a highlight, enabled state or alpha to a group of buttons
 * stored as an ArrayList in the sender's userData.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SmoothMoves;

public abstract class UIBase : MonoBehaviour {

	
	public UISlidingPanel _panel;
	public UINavigationController navCtlr;
	
	/// <summary>
	/// False until the first OnDisable, so the first OnEnable, which comes before Start, does not
	/// call prepareUI twice.
	/// </summary>
	private bool bBeenDisabled;

	public BoneAnimation baffles;

	// Use this for initialization
	void Start () {
		bBeenDisabled = false;
		prepareUI();
	}
	
	public abstract void prepareUI();
	
	public delegate int UpDownElementAdjuster(int adjustment);
	
	private UITextInstance _speechBubbleText;
	
	private UIText txtManager;
	
	void OnEnable(){
		if(bBeenDisabled){
			prepareUI();	
		}
	}
	
	void OnDisable(){
		destroyUI();
		bBeenDisabled = true;
	}
	
	public void destroyUI(){
		UnityEngine.Debug.Log("is there anything to destroy");
	}
	
	public virtual void OnActivate() {
		
	}
	
	public virtual void OnDeactivate() {
		
	}
	

	
	protected void beginPontificatingBaffles() {
		
	}
	
	protected void stopPontificatingBaffles() {
		if(baffles){
			baffles.Stop();
			// Hides the animation's renderer as well as stopping it.
			baffles.renderer.enabled = false;
		}
	}
		
	
	public void createSpeechBubble(string bubbleTextString, int xPos, int yPos, float width = -1, float scale = -1.0f) {
		createSpeechBubble(txtManager, bubbleTextString, xPos, yPos, width, scale);
	}
	
	public void createDescriptionBubble(string bubbleTextString, int xPos, int yPos, float width) {
		
	}
	
	public void removeSpeechBubble() {
		
	}
	
	public void createSpeechBubble(UIText text, string bubbleTextString, int xPos, int yPos, float width = -1, float scale = -1.0f) {
		
	}
	
	
	public static void highlightGenericButton(UIButton sender) {
		// sender.userData is expected to hold an ArrayList of every button in the group, the
		// sender included.
		ArrayList buttonList = (ArrayList)sender.userData;
		foreach(UIButton button in buttonList) {
			// The sender is skipped because it already has the highlight state being copied.
			if(button == sender)
				continue;
			
			button.highlighted = sender.highlighted;
		}
	}
	
	public static void setEnableGenericButton(UIButton sender, bool enable) {
		ArrayList buttonList = (ArrayList)sender.userData;
		foreach(UIButton button in buttonList) {
			// Passing false disables every button in the group, the sender included.
			button.disabled = enable == false;
		}
	}
	public static void setAlphaGenericButton(UIButton sender, float alpha) {
		ArrayList buttonList = (ArrayList)sender.userData;
		foreach(UIButton button in buttonList) {
			Color color = button.color;
			color.a = alpha;
			button.color = color;
		}
	}
	
	public void createUpDownElement(UIText text, string label, int initialValue, UpDownElementAdjuster adjuster, float distanceFromBottom, float distanceFromLeft) {
		
	}
	
}
