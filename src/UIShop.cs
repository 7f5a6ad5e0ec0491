/*
 * Runs the chicken shop screen. It labels the buy and advert buttons from the in-app store and the
 * ad controller, starts purchases and rewarded videos, and animates the chicken counter and the
 * fox when chickens arrive. Start wires up the store events and collects the buttons. Each Update
 * then polls item validity, ad availability, any recorded failure or cancel, and awarded ad
 * credits, and it advances the counter animation. Every press handler ignores input while the
 * sliding panel is moving, and the default prompt and the message bubble swap through
 * DisplayMessage, onPressedButtonOKGame and ResetSpeech.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIShop : UIBase
{
	#region Member vars
	private UITextInstance text1; 

	/// <summary>
	/// Parent objects of the buy buttons, one entry per parent, matched to store items by the
	/// stringParam of their first child popup button.
	/// </summary>
	private List<GameObject> mChickenButtonList;
	private GameObject mWatchAdButton;

	/// <summary>
	/// Store items whose price label has already been written, so UpdateChickenButtons writes each
	/// price only once.
	/// </summary>
	private List<InAppStoreItem> mValidItemList;
	/// <summary>
	/// Becomes true once every store item is valid in a single pass, and UpdateChickenButtons stops
	/// polling after that. An item that turns invalid later does not reset it.
	/// </summary>
	private bool mAllItemsValid;
	/// <summary>
	/// Starts false to match the "No Ads" label written by InitButtons, so the label is rewritten
	/// only when availability changes.
	/// </summary>
	private bool mAdsAvailable;
	#endregion
	
	#region Built-in methods
	// Use this for initialization
	void Awake()
	{
		// This panel gates every press handler and is slid in by OnActivate.
		_panel = transform.FindChild("Root").GetComponent<UISlidingPanel>();
	}
	
	// Use this for initialization
	void Start()
	{
		prepareUI();
		// Clicking the message bubble either finishes the typing at once or returns to the default
		// prompt; see onPressedButtonOKGame.
		_speechMessageBubble._ClickCallBack += onPressedButtonOKGame;
		_typewriter = _speechMessageBubble._text.gameObject.GetComponent<UIPuzzleTypewriterTextPro>();

		// Created here because UpdateChickenButtons reads it on the first Update.
		mValidItemList = new List<InAppStoreItem>();

		InitButtons();

		GameManager.instance.inAppStore.PurchaseSuccessEvent += OnPurchaseSuccessEvent;
		GameManager.instance.inAppStore.PurchaseFailedEvent += OnPurchaseFailedEvent;
		GameManager.instance.inAppStore.PurchaseCancelledEvent += OnPurchaseCancelledEvent;

		// Hidden at start. ShowLoadingScreen and HideLoadingScreen toggle it around a purchase,
		// and Update blocks the back button while it shows.
		_LoadingScreen = transform.FindChild("LoadingScreen").gameObject;
		if (_LoadingScreen)
		{
			_LoadingScreen.SetActive(false);
		}

		if (_cheats)
		{
			_cheats.SetActive(false);
		}
	}
	
	/// <summary>
	/// Scans every popup button, inactive ones included, and sorts them by the handler they call.
	/// Each buy button's parent is recorded once, with a "--" price and a worth looked up from the
	/// item id in stringParam. The advert button's parent gets the "No Ads" label.
	/// </summary>
	private void InitButtons()
	{
		mChickenButtonList = new List<GameObject>();
		
		UIPuzzlePopupButton[] buttons = GetComponentsInChildren<UIPuzzlePopupButton>(true);
		foreach(UIPuzzlePopupButton button in buttons)
		{
			if(button.functionName == "onPressedButtonBuyChickens")
			{
				GameObject parentButton = button.transform.parent.gameObject;
				if(!mChickenButtonList.Contains(parentButton))
				{
					mChickenButtonList.Add(parentButton);

					// With a null item the price shows "--" until UpdateChickenButtons sees the
					// item become valid.
					SetChickenButtonCostText(parentButton, (InAppStoreItem)null);
					// If no store item matches stringParam, the worth label keeps its current
					// text.
					SetChickenButtonValueText(parentButton, button.stringParam);
				}
			}
			else if(button.functionName == "onPressedButtonWatchAdvert")
			{
				mWatchAdButton = button.transform.parent.gameObject;
				SetWatchAdButtonText(false);
			}
		}
	}

	public override void prepareUI()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// A failure takes precedence. A cancel recorded in the same frame is cleared on the next
		// frame, and both paths hide the loading screen.
		if(mTransactionFailedStoreItem != null)
		{
			mTransactionFailedStoreItem = null;
			mTransactionFailedReason = null;

			HideLoadingScreen();
		}
		else if(mTransactionCancelledStoreItem != null)
		{
			mTransactionCancelledStoreItem = null;

			HideLoadingScreen();
		}

		// Credits are granted only after the ad has closed. ResetCredits then stops the same
		// credits from being granted again on the next frame.
		if(!GameManager.instance.adController.IsAdShowing && GameManager.instance.adController.AwardedCredits > 0)
		{
			ProcessRewardForWatchingAd(GameManager.instance.adController.AwardedCredits);
			GameManager.instance.adController.ResetCredits();
		}

		UpdateChickenButtons();
		UpdateWatchAdButton();

		// chickenTimer runs from 1 down to 0, and the counter shows originalAmount plus the
		// elapsed share of amountGained. With 10 original, 50 gained and 0.4 left, it shows 10 +
		// (int)(50 * 0.6) = 40. When the timer runs out, the exact total of 60 is shown, the
		// highlight is hidden and the timer goes back to 1.
		if(animateChickens)
		{
			if (chickenTimer > 0)
			{
				if (_chickenCounter)
				{
					int baseAmount = (int)(amountGained * (1 - chickenTimer));
					int val = originalAmount + baseAmount;
					_chickenCounter.text = val.ToString();
					chickenTimer -= Time.deltaTime;
				}
			}
			else
			{
				_ChickenCounterHighlight.SetActive(false);
				animateChickens = false;
				chickenTimer = 1.0f;

				_chickenCounter.text = (originalAmount + amountGained).ToString();
			}
		}

		// The back button works only while no loading screen is visible and no ad is showing.
		if (_LoadingScreen == null || !_LoadingScreen.activeInHierarchy)
		{
			if(!GameManager.instance.adController.IsAdShowing)
			{
				InputHelper.ProcessBackButton(delegate {
					onPressedButtonBack();
				});
			}
		}
	}
    
	/// <summary>
	/// Starts the count-up that Update runs, but only if a counter is assigned. With a happy fox,
	/// the plain fox is swapped out for the length of the applause clip. Cancelling the earlier
	/// Invoke first stops an older timer from cutting a repeated reward short.
	/// </summary>
	void AnimateChickens()
	{
		if (_chickenCounter)
		{
			if (_chickenCounter.audio)
			{
				_chickenCounter.audio.Play();
			}

			animateChickens = true;

			if (baffles_happy)
			{
				baffles.gameObject.SetActive(false);
				baffles_happy.gameObject.SetActive(true);

				CancelInvoke("StopBafflesDancing");
				_ChickenCounterHighlight.SetActive(true);
				Invoke("StopBafflesDancing", _chickenApplause.length);
				GameManager.instance.sfxSource.PlayOneShot(_chickenApplause);
			}
		}
	}

	/// <summary>
	/// Undoes the fox swap made by AnimateChickens and restores the default prompt.
	/// </summary>
	void StopBafflesDancing()
	{
		if (baffles)
		{
			baffles.gameObject.SetActive(true);
		}

		if (baffles_happy)
		{
			baffles_happy.gameObject.SetActive(false);
		}

		_speechBubble.SetText("How many yummy chickens would you like?");
	}

	void ProcessRewardForWatchingAd(int reward)
	{
		AddChickens(reward);
		GameManager.AnalyticsLogEvent("Advert", "Watched", GameManager.AnalyticsPrevScreen, reward);
	}

	/// <summary>
	/// Records the count before adding, so Update counts up from it: 20 tokens plus 5 animates from
	/// 20 to 25. CheckForNewRevealedCards runs after the new total is stored.
	/// </summary>
	void AddChickens(int amount)
	{
		originalAmount = GameManager.instance.ChickenTokens;
		amountGained = amount;
		GameManager.instance.ChickenTokens += amount;
		GameManager.instance.CheckForNewRevealedCards();

		AnimateChickens();
		_speechBubble.SetText("You got " + amount.ToString() +" more chickens!");
	}

	/// <summary>
	/// Does nothing once all items are valid. Otherwise it walks every store item, writes the price
	/// of each newly valid one, and clears the all-valid flag if any item is still invalid. With no
	/// items, the flag becomes true at once.
	/// </summary>
	void UpdateChickenButtons()
	{
		if(!mAllItemsValid)
		{
			InAppStore store = GameManager.instance.inAppStore;
			bool allItemsValid = true;

			for(int index = 0;index < store.NumItems;index++)
			{
				InAppStoreItem item = store.GetItem(index);
				GameObject button = GetChickenButton(item);

				if(item.IsValid)
				{
					if(!mValidItemList.Contains(item))
					{
						mValidItemList.Add(item);
						SetChickenButtonCostText(item);
					}
				}
				else
				{
					allItemsValid = false;
				}
			}

			mAllItemsValid = allItemsValid;
		}
	}

	void UpdateWatchAdButton()
	{
		bool adsAvailable = GameManager.instance.adController.AdsAvailable;
		if(adsAvailable != mAdsAvailable)
		{
			mAdsAvailable = adsAvailable;
			SetWatchAdButtonText(mAdsAvailable);
		}
	}

	/// <summary>
	/// Writes the worth of the first store item whose ItemId equals itemId.
	/// </summary>
	void SetChickenButtonValueText(GameObject button, string itemId)
	{
		InAppStore store = GameManager.instance.inAppStore;
		for(int index = 0;index < store.NumItems;index++)
		{
			InAppStoreItem item = store.GetItem(index);
			if(itemId == item.ItemId)
			{
				SetChickenButtonValueText(button, item);
				break;
			}
		}
	}

	void SetChickenButtonValueText(GameObject button, InAppStoreItem item)
	{
		Transform countText = button.transform.FindChild("chickenCost");
		if (countText != null)
		{
			countText.gameObject.GetComponent<TMPro.TextMeshPro>().text = item.Worth.ToString();
		}
	}

	/// <summary>
	/// Writes the price onto the first buy button whose first popup button carries this item id. If
	/// there is no match, no label changes.
	/// </summary>
	void SetChickenButtonCostText(InAppStoreItem item)
	{
		foreach(GameObject button in mChickenButtonList)
		{
			UIPuzzlePopupButton[] popupButtons = button.GetComponentsInChildren<UIPuzzlePopupButton>(true);

			if(popupButtons.Length > 0 && popupButtons[0].stringParam == item.ItemId)
			{
				SetChickenButtonCostText(button, item);
				break;
			}
		}
	}

	/// <summary>
	/// Enables or disables the first popup button and sets the alpha of the "chickenCost" text, the
	/// "chickIcon" material and the "TextMeshPro" text to 1 or 0.5. Missing children are skipped.
	/// </summary>
	void EnableChickenButton(GameObject button, bool enable)
	{
		UIPuzzlePopupButton[] popupButtons = button.GetComponentsInChildren<UIPuzzlePopupButton>(true);

		if(popupButtons.Length > 0)
		{
			popupButtons[0].SetEnable(enable);
		}

		Transform countText = button.transform.FindChild("chickenCost");
		if(countText != null)
		{
			Color color = countText.GetComponent<TMPro.TextMeshPro>().color;
			color.a = enable ? 1.0f : 0.5f;
			countText.GetComponent<TMPro.TextMeshPro>().color = color;
		}

		Transform chickenIcon = button.transform.FindChild("chickIcon");
		if(chickenIcon != null)
		{
			// Reading renderer.material gives this renderer its own material instance, so the
			// alpha change affects only this icon.
			Color color = chickenIcon.renderer.material.GetColor("_Color");
			color.a = enable ? 1.0f : 0.5f;
			chickenIcon.renderer.material.SetColor("_Color", color);
		}

		Transform priceText = button.transform.FindChild("TextMeshPro");
		if(priceText != null)
		{
			Color color = priceText.GetComponent<TMPro.TextMeshPro>().color;
			color.a = enable ? 1.0f : 0.5f;
			priceText.GetComponent<TMPro.TextMeshPro>().color = color;
		}
	}

	/// <summary>
	/// Shows the formatted price only for a valid item, and "--" for a null or invalid one.
	/// </summary>
	void SetChickenButtonCostText(GameObject button, InAppStoreItem item)
	{
		Transform priceText = button.transform.FindChild("Text");
		if(priceText != null)
		{
			string formattedPrice = ((item != null) && item.IsValid) ? item.FormattedPrice : "--";
			priceText.gameObject.GetComponent<TMPro.TextMeshPro>().text = formattedPrice;
		}
	}

	/// <summary>
	/// Uses the same matching as SetChickenButtonCostText and returns null when no button carries
	/// the item id.
	/// </summary>
	GameObject GetChickenButton(InAppStoreItem item)
	{
		foreach(GameObject button in mChickenButtonList)
		{
			UIPuzzlePopupButton[] popupButtons = button.GetComponentsInChildren<UIPuzzlePopupButton>(true);
			
			if(popupButtons.Length > 0 && popupButtons[0].stringParam == item.ItemId)
			{
				return button;
			}
		}

		return null;
	}

	/// <summary>
	/// Does nothing until InitButtons has found the advert button.
	/// </summary>
	void SetWatchAdButtonText(bool adsAvailable)
	{
		if(mWatchAdButton)
		{
			string buttonText = adsAvailable ? "Watch Ad" : "No Ads";

			Transform countText = mWatchAdButton.transform.FindChild("chickenCost");
			if (countText != null)
			{
				countText.gameObject.GetComponent<TextMesh>().text = buttonText;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Returns the screen to its resting state before sliding in: no highlight, no pending
	/// StopBafflesDancing, the plain fox showing and the default prompt.
	/// </summary>
	public override void OnActivate()
	{
		_ChickenCounterHighlight.SetActive(false);
		CancelInvoke("StopBafflesDancing");

		if (baffles)
		{
			baffles.gameObject.SetActive(true);
		}

		if (baffles_happy)
		{
			baffles_happy.gameObject.SetActive(false);
		}

		base.OnActivate();
		
		if (_panel)
		{
			_panel.StartAnimationIn();
		}

		ResetSpeech();
		_ShopHighlight.SetActive(false);

		// Coming from level select, its camera is re-enabled; from any screen other than the
		// first-time screen, this screen's listener and background are turned off, and from the
		// first-time screen they are turned on.
		if (navCtlr.IsPrevious(typeof(UILevelSelect)))
		{
			GameManager.instance.levelSelectCamera.gameObject.SetActive(true);
			
			if (_UILevelSelect)
			{
				_UILevelSelect.HideDescriptionBubble();
			}
		}
		else if (!navCtlr.IsPrevious(typeof(UIFirstTime)))
		{
			GetComponent<AudioListener>().enabled = false;
			transform.FindChild("Background").gameObject.SetActive(false);
		}
		else
		{
			GetComponent<AudioListener>().enabled = true;
			transform.FindChild("Background").gameObject.SetActive(true);
		}

		// The first visit is flagged and saved only once.
		if(GameManager.instance && !GameManager.instance.Tutorial_SeenTheShop)
		{
			GameManager.instance.Tutorial_SeenTheShop = true;
			GameManager.instance.saveGame();
		}

		UIPuzzlePopups.UpdateAllChildBG(transform, new Color32(64, 64, 64, 192));
		// The counter is set straight from ChickenTokens, with no animation.
		UIPuzzlePopups.UpdateGenericTextMeshPro(transform.FindChild("Root/ChickenCounter/Text"), GameManager.instance.ChickenTokens.ToString());
		
		GameManager.AnalyticsLogScreen("Shop");
	}

	public override void OnDeactivate()
	{
		base.OnDeactivate();
	}

	/// <summary>
	/// Grants chickens only when there is no panel or the panel is idle. int.Parse throws if count
	/// is not a whole number.
	/// </summary>
	public void onPressedButtonCheatChickens(string count)
	{
		if ((_panel && _panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle) != true)
		{
			if (GameManager.instance)
			{
				AddChickens(int.Parse(count));
			}
		}
	}

	/// <summary>
	/// The tutorial flag is set on the first press even when the item is missing or invalid. The
	/// loading screen stays up until the success event fires, or until Update handles a failure or
	/// cancel.
	/// </summary>
	public void onPressedButtonBuyChickens(string itemId)
	{
		if(_panel && (_panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle))
		{
			return;
		}

		if(GameManager.instance)
		{
			if(!GameManager.instance.Tutorial_LeftOrBoughtTheShop)
			{
				GameManager.instance.Tutorial_LeftOrBoughtTheShop = true;
				GameManager.instance.saveGame();
			}

			InAppStoreItem item = GameManager.instance.inAppStore.FindItemFromItemId(itemId);
			if(item != null)
			{
				if(item.IsValid)
				{
					GameManager.instance.inAppStore.PurchaseItem(item);
					ShowLoadingScreen();
				}
				else
				{
					DisplayMessage("No internet connection. Please connect and try again.");
				}
			}
			else
			{
				Debug.LogWarning(string.Format("Could not find in-app store item {0}", itemId));
			}
		}

		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}

	/// <summary>
	/// Replaces the default bubble with the message bubble and starts the talking animation.
	/// Nothing happens unless both bubbles are assigned.
	/// </summary>
	public void DisplayMessage(string text)
	{
		if(_speechBubble && _speechMessageBubble)
		{
			_speechBubble.gameObject.SetActive(false);
			_speechMessageBubble.gameObject.SetActive(true);

			_speechMessageBubble.SetText(text, OnMessageTypewriterTextFinish);
			BafflesStartTalking();
		}
	}

	/// <summary>
	/// The reward arrives later, through AwardedCredits, which Update checks.
	/// </summary>
	public void onPressedButtonWatchAdvert()
	{
		if(_panel && (_panel.GetState() != UISlidingPanel.SlidingAnimationState.Idle))
		{
			return;
		}

		if(GameManager.instance)
		{
			if(!GameManager.instance.Tutorial_LeftOrBoughtTheShop)
			{
				GameManager.instance.Tutorial_LeftOrBoughtTheShop = true;
				GameManager.instance.saveGame();
			}

			AdController adController = GameManager.instance.adController;
			if(adController.AdsAvailable)
			{
				adController.ShowRewardedVideo();
			}
		}

		Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " called!");
	}
	
	/// <summary>
	/// Marks unrevealed, non-pending cards as pending reveal, in levelData order. "all_cards" marks
	/// every such card, and any other value is parsed as a count: "3" with level 1 already revealed
	/// marks levels 0, 2 and 3. The game is saved only if something changed.
	/// </summary>
	public void onPressedButtonBuyCards(string amount)
	{
		bool changes = false;

		if (GameManager.instance)
		{
			if (amount == "all_cards")
			{
				for (int a = 0; a < GameManager.instance.levelData.Length; ++a)
				{
					if (!GameManager.instance.levelData[a].cardRevealed && !GameManager.instance.levelData[a].cardPendingReveal)
					{
						GameManager.instance.levelData[a].cardPendingReveal = true;
						changes = true;
					}
				}
			}
			else
			{
				int amountCounter = 0;
				int maxCards = int.Parse(amount);

				for (int a = 0; a < GameManager.instance.levelData.Length; ++a)
				{
					if (!GameManager.instance.levelData[a].cardRevealed && !GameManager.instance.levelData[a].cardPendingReveal)
					{
						GameManager.instance.levelData[a].cardPendingReveal = true;
						changes = true;
						amountCounter++;

						if (amountCounter >= maxCards)
						{
							break;
						}
					}
				}
			}

			if (changes)
			{
				GameManager.instance.saveGame();
			}
		}
	}

	public void onPressedButtonResetGame()
	{
		if (GameManager.instance)
		{
			GameManager.instance.resetGame();
			UIPuzzlePopups.UpdateGenericTextMeshPro(transform.FindChild("Root/ChickenCounter/Text"), GameManager.instance.ChickenTokens.ToString());
		}
	}

	/// <summary>
	/// Slides the panel out, and navigates back only when the slide finishes, through the panel's
	/// slide-out callback.
	/// </summary>
	public void startSlideOutBack()
	{
		_panel.StartAnimationOut(onPressedButtonBack);
	}

	/// <summary>
	/// After navigating back, an active level select manager is switched off and on again, which
	/// reruns OnDisable and OnEnable on its components.
	/// </summary>
	public void onPressedButtonBack()
	{
		navCtlr.navigateToPrevious(false);

		if (_UILevelSelect._levelSelectManager.gameObject.activeInHierarchy)
		{
			_UILevelSelect._levelSelectManager.gameObject.SetActive(false);
			_UILevelSelect._levelSelectManager.gameObject.SetActive(true);
		}
	}
	#region Member variables
	public UIPuzzleSpeechBubblePro _speechBubble;
	public UIPuzzleSpeechBubblePro _speechMessageBubble;
	public UILevelSelect _UILevelSelect;
	public GameObject _ShopHighlight;
	public GameObject _ChickenCounterHighlight;
	
	/// <summary>
	/// State of the count-up run by Update: whether it is running, the amount gained, the starting
	/// count and the fraction of the one-second run still left.
	/// </summary>
	private bool animateChickens = false;
	private int amountGained = 0;
	private int originalAmount = 0;
	private float chickenTimer = 1;
	public TMPro.TextMeshPro _chickenCounter;
	public AudioClip _chickenApplause;
	public SmoothMoves.BoneAnimation baffles_happy;
	public GameObject _cheats;
	private UIPuzzleTypewriterTextPro _typewriter;

	/// <summary>
	/// Set by the store's failure and cancel callbacks and cleared by Update.
	/// </summary>
	private InAppStoreItem mTransactionFailedStoreItem;
	private string mTransactionFailedReason;
	private InAppStoreItem mTransactionCancelledStoreItem;
	
	private GameObject _LoadingScreen;
	#endregion
	#region Purchase events
	/// <summary>
	/// Acts only while the shop is active in the hierarchy. It treats ChickenTokens as already
	/// including purchaseAmount, so with 150 tokens after a purchase of 100 the counter animates
	/// from 50 to 150.
	/// </summary>
	private void OnPurchaseSuccessEvent(int purchaseAmount)
	{
		if(gameObject.activeInHierarchy)
		{
			HideLoadingScreen();

			originalAmount = GameManager.instance.ChickenTokens - purchaseAmount;
			amountGained = purchaseAmount;

			AnimateChickens();
			_speechBubble.SetText("You got " + purchaseAmount.ToString() + " more chickens!");
		}
	}

	private void OnPurchaseFailedEvent(InAppStoreItem storeItem, string reason)
	{
		mTransactionFailedStoreItem = storeItem;
		mTransactionFailedReason = reason;
	}

	private void OnPurchaseCancelledEvent(InAppStoreItem storeItem)
	{
		mTransactionCancelledStoreItem = storeItem;
	}

	private void ShowLoadingScreen()
	{
		if(_LoadingScreen)
		{
			_LoadingScreen.SetActive(true);
		}
	}

	private void HideLoadingScreen()
	{
		if(_LoadingScreen)
		{
			_LoadingScreen.SetActive(false);
		}
	}
	#endregion

	#region Typewriter
	/// <summary>
	/// These start named coroutines on GameManager. Fading out happens only while music is playing,
	/// and fading in only when music is enabled.
	/// </summary>
	void PauseMusic()
	{
		if (GameManager.instance.musicSource.isPlaying)
		{
			GameManager.instance.StartCoroutine("fadeOut");
		}
	}

	void ResumeMusic()
	{
		if (GameManager.instance.musicEnabled)
		{
			GameManager.instance.StartCoroutine("fadeIn");
		}
	}

	/// <summary>
	/// When the default prompt finishes and the fox is not already idle, a running animation state
	/// 1 has its frame copied into state 0 and is stopped before Fox_Idle plays.
	/// </summary>
	public void OnTypewriterTextFinish()
	{
		if (baffles && !baffles.IsPlaying("Fox_Idle") && _speechBubble.gameObject.activeInHierarchy)
		{
			if (baffles.IsPlaying(1))
			{
				baffles.mAnimationStates[0].frame = baffles.mAnimationStates[1].frame;
				baffles.Stop(1);
			}

			baffles.Play("Fox_Idle");
		}
	}

	/// <summary>
	/// Works like OnTypewriterTextFinish, but only while the message bubble is showing.
	/// </summary>
	public void OnMessageTypewriterTextFinish()
	{
		if (baffles && !baffles.IsPlaying("Fox_Idle") && _speechMessageBubble.gameObject.activeInHierarchy)
		{
			if (baffles.IsPlaying(1))
			{
				baffles.mAnimationStates[0].frame = baffles.mAnimationStates[1].frame;
				baffles.Stop(1);
			}

			baffles.Play("Fox_Idle");
		}
	}

	/// <summary>
	/// Shows the plain fox, hides the happy one, and starts the talk loop, which the
	/// typewriter-finish callbacks later end.
	/// </summary>
	void BafflesStartTalking()
	{
		if (baffles)
		{
			baffles.gameObject.SetActive(true);
		}

		if (baffles_happy)
		{
			baffles_happy.gameObject.SetActive(false);
		}

		if (baffles)
		{
			baffles.Play("Fox_Idle_Talk");
		}
	}

	/// <summary>
	/// A press during typing finishes the text at once, and a press after it has finished returns
	/// to the default prompt.
	/// </summary>
	public void onPressedButtonOKGame()
	{
		if (GameManager.instance)
		{
			if (_typewriter && _typewriter.IsFinished())
			{
				ResetSpeech();
			}
			else if (_typewriter && !_typewriter.IsFinished())
			{
				_typewriter.InstantFinish();
			}
		}
	}

	void ResetSpeech()
	{
		_speechBubble.gameObject.SetActive(true);
		_speechMessageBubble.gameObject.SetActive(false);

		_speechBubble.SetText("How many yummy chickens would you like?", OnTypewriterTextFinish);
		BafflesStartTalking();
	}
	#endregion
}
