/*
 * Drives the three-step first-run tutorial in which the fox host speaks through a speech bubble.
 * The current step lives in GameManager's pending tutorial state: ApplyTutorialState shows that
 * step's text, and an OK tap after the typewriter has finished goes through FinishedTutorialState,
 * which marks the step done and advances the state before the next text is applied. Update shows a
 * touch prompt once finished text has waited a while, and on the last step slides the chicken shop
 * button into place.
 */
using UnityEngine;

public class UIFirstTime : UIBase
{
	public UIPuzzleSpeechBubblePro _speechBubble;
	
	private UIPuzzleTypewriterTextPro _typewriter;
	
	public Transform 	_OKButton;
	private float		_ZoomDelay;
	private float		_ZoomScale;
	private float		_ZoomVel;
	private float		_ZoomTime = 0.1f;
	
	/// <summary>
	/// Seconds during which OK taps are ignored after a tap has skipped the typewriter; counted
	/// down in Update.
	/// </summary>
	private float		_spamDelay = 0.0f;
	
	/// <summary>
	/// Seconds the current text has stood fully typed; the touch icon appears once this passes 3.5.
	/// </summary>
	private float		_touchIconTimer;
	public GameObject   _touchIcon;
	
	public Transform	_ChickenShopButton;
	public Transform	_FinalDestination;
	private Vector3		_chickenVel;
	
	public TMPro.TextMeshPro chickenCount;
	
	// ctor
	public UIFirstTime() {}
	
	// Use this for pre initialization
	void  Awake() {}
	
	// Use this for initialization
	void  Start()
	{
		prepareUI();
		// Runs before the typewriter is cached below; until _typewriter is set, the OK handler
		// matches neither branch and ignores taps.
		ApplyTutorialState(GameManager.instance.Tutorial_PendingTutorialState);
		_speechBubble._ClickCallBack += onPressedButtonOKGame;
		_typewriter = _speechBubble._text.gameObject.GetComponent<UIPuzzleTypewriterTextPro>();
		
	}
	
	void OnMouseDown()
	{
		onPressedButtonOKGame();
	}
	
	// Overrides
	public override void  prepareUI(){}
	
	// Update is called once per frame
	void  Update()
	{
		if(_spamDelay>0.0f){
			_spamDelay-=Time.deltaTime;	
		}

		if(_typewriter){
			if(_typewriter.IsFinished()){
				if(_touchIconTimer<3.5f){
					_touchIconTimer+=Time.deltaTime;
				}
				
				// Places the icon at the bubble's lower edge, so a bubble 300 units tall puts it
				// at y = -150.
				if(_touchIconTimer>3.5f && _touchIcon && !_touchIcon.activeInHierarchy){
					Vector3 newPos = _touchIcon.transform.localPosition;
					newPos.y = -(_speechBubble.GetSize().y/2);
					_touchIcon.transform.localPosition = newPos;
					_touchIcon.SetActive(true);
				}
			}else{
				// Text is still typing, so the wait restarts and the icon is hidden again.
				_touchIconTimer=0.0f;
				if(_touchIcon){
					_touchIcon.SetActive(false);	
				}
			}
		}
		
		// Only on the third step does the shop button glide toward _FinalDestination, easing over
		// about 0.15 s.
		if(GameManager.instance.Tutorial_PendingTutorialState == GameManager.PendingTutorialStateType.Tutorial_BafflesThirdIntro 
			&& _ChickenShopButton){
			_ChickenShopButton.transform.localPosition = Vector3.SmoothDamp(_ChickenShopButton.transform.localPosition,
				_FinalDestination.transform.localPosition, ref _chickenVel, 0.15f);
		}
		
		//Primarily meant for Android, however this will work on any platform.
		InputHelper.ProcessBackButton(() =>  {
			navCtlr.navigateToPrevious(false);
		});

	}
	
	// Called by UIController:showViewController (Member of UIBase)
	public override void OnActivate()
	{
		base.OnActivate();
		ApplyTutorialState(GameManager.instance.Tutorial_PendingTutorialState);
		// Each activation re-shows the current step and refreshes the chicken count label.
		chickenCount.text = GameManager.instance.ChickenTokens.ToString();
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
	
	//********** EVENT RESPONDERS **********
	
	public void onPressedButtonOKGame()
	{
		Debug.Log("onPressedButtonOKGame");
		
		if(GameManager.instance){
			
			if(_typewriter && _typewriter.IsFinished()){
				
				// Finishing must come before applying: FinishedTutorialState moves the pending
				// state on, so ApplyTutorialState then reads and shows the next step.
				if(_spamDelay<=0.0f){
					FinishedTutorialState(GameManager.instance.Tutorial_PendingTutorialState);
					ApplyTutorialState(GameManager.instance.Tutorial_PendingTutorialState);	
				}
				
			} else if(_typewriter && !_typewriter.IsFinished()){
				
				// A tap while typing only completes the text; the 0.4 s delay keeps a quick second
				// tap from also skipping the step just revealed.
				_typewriter.InstantFinish();
				_spamDelay = 0.4f;
			}
		}
	}
	
	public void ApplyTutorialState(GameManager.PendingTutorialStateType state)
	{
		switch(state){
			
			case GameManager.PendingTutorialStateType.Tutorial_BafflesFirstIntro:

				_speechBubble.SetText("Hi, I'm your host Baffles the Fox!\n\nLet's play the 100 greatest puzzles ever invented!\n", 
					OnTypewriterTextFinish);
				// StartTalking is invoked by name, so renaming it breaks this call; the
				// typewriter's finish callback later returns the fox to its idle animation.
				Invoke("StartTalking", 0.1f);
				break;
			
			case GameManager.PendingTutorialStateType.Tutorial_BafflesSecondIntro:
				
				_speechBubble.SetText("When you solve a puzzle you'll win yummy chickens! Win enough and you'll open up more great puzzles.\n\nIf you ever get stuck just tap my tail for help!\n", 
					OnTypewriterTextFinish);
				Invoke("StartTalking", 0.1f);
				break;
			
			case GameManager.PendingTutorialStateType.Tutorial_BafflesThirdIntro:
				
				_speechBubble.SetText("You can also tap the chicken above to get more chickens!\n\nReady to pick a puzzle?\n", 
					OnTypewriterTextFinish);
				Invoke("StartTalking", 0.1f);
				break;
			
			default:
				
				break;
		}
	}
	
	public void FinishedTutorialState(GameManager.PendingTutorialStateType state)
	{
		switch(state){
			
			case GameManager.PendingTutorialStateType.Tutorial_BafflesFirstIntro:
				
				GameManager.instance.Tutorial_BafflesFirstIntro = true;
				GameManager.instance.SetPendingTutorialState(GameManager.PendingTutorialStateType.Tutorial_BafflesSecondIntro);
				break;
			
			case GameManager.PendingTutorialStateType.Tutorial_BafflesSecondIntro:
				
				GameManager.instance.Tutorial_BafflesSecondIntro = true;
				GameManager.instance.SetPendingTutorialState(GameManager.PendingTutorialStateType.Tutorial_BafflesThirdIntro);
				break;
			
			case GameManager.PendingTutorialStateType.Tutorial_BafflesThirdIntro:
				
				// The last step names no next step: it clears the pending state and leaves for
				// level select.
				GameManager.instance.Tutorial_BafflesThirdIntro = true;
				GameManager.instance.ClearPendingTutorialState();
				navCtlr.navigateTo(typeof(UILevelSelect),false);
				break;
			
			default:
				
				break;
		}	
	}
	
	public void onPressedButtonShop() {
		if(navCtlr!=null){
			navCtlr.navigateTo(typeof(UIShop), false);
		}
	}
	

}
