using UnityEngine;

/*
	This is a demo scene showing most of UIToolkit's primary functions including:
	- buttons
	- animations
	- text
*/
public class UIScene : MonoBehaviour
{
	/// <summary>
	/// fontToolkit backs the text and buttonToolkit backs every button sprite below.
	/// </summary>
	public UIToolkit fontToolkit;
	public UIToolkit buttonToolkit;

	
	UITextInstance scoresText;
	
	void Start()
	{
		// add a button
		var playButton = UIButton.create( buttonToolkit, "playUp.png", "playDown.png", 0, 0 );
		playButton.positionFromTopLeft( .1f, .1f );
		
		// highlighted touch area needs to be expanded because the button is so small
		playButton.highlightedTouchOffsets = new UIEdgeOffsets( 30 );
		
		// you can use the delegate exposed publically or subscribe to it with +=
		playButton.onTouchUpInside += ( sender ) =>
		{
			Debug.Log( "touched!" );
		};
		
		var scoresButton = UIContinuousButton.create( buttonToolkit, "emptyUp.png", "emptyDown.png", 0, 0 );
		scoresButton.positionFromTopRight( .1f, .1f );
		scoresButton.centerize();
		scoresButton.highlightedTouchOffsets = new UIEdgeOffsets( 30 );
		
		// our event method is down in the code
		scoresButton.onTouchUpInside += onTouchUpInsideScoresButton;
		
		var optionsButton = UIButton.create( buttonToolkit, "optionsUp.png", "optionsDown.png", 0, 0 );
		optionsButton.positionFromBottomRight( .1f, .1f );
		optionsButton.onTouchUpInside += onTouchUpInsideOptionsButton;
		
		
		// toggle button
		var toggleButton = UIToggleButton.create( buttonToolkit, "cbUnchecked.png", "cbChecked.png", "cbDown.png", 0, 0 );
		toggleButton.positionFromBottomLeft( .1f, .1f );
		
		// we set up a delegate for when selection changes. Simply hide our Play button when unselected
		toggleButton.onToggle += ( sender, newValue ) =>
		{
			// The toggle's selected state drives the Play button's visibility. Selecting it at
			// start keeps Play visible.
			playButton.hidden = !newValue;
		};
		
		// default to starting off as selected
		toggleButton.selected = true;
		
		// create a font and text
		var font = new UIText( fontToolkit, "font", "font.png" );
		scoresText = font.addTextInstance( "scores", 0, 0, 1f, -1 );
		// The score text is parented to the Scores button and centred on it, so it follows that
		// button's pulse.
		scoresText.parentUIObject = scoresButton;
		scoresText.positionCenter();
		scoresText.alignMode = UITextAlignMode.Center;
		scoresText.verticalAlignMode = UITextVerticalAlignMode.Middle;
	}
	
	void Update()
	{		
	}
	
	public void onTouchUpInsideScoresButton( UIButton sender )
	{
		// Pulse: scales up to 1.2 over 0.15 s, and autoreverse brings it back to 1. The log fires
		// when the animation completes.
		var anim = sender.scaleFromTo( .15f, new Vector3( 1, 1, 1 ), new Vector3( 1.2f, 1.2f, 1f ), Easing.Linear.easeInOut );
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			Debug.Log( "onTouchUpInsideScoresButton!" );
		};
	}
	
	public void onTouchUpInsideOptionsButton( UIButton sender )
	{
		// Target y is negative three quarters of the screen height. Autoreverse returns the button
		// to its starting place.
		var anim = sender.positionTo( .5f, new Vector3( Screen.width * .5f, -Screen.height * .75f, 1 ), Easing.Quartic.easeInOut );
		anim.autoreverse = true;
		
		// Runs alongside the move over the same 0.5 s, and also reverses.
		var animRotate = sender.eulerAnglesTo( .5f, new Vector3( 0, 0, 359f ), Easing.Sinusoidal.easeOut );
		animRotate.autoreverse = true;
	}
}
