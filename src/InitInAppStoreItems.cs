/*
 * Builds the fixed catalog of five items, each pairing an item id, a store product id, an
 * analytics label and the number of tokens credited per purchase; InAppStore calls this once in
 * Start and searches the returned list for every lookup.
 */
using System.Collections.Generic;

public class InitInAppStoreItems
{
	// This function should only be called once at startup
	public static List<InAppStoreItem> InitStoreItems()
	{
		List<InAppStoreItem> storeItems = new List<InAppStoreItem>();
		
		// Add in your store items here
		storeItems.Add(new InAppStoreItem("ChickenPack1", "com.talraro.classicpuzzle.chickenpack1", "100 Chicken pack", 100));
		storeItems.Add(new InAppStoreItem("ChickenPack2", "com.talraro.classicpuzzle.chickenpack2", "400 Chicken pack", 400));
		storeItems.Add(new InAppStoreItem("ChickenPack3", "com.talraro.classicpuzzle.chickenpack3", "1000 Chicken pack", 1000));
		storeItems.Add(new InAppStoreItem("ChickenPack4", "com.talraro.classicpuzzle.chickenpack4", "2000 Chicken pack", 2000));
		storeItems.Add(new InAppStoreItem("ChickenPack7", "com.talraro.classicpuzzle.chickenpack7", "5000 Chicken pack", 5000));

		return storeItems;
	}
}
