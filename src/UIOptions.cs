/*
 * Drives the in-puzzle options panel: it slides in, greets with a random help line, and lays out
 * hint and answer buttons whose state comes from the current level's hintsCost and hintsSpent
 * lists. Buying is two steps: onPressedButtonUnlockHint checks the chicken balance, shows the
 * price and records queuedHintIndex and queuedHintButton, then a "yes" from the question bubble
 * runs UnlockHint, which pays, saves and starts the eating animations. Trigger events from the
 * three SmoothMoves animations arrive in AnimationEnd, which refreshes the counter and buttons and
 * slides out to the queued hint. Several handlers do nothing while the panel is mid-slide.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIOptions : UIBase {
	public UIHint _hintUI;		// Set in the UnityEditor
	public UIAim _aimUI;		// Set in the UnityEditor
	public UIHistory _historyUI;		// Set in the UnityEditor
	public SmoothMoves.BoneAnimation baffles_chicken;		
	public SmoothMoves.BoneAnimation chicken;		
	public UIPuzzleSpeechBubblePro _speechBubble;		// Set in the UnityEditor
	public UIPuzzleSpeechBubblePro _speechBubbleQuestion;		// Set in the UnityEditor
	public AudioClip _chickenEatClip;		// Set in the UnityEditor
	public GameObject CompletePuzzle;		// Set in the UnityEditor
	/// <summary>
	/// Local y of Root/Hint1 and the y step from Hint1 to Hint2, measured once in Awake and used to
	/// place the answer button; both stay 0 when those buttons are missing.
	/// </summary>
	private float hintStartY;
	private float hintGapY;
	/// <summary>
	/// Buy child next to the most recently priced button; shown while the price question is open
	/// and hidden again by onQuestionBubbleButtonPressed.
	/// </summary>
	private GameObject buy_button;
	/// <summary>
	/// Set when picking a hint restarts the level; while true, Resume and the back button are
	/// ignored. OnActivate clears it.
	/// </summary>
	private bool waitingForRestart;
	private List<string> _helpMessages = new List<string>();
	/// <summary>
	/// Index of the last help message picked, so GetHelpMessage never returns the same line twice
	/// in a row; -1 means none yet.
	/// </summary>
	private int previousMessage = -1;
	/// <summary>
	/// Hint slot that has been priced but not paid; -1 means nothing is queued and UnlockHint does
	/// nothing.
	/// </summary>
	private int queuedHintIndex = -1;
	// Called when we create the UI objects but before the first frame
	void Awake () {
		_helpMessages.Add("How can I help you?");
		_helpMessages.Add("What can I do for you?");
		_helpMessages.Add("Why not Ask A Friend for help?");
		_helpMessages.Add("Hey, what would you like?");
		_helpMessages.Add("Do you need help?");

		// get our panel that slides in / out
		_panel = transform.FindChild("Root").GetComponent<UISlidingPanel>();

		// find the start y and the gap between hint buttons
		Transform hintButton = transform.FindChild("Root/Hint1");
		// The gap is measured only when Hint1 exists. Example: Hint1 at y 100 and Hint2 at y 60
		// give hintGapY -40.
		if (hintButton) {
			hintStartY = hintButton.localPosition.y;
			hintButton = transform.FindChild("Root/Hint2");
			if (hintButton) {
				hintGapY = hintButton.localPosition.y - hintStartY;
			}
		}
	}

	// Use this for initialization
	void Start () {
		// All three animations report trigger events to AnimationEnd, which drives the purchase
		// sequence.
		baffles.RegisterUserTriggerDelegate(AnimationEnd);
		baffles_chicken.RegisterUserTriggerDelegate(AnimationEnd);
		chicken.RegisterUserTriggerDelegate(AnimationEnd);

		if(CompletePuzzle){
			CompletePuzzle.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the back button behaves like the Resume button.
		InputHelper.ProcessBackButton(()=>{onPressedButtonResume();});
	}

	/// <summary>
	/// Rebuilds the panel from the current level data. A hint counts as paid when its hintsSpent
	/// entry is at least its cost, and it can be pressed only when every earlier shown hint is
	/// paid. Example: hints 1 and 2 shown, hint 1 unpaid: at hint 2 unlockedHints is 0, which is
	/// below 1, so hint 2 is greyed out. The answer button then goes in the slot after the shown
	/// hints and reads the data entry at that position.
	/// </summary>
	private void UpdateButtons() {
		// GameObject.Find searches the scene by name, so the History button follows whether that
		// object is present.
		if (GameObject.Find("#_#History")) {
			transform.FindChild("Root/HistoryButton").gameObject.SetActive(true);
		} else {
			transform.FindChild("Root/HistoryButton").gameObject.SetActive(false);
		}

		if(GameManager.instance.GetCurrentLevelData()!= null){
			UIPuzzlePopups.UpdatePuzzleName(transform.FindChild("Root/#_#Puzzle_Name"), GameManager.instance.GetCurrentLevelData().currentLevelName);
			UIPuzzlePopups.UpdateAllChildBG(transform, GameManager.instance.GetCurrentLevelData().puzzleBackColor);
			UIPuzzlePopups.UpdateGenericTextMeshPro(transform.FindChild("Root/ChickenCounter/TextMeshPro"), GameManager.instance.ChickenTokens.ToString());

			// Only Hint1 to Hint3 are ever considered.
			int used_hints = 3;
			// Counts shown hints only; it later sets both the answer button's position and its
			// data index.
			int hintIndex = 0;
			int unlockedHints = 0;
			for(int hintNumber = 1; hintNumber <= (used_hints) ; hintNumber++) {
				// set up buy buttons for each hint
				Transform hintButton = transform.FindChild("Root/Hint" + hintNumber.ToString());
				if (hintButton) {
					if (GameObject.Find("#_#Hint" + hintNumber.ToString())) {
						hintButton.gameObject.SetActive(true);
						// Cost stays 0 when hintsCost is too short, so any hintsSpent entry of 0
						// or more then counts as paid.
						int cost = 0;
						bool unlocked = false;
						if (hintNumber <= GameManager.instance.GetCurrentLevelData().hintsCost.Count) { // check if cost array index is ok
							cost = GameManager.instance.GetCurrentLevelData().hintsCost[(hintNumber -1)]; 
						}

						// hintsSpent is read only when it has an entry for this hint, so an unset
						// spent list leaves every hint locked.
						if (hintNumber <= GameManager.instance.GetCurrentLevelData().hintsSpent.Count) { // check if spent array index is ok
							// Example: cost 5 with 5 spent is unlocked; with 0 spent it stays
							// locked.
							unlocked =  ((GameManager.instance.GetCurrentLevelData().hintsSpent[hintNumber - 1] >= cost) );
						}

						if (unlocked)
							unlockedHints++;

						if (hintNumber > 1 && unlockedHints < hintNumber -1) { // check if the hint in question is greater than 1 (hint 1) and the unlockedHints is less than that hint - 1
							// hint is locked, its state should be grey & have alpha 0.5
							hintButton.FindChild("Locked/BG").GetComponent<UIPuzzleOptionsHintButton>().SetEnable(false);
							hintButton.FindChild("Locked/Text").renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.5f));
						}
						else {
							hintButton.FindChild("Locked/BG").GetComponent<UIPuzzleOptionsHintButton>().SetEnable(true);
							hintButton.FindChild("Locked/Text").renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,1));
						}
						
						// Switches between the Locked and Unlocked children and writes the price
						// when locked.
						UpdateHintButton(hintButton,  unlocked, cost);
						hintIndex++;
					} else {
						// Hidden hints are not counted in hintIndex.
						hintButton.gameObject.SetActive(false);
					}
				}
			}
			
			// Now set up the answer button the same way (note it should be at hintIndex + 1)
			Transform answerButton = transform.FindChild("Root/AnswerButton");
			if (answerButton) {
				if (GameObject.Find("#_#Answer")) {
					answerButton.gameObject.SetActive(true);
					// Example: start y 100, gap -40 and two shown hints place the answer at y 20.
					answerButton.localPosition = new Vector3(answerButton.localPosition.x, hintStartY + hintIndex*hintGapY, answerButton.localPosition.z);
					
					int cost = 0;
					bool unlocked = false;
					// The answer's cost and spent entries sit right after the shown hints; with
					// three shown hints it reads index 3.
					if (hintIndex < GameManager.instance.GetCurrentLevelData().hintsCost.Count) { // check if cost array index is ok
						cost = GameManager.instance.GetCurrentLevelData().hintsCost[(hintIndex)]; 
					}
					
					if (hintIndex < GameManager.instance.GetCurrentLevelData().hintsSpent.Count) { // check if spent array index is ok
						unlocked = ((GameManager.instance.GetCurrentLevelData().hintsSpent[hintIndex] >= cost) );
					}
					
					if (!unlocked) {
						// Gives the answer's purchase button its data index so
						// onPressedButtonUnlockHint prices the right slot.
						answerButton.FindChild("Locked/BG").GetComponent<UIPuzzleOptionsHintButton>()._hintIndex = hintIndex;	// set up answer button to be hint index	
					} else {
						answerButton.FindChild("Unlocked/Text").renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,1));
					}	
					
					UpdateHintButton( answerButton,  unlocked, cost);
					
					// The answer is pressable only when every shown hint is paid. Example: three
					// shown and two paid gives 2 < 3, so it is disabled.
					if (unlockedHints < hintIndex) { // check if answer button is greater than unlocked hint
						// should be locked, setstate to locked
						answerButton.FindChild("Locked/BG").GetComponent<UIPuzzleOptionsHintButton>().SetEnable(false);
						if ((hintIndex - unlockedHints) > 0) {
							answerButton.FindChild("Locked/Text").renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.5f));
						}
						else {
							answerButton.FindChild("Locked/Text").renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,1));
						}
					}
					else {
						answerButton.FindChild("Locked/BG").GetComponent<UIPuzzleOptionsHintButton>().SetEnable(true);
						answerButton.FindChild("Locked/Text").renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,1));
					}
					
					hintIndex++;
				} else {
					answerButton.gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Resets the purchase state, shows the plain fox and hides its chicken-eating variant, hides
	/// both bubbles, then starts the slide-in with StartBafflesTalking as its callback and rebuilds
	/// the buttons.
	/// </summary>
	public void OnActivate() {
		waitingForRestart = false;
		cheatSpam = 0;
		queuedHintButton = null;
		_playingAnimation = false;
		baffles.renderer.enabled = true;
		baffles_chicken.renderer.enabled = false;
		
		if (_speechBubbleQuestion) {
			_speechBubbleQuestion.gameObject.SetActive(false);
		}
		_speechBubble.gameObject.SetActive(false);
		
		if (_panel) {
			_panel.StartAnimationIn(StartBafflesTalking);
		}
		
		// Clears any price question left from a previous visit so a stale "yes" cannot charge.
		queuedHintIndex = -1;

		transform.FindChild("Root/ChickenCounter/TextMeshPro").gameObject.SetActive(true);
		UpdateButtons();

		// Takes a level screenshot only when the level data asks for it.
		if(GameManager.instance && GameManager.instance.GetCurrentLevelData().captureAskAFriendInGame){
			GameManager.instance.CaptureLevelScreenShot();
		}
	}

	/// <summary>
	/// Rerolls until the pick differs from the previous one; Random.Range with int bounds excludes
	/// the upper bound, so picks run from 0 to Count-1. Example: previous 2, rolls 2 then 4,
	/// returns the fifth line. Once a previous pick exists, the pool needs at least two messages
	/// for the loop to end.
	/// </summary>
	private string GetHelpMessage() {
		int index = -1;
		do {
			index = UnityEngine.Random.Range(0, _helpMessages.Count);
		} while (index == previousMessage);
		previousMessage = index;
		return _helpMessages[index];
	}

	/// <summary>
	/// Skips the greeting when the price question is already open.
	/// </summary>
	private void StartBafflesTalking() {
		if(!_speechBubbleQuestion.gameObject.activeInHierarchy){
			ShowGenericBubble(GetHelpMessage());
		}
	}

	/// <summary>
	/// Typewriter callback that returns the fox from talking to idle.
	/// </summary>
	public void OnTypewriterTextFinish() {
		if (baffles) {
			baffles.Play("Fox_Idle");
		}
	}

	private void ShowGenericBubble(string text) {
		_speechBubble.gameObject.SetActive(true);
		_speechBubble.SetText(text, OnTypewriterTextFinish);
		BafflesStartTalking();
	}

	/// <summary>
	/// Hides the other bubbles first so only the question shows. Example: cost 5 reads "That'll be
	/// 5 chickens!".
	/// </summary>
	private void ShowQuestionBubble(int cost) {
		HideDescriptionBubble();
		_speechBubbleQuestion.SetQuestionMode(true);
		_speechBubbleQuestion.gameObject.SetActive(true);
		_speechBubbleQuestion.SetText("That'll be " + cost + " chickens!", OnTypewriterTextFinish);
		BafflesStartTalking();
	}

	private void BafflesStartTalking() {
		if (baffles) {
			baffles.Play("Fox_Idle_Talk");
		}
	}

	/// <summary>
	/// Shared by hint and answer buttons: paid shows the Unlocked child; unpaid shows Locked with
	/// the price text.
	/// </summary>
	public static void UpdateHintButton(Transform button, bool unlocked, int cost) {
		if (unlocked) {
			button.FindChild("Locked").gameObject.SetActive(false);
			button.FindChild("Unlocked").gameObject.SetActive(true);
		} else {
			button.FindChild("Locked").gameObject.SetActive(true);
			button.FindChild("Unlocked").gameObject.SetActive(false);
			(button.FindChild("Locked/chickenCost").gameObject.GetComponent<TMPro.TextMeshPro>()).text = cost.ToString();
		}
	}

	public override void prepareUI () {
	}
	
	/// <summary>
	/// Only pulses the button from scale 1 to 1.2 and back over 0.15 seconds, then logs.
	/// </summary>
	public void onTouchUpInsideScoresButton( UIButton sender )
	{
		UIAnimation anim = sender.scaleFromTo( 0.15f, new Vector3( 1.0f, 1.0f, 1 ), new Vector3( 1.2f, 1.2f, 1 ), Easing.Linear.easeInOut );
		anim.autoreverse = true;
		anim.onComplete = ()=> {
			Debug.Log( "onTouchUpInsideScoresButton!" );
		};
	}

	/// <summary>
	/// Moves and spins the button, with both animations set to reverse; nothing is navigated.
	/// </summary>
	public void onTouchUpInsideOptionsButton( UIButton sender )
	{
		UIAnimation anim = sender.positionTo( 0.5f, new Vector3( Screen.width * 0.5f, -Screen.height * 0.75f, 1 ), Easing.Quartic.easeInOut );
		anim.autoreverse = true;
		
		UIAnimation animRotate = sender.eulerAnglesTo( 0.5f, new Vector3( 0, 0, 359.0f ), Easing.Sinusoidal.easeOut );
		animRotate.autoreverse = true;
}

	/// <summary>
	/// Passes an empty string, unlike the hint restart, which passes the hint's parameter.
	/// </summary>
	public void onPressedButtonRestart()
	{
		if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
			return;
		}
		GameManager.instance.restartLevel(string.Empty);
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}	
	
	/// <summary>
	/// Starts sliding the aim screen in while this panel slides out; navigation happens in the
	/// slide-out callback.
	/// </summary>
	public void startSlideOutAim()
	{
		if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
			return;
		}
		_aimUI.StartSlideIn();
		_panel.StartAnimationOut( onPressedButtonAim );
	}	
	public void startSlideOutHistory()
	{
		if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
			return;
		}
		_historyUI.StartSlideIn();
		_panel.StartAnimationOut( onPressedButtonHistory );
	}	
	
	public void onPressedButtonAim()
	{
	    navCtlr.navigateTo( typeof(UIAim), false );
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}
	
	public void onPressedButtonHistory()
	{
		navCtlr.navigateTo( typeof( UIHistory ), false );
	}	
	
	/// <summary>
	/// Loads the hint content from the button's stringParam first. When the level restarts for
	/// hints, the level restarts with that parameter, the panel slides out with no callback and
	/// waitingForRestart blocks Resume; otherwise the hint screen slides in and navigation follows
	/// the slide-out.
	/// </summary>
	public void startSlideOutHint( UIPuzzlePopupButton button ) {
		if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
			return;
		}
		
		_hintUI.SetHint(button.stringParam);
		
		bool restart = false;
		if (GameManager.instance) {
			GameManager.LevelData lvlData = GameManager.instance.GetCurrentLevelData();
			if (lvlData != null) {
				restart = lvlData.hintRestartPuzzle;
			}
		}
		 
		if (restart) {
			GameManager.instance.restartLevel(button.stringParam);
			_panel.StartAnimationOut(null);
			waitingForRestart = true;
		} else {
			_hintUI.StartSlideIn ();
			_panel.StartAnimationOut (onPressedButtonHint);
		}
	}
	public void onPressedButtonHint() {
	    navCtlr.navigateTo( typeof(UIHint), false );
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}
	
	/// <summary>
	/// Pays for the queued slot. Setting hintsSpent to the cost makes spent &gt;= cost, so the next
	/// UpdateButtons shows the slot as paid. Affordability was checked when the slot was queued.
	/// Example: hintsCost {1, 2, 5}, slot 2, 10 tokens leaves 5 and logs "Answer", because 2 is the
	/// last cost index.
	/// </summary>
	public void UnlockHint() {
        if (queuedHintIndex != -1) {
			GameManager.LevelData lvlData = GameManager.instance.GetCurrentLevelData();
			int chickenCost = lvlData.hintsCost[queuedHintIndex];
			GameManager.instance.GetCurrentLevelData().hintsSpent[queuedHintIndex] = chickenCost;
			GameManager.instance.ChickenTokens -= chickenCost;
			GameManager.instance.saveGame();
			PlayEatChickenAnimation();
			
			bool lastHint = (queuedHintIndex == (lvlData.hintsCost.Count-1));
			string label = lastHint ? "Answer" : ("Hint");
			GameManager.AnalyticsLogEvent("Hint", label, lvlData.currentLevelID, queuedHintIndex);
			
			// Cleared so a repeated "yes" cannot charge twice.
			queuedHintIndex = -1;
		}
}
	
	/// <summary>
	/// Button of the last priced slot; triggerQueuedHint slides out to its hint once the chicken is
	/// eaten. It is set here and cleared in OnActivate.
	/// </summary>
	private UIPuzzlePopupButton queuedHintButton;
	/// <summary>
	/// Pressing the same button during the eating animation is ignored. Pressing another one cuts
	/// the animation short, restoring the plain fox and the chicken. The price question opens only
	/// when the balance covers the cost; otherwise a refusal line shows and nothing is queued.
	/// </summary>
	public void onPressedButtonUnlockHint(UIPuzzleOptionsHintButton button) {
		if (queuedHintButton == button && _playingAnimation) {
			return;
		}
		if (_playingAnimation) {
			baffles.renderer.enabled = true;
			baffles_chicken.renderer.enabled = false;
			baffles_chicken.mAnimation.Stop();
			baffles.Play("Fox_Idle");
			chicken.Play("appear");
			_playingAnimation = false;
		}
		if (GameManager.instance) {
			GameManager.LevelData lvlData = GameManager.instance.GetCurrentLevelData();
			if (lvlData != null && button._hintIndex < lvlData.hintsCost.Count) {
				int chickenCost = lvlData.hintsCost[button._hintIndex];
				if (GameManager.instance.ChickenTokens >= chickenCost) {
					ShowQuestionBubble(chickenCost);
					queuedHintIndex = button._hintIndex;
					queuedHintButton = button;
					// The Buy object is looked up as a sibling under the pressed button's parent.
					buy_button = queuedHintButton.transform.parent.FindChild("Buy").gameObject;
					if(buy_button){
						buy_button.SetActive(true);
					}
				} else {
					ShowGenericBubble("Not enough Chickens!");
				}
			}
		}
	}

	/// <summary>
	/// Hides both bubbles, turns question mode off and returns the fox to idle.
	/// </summary>
	private void HideDescriptionBubble () {
		if (_speechBubble) {
			_speechBubble.gameObject.SetActive(false);
			_speechBubble.SetQuestionMode(false);
		}
		if (_speechBubbleQuestion) {
			_speechBubbleQuestion.gameObject.SetActive(false);
			_speechBubbleQuestion.SetQuestionMode(false);
		}
		if (baffles) {
			baffles.Play("Fox_Idle");
		}
	}

	/// <summary>
	/// "yes" pays for the queued slot and "no" re-greets; any other value only closes the bubbles.
	/// The Buy button is hidden in every case.
	/// </summary>
	public void onQuestionBubbleButtonPressed(string param) {
		HideDescriptionBubble();
		
		Debug.Log(param);
		if (param == "yes") {
			UnlockHint();
		} else if (param == "no") {
			ShowGenericBubble("How can I help you?");
		}

		if(buy_button){
			buy_button.SetActive(false);
		}

	}

	/// <summary>
	/// Three separate checks on the animation name. Fox_EatChicken swaps back to the plain fox.
	/// "eaten" acts on its tag: "fright" plays the eating sound, "eaten" refreshes the buttons, and
	/// any other tag slides out to the queued hint and brings the chicken back. "appear" shows the
	/// new balance, idles the chicken and refreshes again.
	/// </summary>
	public void AnimationEnd(SmoothMoves.UserTriggerEvent triggerEvent) {
		if (triggerEvent.animationName == "Fox_EatChicken") {
			baffles.renderer.enabled = true;
			baffles_chicken.renderer.enabled = false;
			baffles.Play("Fox_Idle");
			_playingAnimation = false;
		} if (triggerEvent.animationName == "eaten") {
			if (triggerEvent.tag == "fright") {
				if (_chickenEatClip && GameManager.instance) {
					GameManager.instance.sfxSource.PlayOneShot(_chickenEatClip);
				}
			} else if (triggerEvent.tag == "eaten") {
				UpdateButtons();
			} else {
				triggerQueuedHint();
				chicken.Play("appear");
			}
		} if (triggerEvent.animationName == "appear") {
			UIPuzzlePopups.UpdateGenericTextMeshPro(transform.FindChild("Root/ChickenCounter/TextMeshPro"), GameManager.instance.ChickenTokens.ToString());
			chicken.Play("idle");
			UpdateButtons();
		}
	}

	private void ShowYummyMessage() {
		ShowGenericBubble("Yummy, thanks!\nHere is your hint!");

		// Invoke finds the method by its name string, so renaming triggerQueuedHint breaks this
		// two-second delay.
		Invoke("triggerQueuedHint", 2.0f);
	}

	/// <summary>
	/// Does nothing when no hint button has been queued.
	/// </summary>
	private void triggerQueuedHint() {
		if (queuedHintButton != null) {
			startSlideOutHint(queuedHintButton);
		}
	}

	/// <summary>
	/// True from PlayEatChickenAnimation until the Fox_EatChicken trigger, or until a different
	/// hint button is pressed.
	/// </summary>
	private bool _playingAnimation;

	/// <summary>
	/// Hides the plain fox and plays the eating one; the "eaten" chicken animation sends the
	/// triggers that continue the sequence in AnimationEnd.
	/// </summary>
	public void PlayEatChickenAnimation() {
		baffles.renderer.enabled = false;
		baffles.Stop();
		baffles_chicken.renderer.enabled = true;
		baffles_chicken.Play("Fox_EatChicken");
		chicken.Play("eaten");
		_playingAnimation = true;
	}

	public void onPressedButtonAskAFriend() {
		if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
			return;
		}
		GameManager.instance.AskAFriend.Capture();
	}

	public void onPressedButtonSpendChickens(UIButton sender) {
		navCtlr.navigateTo( typeof(UISpendChickens), false );
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}		
	
	public void onPressedButtonHome() {
	    navCtlr.navigateTo( typeof(UILevelSelect), false );
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}
	public void onPressedButtonJoke(UIButton sender) {
		navCtlr.navigateTo(typeof(UIJoke), false);
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}

	public void onPressedToggleMusic(bool selected) {
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}

	/// <summary>
	/// Slides out only from Idle; onPanelOutResume then hides the bubbles and resumes the game.
	/// </summary>
	public void onPressedButtonResume () {
		if (waitingForRestart) {
			return;
		}
		if (_panel.GetState() == UISlidingPanel.SlidingAnimationState.Idle) {
			_panel.StartAnimationOut (onPanelOutResume);
		}
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}

	public void onPanelOutResume () {
		HideDescriptionBubble();
		GameManager.instance.resumeGame();
	}

	/// <summary>
	/// _queuedVictory is set before completedLevel is called.
	/// </summary>
	public void completePuzzle() {
		GameManager.instance._queuedVictory = true;
		GameManager.instance.completedLevel(3.0f);
	}

	private int cheatSpam = 0;
	/// <summary>
	/// Completes the puzzle on the fifth call, when the count reaches 5 (&gt; 4), then resets to 0.
	/// OnActivate also resets it.
	/// </summary>
	public void completePuzzleSpam() {
		cheatSpam++;
		if (cheatSpam > 4) {
			completePuzzle();
			cheatSpam = 0;
		}
	}

	public void onPressedButtonShop () {
		if (_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) {
			return;
		}

		navCtlr.navigateTo(typeof(UIShop), false);
		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}
}
