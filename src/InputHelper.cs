using UnityEngine;
using System;

public class InputHelper
{
	/// <summary>
	/// Escape is how the Android back key reaches Unity. GetKeyDown is true only on the frame of
	/// the press, so call this every frame.
	/// </summary>
	public static void ProcessBackButton(Action action)
	{
		// Check for "Back button" on Android
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			action();
		}
	}
}
