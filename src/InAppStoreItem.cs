/*
 * Holds one catalog entry: fixed ids and token worth from the constructor, plus store details
 * filled in later from a six-field "::"-joined message. SetItemDetails accepts a message only when
 * its first field equals ProductId, and then marks the item valid.
 */
using UnityEngine;
using System;

public class InAppStoreItem
{
	// Constructor
	public InAppStoreItem(string itemId, string productId, string analyticsId, int worth)
	{
		ItemId = itemId;
		ProductId = productId;
		AnalyticsId = analyticsId;
		Worth = worth;
	}
	
	// Public properties
	public string ItemId
	{
		get;
		protected set;
	}
	public string ProductId
	{
		get;
		protected set;
	}
	public string AnalyticsId
	{
		get;
		protected set;
	}
	public int Worth
	{
		get;
		protected set;
	}
	
	public bool IsValid
	{
		get;
		protected set;
	}
	public string Title
	{
		get;
		protected set;
	}
	public string Description
	{
		get;
		protected set;
	}
	public string CurrencyCode
	{
		get;
		protected set;
	}
	public double Price
	{
		get;
		protected set;
	}
	public string FormattedPrice
	{
		get;
		protected set;
	}
	
	// Data access functions
	public bool SetItemDetails(string msgString)
	{
		bool bMatch = false;
		string[] items = msgString.Split(new string[] { "::" }, StringSplitOptions.None);
		if(items.Length == 6)
		{
			string productId = items[0];
			string title = items[1];
			string description = items[2];
			string priceStr = items[3];
			string currencyCode = items[4];
			string fmtPrice = items[5];
			
			if(productId == ProductId)
			{
				Title = title;
				Description = description;
				FormattedPrice = fmtPrice;
				CurrencyCode = currencyCode;
				
				double tempPrice;
				// If the price text does not parse, Price keeps its earlier value (0 for a new
				// item), but the item is still marked valid.
				if(Double.TryParse(priceStr, out tempPrice) == true)
				{
					Price = tempPrice;
				}
				
				IsValid = true;
				bMatch = true;
			}
		}
		
		return bMatch;
	}
}
