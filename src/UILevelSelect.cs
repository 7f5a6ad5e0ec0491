/*
 * Runs the level-select screen. Each frame, Update reads the LevelSelectManager's scroll and
 * animation state, copies the position into the slider, and opens or closes the fox's speech
 * bubbles, the settings buttons and the shop blackout as cards settle or move. Bubbles open
 * through ShowGenericBubble, ShowOKBubble or the question bubble, and these schedule
 * BafflesStartTalking. HideDescriptionBubble closes them all, cancels pending invokes and resets
 * the idle timers. When an unlocked card settles, ShowDescriptionBubble stores its level ID and
 * starts loading it; pressing play then either loads with play intent or goes straight to UIAim if
 * that scene is already loaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using SmoothMoves;

public class UILevelSelect : UIBase
{
	private UIScrollableHorizontalLayout scrollable;
	public Scrollbar hSlider;
	private List<UITextInstance> textChickenCount;
	private UITextInstance levelNumber;
	private List<UISprite> spriteChickenCount;
	
	// Level Puzzle inspectables
	private string _pendingLevelName = string.Empty;
	/// <summary>
	/// True while the cards were last seen animating or dragging. Update acts on its change: false
	/// to true hides the bubble once, and true to false shows the description once when the cards
	/// settle.
	/// </summary>
	private bool playPuzzleButtonAnimatingOut;
	public LevelSelectManager _levelSelectManager;
	public UIPuzzleSpeechBubblePro _speechBubble;
	public UIPuzzleSpeechBubblePro _speechBubbleQuestion;
	public UIPuzzleSpeechBubblePro _speechBubbleOK;
	public TMPro.TextMeshPro chickenCount;
	/// <summary>
	/// Set while the new-card reveal bubble is up, so Update shows it once on entering
	/// IsAnimatingToNewCard and reacts once on leaving it.
	/// </summary>
	bool showingRevealMessage = false;
    
    // Loading screen
    private GameObject _LoadingScreen;
    /// <summary>
    /// Set when play is pressed on an unlocked card. Until OnDeactivate clears it, it blocks repeat
    /// presses, the egg button, the need-more-chickens bubble and the preload in
    /// ShowDescriptionBubble.
    /// </summary>
    private bool _pendingPlay = false;
	Rect cardFrame;
	public GameObject musicButton;
	
	// Baffles Fox
	public BoneAnimation baffles_happy;
	
	// Particle Effects
	public ParticleSystem _stars;
	public ParticleSystem _speechStars;

	public bool DisableInteraction = false;

	public GameObject _ShopHighlight;
	public GameObject _BlackOut;
	/// <summary>
	/// SmoothDamp velocity for the blackout alpha fade. _BlackOutTimer holds the seconds (3 when
	/// set) the blackout stays fully shown before the fade starts.
	/// </summary>
	private float blackOutVel = 0f;
	private float _BlackOutTimer = 0f;
	
	// Setting buttons
	private Vector3 [] buttonLocations;
	/// <summary>
	/// Parallel to buttonLocations and currentVelocity, indexed by child order under
	/// _SettingsButtonRoot.
	/// </summary>
	private Transform [] settingButtons;
	private Vector3 [] currentVelocity;
	public GameObject _SettingsButtonRoot;

	/// <summary>
	/// Card whose play animation or highlight is running, so HideDescriptionBubble can stop it.
	/// </summary>
	private LevelSelectCard _lastCard;

	// Idle message
	private float _IdleTouchTimer = 0f;
	private float _IdleMessageTimer = 0f;

	// When unlocking new cards
	private float _rewardTimer = 0f;

	// Idle reaction
	private bool _IdleMessageShown = false;

	/// <summary>
	/// idleAnimIndex is 0 after Fox_Idle, 2 after Fox_Idle_Blink and 3 after Fox_Idle_WagTail;
	/// BafflesStartTalking copies the frame of that animation state into state 1.
	/// </summary>
	private float blinkCounter = 0f;
	private float wagCounter = 0f;
	private int idleAnimIndex = 0;

	// Level number tab

	public GameObject levelNumberTab;
	public TextMeshPro levelNumberText;
	public TextContainer speechTextContainer;

	public ChickenShopButton _chickenShopButton;
	
	// Use this for initialization
	void Start ()
	{
        _LoadingScreen = transform.FindChild("LoadingScreen").gameObject;
        if(_LoadingScreen)
            _LoadingScreen.SetActive(false);

		_levelSelectManager = GameObject.FindObjectOfType<LevelSelectManager>();

		#region Setup Settings Button List
		
		// The scene positions of the settings buttons are kept as slide targets, and each button
		// is moved to x 0 so Update can slide them out with SmoothDamp when the root becomes
		// active.
		_SettingsButtonRoot = transform.FindChild ("SettingsButton/Root").gameObject;
		_SettingsButtonRoot.SetActive(false);
		
		// When the root is hidden, Update reads settingButtons[0], so the root is expected to have
		// at least one child.
		int count = _SettingsButtonRoot.transform.childCount;
		buttonLocations = new Vector3[count];
		settingButtons = new Transform[count];
		currentVelocity = new Vector3[count];
		
		for(int i = 0; i < count; i++)
		{
			settingButtons[i] = _SettingsButtonRoot.transform.GetChild(i);
			buttonLocations[i] = settingButtons[i].localPosition;
			
			// Make buttons start at x: 0
			Vector3 modifiedTarget = buttonLocations[i];
			modifiedTarget.x = 0;
			settingButtons[i].localPosition = modifiedTarget;
		}
		
		#endregion

		// Listen for baffles events
		baffles.RegisterUserTriggerDelegate(new UserTriggerDelegate(this.AnimationEnd));
	}

	/// <summary>
	/// Fox trigger callback. After a Fox_Idle trigger it adds random amounts to the blink and wag
	/// counters and may play a variation; any other trigger returns to Fox_Idle. Blink adds 1.5 to
	/// 2 and needs more than 3, so it usually fires on the second trigger (e.g. 1.7 + 1.8 = 3.5).
	/// Wag adds 1.5 to 5, keeps accumulating across blinks, and plays once it passes 16 on a
	/// trigger where the blink does not fire.
	/// </summary>
	public void AnimationEnd(UserTriggerEvent triggerEvent)
	{
		if(triggerEvent.animationName == "Fox_Idle")
		{
			blinkCounter += UnityEngine.Random.Range(1.5f, 2f);
			wagCounter += UnityEngine.Random.Range(1.5f, 5f);

			if(blinkCounter > 3f)
			{
				baffles.Play("Fox_Idle_Blink");
				idleAnimIndex = 2;
				blinkCounter = 0f;
			}
			else if(wagCounter > 16f)
			{
				baffles.Play("Fox_Idle_WagTail");
				wagCounter = 0f;
				idleAnimIndex = 3;
			}
		}
		else
		{
			baffles.Play("Fox_Idle");
			idleAnimIndex = 0;
		}
	}

	public override void prepareUI ()
	{
		
	}

	/// <summary>
	/// Update loop, constantly checked if card is in selected position and is locked or not
	/// </summary>
	void Update()
	{
		if(_levelSelectManager == null) return;

		#region Val in Level Slider
		// Skipped while the manager animates toward a slider position, so the slider is not pulled
		// back during that move.
		if(hSlider != null && !_levelSelectManager.IsAnimatingToSliderPosition())
		{
			hSlider.value = _levelSelectManager.GetPositionPercent();
		}

		// Create speech bubble for reveal new cards message
		if(_levelSelectManager.IsAnimatingToNewCard())
		{
			if(!showingRevealMessage)
			{
				ShowRevealCardBubble();
				showingRevealMessage = true;
			}
		}
		else
		{
			// Check if we are still showing the reveal message
			if(showingRevealMessage)
			{
				// When the reveal animation ends, a pending tutorial state takes over the bubbles;
				// otherwise the description bubble returns after half a second.
				showingRevealMessage = false;
				
				if(GameManager.instance.Tutorial_PendingTutorialState != GameManager.PendingTutorialStateType.Tutorial_None)
				{
					HideDescriptionBubble();
					ApplyTutorialState(GameManager.instance.Tutorial_PendingTutorialState);
				}
				else
				{
					// Display the level puzzle bubble delayed
					Invoke("ShowDescriptionBubble", 0.5f);
				}
			}

			// Check if play button NEEDS to be hidden when animating
			if(_levelSelectManager.IsAnimatingOrDragging())
			{
				// Hide play button
				if(!playPuzzleButtonAnimatingOut)
				{
					// Cancels a delayed ShowDescriptionBubble so it cannot appear over moving
					// cards.
					CancelInvoke("ShowDescriptionBubble");
					HideDescriptionBubble();
				}
				
				playPuzzleButtonAnimatingOut = true;
			}
			else // Not animating and not dragging
			{
				// Show play button when we finished animating
				if(playPuzzleButtonAnimatingOut)
				{
					// There is no lower bound check here; ShowDescriptionBubble itself rejects
					// negative indices.
					int cardIndex = _levelSelectManager.GetCurrentCardIndex();
					if(cardIndex < GameManager.instance.MaxAvailableCards)
						ShowDescriptionBubble();
				}
				
				playPuzzleButtonAnimatingOut = false;
			}	
		}
		#endregion
		
		#region Speech Bubble Setting Buttons
		
		if(_SettingsButtonRoot)
		{
			if(_SettingsButtonRoot.activeInHierarchy)
			{
				for(int i = 0; i < buttonLocations.Length; i++)
				{
					// A smooth time of 0.1 seconds slides each button from x 0 to its stored
					// position.
					settingButtons[i].localPosition = Vector3.SmoothDamp(settingButtons[i].localPosition, buttonLocations[i], ref currentVelocity[i], 0.1f);
				}
			}
			else
			{
				// Hide settings buttons
				if(settingButtons[0].localPosition.x != 0)
				{
					for(int i = 0; i < buttonLocations.Length; i++)
					{
						Vector3 modifiedTarget = settingButtons[i].localPosition;
						modifiedTarget.x = 0;
						settingButtons[i].localPosition = modifiedTarget;
					}
				}
			}
		}
		#endregion

		// Idle question bubble
		if(!_speechBubbleQuestion.gameObject.activeInHierarchy)
		{
			#region Reward Timer
			
			// Difficulty explanation timer
			if(_rewardTimer > 0f)
			{
				_rewardTimer -= Time.deltaTime; 
				
				// Once the 5-second reward text has run out, the description bubble replaces it.
				if(_rewardTimer < 0f)
				{
					HideDescriptionBubble();
					ShowDescriptionBubble();
					_rewardTimer = 0f;
				}
			}
			
			#endregion

			#region Idle & Message
			
			// Idle timer
			if(_IdleTouchTimer < 60f)
			{
				_IdleTouchTimer += Time.deltaTime; 
			}
			else
			{
				ShowIdleMessageBubble();
				
				// Idle message timer
				if(_IdleMessageTimer < 20f)
					_IdleMessageTimer += Time.deltaTime;
				else
				{
					HideDescriptionBubble();
					ShowDescriptionBubble();
				}
			}
			
			#endregion
			
			// The blackout stays fully shown for _BlackOutTimer seconds, then its alpha fades with
			// SmoothDamp (1.5 seconds smooth time). Below 0.01 the bubble is reset, and
			// HideDescriptionBubble also deactivates the highlight, which ends this branch.
			if(_ShopHighlight && _ShopHighlight.activeInHierarchy)
			{
				if(_BlackOutTimer > 0f)
				{
					_BlackOutTimer -= Time.deltaTime;
				}
				else if(_BlackOut)
				{
					Color current = _BlackOut.renderer.material.GetColor("_Color");
					
					if(current.a > 0.01f)
					{
						
						current.a = Mathf.SmoothDamp(current.a, 0, ref blackOutVel, 1.5f);
						_BlackOut.renderer.material.SetColor("_Color", current);
					}
					else
					{
						HideDescriptionBubble();
						ShowDescriptionBubble();
					}
				}
			}
		}

        InputHelper.ProcessBackButton(() => backPressed());
	}
	/// <summary>
	/// Returns the screen to its no-bubble state: stops the last card's highlight and play
	/// animation, hides every bubble and the settings buttons, returns the fox to idle, and zeroes
	/// the idle and blackout timers.
	/// </summary>
	public void HideDescriptionBubble()
	{
		if(_ShopHighlight)
			_ShopHighlight.SetActive(false);

		if(_lastCard)
		{
			_lastCard.HideHighlight();
			_lastCard.StopPlayAnimation();
			_lastCard = null;
		}

		if(_SettingsButtonRoot)
			_SettingsButtonRoot.SetActive(false);
				
		// Stop issue with talking being triggered after pressing play too quickly
		CancelInvoke("BafflesStartTalking");

		if(_speechBubble)
		{
			_speechBubble.gameObject.SetActive(false);
			_speechBubble.SetQuestionMode(false);

			if(speechTextContainer)
			{
				// Undoes the 80-margin, left-aligned layout that ShowDescriptionBubble uses when
				// the level number tab is shown.
				Vector4 modifiedMargins = speechTextContainer.margins;
				modifiedMargins.x = 10;
				speechTextContainer.margins 			= modifiedMargins;
				_speechBubble._text.alignment 		= TMPro.TextAlignmentOptions.Center;
			}

			// Remove the level number if it's shown
			if(levelNumberTab)
				levelNumberTab.SetActive(false);
		}

		if(_speechBubbleQuestion)
		{
			_speechBubbleQuestion.gameObject.SetActive(false);
			_speechBubbleQuestion.SetQuestionMode(false);
		}

		if(_speechBubbleOK)
		{
			_speechBubbleOK.gameObject.SetActive(false);
			_speechBubbleOK.SetQuestionMode(false);
		}

		// Copies the current frame of animation state 1 into state 0 before stopping state 1, so
		// Fox_Idle carries on from the frame the talk animation reached.
		if(baffles && baffles.IsPlaying(1))
		{
			baffles.mAnimationStates[0].frame = baffles.mAnimationStates[1].frame;
			baffles.Stop(1);
			baffles.Play("Fox_Idle");
		}
		
		_IdleTouchTimer 	= 0f;
		_IdleMessageTimer 	= 0f;
		_IdleMessageShown 	= false;
		
		// Zeroing this lets ShowNeedMoreChickensBubble run again, because it only proceeds when
		// the timer is exactly 0.
		_BlackOutTimer 		= 0f;
		
		CancelInvoke("StartPreloadingElephantLevel");
	}

	/// <summary>
	/// Passed to SetText as its completion callback; once the text is typed, the fox leaves any
	/// talk animation and returns to Fox_Idle.
	/// </summary>
	public void OnTypewriterTextFinish()
	{
		if(baffles && !baffles.IsPlaying("Fox_Idle"))
		{
			if(baffles.IsPlaying(1))
			{
				baffles.mAnimationStates[0].frame = baffles.mAnimationStates[1].frame;
				baffles.Stop(1);
			}

			baffles.Play("Fox_Idle");
		}
	}

	/// <summary>
	/// The fox starts talking 0.15 seconds later, and HideDescriptionBubble or ShowRevealCardBubble
	/// can cancel that.
	/// </summary>
	void ShowOKBubble(string text)
	{
		_speechBubbleOK.gameObject.SetActive(true);
		_speechBubbleOK.SetQuestionMode(true);
		_speechBubbleOK.SetText(text, (OnTypewriterTextFinish));

		Invoke("BafflesStartTalking", 0.15f);
	}

	/// <summary>
	/// Does not hide the other bubbles. It resets the layout to centered with no number tab;
	/// ShowDescriptionBubble applies its tab layout after calling this.
	/// </summary>
	void ShowGenericBubble(string text)
	{
		_speechBubble.gameObject.SetActive(true);
		_speechBubble.SetText(text, (OnTypewriterTextFinish));
		if(speechTextContainer)
		{
			Vector4 modifiedMargins = speechTextContainer.margins;
			modifiedMargins.x = 10;
			speechTextContainer.margins 			= modifiedMargins;
			_speechBubble._text.alignment 		= TMPro.TextAlignmentOptions.Center;
		}

		if(levelNumberTab)
			levelNumberTab.SetActive(false);

		Invoke("BafflesStartTalking", 0.15f);
	}

	/// <summary>
	/// Reactivates the normal fox in place of the happy one and starts Fox_Idle_Talk from the frame
	/// of the idle animation recorded in idleAnimIndex.
	/// </summary>
	void BafflesStartTalking()
	{
		if(baffles)
		{
            baffles.gameObject.SetActive(true);
            baffles_happy.gameObject.SetActive(false);

            baffles.mAnimationStates[1].frame = baffles.mAnimationStates[idleAnimIndex].frame;
			baffles.Play("Fox_Idle_Talk");
		}
	}

	/// <summary>
	/// Picks the text for the current card. A non-empty worldGreatestPuzzleText gives a tinted
	/// bubble with worldGreatestPuzzleDescription. Otherwise descriptionCompleted is used when the
	/// first currentChickens entry is above 0 and that text is non-empty, and description in every
	/// other case. The number tab shows the 1-based index (index 4 shows "5"). Unlocked cards also
	/// start their play animation and are preloaded, unless play is already pending.
	/// </summary>
	public void ShowDescriptionBubble()
	{
		if(DisableInteraction)
			return;
		if(_speechBubbleQuestion.gameObject.activeSelf)
			return;

		int cardIndex = _levelSelectManager.GetCurrentCardIndex();
		if(cardIndex >= 0 && cardIndex < GameManager.instance.MaxAvailableCards)
		{
			// Check if were unlocked or not
			bool locked = !GameManager.instance.levelData[cardIndex].cardUnlocked;

			if(GameManager.instance.levelData[cardIndex].worldGreatestPuzzleText.Length > 0)
			{
				_speechBubble.SetBubbleColor(new Color(1f, (201f/255f), 0.55910367f, 1f));
				ShowGenericBubble(GameManager.instance.levelData[cardIndex].worldGreatestPuzzleDescription);
			}
			else
			{
				_speechBubble.SetBubbleColor( Color.white );
				
				// Show the completed bubble if completed already
				if(GameManager.instance.levelData[cardIndex].currentChickens[0] > 0 && GameManager.instance.levelData[cardIndex].descriptionCompleted.Length > 0)
					ShowGenericBubble(GameManager.instance.levelData[cardIndex].descriptionCompleted);
				else
					ShowGenericBubble(GameManager.instance.levelData[cardIndex].description);
			}

			if(levelNumberTab != null)
			{
				levelNumberText.text = (cardIndex + 1).ToString();
				levelNumberTab.SetActive(true);

				if(speechTextContainer)
				{
					Vector4 modifiedMargins = speechTextContainer.margins;
					modifiedMargins.x = 80;
					speechTextContainer.margins 			= modifiedMargins;
					_speechBubble._text.alignment 		= TMPro.TextAlignmentOptions.Left;
				}
			}

			if(GameManager.instance.levelData[cardIndex].cardUnlocked && !_pendingPlay)
			{
				string levelID = GameManager.instance.levelData[cardIndex].currentLevelID;

				_pendingLevelName = levelID;
				_lastCard = _levelSelectManager.GetCurrentCard();

				_lastCard.StartPlayAnimation();

				// For this level ID a second preload follows after 3 seconds;
				// StartPreloadingOfLevel skips it if the scene is by then the loaded one.
				if(levelID == "puzzle08_elephant")
					Invoke("StartPreloadingElephantLevel", 3f);

				StartPreloadingOfLevel();
			}
		}
	}

	void StartPreloadingElephantLevel()
	{
		StartPreloadingOfLevel();
	}

	/// <summary>
	/// Passes false to loadLevel, unlike the true passed when play is pressed. Nothing happens when
	/// no level is pending or it is already the loaded scene.
	/// </summary>
	public void StartPreloadingOfLevel()
	{
		if(Application.loadedLevelName != _pendingLevelName && _pendingLevelName != string.Empty)
		{
			Debug.Log("StartPreloading - " + _pendingLevelName);
			GameManager.instance.loadLevel(_pendingLevelName, false);
		}	
	}

	/// <summary>
	/// Swaps to the happy fox and cancels the talk that ShowGenericBubble just scheduled, since
	/// BafflesStartTalking would switch the normal fox back on.
	/// </summary>
	void ShowRevealCardBubble()
	{
		_ShopHighlight.SetActive(false);
		ShowGenericBubble("Yippie! You've just unlocked some new cards!");
		_speechStars.Play();
        
        baffles.gameObject.SetActive(false);
        baffles_happy.gameObject.SetActive(true);

        // Stop issue with talking being triggered after pressing play too quickly
        CancelInvoke("BafflesStartTalking");

	}

	/// <summary>
	/// Unlike the other bubbles, the fox starts talking at once instead of after 0.15 seconds.
	/// </summary>
	void ShowUnlockCardBubble(int cost)
	{
		HideDescriptionBubble();
		_speechBubbleQuestion.SetQuestionMode(true);
		_speechBubbleQuestion.gameObject.SetActive(true);
		_speechBubbleQuestion.SetText("Are you sure you want to unlock \nthis puzzle card for " + cost + " chickens?", (OnTypewriterTextFinish));

		BafflesStartTalking();
	}

	void ShowTutorialRewardBubble(int reward)
	{
		HideDescriptionBubble();
		_speechBubbleQuestion.SetQuestionMode(true);
		_speechBubbleQuestion.gameObject.SetActive(true);
		_speechBubbleQuestion.SetText("You'll win " + reward + " chickens if you solve this one. Just tap my tail if you need help! Ready to go?", (OnTypewriterTextFinish));

		Invoke("BafflesStartTalking", 0.15f);

		_lastCard = _levelSelectManager.GetCurrentCard();
		_lastCard.ShowHighlight();
	}
	
	/// <summary>
	/// Shows the message once per idle cycle; the flag and _IdleMessageTimer are reset by
	/// HideDescriptionBubble.
	/// </summary>
	public void ShowIdleMessageBubble()
	{
		if(!_IdleMessageShown)
		{
			_IdleMessageTimer = 0f;
			_IdleMessageShown = true;
			
			ShowGenericBubble("Let's have some fun! Choose a puzzle card and tap PLAY!");
		}
	}
	
	public void ShowNeedMoreChickensBubble(int amount = 0)
	{
		// Refused while the cards move, while play is pending, or while a blackout from an earlier
		// call is still counting down.
		if(!_levelSelectManager.IsAnimatingOrDragging() && !_pendingPlay && _BlackOutTimer == 0f)
		{
			HideDescriptionBubble();
			ShowGenericBubble("You need " + amount.ToString() + " more chickens to unlock this puzzle!\nSolve puzzles or just tap the chicken to get more!");
			
			_ShopHighlight.SetActive(true);
			
			if(_BlackOut)
			{
				// White at 0.75 alpha is held for 3 seconds, then faded by Update.
				Color color = Color.white;
				color.a = 0.75f;
				_BlackOut.renderer.material.SetColor("_Color", color);
				_BlackOutTimer = 3f;

				if(_chickenShopButton)
				{
					_chickenShopButton.ShowText();
				}
			}
		}
	}
	
	public void ShowComingSoonBubble()
	{
		if(!_levelSelectManager.IsAnimatingOrDragging())
		{
			HideDescriptionBubble();
			ShowGenericBubble("Great new puzzles are on their way! Check for updates!");
		}
	}

	public void onPressedButtonShop()
	{
		if(DisableInteraction)
			return;
		if(_levelSelectManager.IsAnimatingToNewCard()) return;
		
		if(navCtlr)
			navCtlr.navigateTo(typeof(UIShop), false);
	}

	/// <summary>
	/// The setting is saved at once. Fading out is only started if the music source is playing.
	/// </summary>
	public void toggleMusic( bool toggled )
	{
		GameManager.instance.musicEnabled = toggled;
		GameManager.instance.saveGame();
		
		if(toggled)
		{
			GameManager.instance.StartCoroutine("fadeIn");
		}
		else if(!toggled && GameManager.instance.musicSource.isPlaying)
		{
			GameManager.instance.StartCoroutine("fadeOut");
		}
	}

	public void backPressed()
	{
        navCtlr.navigateTo( typeof( UIIntro ), false );
	}
	
	public void helpPressed()
	{
		navCtlr.navigateTo(typeof(UIHelp), false);
	}
	
	public void settingsPressed()
	{
		// Show the buttons
		if(_SettingsButtonRoot)
		{
			// Toggles the root; Update slides the buttons out while it is active and snaps them
			// back while it is hidden.
			_SettingsButtonRoot.SetActive(!_SettingsButtonRoot.activeInHierarchy);
		}
	}

	/// <summary>
	/// For an unlocked card it records the selection with the navigation controller and marks play
	/// pending. If the scene is not loaded yet, it loads it with play intent behind the loading
	/// screen; otherwise the preload has finished and it goes straight to UIAim. For a locked card
	/// it asks to unlock if ChickenTokens cover requiredChickens, else explains how many are
	/// needed.
	/// </summary>
	public void onPressedButtonLevelStart()
	{
		if(_levelSelectManager.IsAnimatingToNewCard()) return; // Cant play puzzle while animating quck send
		if(_pendingPlay) return; // Pressed already, wait until level is ready to play
		if(DisableInteraction)
			return;
		
		// Determine which card we're on
		if(navCtlr)
		{
			int cardIndex = _levelSelectManager.GetCurrentCardIndex();
			if(cardIndex >= 0)
			{
				if(GameManager.instance.levelData[cardIndex].cardUnlocked)
				{
					string levelID = GameManager.instance.levelData[cardIndex].currentLevelID;

					navCtlr.levelWasSelected(levelID, cardIndex);
					navCtlr.previousPuzzleSelected = levelID;
					
					_pendingLevelName = levelID;
					
					_pendingPlay = true;	
										
					if(Application.loadedLevelName != levelID)
					{
						Debug.Log("Start LOADING LEVEL TO PLAY " + levelID + " from " + Application.loadedLevelName);
						GameManager.instance.loadLevel(levelID, true);

                        ShowLoadingScreen ();
                    }
					else
					{
                        navCtlr.navigateTo(typeof(UIAim), false);
                    }
				}
				else
				{
					// Check if we can unlock it
					if( GameManager.instance.ChickenTokens >= GameManager.instance.levelData[cardIndex].requiredChickens)
					{
						ShowUnlockCardBubble(GameManager.instance.levelData[cardIndex].requiredChickens);
					}
					else
					{
						ShowGenericBubble("You need " + GameManager.instance.levelData[cardIndex].requiredChickens + " chickens to unlock this puzzle card!\nWin more chickens from solving puzzles or the chicken shop!");
					}
				}
			}
		}
	}
	
	public void onCurtainClosePlay()
	{
		navCtlr.navigateTo(typeof(UIAim), false);
	}
	
	/// <summary>
	/// Each scene load registers the fox and the last card's play animation with AnimationManager
	/// again.
	/// </summary>
	void OnLevelWasLoaded()
	{
		if(baffles)
		SmoothMoves.AnimationManager.Instance.AddBoneAnimation(baffles);

		if(_lastCard && _lastCard._playAnim.GetComponent<BoneAnimation>())
			SmoothMoves.AnimationManager.Instance.AddBoneAnimation(_lastCard._playAnim.GetComponent<BoneAnimation>());

		Debug.Log("UILEVEL SELECT - OnLevelWasLoaded: " + Application.loadedLevelName);

		// After the Loading scene, the level chosen in the navigation controller is requested.
		if(Application.loadedLevelName == "Loading")
		{
			if(Application.loadedLevelName != navCtlr.selectedLevel())
			{
				GameManager.instance.loadLevel(navCtlr.selectedLevel(), false);
			}
		}
		else if(Application.loadedLevelName != "EmptyScene")
		{
			Debug.Log(Application.loadedLevelName + " Level LOADED!");
			// If a different card was preloaded than the one now pending (e.g. card A finished
			// loading after the user moved to B), B is requested.
			if(Application.loadedLevelName != _pendingLevelName)
			{
				StartPreloadingOfLevel();
			}
		}
	}
    
	public void onQuestionBubbleButtonPressed(string param)
	{
		 // Every answer closes the bubble; only "yes" goes on to start the level.
		 HideDescriptionBubble();

		if(param == "yes")
		{
			// Tutorial_RewardExplained is true only for the duration of this
			// onPressedButtonLevelStart call.
			GameManager.instance.Tutorial_RewardExplained = true;
			onPressedButtonLevelStart();

			// Explained so clean here
			GameManager.instance.Tutorial_RewardExplained = false;
		}
	}

	public void onPressedButtonOKGame()
	{
		if(GameManager.instance.Tutorial_PendingTutorialState == GameManager.PendingTutorialStateType.Tutorial_PickNextPuzzle)
		{
			// FinishedTutorialState must run first, because it clears DisableInteraction, and
			// ShowDescriptionBubble returns early while that flag is set.
			FinishedTutorialState(GameManager.instance.Tutorial_PendingTutorialState);
			GameManager.instance.ClearPendingTutorialState();
			HideDescriptionBubble();
			ShowDescriptionBubble();
		}
	}

	public void onSliderChanged(float value)
	{
		if(DisableInteraction)
			return;
		// Ignores a value equal to the current position percent, so the slider does not start a
		// move to where the cards already are.
		if(value != _levelSelectManager.GetPositionPercent())
		{
			_levelSelectManager.AnimateToSlider(value);
		}
	}

	public override void OnActivate()
	{
		base.OnActivate();

		if(GameManager.instance)
		{
			GameManager.instance.VictoryParticles.SetActive(false);
			GameManager.instance.ResumeMusic();
		}

		if(_ShopHighlight)
			_ShopHighlight.SetActive(false);

		if(hSlider)
			hSlider.gameObject.SetActive(true);

		if (GameManager.instance != null)
		{
			UpdateChickenCount();
			musicButton.GetComponent<UIPuzzlePopupButton>()._toggled = GameManager.instance.musicEnabled;
			musicButton.GetComponent<UIPuzzlePopupButton>().OnMouseExit();
            
			GameManager.instance.ShowLevelSelect();

			// Alytics screen logging
			GameManager.AnalyticsLogScreen("LevelSelect");
		}
		// Do once here, so it doesn't keep disabling the button animations
		showingRevealMessage = false;
		// Starting true means the first Update that finds the cards still shows the description
		// bubble.
		playPuzzleButtonAnimatingOut = true;

		// Make bubbles disappear
		HideDescriptionBubble();
	}

	public override void OnDeactivate()
	{
		base.OnDeactivate();

		// Level-select content stays up when the screen being switched to holds UIShop.
		if (GameManager.instance != null && navCtlr.GetCurrentMenu().GetComponent(typeof(UIShop)) == null)
		{
			GameManager.instance.HideLevelSelect();
		}

		// Clears the pending play, so the next visit can start a level and preload again.
		_pendingPlay 		= false;
		_pendingLevelName 	= string.Empty;
		
		if(_SettingsButtonRoot)
			_SettingsButtonRoot.SetActive(false);

		HideLoadingScreen();
	}
	
	void UpdateChickenCount()
	{
		chickenCount.text = GameManager.instance.ChickenTokens.ToString();
	}

	private void ShowLoadingScreen()
	{
		if(_LoadingScreen)
		{
			_LoadingScreen.SetActive(true);
		}
	}

	public void PlayRevealEffects()
	{
		_stars.Play();
		_speechStars.Play();
		_stars.audio.Play();
	}

	public void StopRevealEffects()
	{
		_stars.Stop();
		_speechStars.Stop();
	}

	private void HideLoadingScreen()
	{
		if(_LoadingScreen)
		{
			_LoadingScreen.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the reward for solving the current card for 5 seconds. It does nothing once the last
	/// currentChickens entry is above 0. With more than one levelChickens entry the text mentions
	/// difficulty levels; otherwise it quotes the first entry. Both branches show the same text and
	/// differ only in bubble color.
	/// </summary>
	public void onPressedButtonEgg()
	{
		if(_levelSelectManager.IsAnimatingToNewCard()) return;
		if(_pendingPlay) return;
		
		int cardIndex = _levelSelectManager.GetCurrentCardIndex();
		if(GameManager.instance.levelData[cardIndex].currentChickens[GameManager.instance.levelData[cardIndex].currentChickens.Count-1] > 0)
		{
			return;
		}

		_rewardTimer = 5f;
		
		string rewardText = string.Empty;
		if(GameManager.instance.levelData[cardIndex].levelChickens.Count > 1)
		{
			rewardText = "Solve this puzzle on different difficulty levels to win even more chickens!";
		}
		else
		{
			rewardText = "Solve this puzzle to win " + GameManager.instance.levelData[cardIndex].levelChickens[0] + " chickens!";
		}
		if(GameManager.instance.levelData[cardIndex].worldGreatestPuzzleText.Length > 0)
		{
			_speechBubble.SetBubbleColor(new Color(1f, (201f/255f), 0.55910367f, 1f));
			ShowGenericBubble(rewardText);
		}
		else
		{
			_speechBubble.SetBubbleColor( Color.white );
			ShowGenericBubble(rewardText);
		}
	}
	
	/// <summary>
	/// Both tutorial states set DisableInteraction, which blocks the slider, the shop button, level
	/// start and ShowDescriptionBubble until FinishedTutorialState clears it; other states do
	/// nothing.
	/// </summary>
	public void ApplyTutorialState(GameManager.PendingTutorialStateType state)
	{
		switch(state)
		{
		case GameManager.PendingTutorialStateType.Tutorial_SeenTheShop:
			DisableInteraction = true;
			ShowGenericBubble("To get more chickens just solve puzzles OR tap the chicken on any screen to open up the Chicken Shop! Try it now...");
			_ShopHighlight.SetActive(true);
			_ShopHighlight.transform.FindChild("BlackOut").gameObject.SetActive(true);

			hSlider.gameObject.SetActive(false);

			break;
		case GameManager.PendingTutorialStateType.Tutorial_PickNextPuzzle:
			DisableInteraction = true;
			ShowOKBubble( "Well done! Now let's get back to playing! \nPick another puzzle...");
			break;
		}
	}
	
	/// <summary>
	/// Undoes ApplyTutorialState for the same state and clears the pending tutorial state in
	/// GameManager.
	/// </summary>
	public void FinishedTutorialState(GameManager.PendingTutorialStateType state)
	{
		switch(state)
		{
		case GameManager.PendingTutorialStateType.Tutorial_SeenTheShop:
			_ShopHighlight.SetActive(false);
			_ShopHighlight.transform.FindChild("BlackOut").gameObject.SetActive(false);

			hSlider.gameObject.SetActive(true);

			GameManager.instance.ClearPendingTutorialState();
			DisableInteraction = false;
			break;
		case GameManager.PendingTutorialStateType.Tutorial_PickNextPuzzle:
			GameManager.instance.ClearPendingTutorialState();
			DisableInteraction = false;
			break;
		}
	}
}
