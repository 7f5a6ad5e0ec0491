using UnityEngine;

/// <summary>
/// Popup that tells the player about Ask A Friend and offers the shop.
/// </summary>
public class UIPopup : UIBase {
	public UIPuzzleSpeechBubbleProUGUI _speechBubble;		// Set in the UnityEditor

	// Called when we create the UI objects but before the first frame
	void Awake () {
		// get our panel that slides in / out
		_panel = transform.FindChild("Root").GetComponent<UISlidingPanel>();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public override void prepareUI () {
	}
	
	// Update is called once per frame
	void Update () {
		InputHelper.ProcessBackButton(()=>{onPressedButtonBack();});
	}
	
	public void onPressedButtonShop()
	{
		if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
			return;
		}
		
		navCtlr.navigateTo(typeof(UIShop), false);
	}

	public override void OnActivate() {
		base.OnActivate();
		
		_speechBubble.gameObject.SetActive(false);
		
		UIPuzzlePopups.UpdateGenericTextMeshPro(transform.FindChild("Root/ChickenCounter/TextMeshPro"), GameManager.instance.ChickenTokens.ToString());

		if (_panel) {
			_panel.StartAnimationIn(ShowBubble);
		}
		// Background colour and screenshot are skipped when no level data is loaded.
		if (GameManager.instance.GetCurrentLevelData() != null) {
			UIPuzzlePopups.UpdateAllChildBG(transform.FindChild("Root"), GameManager.instance.GetCurrentLevelData().puzzleBackColor);

			// The screenshot is taken when the popup opens so Ask A Friend can send the puzzle as
			// it is.
			if(GameManager.instance && GameManager.instance.GetCurrentLevelData().captureAskAFriendInGame){
				GameManager.instance.CaptureLevelScreenShot();
			}
		}
	}

	public override void OnDeactivate() {
	}

	public void onPressedButtonBack() {
		GameManager.instance.resumeGame();
	}

	public void startSlideOutBack() {
		_panel.StartAnimationOut(onPressedButtonBack);
	}

	public void startSlideOutAskAFriend() {
		_panel.StartAnimationOut(onPressedButtonAskAFriend);
	}

	public void ShowBubble() {
		_speechBubble.gameObject.SetActive(true);
		_speechBubble.SetText("Did you know you can ask a friend to help for free anytime by Facebook, Twitter, Email or Message without leaving this app? Just tap this button and you can send your friend a picture of the puzzle you are stuck on!", OnTypewriterTextFinish);
		StartTalking();
	}
	
	public void StartTalking() {
		if (baffles) {
			baffles.Play("Fox_Idle_Talk");
		}
	}
	
	public void OnTypewriterTextFinish() {
		if (baffles) {
			baffles.Play("Fox_Idle");
		}
	}

	public void onPressedButtonAskAFriend() {
		// Capture runs only while the panel is not sliding (slid in, or slid out on its way to the capture).
		if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
			return;
		}
		GameManager.instance.AskAFriend.Capture();
	}
}
