/*
 * Turns the UI raycaster on only while GameManager is in the level state, and leaves it on when no
 * GameManager exists. Awake takes the raycaster from this object if none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableRaycastWhenNotPlaying : MonoBehaviour {
	public GraphicRaycaster rayCaster;
	// Use this for initialization
	void Awake () {
		if(rayCaster == null){
			rayCaster = GetComponent<GraphicRaycaster>();
		}	
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(rayCaster != null){
			if(GameManager.instance){
				rayCaster.enabled = (GameManager.instance.gameState == GameManager.GameState.GameState_Level);
			}else{
				rayCaster.enabled = true;
			}

		}
	}
}
