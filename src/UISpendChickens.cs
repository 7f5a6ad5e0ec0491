/*
 * A menu screen with one handler per button. Shop opens UIShop; puzzle pack, wagers and goodies
 * all open UISpendChickensDetail; back returns to UIOptions. Each handler logs its own method name
 * after navigating.
 */
using UnityEngine;

public class UISpendChickens : UIBase
{
	void Start()
	{
		prepareUI();
	}
	
	public override void prepareUI()
	{
		
	}
	
	void Update()
	{
	
	}

	public void onPressedButtonShop( UIButton sender )
	{
		navCtlr.navigateTo( typeof(UIShop) );
		Debug.Log( System.Reflection.MethodBase.GetCurrentMethod().Name + " called!" );
	}

	public void onPressedButtonPuzzlePack( UIButton sender )
	{
		navCtlr.navigateTo( typeof(UISpendChickensDetail) );
		Debug.Log( System.Reflection.MethodBase.GetCurrentMethod().Name + " called!" );
	}

	public void onPressedButtonWagers( UIButton sender )
	{
		navCtlr.navigateTo( typeof(UISpendChickensDetail) );
		Debug.Log( System.Reflection.MethodBase.GetCurrentMethod().Name + " called!" );
	}

	public void onPressedButtonGoodies( UIButton sender )
	{
		navCtlr.navigateTo( typeof(UISpendChickensDetail) );
		Debug.Log( System.Reflection.MethodBase.GetCurrentMethod().Name + " called!" );
	}

	public void onPressedButtonBack( UIButton sender )
	{
		navCtlr.navigateTo( typeof(UIOptions) );
		Debug.Log( System.Reflection.MethodBase.GetCurrentMethod().Name + " called!" );
	}
}
