/*
 * Pops up an image with an optional caption inside a border that carries a button. Show loads the
 * sprite, sizes it to 560 units tall, shrinks everything to scale 0 and makes the text
 * transparent. Update then grows the image, border and button back to full scale while fading them
 * in, resizes the border around image and caption on each such frame, and fades the caption in
 * once the scale passes 0.99.
 */
using UnityEngine;

public class UIImageView : MonoBehaviour {

	public GameObject _Image;
	public TMPro.TextMeshPro _Text;
	public GameObject _Border;
	public GameObject _Button;
	
	private Sprite _nextSprite;
	
	private float currentVel = 0.0f, currentAlpha = 0.0f;
	
	// Use this for pre initialization
	void  Awake(){
		
	}
	
	// Use this for initialization
	void  Start () {
		
		hide ();

	}
	
	// Update is called once per frame
	void  Update () {
		if(_Image.transform.localScale.x<1.0f){
			
			// Eases the scale toward 1 over about 0.05 s; the same value drives the alpha of
			// border, image and button.
			float a = Mathf.SmoothDamp(_Image.transform.localScale.x, 1.0f, ref currentVel, 0.05f);
			setScale(new Vector3(a,a,a));
			
			float newW = 0.0f;
			float newH = 200.0f;
			
			float minH = 20.0f;
			float insetH = 40.0f;
			
			newW = _Text.preferredWidth;
			// Border width follows the wider of caption and image; a wider image also fixes the
			// text container width at 800.
			if(_Image.transform.GetComponent<RectTransform>().sizeDelta.x>newW){
				newW = _Image.transform.GetComponent<RectTransform>().sizeDelta.x;
				_Text.textContainer.width = 800.0f;
			}else{
				newW +=minH;
			}
			newH = _Image.transform.GetComponent<RectTransform>().sizeDelta.y;
			
			if(_Text.text.Length>0){
				newH+=_Text.preferredHeight;
			}else{
				// With no caption, the later +40 cancels this, so an 850x425 image with no caption
				// gives an 870x425 border.
				newH -= insetH;
			}
			
			newH=newH+insetH;
			newW+=minH;
			
			((RectTransform)_Border.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,newW );
			((RectTransform)_Border.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,newH);
			
			Vector3 btnPos = _Button.transform.localPosition;
			btnPos.x = newW/2.0f;
			// For that 870x425 border, the button sits at x = 435 and y = 212.5 + 50 = 262.5.
			btnPos.y = _Image.transform.GetComponent<RectTransform>().sizeDelta.y/2.0f+(insetH*1.25f);
			_Button.transform.localPosition = btnPos;
					
			Vector3 textPos = _Border.transform.localPosition;
			// Keeps the border's top 60 above the image's top when pivots are centred: for a
			// 425-high image with no caption, y = 212.5 - 212.5 + 60 = 60.
			textPos.y =	_Image.transform.GetComponent<RectTransform>().sizeDelta.y/2.0f-newH/2.0f + (insetH*1.5f);
			_Border.transform.localPosition = textPos;
			
			//fade in
			setImageAlpha(a,_Border);
			setImageAlpha(a,_Image);
			setImageAlpha(a,_Button);
		}else{
			setScale(Vector3.one);
		}
		
		if(_Image.transform.localScale.x>0.99f){
			float b = _Text.color.a;
			if(b<1.0f){
				b = Mathf.SmoothDamp(b, 1.0f, ref currentAlpha, 0.075f);
				setTextAlpha(b);
			}else{
				setTextAlpha(1.0f);
			}
		}
		
	}
	
	public void hide()
	{	gameObject.SetActive(false);
	}
	
	private void setScale(Vector3 scale)
	{
		_Image.transform.localScale=scale;
		_Border.transform.localScale=scale;
		_Button.transform.localScale=scale;
	}
	
	private void setTextAlpha(float alpha)
	{
		Color32 col = _Text.color;
		// Maps 0..1 to a byte, so 1.0 gives 255 and 0.5 gives 127.
		col.a = (byte)(alpha*255) ;
		_Text.color = col;
	}
	
	private void setImageAlpha(float alpha, GameObject image)
	{
		Color32 col = image.GetComponent<UnityEngine.UI.Image>().color;
		col.a = (byte)(alpha*255);
		image.GetComponent<UnityEngine.UI.Image>().color = col;
	}
	
	public void Show(Sprite sprite, string text){
		// Starting at scale 0 makes Update run its grow-and-fade branch.
		setScale(Vector3.zero);
        Debug.Log(_Image.transform.localScale.x);
		currentAlpha = 0.0f;
		
		Color32 col = _Button.GetComponent<UnityEngine.UI.Image>().color;
		col.a = 0;
		_Button.GetComponent<UnityEngine.UI.Image>().color = col;
		setTextAlpha(currentAlpha);
		
		gameObject.SetActive(true);
		
		_Text.text = text;
		_nextSprite = sprite;
		UnityEngine.UI.Image img = _Image.GetComponent<UnityEngine.UI.Image>();
		img.sprite = _nextSprite;

		img.SetNativeSize ();

		// Scales the native size so the height becomes 560; a 280x140 sprite becomes 1120x560.
		float desiredRatio = 560.0f / img.rectTransform.sizeDelta.y;
		img.rectTransform.sizeDelta *= desiredRatio;
		
		if(img.rectTransform.sizeDelta.x>1024)
		{	// over-wide  fix!
			// Anything wider than 1024 is rescaled to 850 wide with its ratio kept, so 1120x560
			// becomes 850x425.
			img.rectTransform.sizeDelta *= 850.0f /img.rectTransform.sizeDelta.x;
		}
		
		Vector3 newPos = _Text.transform.localPosition;
		newPos.y = -243.0f;
		_Text.transform.localPosition = newPos;
		
		gameObject.SetActive(true);
	}
}
