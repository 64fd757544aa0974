/*
 * Handles Google Play billing for a "remove ads" product through the Prime31 GoogleIAB plugin. The
 * "RestorePurchase" and "PurchaseItem" notifications each start an inventory query. The shared
 * isRestore flag and productID field then decide how QueryInventorySucceededEvent treats the
 * result. In purchase mode an already owned product gets an alert, and when there are no past
 * purchases a new purchase is started. In restore mode, finding "but.removeads" replays
 * purchaseSucceeded, which stores the RemoveAds preference and returns to the "Setting" layer.
 */
using UnityEngine;
using System.Collections.Generic;

using Prime31;
using IxlaVel.Gaming.Engine;

public class GoogleInApps : MonoBehaviour 
{
/// <summary>
/// Product requested by PurchaseItem; set to null when there is no connection.
/// </summary>
private string productID;
/// <summary>
/// True from RestorePurchase until the inventory result arrives; it picks the restore or purchase
/// branch of the query callbacks.
/// </summary>
private bool isRestore;

	void Awake()
	{
	     	NotificationCentre.AddObserver(this,"RestorePurchase");
	  		NotificationCentre.AddObserver(this,"PurchaseItem");		
		    isRestore = false;

         GoogleIAB.init( "YOUR_GOOGLE_PLAY_PUBLIC_KEY" ); 
	}

	// Listen to events from the GoogleIABManager so we can start up billing
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;		
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// Mirrors OnEnable, so a disabled object stops receiving the static billing events.
	/// </summary>
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
	}
    public void RestorePurchase() 
    {
		// With no connection no query is made, so the progress dialog is closed here because no
		// callback will close it.
		if(!GameEngine.IsInternetConnection()){
			EtceteraAndroid.hideProgressDialog();
			productID = null;
			return;
		}
		isRestore = true;
		// The result arrives in QueryInventorySucceededEvent or QueryInventoryFailedEvent.
		GoogleIAB.queryInventory(GS.InAppIDs);
    }  

	public void PurchaseItem(string str) 
    {
		Utils.logObject(str);
		if(!GameEngine.IsInternetConnection()){
			EtceteraAndroid.hideProgressDialog();
			productID = null;
			return;
		}
		productID = str;
		isRestore = false;
		GoogleIAB.queryInventory( GS.InAppIDs );
    }

    /// <summary>
    /// Shared by live purchases and restores. Only "but.removeads" changes state; any other id just
    /// closes the dialog and switches the layer.
    /// </summary>
    private void purchaseSucceeded( string data )
	{
		Debug.Log("MainMenu - purchased product: " + data);
		switch(data){
		case "but.removeads":
			PlayerPrefs.SetInt("RemoveAds",1);
			Debug.Log("RemoveAds Done");
			EtceteraAndroid.showAlert( "Purchase Successful", "Ads have been removed successfully", "OK!" ); 
			break;
		}
		EtceteraAndroid.hideProgressDialog();
		GameEngine.CurrentLayer = "Setting";
    }

    #region Billing Events
    private void BillingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}

	private void BillingNotSupportedEvent( string error )
	{
	 
		Debug.Log( "billingNotSupportedEvent: " + error );
	}

	// called after we check inventory. All available skus (that we GoogleIAB.init with) will be passed back (purchased or not) so we can handle an initial purchase state.
	void QueryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{  
		EtceteraAndroid.hideProgressDialog();
		Utils.logObject( purchases );
		Utils.logObject( skus );
		
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		// Lists still null after the log above are ignored.
		if(purchases==null || skus ==null)
			return;
		
		if(!isRestore){
			// A new purchase starts only when the player owns nothing at all. If productID matches
			// an owned purchase, an alert is shown and the method returns.
			if(purchases.Count>0) 
			{
				for(int i=0; i< purchases.Count; i++){
					if(productID == purchases[i].productId){
						switch(productID){
						case "but.removeads":
							EtceteraAndroid.showAlert( "Remove Ads", "Product is already purchased.", "OK!" );
							break;
						}
						return;
					}
				}
			}else{
				GoogleIAB.purchaseProduct(productID);
			}
		}else{
			// Restore only looks for "but.removeads" and skips null entries.
			bool hasRemoveAds = false;
			for(int i=0; i< purchases.Count; i++){
				if(purchases[i] != null && purchases[i].productId == "but.removeads"){
					hasRemoveAds = true;
					break;
				}
			}
			if(hasRemoveAds) 
			{
				purchaseSucceeded("but.removeads");
				// Cleared on both branches so the next query is treated as a purchase again.
				isRestore = false;
				EtceteraAndroid.showAlert( "Restore Successful", "All your previous purchases are restored.", "OK!" );
			}else {
				isRestore = false;
				EtceteraAndroid.showAlert( "Restore Successful", "You have nothing to restore.", "OK!" );
			}
		}
	}


	void QueryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		// If the query fails in purchase mode, the purchase goes ahead without the ownership
		// check.
		if(!isRestore){
			GoogleIAB.purchaseProduct(productID);
		}else{
			EtceteraAndroid.showAlert( "Restore Failed", "Try after some time.", "OK!" );
		}
		GameEngine.CurrentLayer = "Setting";
	}


#pragma warning disable
	void PurchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}


	void PurchaseSucceededEvent( GooglePurchase purchase )
	{ 
		EtceteraAndroid.hideProgressDialog();
		Debug.Log( "PurchaseSucceededEvent-->" + purchase.productId );
		// Closes the dialog, then applies the purchased id through the shared handler.
		purchaseSucceeded(purchase.productId);
	}


	void PurchaseFailedEvent( string error ,int responseCode)
	{
		Debug.Log( "MainMenu - purchase failed with error: " + error + " Value: "+responseCode);
		GameEngine.CurrentLayer = "Setting";
	}


	void ConsumePurchaseSucceededEvent( GooglePurchase purchase )
	{ 
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase.productId );
	}


	void ConsumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
    #endregion


}
