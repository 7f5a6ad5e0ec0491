/*
 * Shows its sprite in the child Mask/Image and, on Show, passes the sprite and caption to a
 * UIImageView on a sibling named ImageRoot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThumbnailRoot : MonoBehaviour {
	private UIImageView _view;
	public Sprite _sprite;
	public string _text;
	private Image _Image;
	
	void Awake () {
		// _view stays null when the parent has no ImageRoot child.
		_view = transform.parent.FindChild("ImageRoot") ? transform.parent.FindChild("ImageRoot").GetComponent<UIImageView>() : null;
		_Image = transform.FindChild("Mask/Image").GetComponent<Image>();
		
		if(_Image){
			_Image.sprite = _sprite;
		}
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void Show(){
		_view.Show(_sprite, _text);
	}
}
