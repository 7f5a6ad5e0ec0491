/*
 * Swaps between two button pairs depending on whether a joke is being told. Every frame, Update
 * reads bIsTellingJoke and puts either the yes/no pair or the flowers/tomato pair at its stored
 * positions, moving the other pair off screen. Every exit button leads to the options view.
 */
using UnityEngine;
using System.Reflection;

public class UIJoke : UIBase
{
	private bool bIsTellingJoke = false;
	
	// Known Buttons
	private UIButton btnJokeYes;
	private UIButton btnJokeNo;
	private UIButton btnFlowers;
	private UIButton btnTomato;
	private UITextInstance txtBtnYes;
	private UITextInstance txtBtnNo;
	private UITextInstance txtBtnFlowers;
	private UITextInstance txtBtnTomato;
	
	// Original Button Positions
	private Vector2 btnJokeYesPos;
	private Vector2 btnJokeNoPos;
	private Vector2 btnFlowersPos;
	private Vector2 btnTomatoPos;

	// Off-screen position for "hidden" buttons
	private Vector2 OFF_SCREEN = new Vector3(-Screen.width, -Screen.height);
	
	// Use this for initialization
	void Start()
	{
		prepareUI();
	}
	
	// Overrides
	public override void  prepareUI(){}
	
	// Update is called once per frame
	void  Update()
	{
		if(bIsTellingJoke)
		{	// Move visible buttons off-screen / Move hidden buttons on-screen
			btnJokeYes.localPosition = btnJokeNo.localPosition
				= OFF_SCREEN;
			btnFlowers.localPosition = btnFlowersPos;
			btnTomato.localPosition = btnTomatoPos;
		}
		else
		{	// Move visible buttons off-screen / Move hidden buttons on-screen
			btnJokeYes.localPosition = btnJokeYesPos;
			btnJokeNo.localPosition = btnJokeNoPos;
			btnTomato.localPosition = btnFlowers.localPosition
				= OFF_SCREEN;
		}
	}
	
	//********** EVENT RESPONDERS **********
	
	public void onPressedButtonJoke(UIButton sender)
	{
		// The next Update swaps in the flowers and tomato buttons.
		bIsTellingJoke = true;
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}

	public void onPressedButtonFlowers(UIButton sender)
	{
		bIsTellingJoke = false;
		// Called directly so the yes/no layout is restored within this call, before navigating
		// away, rather than on a later frame.
		Update();
		navCtlr.navigateTo(typeof(UIOptions),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
	
	public void onPressedButtonTomato(UIButton sender)
	{
		bIsTellingJoke = false;
		Update();
		navCtlr.navigateTo(typeof(UIOptions),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}

	public void onPressedButtonShop(UIButton sender)
	{
		navCtlr.navigateTo(typeof(UIOptions),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}

	public void onPressedButtonBack(UIButton sender)
	{
		navCtlr.navigateTo(typeof(UIOptions),false);
		Debug.Log(MethodInfo.GetCurrentMethod().Name+" called!");
	}
}
