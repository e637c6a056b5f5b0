using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Sells the single "unlock_game" product through Google Play billing or Amazon IAP. The store is
/// chosen once in Start and the matching listener set is used until removeAllListeners.
/// </summary>
[Serializable]
public class iapControl : MonoBehaviour
{

	public UILocalize iapLabel;
	public UILabel iapLabelText;
	public matchControlScript matchController;
	 
	private bool iosCanMakePayments;

	
	
	public string[] skus;
	private bool isAmazonKindle;
	private bool androidBillingSupported;
	private bool kindleBillingSupported;
	
	public iapControl() : base()
	{
	}

	public virtual void Start ()
	{
		// The skus array must already have at least one element. Both stores are queried with the
		// whole array, but only index 0 is bought.
		skus[0] = "unlock_game";

		// Only the exact value 12345 selects Kindle. A missing key reads as 0, so it falls through
		// to Google Play.
		if (PlayerPrefs.GetInt("isKindle") == 12345)
			isAmazonKindle = true;

		if(!isAmazonKindle)
		{
			// Initialize the Google Play Billing system
			GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
					
			// All the 'default' events that you can hook into
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		}

		else
		{
			// Initiate the Item Data request to get the game catalog to check afterwards
			// if there are errors, or which items are unavailable
			AmazonIAP.initiateItemDataRequest(skus);
			
			// Listen to all the events related to item data
			AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
			AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
			
			// Listen to all the events related to in app purchasing
			AmazonIAPManager.purchaseFailedEvent += purchaseFailedEventKindle;
			AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEventKindle;
			
			// Listen to all the events related to purchase updates
			AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
			AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
			
			// Listen to all the events related to changes and initializations
			// of the Kindle IAP service
			AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
			AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
		}

	}


	public virtual void purchaseInAppProduct()
	{
		// Change the UI Label to let the player know that I'm 
		// processing the bill. At the End, this UI Label Text
		// should change to display the result of the transaction
		iapLabel.key = "processing".ToString();

		iapLabel.Localize();

		// The billing flags start false and are set only by store callbacks. A purchase tried
		// before those arrive shows "purchase.checkSetting" instead of buying.
		if (!isAmazonKindle)
		{
			/*---Android IAP-----*/
			// Check if the billling services are supported (since we have asked for their
			// availability before, we will get a asnswer almost immediately)
			if (androidBillingSupported)
				GoogleIAB.purchaseProduct("unlock_game");
			
			else
			{
				// The coroutine waits before clearing, so the message set below stays visible for
				// about 3 seconds.
				StartCoroutine(clearText());
				iapLabel.key = "purchase.checkSetting".ToString();
				iapLabel.Localize();
			}
		}

		else
		{
			/*---Amazon Kindle IAP-----*/
			// Check if the billling services are supported (since we have asked for their
			// availability before, we will get a asnswer almost immediately)
			// Initiate a purchase request
			if (kindleBillingSupported)
				AmazonIAP.initiatePurchaseRequest(skus[0]);
			
			else
			{
				StartCoroutine(clearText());
				iapLabel.key = "purchase.checkSetting".ToString();
				iapLabel.Localize();
			}
		}
	}





	#region Android
	public virtual void billingSupportedEvent()
	{
		androidBillingSupported = true;
		// Inventory is requested only once billing is confirmed. The succeeded handler ignores the
		// result.
		GoogleIAB.queryInventory (skus);
	}
	


	public virtual void billingNotSupportedEvent( string error )
	{
		androidBillingSupported = false;
	}
	

	public virtual void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skusAvailable )
	{
	}
	
	
	public virtual void purchaseCompleteAwaitingVerificationEvent()
	{
		//we don't use this functionality
	}
	
	
	public virtual void queryInventoryFailedEvent( string error )
	{
	}
	
	
	public virtual void purchaseSucceededEvent( GooglePurchase purchase )
	{
		StartCoroutine(clearText());
		
		iapLabel.key = "purchase.success".ToString();
		iapLabel.Localize();
		
		unlockGame();
	}
	
	
	public virtual void purchaseFailedEvent( string errorMessage )
	{
		StartCoroutine(clearText());
		
		iapLabel.key = "purchase.fail".ToString();
		iapLabel.Localize();
	}
	
	
	public virtual void consumePurchaseSucceededEvent()
	{
	}
	
	
	public virtual void consumePurchaseFailedEvent()
	{
		//we don't use this functionality
	}
	#endregion


	#region Amazon Kindle
	public virtual void itemDataRequestFailedEvent()
	{
	}


	// When the app's item data request has been answered by the Kindle service
	public virtual void itemDataRequestFinishedEvent( List<string> unavailableSkus, List<AmazonItem> availableItems )
	{
	}

	public virtual void purchaseFailedEventKindle( string errorMessage )
	{
		StartCoroutine(clearText());
		
		iapLabel.key = "purchase.fail".ToString();
		iapLabel.Localize();
	}
	
	
	public virtual void purchaseSuccessfulEventKindle( AmazonReceipt receipt )
	{
		StartCoroutine(clearText());
		
		iapLabel.key = "purchase.success".ToString();
		iapLabel.Localize();
		
		unlockGame();
	}
	
	
	public virtual void purchaseUpdatesRequestFailedEvent()
	{
	}
	
	public virtual void purchaseUpdatesRequestSuccessfulEvent( List<string> revokedSkus, List<AmazonReceipt> receipts )
	{
	}
	
	public virtual void onSdkAvailableEvent( bool isTestMode )
	{
		// This is the only place the Kindle flag is set, and it is never reset to false.
		kindleBillingSupported = true;
	}
		
	public virtual void onGetUserIdResponseEvent( string userId )
	{
	}

	#endregion






	/// <summary>
	/// Every call clears the label 3 seconds after it starts. With overlapping calls, an earlier
	/// coroutine can clear a newer message before its own 3 seconds are up.
	/// </summary>
	public virtual IEnumerator clearText()
	{
		yield return new WaitForSeconds(3);
		iapLabelText.text = string.Empty.ToString();

		iapLabel.key = string.Empty.ToString();
		iapLabel.Localize();
	}
	
	
	public virtual void unlockGame()
	{
		PlayerPrefs.SetInt("isGameUnlocked", 123456789);

		PlayerPrefs.SetInt("useUpsellAd", 11111);

		// Both keys are saved before the app is unlocked, so the unlock persists even if the app
		// closes right after.
		PlayerPrefs.Save();

		matchController.unlockApp();
	}
	
	
	/// <summary>
	/// This branches on the same flag as Start and removes only the listeners that were added. The
	/// flag must not change between the two calls.
	/// </summary>
	public virtual void removeAllListeners()
	{
		if(!isAmazonKindle)
		{
			//Remove listeners for Android
			GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		}
		
		else
		{
			//Remove listeners for Kindle
			AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
			AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
			
			AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEventKindle;
			AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEventKindle;
			
			AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
			AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
			
			AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
			AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
		}
	}
}
