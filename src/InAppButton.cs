/*
 * Shows the remove-ads button while the purchase is missing and disables it while a request is
 * pending. It polls InAppController every frame and hides itself once the purchase is recorded.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppButton : MonoBehaviour {

    private Button adsBtn;

	void Start () 
    {
        adsBtn = GetComponent<Button>();
	}
	
	void Update () 
	{
        if (InAppController.instance != null)
            if (InAppController.instance.isPurchesed)
            {
                gameObject.SetActive(false);
            }
            else {
                adsBtn.interactable = !InAppController.instance.isRequested;
            }
    }

    public void BuyNoAds() 
    {
        InAppController.instance.BuyNoAds();
    }
}
