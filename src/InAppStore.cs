/*
 * Connects the Google billing plugin to the game: it queries product details, starts purchases,
 * consumes purchased products and credits ChickenTokens on the main thread. Purchase outcomes from
 * plugin callbacks or the Transaction* listeners are appended as "::"-joined strings to locked
 * lists, and Update drains them each frame. Draining parses each message, matches it to a catalog
 * item and raises the public events. A purchase is credited not when bought but after its consume
 * succeeds, which queues a success message; consumes run one at a time from a locked queue. Update
 * also re-queries inventory every 30 seconds until every catalog item has store details.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

// InAppStore class
public class InAppStore : MonoBehaviour
{
	// Purchase events
	public delegate void PurchaseSuccessDelegate(int purchaseAmount);
	/// <summary>
	/// Raised at most once per Update with the total token worth of the success messages drained
	/// that frame, after the tokens are added and the game is saved.
	/// </summary>
	public event PurchaseSuccessDelegate PurchaseSuccessEvent;
	
	public delegate void PurchaseRestoredDelegate(string transactionId, InAppStoreItem storeItem);
	public event PurchaseRestoredDelegate PurchaseRestoredEvent;
	
	public delegate void PurchaseFailedDelegate(InAppStoreItem storeItem, string reason);
	public event PurchaseFailedDelegate PurchaseFailedEvent;

	public delegate void PurchaseCancelledDelegate(InAppStoreItem storeItem);
	public event PurchaseCancelledDelegate PurchaseCancelledEvent;
	
	// Constants
	private const string BUNDLE_ID = "ODWramxQfmfPfuJUMwImCH38ODNQLHJ7OHhlE27Pft==";
	private const string TRANSACTIONS_DICTIONARY_NAME = "tmqmfmN+LUJPOuJ6MnJtZu7bCwI6j0qtIcxQC2JQOHX7CD96";
	
	// Private data
	private bool mRequesting = false;
	/// <summary>
	/// Seconds since the last inventory query; Update starts a new one once this reaches 30.
	/// </summary>
	private float mRequestTimer = 0.0f;
	
	/// <summary>
	/// Set by NewStoreItem when every catalog item has store details; while true, Update stops
	/// querying inventory.
	/// </summary>
	private bool mAllItemsValid = false;
	/// <summary>
	/// Starts true and is cleared only by the billing-supported callback, so no inventory query
	/// runs before billing is confirmed.
	/// </summary>
	private bool mIAPDisabled = true;
	
	private List<InAppStoreItem> mStoreItems;
	
	/// <summary>
	/// Pending outcome messages written by callbacks and drained by Update; all four lists are
	/// guarded by mPurchaseSyncObj.
	/// </summary>
	private List<string> mPurchaseSuccessList;
	private List<string> mPurchaseRestoredList;
	private List<string> mPurchaseFailedList;
	private List<string> mPurchaseCancelledList;
	private object mPurchaseSyncObj;
	
	/// <summary>
	/// FIFO of items waiting to be consumed, guarded by mConsumeSyncObj; the same item can appear
	/// more than once if its product is reported again.
	/// </summary>
	private List<InAppStoreItem> mConsumeItemList;
	/// <summary>
	/// Item whose consume is in flight; while it is non-null, Update starts no other consume.
	/// </summary>
	private InAppStoreItem mConsumingItem = null;
	/// <summary>
	/// Seconds to wait before the next consume may start; set to 5 after a consume failure.
	/// </summary>
	private float mConsumeTimer = 0.0f;
	private object mConsumeSyncObj;

	public int NumItems
	{
		get { return mStoreItems.Count; }
	}
	
	public int NumValidItems
	{
		get
		{
			return mStoreItems.FindAll( x => x.IsValid == true ).Count;
		}
	}
	
	public InAppStoreItem GetItem(int index)
	{
		// Throws ArgumentOutOfRangeException for an index outside 0..NumItems-1, unlike
		// PurchaseItem(int), which ignores such an index.
		return mStoreItems[index];
	}
	
	// Use this to find the store item with the matching item id
	public InAppStoreItem FindItemFromItemId(string itemId)
	{
		return mStoreItems.Find( x => (x.ItemId == itemId) );
	}

	// Use this to find the store item with the matching product id
	public InAppStoreItem FindItemFromProductId(string productId)
	{
		return mStoreItems.Find( x => (x.ProductId == productId) );
	}

	/// <summary>
	/// Item from the last PurchaseItem call; it is cleared when an outcome for that item is
	/// processed. It names the product in purchase-failure messages, because the plugin's failure
	/// callback carries no product id.
	/// </summary>
	public InAppStoreItem PurchasingItem
	{
		get;
		protected set;
	}
	
	///////////////////////////////////////
	//// MONOBEHAVIOR FUNCTIONS
	///////////////////////////////////////
	#region MonoBehavior
	void Start()
	{
		mPurchaseSuccessList = new List<string>();
		mPurchaseRestoredList = new List<string>();
		mPurchaseFailedList = new List<string>();
		mPurchaseCancelledList = new List<string>();
		mPurchaseSyncObj = new UnityEngine.Object();
		
		mConsumeItemList = new List<InAppStoreItem>();
		mConsumeSyncObj = new UnityEngine.Object();
		
		mStoreItems = InitInAppStoreItems.InitStoreItems();
		
		mIAPDisabled = true;
		
		// Execute an IAP request ASAP
		mRequestTimer = 9999.0f;
		
		// Paste your base64 encoded public RSA key in line below
		GoogleIAB.init( "----PUT YOUR OWN GOOGLE PUBLIC KEY HERE----" );
	}

	/// <summary>
	/// The plugin events are static, so each handler added here is removed in OnDisable; otherwise
	/// a disabled or destroyed store would keep receiving callbacks.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += IAPEvent_BillingSupported;
		GoogleIABManager.billingNotSupportedEvent += IAPEvent_BillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent += IAPEvent_QueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += IAPEvent_QueryInventoryFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += IAPEvent_PurchaseCompleteAwaitingVerification;
		GoogleIABManager.purchaseSucceededEvent += IAPEvent_PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += IAPEvent_PurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += IAPEvent_ConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += IAPEvent_ConsumePurchaseFailed;	
	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= IAPEvent_BillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= IAPEvent_BillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent -= IAPEvent_QueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= IAPEvent_QueryInventoryFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= IAPEvent_PurchaseCompleteAwaitingVerification;
		GoogleIABManager.purchaseSucceededEvent -= IAPEvent_PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= IAPEvent_PurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= IAPEvent_ConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= IAPEvent_ConsumePurchaseFailed;
	}

	void Update()
	{
		// Retries every 30 seconds while any item lacks store details; if one product id never
		// comes back from the store, queries repeat for as long as billing stays enabled.
		if(mAllItemsValid == false && mIAPDisabled == false)
		{
			mRequestTimer += Time.deltaTime;
			
			if(mRequestTimer >= 30.0f)
			{
				RequestData();
			}
		}
		
		// The lists are drained in this order each frame, so a frame's successes are handled
		// before failures queued in the same frame.
		ProcessPurchaseSuccessList();
		ProcessPurchaseRestoredList();
		ProcessPurchaseFailedList();
		ProcessPurchaseCancelledList();
		
		lock(mConsumeSyncObj)
		{
			// Only consume 1 item at a time to avoid overload
			if (mConsumeTimer > 0)
				mConsumeTimer -= Time.deltaTime;
			// Starts at most one consume per frame, and only when none is in flight and any retry
			// delay has run out. The item leaves the queue before the plugin call, so a failed
			// consume must re-add it.
			if(mConsumeTimer <= 0 && mConsumingItem == null && mConsumeItemList.Count > 0)
			{
				InAppStoreItem item = mConsumeItemList[0];
				mConsumeItemList.RemoveAt(0);
				
				ConsumeItem(item);
			}
		}
	}
	#endregion
	
	///////////////////////////////////////
	//// SUPPLEMENT FUNCTIONS
	///////////////////////////////////////
	#region Supplement functions
	void ProcessPurchaseSuccessList()
	{
		lock(mPurchaseSyncObj)
		{
			// Sums worth across messages so tokens are added and saved once; for example, messages
			// for the 100 and 400 packs credit 500 with one save and one event.
			int purchaseAmount = 0;
			foreach (String successMessage in mPurchaseSuccessList)
			{
				purchaseAmount += ProcessPurchaseSuccess(successMessage);
			}
			// Clearing inside the same lock means no message can arrive between the loop and the
			// clear and then be dropped.
			mPurchaseSuccessList.Clear();
			
			if(purchaseAmount > 0)
			{
				GameManager.instance.ChickenTokens += purchaseAmount;
				GameManager.instance.CheckForNewRevealedCards();
				GameManager.instance.saveGame();
				
				if(PurchaseSuccessEvent != null)
				{
					// Notify listener of successful purchase
					PurchaseSuccessEvent(purchaseAmount);
				}
			}
		}
	}
	
	void ProcessPurchaseRestoredList()
	{
		lock(mPurchaseSyncObj)
		{
			foreach (String restoredMessage in mPurchaseRestoredList)
			{
				ProcessPurchaseRestored(restoredMessage);
			}
			mPurchaseRestoredList.Clear();
		}
	}
	
	void ProcessPurchaseFailedList()
	{
		lock(mPurchaseSyncObj)
		{
			foreach (String failedMessage in mPurchaseFailedList)
			{
				ProcessPurchaseFailed(failedMessage);
			}
			mPurchaseFailedList.Clear();
		}
	}
	
	void ProcessPurchaseCancelledList()
	{
		lock(mPurchaseSyncObj)
		{
			foreach (String cancelledMessage in mPurchaseCancelledList)
			{
				ProcessPurchaseCancelled(cancelledMessage);
			}
			mPurchaseCancelledList.Clear();
		}
	}

	void RequestData()
	{
		Debug.Log("*** Requesting product data ***");
		mRequesting = true;
		mRequestTimer = 0.0f;
		
		// Build an array of all product ID's
		string[] ids = mStoreItems.Select( item => item.ProductId ).ToArray();
		
		GoogleIAB.queryInventory( ids );
	}

	public void PurchaseItem(int index)
	{
		if(index >= 0 && index < mStoreItems.Count)
		{
			PurchaseItem(mStoreItems[index]);
		}
	}
	
	public void PurchaseItem(InAppStoreItem item)
	{
		// Stored before the plugin call so that a later failure callback can name the product.
		PurchasingItem = item;
		
		GoogleIAB.purchaseProduct( item.ProductId );
	}
	
	void ConsumeItem(InAppStoreItem item)
	{
		// Setting this blocks further consumes until the consume succeeds or fails.
		mConsumingItem = item;
		
		GoogleIAB.consumeProduct( item.ProductId );
	}

	public void RestoreItems()
	{
		InAppStoreNativeBindings.RestoreItems();
	}
	
	/// <summary>
	/// Expects the six-field string built in IAPEvent_QueryInventorySucceeded and gives it to the
	/// first item that still lacks details and has a matching product id. Items that are already
	/// valid are skipped, so a repeated message for the same product logs a failed match.
	/// Afterwards it recomputes mAllItemsValid over the whole catalog.
	/// </summary>
	public void NewStoreItem(string message)
	{
		bool bFoundMatch = false;
		foreach(InAppStoreItem item in mStoreItems)
		{
			if(item.IsValid == false && item.SetItemDetails(message) == true)
			{
				Debug.Log(string.Format("NewStoreItem: id = {0}, title = {1}, price = {2}, currency = {3}, fmtPrice = {4}, description = {5}",
					item.ProductId, item.Title, item.Price, item.CurrencyCode, item.FormattedPrice, item.Description));
				
				bFoundMatch = true;
				break;
			}
		}
		
		if(bFoundMatch == false)
		{
			Debug.Log(string.Format("NewStoreItem: Failed to find item {0}", message));
		}
		
		bool bAllValid = true;
		foreach(InAppStoreItem item in mStoreItems)
		{
			if(item.IsValid == false)
			{
				bAllValid = false;
				break;
			}
		}
		
		mAllItemsValid = bAllValid;
	}
	
	int ProcessPurchaseSuccess(string purchase)
	{
		int worth = 0;
		
		// Expects transactionId::productId::quantity, and any other field count yields worth 0.
		// Quantity is only logged: each message credits the item's Worth once.
		string[] items = purchase.Split(new string[] { "::" }, StringSplitOptions.None);
		if(items.Length == 3)
		{
			string transactionId = items[0];
			string productId = items[1];
			string quantity = items[2];
			
			Debug.Log(string.Format("ProcessPurchaseSuccess: transactionId = {0}, id = {1}, quantity = {2}", transactionId, productId, quantity));
			
			InAppStoreItem storeItem = FindItemFromProductId(productId);
			if(storeItem != null)
			{
				if(storeItem == PurchasingItem)
				{
					PurchasingItem = null;
				}
				
				worth = storeItem.Worth;
				
				GameManager.instance.ShopPurchaseCount++;
				// ShopPurchaseCount is incremented first, so both events log the new count; the
				// third purchase, for example, logs Purchase3.
				GameManager.AnalyticsLogShopTransaction(transactionId, storeItem.ItemId, storeItem.ProductId, storeItem.Price, storeItem.CurrencyCode);
				GameManager.AnalyticsLogEvent("Purchase", storeItem.AnalyticsId, GameManager.AnalyticsPrevScreen, GameManager.instance.ShopPurchaseCount);
				GameManager.AnalyticsLogEvent("Purchase", string.Format("Purchase{0}", GameManager.instance.ShopPurchaseCount), storeItem.AnalyticsId, 0);
			}
			else
			{
				Debug.Log(string.Format("ERROR: Couldn't find store item {0}", productId));
			}
		}
		
		return worth;
	}
	
	void ProcessPurchaseRestored(string purchase)
	{
		string[] items = purchase.Split(new string[] { "::" }, StringSplitOptions.None);
		if(items.Length == 3)
		{
			string transactionId = items[0];
			string productId = items[1];
			string quantity = items[2];
			
			Debug.Log(string.Format("ProcessPurchaseRestored: transactionId = {0}, id = {1}, quantity = {2}", transactionId, productId, quantity));
			
			InAppStoreItem storeItem = FindItemFromProductId(productId);
			if(storeItem != null)
			{
				if(storeItem == PurchasingItem)
				{
					PurchasingItem = null;
				}
				
				if(PurchaseRestoredEvent != null)
				{
					// Notify listener of restored purchase
					PurchaseRestoredEvent(transactionId, storeItem);
				}
			}
			else
			{
				Debug.Log(string.Format("ERROR: Couldn't find store item {0}", productId));
			}
		}
	}
	
	void ProcessPurchaseFailed(string purchase)
	{
		string[] items = purchase.Split(new string[] { "::" }, StringSplitOptions.None);
		// Expects productId::reason; a reason containing "::" gives more than two fields, and the
		// message is dropped without an event.
		if(items.Length == 2)
		{
			string productId = items[0];
			string reason = items[1];

			Debug.Log(string.Format("ProcessPurchaseFailed: id = {0}, reason = {1}", productId, reason));

			// The "unknown" product id from IAPEvent_PurchaseFailed matches no item, so that
			// failure is only logged and PurchaseFailedEvent is not raised.
			InAppStoreItem storeItem = FindItemFromProductId(productId);
			if(storeItem != null)
			{
				if(storeItem == PurchasingItem)
				{
					PurchasingItem = null;
				}
				
				if(PurchaseFailedEvent != null)
				{
					// Notify listener of failed purchase
					PurchaseFailedEvent(storeItem, reason);
				}
			}
			else
			{
				Debug.Log(string.Format("ERROR: Couldn't find store item {0}", productId));
			}
		}
	}

	void ProcessPurchaseCancelled(string purchase)
	{
		// The whole message is the product id; it is not split into fields.
		string productId = purchase;
		
		Debug.Log(string.Format("ProcessPurchaseCancelled: id = {0}", productId));
		
		InAppStoreItem storeItem = FindItemFromProductId(productId);
		if(storeItem != null)
		{
			if(storeItem == PurchasingItem)
			{
				PurchasingItem = null;
			}
			
			if(PurchaseCancelledEvent != null)
			{
				// Notify listener of cancelled purchase
				PurchaseCancelledEvent(storeItem);
			}
		}
		else
		{
			Debug.Log(string.Format("ERROR: Couldn't find store item {0}", productId));
		}
	}
	
	// External Listeners
	public void TransactionPurchased(string message)
	{
		// Called from outside this class; each Transaction* listener only queues the raw message
		// under the lock for Update to process.
		lock(mPurchaseSyncObj)
		{
			mPurchaseSuccessList.Add(message);
		}
	}
	
	public void TransactionRestored(string message)
	{
		lock(mPurchaseSyncObj)
		{
			mPurchaseRestoredList.Add(message);
		}
	}
	
	public void TransactionCancelled(string message)
	{
		lock(mPurchaseSyncObj)
		{
			mPurchaseCancelledList.Add(message);
		}
	}
	
	public void TransactionFailed(string message)
	{
		lock(mPurchaseSyncObj)
		{
			mPurchaseFailedList.Add(message);
		}
	}
	
	public void RequestDataComplete(string message)
	{
		Debug.Log(string.Format("InAppStore:RequestDataComplete: message is {0}", message));
		mRequesting = false;
	}
	
	public void RestoreFailed(string message)
	{
		Debug.Log(string.Format("InAppStore:RestoreFailed: message is {0}", message));
	}
	
	public void RestoreFinished(string message)
	{
		Debug.Log(string.Format("InAppStore:RestoreFinished: message is {0}", message));
	}

	/// <summary>
	/// Returns false and queues nothing if the product id is not in the catalog.
	/// </summary>
	bool AddToConsumeList(string productId)
	{
		InAppStoreItem item = null;
		
		lock(mConsumeSyncObj)
		{
			item = FindItemFromProductId(productId);
			if(item != null)
			{
				mConsumeItemList.Add(item);
			}
		}
		
		return (item != null);
	}
	#endregion
	
	///////////////////////////////////////
	//// getting called from GoogleIABManager
	///////////////////////////////////////
	#region Android events
	// Billing is supported on the device
	void IAPEvent_BillingSupported()
	{
		Debug.Log("billingSupportedEvent");
		mIAPDisabled = false;
	}

	// Billing isn't supported on the device
	void IAPEvent_BillingNotSupported( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
		mIAPDisabled = true;
	}

	// Products were successfully fetched
	void IAPEvent_QueryInventorySucceeded( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		foreach(GoogleSkuInfo o in skus)
		{
			// Converts micro-units to currency units; for example, 990000 micros gives 0.99, which
			// is written with two decimals as the fourth field.
			double priceValue = o.priceAmountMicros / 1000000.0d;
			// A title or description containing "::" produces more than six fields, so
			// SetItemDetails rejects that message.
			NewStoreItem( string.Format("{0}::{1}::{2}::{3:0.00}::{4}::{5}",
			             o.productId, o.title, o.description,
			             priceValue, o.priceCurrencyCode, o.price) );
		}
		
		// Check for products that haven't been properly consumed
		foreach(GooglePurchase o in purchases)
		{
			// Purchases that the inventory still reports as owned are queued for consume, so they
			// are credited through the normal consume-success path.
			AddToConsumeList( o.productId );
		}
	}

	// Fetching products failed
	void IAPEvent_QueryInventoryFailed( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}

	// Purchase complete, can't consume until server verifies
	void IAPEvent_PurchaseCompleteAwaitingVerification( string purchaseData, string signature )
	{
		// Do nothing
	}

	// Purchase succeeded
	void IAPEvent_PurchaseSucceeded( GooglePurchase purchase )
	{
		// No tokens are credited here: the product is queued for consume and credited only after
		// the consume succeeds.
		AddToConsumeList( purchase.productId );
	}

	// Purchase failed
	void IAPEvent_PurchaseFailed( string error, int response )
	{
		string purchaseId = PurchasingItem == null ? "unknown" : PurchasingItem.ProductId;
		lock(mPurchaseSyncObj)
		{
			mPurchaseFailedList.Add(String.Format("{0}::{1}", purchaseId, error));
		}
	}

	// Purchase consumed successfully
	void IAPEvent_ConsumePurchaseSucceeded( GooglePurchase purchase )
	{
		mConsumingItem = null;
		
		lock(mPurchaseSyncObj)
		{
			// Builds the three-field success message from the plugin's order id, with quantity
			// fixed at 1.
			mPurchaseSuccessList.Add(String.Format("{0}::{1}::{2}", purchase.orderId, purchase.productId, 1));
		}
	}

	// Purchase failed to consume
	void IAPEvent_ConsumePurchaseFailed( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		// Read before mConsumingItem is cleared so the failure message can name the product.
		string purchaseId = mConsumingItem == null ? "unknown" : mConsumingItem.ProductId;
		
		lock(mConsumeSyncObj)
		{
			if(mConsumingItem != null)
			{
				// Requeue for consuming
				mConsumeTimer = 5.0f;
				// Re-added at the back of the queue, so other queued items go first once the
				// 5-second delay has passed.
				mConsumeItemList.Add(mConsumingItem);
			}
			mConsumingItem = null;
		}
		
		lock(mPurchaseSyncObj)
		{
			// Also reported as a failed purchase, even though the item is retried and may be
			// credited later.
			mPurchaseFailedList.Add(String.Format("{0}::{1}", purchaseId, error));
		}
	}
	#endregion
}
