/*
 * A detail screen that links to the shop or back to UISpendChickens, and fades its scroll arrows
 * by how far there is left to scroll.
 */
using UnityEngine;

public class UISpendChickensDetail : UIBase
{
	private UIScrollableVerticalLayout scrollable;
	private UISprite arrowDown;
	private UISprite arrowUp;
	
	void Start()
	{
		prepareUI();
	}
	
	public override void prepareUI()
	{
		
	}
	
	/// <summary>
	/// Each arrow's alpha is its remaining scroll distance divided by 400, clamped to 0..1. After
	/// scrolling 200, the up arrow is at 0.5; with 1200 of content in an 800 view, the down arrow
	/// is also at 0.5, and it disappears at the bottom.
	/// </summary>
	void Update()
	{
		float alpha = Mathf.Clamp(Mathf.Lerp(0, 1, Mathf.Abs(scrollable.containerScrollPosition) / 400), 0, 1 );
		arrowUp.color = new Color( 1, 1, 1, alpha );
		alpha = Mathf.Clamp(Mathf.Lerp(0, 1, ((scrollable.containerContentHeight - scrollable.height) - Mathf.Abs(scrollable.containerScrollPosition)) / 400), 0, 1 );
		arrowDown.color = new Color( 1, 1, 1, alpha );	
	}
	
	public void onPressedButtonShop( UIButton sender )
	{
		navCtlr.navigateTo( typeof(UIShop) );
		Debug.Log( System.Reflection.MethodBase.GetCurrentMethod().Name + " called!" );
	}
	
	public void onPressedButtonBack( UIButton sender )
	{
		navCtlr.navigateTo( typeof(UISpendChickens) );
		Debug.Log( System.Reflection.MethodBase.GetCurrentMethod().Name + " called!" );
	}
}
