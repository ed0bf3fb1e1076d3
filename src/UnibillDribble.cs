/*
 * Connects the menu's purchase and restore buttons to Unibill in-app billing. OnEnable subscribes
 * the handlers to Unibiller's static events and starts initialisation unless the static isInit is
 * already set; OnDisable unsubscribes them. A purchase shows a loading canvas and calls
 * initiatePurchase; the completion, deferral and failure callbacks hide that canvas again.
 * Completed purchases of the two known product ids set ObscuredPrefs flags and report the price to
 * AppsFlyer. When billing is not ready, each public action retries initialisation and tells the
 * user why it failed.
 */
using UnityEngine;
using Unibill;
using Unibill.Impl;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnibillDribble : MonoBehaviour {

	//public variables
	public MenuManagerScript menuManager;
	public Text restoreErrorText;
	public Text restoreButtonText;
	public RestorePopUp restorePopUp;


	//private variables
	private bool isRestoring = false;
	private CheckInternetConnection internetConnection;
	private SkinsUnlockChecker skinChecker;
	private PurchasableItem[] items;
	/// <summary>
	/// Static, so once any instance's ready callback reports a non-critical state, later instances
	/// skip initialisation.
	/// </summary>
	public static bool isInit = false;
	/// <summary>
	/// Set when a ready callback lists a billing-restricted error and cleared when it lists none;
	/// the purchase and restore paths read it to pick the alert text.
	/// </summary>
	public static bool billingRestrictedError = false;

	//-------------------------- Functions --------------------------


	//-------------------------- Awake()
	void Awake () {

		internetConnection = FindObjectOfType<CheckInternetConnection>();
		skinChecker = FindObjectOfType<SkinsUnlockChecker>();

	}//END Awake()
	//--------------------------	





	//-------------------------- OnEnable()
	void OnEnable () {

		// Handlers are attached before initialisation starts, so the ready callback has a
		// subscriber.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;

		if (!isInit)
		{
			InitUnibill();
		}

	}//END OnEnable()
	//--------------------------



	private void InitUnibill()
	{
		// Without the inventory resource, the component turns its own object off, which also runs
		// OnDisable, and returns before Unibiller.Initialise.
		if(Resources.Load("unibillInventory.json") == null) {
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			this.gameObject.SetActive(false);
			return;
		}

		Unibiller.Initialise();
	}


	//-------------------------- OnDisable()
	void OnDisable () {
		
		// Each removal mirrors an addition in OnEnable, so disabled instances stop receiving the
		// static events.
		Unibiller.onBillerReady -= onBillerReady;
		Unibiller.onTransactionsRestored -= onTransactionsRestored;
		Unibiller.onPurchaseFailed -= onFailed;
		Unibiller.onPurchaseCompleteEvent -= onPurchased;
		Unibiller.onPurchaseDeferred -= onDeferred;
		
	}//END OnDisable()
	//--------------------------



	//-------------------------- onBillerReady()
	void onBillerReady (UnibillState state) {

		Debug.Log("onBillerReady:" + state);

		// Every error is checked; a billing-restricted entry sets the flag, while errors of other
		// kinds alone leave it unchanged.
		if (Unibiller.Errors.Length > 0) 
		{
			Debug.Log("UNIBILL INITIALIZE ERRORS: " + Unibiller.Errors.Length);
			
			for (int i = 0; i < Unibiller.Errors.Length; i++)
			{
				Debug.Log("Error " + i + " : " + Unibiller.Errors[i]);
				if (Unibiller.Errors[i] == UnibillError.UNIBILL_BILLING_RESTRICTED)
				{
					Debug.Log("BILLING RESTRICTED ERROR");
					billingRestrictedError = true;
				}
			}
		}
		else
		{
			billingRestrictedError = false;
		}

		// Any state other than CRITICAL_ERROR counts as initialised, even when errors were listed
		// above.
		if (state != UnibillState.CRITICAL_ERROR)
		{
			isInit = true;
		}

	}//END onBillerReady()
	//--------------------------    
		
		
		
	//-------------------------- onTransactionsRestored()
	void onTransactionsRestored (bool success) {

		if (success)
		{
			Debug.Log("923 onTransactionsRestored = " + success);
			// On success the texts become DONE, which RestorePurchases reads on the next press to
			// close the popup.
			menuManager.HideLoadingIAPCanvas();

			restoreErrorText.text = "RESTORE\nSUCCESSFUL";
			restoreButtonText.text = "DONE";
		}
		else
		{
			// On failure, an alert appears only when billing is restricted; in both cases the
			// button offers RETRY.
			if (billingRestrictedError)
            {
                UnityAndroidExtras.instance.alert("Restore failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
            }

			restoreErrorText.text = "RESTORE FAILED";
			restoreButtonText.text = "RETRY";
		}
		
	}//END onTransactionsRestored()
	//--------------------------    
		
		
		
	//-------------------------- onPurchased()
	void onPurchased(PurchaseEvent e) {

		menuManager.HideLoadingIAPCanvas();

		// Product ids are compared literally; any other item only reaches the logging below.
		if (e.PurchasedItem.Id == "com.seldetro.soccer.removeads")
		{
			ObscuredPrefs.SetBool("no_ads", true);
			ObscuredPrefs.Save();
			Debug.Log("Ads successfully removed!");
            
            // The currency code is set just before each event, so the tracked price carries this
            // item's currency.
            AppsFlyer.setCurrencyCode(e.PurchasedItem.isoCurrencySymbol);
            AppsFlyer.trackEvent(e.PurchasedItem.Id, e.PurchasedItem.priceInLocalCurrency.ToString());
            Debug.Log("#### Currency Code: " + e.PurchasedItem.isoCurrencySymbol + 
                "  Product Id: " + e.PurchasedItem.Id + "   Currency Price: " + e.PurchasedItem.priceInLocalCurrency.ToString());
            
		}

		if (e.PurchasedItem.Id == "com.seldetro.soccer.unlockall")
		{
			// The flag is stored and saved before the shop instance is asked to recheck its
			// unlocks.
			ObscuredPrefs.SetBool("unlock_all", true);
			ObscuredPrefs.Save();
			ShopControllerScript.GetInstance().ReCheckAfterBuyingUnlockAll();
			ShopControllerScript.GetInstance().CheckUnlocksAfterBuying();
			Debug.Log("UNLOCK ALL SUCCESSFULLY BOUGHT!");
            
            AppsFlyer.setCurrencyCode(e.PurchasedItem.isoCurrencySymbol);
            AppsFlyer.trackEvent(e.PurchasedItem.Id, e.PurchasedItem.priceInLocalCurrency.ToString());
            Debug.Log("#### Currency Code: " + e.PurchasedItem.isoCurrencySymbol + 
                "  Product Id: " + e.PurchasedItem.Id + "   Currency Price: " + e.PurchasedItem.priceInLocalCurrency.ToString());
            
		}


		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log ("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

	}//END onPurchased()
	//--------------------------    
		
		
		
		
	//-------------------------- onDeferred()
	void onDeferred (PurchasableItem item) {

		// A deferred purchase only hides the loading canvas; no stored flag changes.
		menuManager.HideLoadingIAPCanvas();

		Debug.Log ("Purchase deferred blud: " + item.Id);
	
	}//END onDeferred()
	//--------------------------
		
		
		
		
	//-------------------------- onFailed()
	void onFailed(PurchaseFailedEvent e) {

		menuManager.HideLoadingIAPCanvas();

		Debug.Log("Purchase failed: " + e.PurchasedItem.Id);
		Debug.Log(e.Reason);
		// Only billing-restricted failures alert the user; other reasons are just logged.
		if (e.Reason == PurchaseFailureReason.UNIBILL_BILLING_RESTRICTED)
		{
			UnityAndroidExtras.instance.alert("Purchase failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
        }
	}//END onFailed()
	//--------------------------

	
	//-------------------------- Public Functions --------------------------

	public void PurchaseRemoveAds()
	{
		// When ready, shows the loading canvas that the purchase callbacks later hide.
		if (isInit)
		{
			menuManager.ShowLoadingIAPCanvas();
			Unibiller.initiatePurchase("com.seldetro.soccer.removeads");
        }
        else
        {
            // Not ready: the alert text depends on the restricted flag, and initialisation is then
            // retried so a later press can succeed.
            if (billingRestrictedError)
            {
                UnityAndroidExtras.instance.alert("Purchase failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
            }
            else
            {
                UnityAndroidExtras.instance.alert("Purchase failed. Please check your network connection and try again", "OK");
            }

			InitUnibill();
        }

	}//END PurchaseRemoveAds()




	//-------------------------- PurchaseUnlockAll()
	public void PurchaseUnlockAll()
	{

		// Same ready and not-ready handling as PurchaseRemoveAds, for the unlock-all product id.
		if (isInit)
		{
			menuManager.ShowLoadingIAPCanvas();
			Unibiller.initiatePurchase("com.seldetro.soccer.unlockall");
        }
        else
        {
            if (billingRestrictedError)
            {
                UnityAndroidExtras.instance.alert("Purchase failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
            }
            else
            {
                UnityAndroidExtras.instance.alert("Purchase failed. Please check your network connection and try again", "OK");
            }
			InitUnibill();
        }
	}//END PurchaseUnlockAll()
	//--------------------------


	public void RestorePurchases()
	{

		if (isInit)
		{
	
			// The button text acts as state: DONE, set by a successful restore, turns this press
			// into closing the popup.
			if (restoreButtonText.text == "DONE")
			{
				restorePopUp.HidePopUp();
				return;
			}

			// WAIT stays shown until onTransactionsRestored replaces both texts.
			isRestoring = true;
			restoreErrorText.text = "RESTORING...";
			restoreButtonText.text = "WAIT";
			Unibiller.restoreTransactions();
		}
		else
		{
			// Not ready: initialisation is retried and failure is reported at once with RETRY,
			// adding an alert only when the restricted flag is set.
			InitUnibill();
            if (billingRestrictedError)
            {
                UnityAndroidExtras.instance.alert("Restore failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
            }

			restoreErrorText.text = "RESTORE FAILED";
			restoreButtonText.text = "RETRY";
        }
	}//END RestorePurchases()
	//--------------------------



}//END UnibillDribble class
