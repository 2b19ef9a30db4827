using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPGeneric : MonoBehaviour
{
	public const int GRABS_25_AMOUNT = 25;
	public const int GRABS_150_AMOUNT = 150;
	public const int GRABS_350_AMOUNT = 350;
	public const int GRABS_1000_AMOUNT = 1000;

	public const int COINS_500_AMOUNT = 500;
	public const int COINS_2000_AMOUNT = 2000;
	public const int COINS_5000_AMOUNT = 5000;

	#region Variables

	// The Amazon plugin object that can receive IAP callbacks
	[SerializeField]
	GameObject m_iap_amazon_plugin;

	#endregion

	#region Private variables

	// SUCCESS method to call when the IAP product list data is sent to us
	static Action<List<StoreKitProduct>> s_product_list_success;
	// FAILURE method to call when the IAP product list data is sent to us
	static Action<string> s_product_list_failure;

	// The list of all of the products we are allowed to request
	static List<StoreKitProduct>			s_product_list;

	// The callback mechanism always needs to be wired in, but we need to know if we actually
	// received something from the server
	enum ProductListReceivedStatus
	{
		NOT_SENT,		// The callback hasn't even been registered yet
		SENT,			// The callback has been registered but hasn't been communicated back yet
		SUCCESS,		// The request has been communicated back and was successful
		FAILURE			// The request has been communicated back and failed
	};

	// Our current status based on our callbacks
	static ProductListReceivedStatus s_product_list_received_status = ProductListReceivedStatus.NOT_SENT;

	#endregion

	#region Public Events

    public static Action<StoreKitTransaction> receiptValidationEvent;
    public static Action<string> purchaseSuccessfulEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<string> purchaseCancelledEvent;
	public static Action transactionsRestoredEvent;
	public static Action<string> transactionsRestoredFailedEvent;
    
    #endregion

    #region Private variables

	// List of product IDs
	static string[] s_product_ids;

    #endregion

	#region Constant

	public enum ValidationCode 
	{
        Validated                   = 0,
		/// <summary>
		/// Values 42000 and up are distinct failure or system-off outcomes; only 0 means Validated.
		/// </summary>
		DuplicatedReceipt			= 42000,
        Invalidated                 = 42001,
		AppleServerUnreachable 		= 42004,
		GCServerUnreacable 			= 42005,
		InvalidReceiptLength 		= 42003,
		MalformedJSON 				= 42006,		
		ForgedJSON 					= 42007,		
		ProductIdMismatch 			= 42012,
		AppleInvalidResponseCode 	= 42008,
        SystemOffValidated          = 42009,
        SystemOffInvalidated        = 42010,
        ValidationCodeParseFailed   = 42011
    };

	#endregion

	#region Public methods

	/// <summary>
	/// Register the callbacks for successful and unsuccessful
	/// product list retrieval
	/// </summary>
	/// <param name="success">Success.</param>
	/// <param name="failure">Failure.</param>
	public static void register_product_list_listeners( Action<List<StoreKitProduct>> success, Action<string> failure )
	{
		s_product_list_success		= success;
		s_product_list_failure		= failure;

		// Re-registering resets the status, so a result received before this call is no longer
		// reported as received.
		s_product_list_received_status = ProductListReceivedStatus.NOT_SENT;
	}

	#endregion
	
	#region Private methods

    static bool s_iab_has_been_inited = false;
	void Awake()
	{
		// Plugin callbacks are routed by GameObject name, so this object must be named "StoreKit"
		// before any request returns.
		gameObject.name = "StoreKit";
	}

	/// <summary>
	/// Callback from plugin when product list request has returned
	/// </summary>
	/// <param name="products">Products.</param>
	void product_list_received(List<StoreKitProduct> products)
	{
		// Successful callback
		if(products.Count > 0)
		{
			// The list is replaced, not merged, so only the most recent non-empty response is
			// kept.
			s_product_list = products;
			s_product_list_received_status = ProductListReceivedStatus.SUCCESS;

			if(s_product_list_success != null)
			{
				s_product_list_success(s_product_list);
			}
		}
		// Something went wrong
		else
		{
			// An empty list counts as a failure; the failure path below sets FAILURE again and
			// reports "Empty product list".
			s_product_list_received_status = ProductListReceivedStatus.FAILURE;
			// Raises the failure listener with a fixed message, so listeners cannot tell an empty
			// list from a plugin error by the call alone.
			product_list_received_failed("Empty product list");
		}
	}

	/// <summary>
	/// Callback from plugin when IAP product list request has failed
	/// </summary>
	/// <param name="error">Error.</param>
	void product_list_received_failed(string error)
	{
		s_product_list_received_status = ProductListReceivedStatus.FAILURE;

		// With no failure listener registered, the error is neither logged nor shown to the
		// player; only the status changes.
		if(s_product_list_failure != null)
		{
			string s = error;
			Debug.LogWarning("[IAPGeneric] Error with in-app purchase product list request - " + s);

			// Shows the raw error text to the player for 4 seconds before passing it to the
			// listener.
			NotificationTimer.create_timer_with_confirm( "NO_INFO", s, string.Empty, NotificationTimer.DontCare, 4.0f, true);	
			s_product_list_failure(error);
		}
	}

	#endregion

	#region Shop Purchases

    /// <summary>
    /// Make a purchase of the given product
    /// </summary>
    /// <param name="productId">Product identifier.</param>
	public static void purchaseProduct(string productId)
    {
		StoreKitBinding.purchaseProduct(productId, 1);
	}

	/// <summary>
	/// Restores the transactions that have already occured in the past
	/// </summary>
	public static void restoreTransactions()
	{
		StoreKitBinding.restoreCompletedTransactions();
	}

	#endregion

	#region Callback Events

    /// <summary>
    /// Called when a purchase has succeeded; passes the transaction
    /// on for receipt validation
    /// </summary>
    /// <param name="store_kit_transaction">The completed transaction</param>
    void purchaseSucceeded(StoreKitTransaction store_kit_transaction)
	{
        // A successful purchase raises only receiptValidationEvent; purchaseSuccessfulEvent is
        // never raised here.
        if (receiptValidationEvent != null)
           receiptValidationEvent(store_kit_transaction);
	}

	/// <summary>
	/// Raises the purchase cancelled event.
	/// </summary>
	void purchaseCancelled(string productId)
	{
		if(purchaseCancelledEvent != null)
			purchaseCancelledEvent(productId);
	}

	/// <summary>
	/// Raises the purchase failed event.
	/// </summary>
	void purchaseFailed(string productId)
	{
		if(purchaseFailedEvent != null)
			purchaseFailedEvent(productId);
	}

	#region Restore Transactions

	void transactionsRestored()
	{
		if(transactionsRestoredEvent != null)
			transactionsRestoredEvent();
	}

	/// <summary>
	/// Listeners get the error prefixed with "Restore error: ", never the bare plugin text.
	/// </summary>
	void transactionRestoreFailed(string error)
	{
		if(transactionsRestoredFailedEvent != null)
			transactionsRestoredFailedEvent("Restore error: " + error);
	}
	#endregion

	#endregion
}
