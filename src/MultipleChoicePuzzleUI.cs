using System;
using UnityEngine;

/// <summary>
/// Holds puzzle references and a static factory for answer buttons, and pressedTail pauses the
/// game. createAnswerButton builds a UIButton from a normal and a pressed texture, adds a centred
/// white label parented to it, and registers the given callback for touch-up-inside.
/// </summary>
public class MultipleChoicePuzzleUI : UIBase
{

	public MultipleChoicePuzzle puzzle; 
	public UIToolkit puzzleAssets; 
	
	public float questionTextSize = 0.55f; 
	
	// Use this for initialization
	public void Start () {
	prepareUI (); 
	}

	public override void prepareUI()
	{
	}

	private void pressedTail(UIButton button)
	{
		GameManager.instance.pauseGame();
	}

	private UISprite addPuzzleSprite(string filename)
	{
		return puzzleAssets.addSprite(filename, 0, 0); 
	}

	public static UIButton createAnswerButton(UIToolkit assets, UIText text, string label, 
	                                          System.Action<UIButton> callback, 
	                                          string texture = "btn_purple.png", 
	                                          string textureOver = "btn_purple_over.png")
	{
		UIButton button = UIButton.create(assets,
		                                  texture,
		                                  textureOver,
		                                  0, 
		                                  0); 

		// A label may hold the two characters backslash and n, as typed in the inspector, and
		// these become a real line break, so "Yes\nNo" shows on two lines.
		string lable = label.Replace("\\n", Environment.NewLine); 
		UITextInstance textLabel = text.addTextInstance(lable, 0, 0, .35f, -1, Color.white, UITextAlignMode.Center, UITextVerticalAlignMode.Middle); 
		textLabel.parentUIObject = button; 
		textLabel.positionCenter(); 
		
		// The callback is added to any handlers already on the button rather than replacing them.
		button.onTouchUpInside += callback; 
		
		return button; 
	}
}
