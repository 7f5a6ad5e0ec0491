/*
 * Builds a share image of the current puzzle and hands it to Android's share sheet. Capture fills
 * the screenshot sprite, title and aim labels from the current level data and sets the camera
 * background. It then starts a coroutine that renders this camera into a temporary texture and
 * writes the pixels as a PNG to GameManager.ScreenShotFilePath. The coroutine sets a flag, and
 * Update reads that flag on a later frame to launch a send intent pointing at the file. The
 * capturing flag blocks a second capture while one is running.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class AskAFriendSetup : MonoBehaviour {
	public Image LevelScreenShot;
	public TMPro.TextMeshPro PuzzleName;
	public TMPro.TextMeshPro PuzzleAim;
	
	/// <summary>
	/// Set when Capture starts the coroutine and cleared when the coroutine finishes, so repeated
	/// calls do nothing until the file is written.
	/// </summary>
	private bool capturing;
	/// <summary>
	/// Handoff from the coroutine to Update, so the share intent starts only after the PNG exists.
	/// </summary>
	private bool hasNewCapture;
	
	void Start () {
	}
	
	void Update () {
		if(hasNewCapture){
			AskAFriendAndroid();
			hasNewCapture = false;
		}
	}
	
	void OnEnable () {
	}
	
	public void Capture(){
		Debug.Log("Capturing");
		
		if(capturing)
			return;
		
		if(GameManager.instance){
			capturing = true;
			
			if(LevelScreenShot){
				GameManager.instance.AskAFriend.LevelScreenShot.sprite = null;
				Texture2D levelTexture = GameManager.instance.LevelScreenshotTexture;
				LevelScreenShot.sprite = Sprite.Create(levelTexture, new Rect(0f, 0f, levelTexture.width, levelTexture.height), new Vector2(0.5f, 0.5f));
			}
			
			// This camera renders the capture below, so the share image shows the level's
			// background colour.
			camera.backgroundColor = GameManager.instance.GetCurrentLevelData().puzzleBackColor;
			
			if(PuzzleName){
				PuzzleName.text = GameManager.instance.GetCurrentLevelData().levelNumber.ToString() + ". " + GameManager.instance.GetCurrentLevelData().currentLevelName + " PUZZLE";
			}
			
			if(PuzzleAim){
				// An empty askAFriendAim falls back to the level's regular aim text.
				if(GameManager.instance.GetCurrentLevelData().askAFriendAim.Length > 0){
					PuzzleAim.text = GameManager.instance.GetCurrentLevelData().askAFriendAim;
				}else{
					PuzzleAim.text = GameManager.instance.GetCurrentLevelData().aim;
				}
			}
			
			StartCoroutine("startCapture");
		}
	}
	
	private IEnumerator startCapture(){
		// Rendering waits until the frame has finished, after the label and sprite changes made in
		// Capture.
		yield return new WaitForEndOfFrame();
		
		RenderTexture temp = RenderTexture.GetTemporary(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
		camera.targetTexture = temp;
		camera.Render();
		// ReadPixels reads from the active render texture, so temp has to be active before it is
		// called.
		RenderTexture.active = temp;
		
		// The readback uses AspectUtility's size and rect rather than the full Screen size used
		// for the render texture.
		Texture2D AskAFriendScreenshot = new Texture2D(AspectUtility.screenWidth, AspectUtility.screenHeight, TextureFormat.ARGB32, false);
		AskAFriendScreenshot.ReadPixels(AspectUtility.screenRect, 0, 0);
		AskAFriendScreenshot.Apply();
		
		// The camera goes back to rendering to screen, and the temporary texture is released
		// before encoding.
		camera.targetTexture = null;
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary(temp);
		
		byte[] bytes = AskAFriendScreenshot.EncodeToPNG();
		File.WriteAllBytes(GameManager.ScreenShotFilePath, bytes);
		
		Destroy(AskAFriendScreenshot);
		Destroy(temp);
		AskAFriendScreenshot = null;
		bytes = null;
		
		capturing = false;
		hasNewCapture = true;
	}
	
	private void AskAFriendAndroid(){
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
		intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + GameManager.ScreenShotFilePath);
		
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Help me solve a puzzle!");
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Please help me solve this Baffles Classic Puzzle! \nYou can download the app for FREE at " + GameManager.AskAFriendUrl);
		intent.Call<AndroidJavaObject>("setType", "image/png");
		
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		// The intent is wrapped in a system chooser titled Ask A Friend and launched from Unity's
		// current activity.
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Ask A Friend");
		activity.Call("startActivity", chooser);
	}
}
