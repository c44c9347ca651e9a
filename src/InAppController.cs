/*
 * Persistent singleton for the remove_ads purchase through GoogleIAB. BuyNoAds marks a request as
 * pending and starts the purchase. A success from either the purchase event or an inventory
 * restore goes through OnBuySuccessful, which saves a PlayerPrefs flag, hides ads and shows a
 * thanks popup.
 */
using UnityEngine;
using System;

public class InAppController : MonoBehaviour {

    public static InAppController instance;

    [HideInInspector]
    public bool isRequested;

    [HideInInspector]
    public bool isPurchesed;

	void Awake () 
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        // The purchase is remembered only by whether the no_ads key exists; its stored value is
        // never read.
        isPurchesed = PlayerPrefs.HasKey("no_ads");
	}

    void Start () 
    {
        GoogleIABManager.purchaseSucceededEvent += new Action<GooglePurchase>(purchaseSuccessfulEvent);
        GoogleIABManager.consumePurchaseFailedEvent += new Action<string>(transactionsFailedEvent);
        GoogleIABManager.queryInventorySucceededEvent += new Action<GooglePurchase[]>(restoreSuccessfulEvent);
    }

    public void OnRestorePurcheses()
    {
        GoogleIAB.queryInventory(new string[] { "remove_ads" });
    }

    private void restoreSuccessfulEvent(GooglePurchase[] owned)
    {
        foreach (GooglePurchase p in owned)
            if (p.productId == "remove_ads")
                OnBuySuccessful();

        // The pending flag is cleared after the scan whether or not remove_ads was found.
        restoreTransactionsFinishedEvent();
    }

    public void BuyNoAds() 
    {
        isRequested = true;

        // In the editor the store is skipped and the purchase succeeds at once.
        if (Application.isEditor)
        {
            OnBuySuccessful();
            return;
        }

        GoogleIAB.purchaseProduct("remove_ads");
    }

    private void purchaseSuccessfulEvent(GooglePurchase transaction) 
    {
        OnBuySuccessful();
    }

    private void OnBuySuccessful()
    {
        isRequested = false;
        isPurchesed = true;

        PlayerPrefs.SetString("no_ads", "true");
        AdmobManager.instance.Hide();
        AdmobManager.instance.isPremium = true;

        // This depends on GUICtrl already having a current screen with a thanks popup.
        GUICtrl.instance.current.thanksPopup.SetActive(true);
    }

    private void restoreTransactionsFinishedEvent() 
    {
        isRequested = false;
    }

    private void transactionsFailedEvent(string result) 
    {
        print("transactionsFailedEvent");
        isRequested = false;
    }
}
