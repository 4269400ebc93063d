/*
 * Runs in-app coin-pack purchases through OpenIAB on the Google Play store. Start maps the three
 * coin SKUs and calls OpenIAB.init; the billing-supported callback then marks the component ready
 * and queries the inventory, and that handler consumes any coin packs still owned. PurchaseCall
 * starts a purchase only once billing is ready. The purchase-success handler adds the pack's coins
 * to AppController.Totalscoins, hides the purchase dialogue and consumes the purchase. Callbacks
 * arrive as static OpenIABEventManager events, subscribed only while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;

public partial class InAppBtn : MonoBehaviour
{

		private const string SKU = "sku";

		/// <summary>
		/// Each SKU string is used both as the store product id in the mapSku calls and as a case
		/// label in purchaseSucceededEvent.
		/// </summary>
		public const string SKU_10K ="coins_10k";
		public const string SKU_30K = "coins_30k";
		public const string SKU_100K = "coins_100k";
		/// <summary>
		/// Set only by the billing-supported and not-supported callbacks; while false, PurchaseCall
		/// does nothing.
		/// </summary>
		bool _isInitialized = false;
		string _label = string.Empty;
		OnePF.Inventory _inventory;
		/// <summary>
		/// Handlers are removed in OnDisable with the same method groups, so a disabled component
		/// receives no billing callbacks.
		/// </summary>
		void OnEnable ()
		{
				OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
				OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
				OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
				OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
				OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
				OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
				OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
				OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		}
		
		void OnDisable ()
		{
				OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
				OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
				OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
				OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
				OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
				OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
				OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
				OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		}
		
		void Awake ()
		{
		// Keeps this object alive across scene loads; InAppDialogue looks it up by the object name
		// OpenIAB.
		DontDestroyOnLoad(gameObject);}

}

public partial class InAppBtn : MonoBehaviour
{

		static Dictionary<string, int> an;

		void Start ()
		{
				
				// Each SKU maps to the identical product id in the Google store; these calls run
				// before OpenIAB.init below.
				OpenIAB.mapSku (SKU_10K, OpenIAB_Android.STORE_GOOGLE, SKU_10K);
				OpenIAB.mapSku (SKU_30K, OpenIAB_Android.STORE_GOOGLE, SKU_30K);
				OpenIAB.mapSku (SKU_100K, OpenIAB_Android.STORE_GOOGLE, SKU_100K);
				


        const string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        // checkInventory is false, so owned purchases are fetched by the explicit queryInventory
        // call in billingSupportedEvent.
        var options = new Options
        {
            checkInventory = false,
            verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
            prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
            availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE }
        };
        options.storeKeys = new Dictionary<string, string> 
		{
            { OpenIAB_Android.STORE_GOOGLE, key }
        };
        
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
        // Results come back asynchronously through billingSupportedEvent or
        // billingNotSupportedEvent.
        OpenIAB.init(options);

		}



		public void PurchaseCall(string purchaseId)
		{

			// Before billing is confirmed, a press has no effect and sends no analytics event.
			if (_isInitialized) {
			
				OpenIAB.purchaseProduct (purchaseId, string.Empty);
			
				GoogleAnalytics.GAActivity.Call("generateGAEvent", "UX", "PurchaseBtnPress", purchaseId, null);
				}
		}


		void billingSupportedEvent ()
		{
				_isInitialized = true;
				Debug.Log ("billingSupportedEvent");
				OpenIAB.queryInventory (new[]{SKU_10K, SKU_30K, SKU_100K});
		}
		
		void billingNotSupportedEvent (string error)
		{
				_isInitialized = false;
				Debug.Log ("billingNotSupportedEvent: " + error);

		}

		void queryInventorySucceededEvent (OnePF.Inventory inventory)
		{
				
				Debug.Log ("queryInventorySucceededEvent: " + inventory);

				// Coin packs still owned here are consumed without adding any coins, because only
				// purchaseSucceededEvent credits coins.
				if (inventory != null) {
						_label = inventory.ToString ();
						_inventory = inventory;
						
						OnePF.Purchase p = inventory.GetPurchase (SKU_10K);
						if (p != null) {
								OpenIAB.consumeProduct (inventory.GetPurchase (SKU_10K));
						}


						p = inventory.GetPurchase (SKU_30K);
						if (p != null) {
								OpenIAB.consumeProduct (inventory.GetPurchase (SKU_30K));
						}
						
						p = inventory.GetPurchase (SKU_100K);
						if (p != null) {
								OpenIAB.consumeProduct (inventory.GetPurchase (SKU_100K));
						}
						
						
						
						


				}
		}

		void queryInventoryFailedEvent (string error)
		{
				Debug.Log ("queryInventoryFailedEvent: " + error);
				_label = error;

		}

    void purchaseSucceededEvent (OnePF.Purchase purchase)
		{
				Debug.Log ("purchaseSucceededEvent: " + purchase);
				_label = "PURCHASED:" + purchase.ToString ();

				// Coins are credited as soon as the purchase succeeds, before the consume call
				// reports back. For example, coins_30k adds 30000 to Totalscoins and clears
				// showPurchaseDialogue.
				switch (purchase.Sku) {
				case SKU_10K:
						// consume non-managed items right away
						OpenIAB.consumeProduct (purchase);
						AppController.showPurchaseDialogue  = false;
						AppController.Totalscoins+=10000;
						GoogleAnalytics.GAActivity.Call("generateGAEvent", "UX", "PurchaseSuccess", SKU_10K, null);
						break;
				case SKU_30K:
						// consume non-managed items right away
						OpenIAB.consumeProduct (purchase);
						AppController.showPurchaseDialogue  = false;
						AppController.Totalscoins+=30000;
						GoogleAnalytics.GAActivity.Call("generateGAEvent", "UX", "PurchaseSuccess", SKU_30K, null);
						break;
				case SKU_100K:
						// consume non-managed items right away
						OpenIAB.consumeProduct (purchase);
						AppController.showPurchaseDialogue  = false;
						AppController.Totalscoins+=100000;
						GoogleAnalytics.GAActivity.Call("generateGAEvent", "UX", "PurchaseSuccess", SKU_100K, null);
						break;

						// Any other SKU is only logged: no coins are added and nothing is
						// consumed.
						default:
						Debug.LogWarning ("Unknown SKU: " + purchase.Sku);
						break;
				}

		}

		void purchaseFailedEvent (int errorCode, string errorMessage)
		{
				Debug.Log ("purchaseFailedEvent: " + errorMessage);
				_label = "Purchase Failed: " + errorMessage;
		}
		
		/// <summary>
		/// Consume results only update _label, since the coins were already added.
		/// </summary>
		void consumePurchaseSucceededEvent (OnePF.Purchase purchase)
		{
				
				Debug.Log ("consumePurchaseSucceededEvent: " + purchase);
				_label = "CONSUMED: " + purchase.ToString ();

		}
		
		void consumePurchaseFailedEvent (string error)
		{
				
				Debug.Log ("consumePurchaseFailedEvent: " + error);
				_label = "Consume Failed: " + error;

		}



}
