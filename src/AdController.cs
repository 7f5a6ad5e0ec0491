/*
 * Runs rewarded video ads from two networks, Supersonic and Unity Ads, taking turns between them.
 * The first provider is picked at random; each show then hands the next turn to the other network,
 * and a network that isn't ready is swapped for the other one. Supersonic's ready and showing
 * state comes from its events, subscribed in OnEnable, while Unity Ads state is read live from
 * Advertisement. Credits from both networks add up in AwardedCredits until a caller resets them,
 * and ad open and close fade the GameManager music out and back in.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class AdController : MonoBehaviour {

	/// <summary>
	/// Credits added for each Unity Ads video watched to the end; Supersonic's amount comes in its
	/// own credit event instead.
	/// </summary>
	public int UNITY_ADS_REWARD = 2;

	/// <summary>
	/// Supersonic and UnityAds are 0 and 1, the only values Random.Range(0, 2) can give, so the
	/// random start never picks None.
	/// </summary>
	enum AdProvider {
		None = -1,
		Supersonic = 0,
		UnityAds,
	};

	/// <summary>
	/// The network tried first by the next ShowRewardedVideo call; it is set to the other network
	/// after each show.
	/// </summary>
	AdProvider mNextAdProvider;

	string SUPERSONIC_ANDROID_APP_ID = "YOUR_SUPERSONIC_APP_KEY"; // get it here: https://platform.supersonicads.com
    string UNITYADS_ANDROID_APP_ID = "YOUR_UNITYADS_GAME_ID"; // get it here https://unityads.unity3d.com 

	public bool AdsAvailable
	{
		get {
			return SupersonicAdsAvailable || UnityAdsAvailable;
		}
	}

	public bool IsAdShowing
	{
		get {
			return IsSupersonicAdShowing || IsUnityAdShowing;
		}
	}
	
	/// <summary>
	/// A running total that only grows as ads credit the player; callers read it and call
	/// ResetCredits once they have used it.
	/// </summary>
	public int AwardedCredits
	{
		get;
		protected set;
	}
	
	/// <summary>
	/// Set true by the Supersonic init-success event and false by its no-more-offers event.
	/// </summary>
	public bool SupersonicAdsAvailable
	{
		get;
		protected set;
	}
	
	public bool UnityAdsAvailable
	{
		get {
			return Advertisement.isReady("rewardedVideoZone");
		}
	}
	
	public bool IsSupersonicAdShowing
	{
		get;
		protected set;
	}
	
	public bool IsUnityAdShowing
	{
		get {
			return Advertisement.isShowing;
		}
	}
	
	public void ResetCredits()
	{
		AwardedCredits = 0;
	}

	// Use this for initialization
	void Start () {
		// The int overload of Random.Range excludes its maximum, so this yields 0 or 1.
		mNextAdProvider = (AdProvider) Random.Range(0, 2);

		InitSupersonic();
		InitUnityAds();
	}

	private string AdvertisingId
	{
		get {
		    var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		    var actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity"); 
		     
		    var cr = actObj.Call<AndroidJavaObject>("getContentResolver"); 
		    var secure = new AndroidJavaObject("android.provider.Settings$Secure"); 
		    return secure.CallStatic<string>("getString", cr, "android_id"); 
		}
	}

	// initializing Supersonic	
	void InitSupersonic()
	{
		Supersonic.init(); // must be first

		Dictionary<string, object> optionalParams = null; // if we want to have more customers callbacks
		// The Android ID from AdvertisingId serves as the Supersonic user id.
		string userId = AdvertisingId;
		string appKey = SUPERSONIC_ANDROID_APP_ID;
		Supersonic.initRewardedVideo(appKey, userId, optionalParams);
	}

	// initializing UnityAds
	void InitUnityAds()
	{
		string appId = UNITYADS_ANDROID_APP_ID;
		bool testMode = false;
		Advertisement.Initialize(appId, testMode);
	}

	public void ShowRewardedVideo()
	{
		// Returns quietly when neither network has a video ready.
		if (!AdsAvailable) {
			return;
		}

		// Works on a copy so the rotation below follows the network actually shown. For example,
		// if Supersonic is next but not ready, Unity Ads is shown and the next turn goes back to
		// Supersonic.
		var nextProvider = mNextAdProvider;

		// check that next one is available
		if (nextProvider == AdProvider.Supersonic && !SupersonicAdsAvailable) {
			nextProvider = AdProvider.UnityAds;
		} else if (nextProvider == AdProvider.UnityAds && !UnityAdsAvailable) {
			nextProvider = AdProvider.Supersonic;
		}

		switch(nextProvider) {
		case AdProvider.Supersonic:
			Supersonic.showRewardedVideo();
            mNextAdProvider = AdProvider.UnityAds;
			break;
		case AdProvider.UnityAds:
			ShowOptions options = new ShowOptions();
			options.resultCallback = UnityAdCallback;
            Advertisement.Show("rewardedVideoZone", options);
            mNextAdProvider = AdProvider.Supersonic;

            // This path has no open event, so the music fade is started here; the Supersonic path
            // fades through RewardedVideoWillOpen.
            OnVideoOpen();
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The Supersonic events are static, so every handler added here is removed again in OnDisable.
	/// </summary>
	void OnEnable() {
		SupersonicEvents.onRVInitSuccessEvent += RewardedVideoDidUpdateAdUnitsEvent; 
		SupersonicEvents.onRVInitFailEvent += RewardedVideoDidFailInitWithError; 
		SupersonicEvents.onRVAdCreditedEvent += RewardedVideoDidReceiveCreditEvent;
		SupersonicEvents.onRVNoMoreOffersEvent += RewardedVideoNoMoreOffers;
		SupersonicEvents.onRVWillOpenEvent += RewardedVideoWillOpen;
		SupersonicEvents.onRVDidCloseEvent += RewardedVideoDidClose;
	}

	void OnDisable() {
		SupersonicEvents.onRVInitSuccessEvent -= RewardedVideoDidUpdateAdUnitsEvent; 
		SupersonicEvents.onRVInitFailEvent -= RewardedVideoDidFailInitWithError; 
		SupersonicEvents.onRVAdCreditedEvent -= RewardedVideoDidReceiveCreditEvent;
		SupersonicEvents.onRVNoMoreOffersEvent -= RewardedVideoNoMoreOffers;
		SupersonicEvents.onRVWillOpenEvent -= RewardedVideoWillOpen;
		SupersonicEvents.onRVDidCloseEvent -= RewardedVideoDidClose;
	}

	void RewardedVideoDidUpdateAdUnitsEvent(Dictionary<string, object> dict)
	{
		// Reads the three keys directly, so if one is missing the indexer throws and
		// SupersonicAdsAvailable stays unchanged.
		Debug.Log(string.Format("RewardedVideoDidUpdateAdUnitsEvent: numOfAdUnits = {0}, totalNumberCredits = {1}, firstCampaignCredits = {2}", dict["numOfAdUnits"], dict["totalNumberCredits"], dict["firstCampaignCredits"]));

		// We may choose to make some action
		SupersonicAdsAvailable = true;
	}

	void RewardedVideoDidFailInitWithError(string description)
	{
		Debug.Log(string.Format("RewardedVideoDidFailInitWithError: {0}", description));
	}

	void RewardedVideoDidReceiveCreditEvent (int credits)
	{
		Debug.Log (string.Format ("RewardedVideoDidReceiveCreditEvent: credits = {0}", credits));
		AwardedCredits += credits;
	}

	void RewardedVideoNoMoreOffers ()
	{
		Debug.Log (string.Format ("RewardedVideoNoMoreOffers"));
		SupersonicAdsAvailable = false;
	}

	void RewardedVideoWillOpen ()
	{
		Debug.Log (string.Format ("RewardedVideoWillOpen"));
		OnVideoOpen();
		IsSupersonicAdShowing = true;
	}

	void RewardedVideoDidClose ()
	{
		Debug.Log (string.Format ("RewardedVideoDidClose"));

		OnVideoClose();

		// We may choose to make some action
		IsSupersonicAdShowing = false;
	}

	void OnVideoOpen()
	{		
		// Fades out only if music is playing, starting the coroutine on GameManager by name.
		if(GameManager.instance && GameManager.instance.musicSource.isPlaying) {
			GameManager.instance.StartCoroutine("fadeOut");
		}
	}
	
	void OnVideoClose()
	{
		// Music fades back in if the player has it enabled; fadeIn also stops the ad's fade-out,
		// which would leave the music stopped at volume 0.
		if(GameManager.instance && GameManager.instance.musicEnabled) {
			GameManager.instance.StartCoroutine("fadeIn");
		}
	}
	
	/// <summary>
	/// Runs for every show result, but only Finished earns UNITY_ADS_REWARD; music is restored in
	/// all cases.
	/// </summary>
	void UnityAdCallback(ShowResult result)
	{
		Debug.Log(string.Format("AdCallback: result = {0}", result));

		if(result == ShowResult.Finished) {
			AwardedCredits += UNITY_ADS_REWARD;
		}
		
		OnVideoClose();
	}
}
