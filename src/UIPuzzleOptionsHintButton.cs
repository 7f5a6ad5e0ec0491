using UnityEngine;

public class UIPuzzleOptionsHintButton : UIPuzzlePopupButton {
	public int _hintIndex = -1;
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Sends itself so the receiver can read _hintIndex; stringParam is not used here.
	/// </summary>
	public override void handleMessageSending() {
		baseUI.SendMessage(functionName, this);
	}
}
