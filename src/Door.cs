/*
 * Implements a clickable door. A click counts only if both press and release land on the door
 * without the cursor leaving it, and, when a game manager exists, only in the level state. Opening
 * hides the closed door, shows the open door and its contents, hides the label and tells the
 * DoorPuzzle which door was chosen. Once the puzzle records a pick, OpenDoor returns at once, so
 * no door opens or closes after that.
 */
using UnityEngine;

public class Door : MonoBehaviour 
{
	public string doorText = "THIS IS A DOOR";
	public GameObject openDoor;
	public GameObject doorContents;
	public TMPro.TextMeshPro text;
	public bool correctDoor = false;
	
	public GUIStyle doorStyle;
	
	private bool _clicked = false;
	
	private float _doorOpenedStartTime = 0;
	
	private GUIStyle _doorTextStyle;
	private DoorPuzzle _puzzle;
	
	public void OnMouseDown()
	{
		if(GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level)
		  return;
		_clicked = true;
	}
	
	public void OnMouseUpAsButton()
	{
		if(_clicked == false)
			return;
		
		// The closed door's renderer being on means the door is still shut.
		if (renderer.enabled)
		{
			OpenDoor(true);
		}
		_clicked = false;
	}
	
	public void OnMouseExit()
	{
		_clicked = false;
	}
	
	private void OpenDoor(bool open)
	{
		// The guard blocks closing as well as opening.
		if(_puzzle && _puzzle._picked) return;
		
		openDoor.renderer.enabled = open;
		doorContents.renderer.enabled = open;
		renderer.enabled = !open;
		
		if(open)
		{	
			_puzzle.CheckSolution(this);
			if(audio)
				audio.Play();
			if(text)
				text.gameObject.SetActive(false);
		}
	}
	
	void Start()
	{
		_doorTextStyle = new GUIStyle();
		_doorTextStyle.alignment = TextAnchor.UpperCenter;
		
		// This runs before _puzzle is assigned. With open false, the branch that uses _puzzle is
		// not reached, so the door simply starts closed.
		OpenDoor(false);
		_puzzle = FindObjectOfType(typeof(DoorPuzzle)) as DoorPuzzle;
	}
	
	void Update()
	{
		// A start time of zero means no auto-close timer is running.
		if(_doorOpenedStartTime != 0)
		{
			if(Time.time - _doorOpenedStartTime > 5.0f)
			{
				OpenDoor(false);
				_doorOpenedStartTime = 0;
			}
		}
	}
}
