using UnityEngine;

public class UIPuzzleHintCloseButton : MonoBehaviour {
	private UIPuzzleHint _hint;
	// Use this for initialization
	void Start () {
		// The button must sit exactly three levels below the UIPuzzleHint object.
		_hint = transform.parent.parent.parent.GetComponent<UIPuzzleHint>();
	}
	
	public void OnMouseUpAsButton() {
		Debug.Log(_hint);
		_hint.Hide();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
