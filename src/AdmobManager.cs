/*
 * A persistent singleton that drives AdMob banner and interstitial ads on Android, and skips them
 * when the no-ads purchase is recorded. Awake keeps the first instance across scene loads and
 * destroys any later copy. Start then initialises the plugin, schedules the opening banner and
 * preloads an interstitial. Interstitial requests are counted and shown only after both enough
 * requests and enough time have passed; if no ad is loaded yet, the method subscribes itself to
 * the plugin's received event and tries again when one arrives. Show and Hide track whether a
 * banner is at the top or the bottom, so a repeated call for the same side does nothing.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake, and read by other scripts such as the ads timer.
    /// </summary>
    public static AdmobManager instance= null;

    public AdMobAdPlacement	smartSizeBunnerPosition = AdMobAdPlacement.BottomCenter;
    public string smartSizeBunnerAdIdAndroid = "xx-xxx-xxx-000/000";
    public string fullScreenBunnerAndroid = "xx-xxx-xxx-000/000";

    public bool showSmartBunnerOnStart = true;

    public int showEachRequest = 4;
    /// <summary>
    /// Given in minutes; it is multiplied by 60 to compare with Time.time, which is in seconds.
    /// </summary>
    public float showNotOftenMin = 5f;// 5 min

    /// <summary>
    /// Because this starts at 0, the first interstitial cannot appear until showNotOftenMin minutes
    /// into the session.
    /// </summary>
    private float lastShowTime=0;
    private int requestCount = 0;

    bool smartBunnerIsRequested = false;

    public bool isPremium = false;

    bool isAdShowedOnTop = false;
    bool isAdShowedOnBottom= false;
	// Use this for initialization
	void Awake () {
        // Any later copy is destroyed, so only the first instance survives.
        if(instance != null) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        // Check premium purchase
        if (PlayerPrefs.HasKey ("no_ads") && PlayerPrefs.GetString ("no_ads") == "true") {
            isPremium = true;
            return;
        }
	}

    private void Start() {
        Init();
    }

    public void ShowMoreGames()
    {
    }

    public void Init() {

        AdMobAndroid.init(smartSizeBunnerAdIdAndroid);

        // Show runs 0.1 s later through ShowOnStart with its default argument, so the opening
        // banner is placed at the top.
        if(showSmartBunnerOnStart) Invoke("ShowOnStart",0.1f);

        LoadInterstital();
    }

    // Invoke calls only methods without parameters.
    void ShowOnStart() {
        Show();
    }




    void CreateAndroidBunner() {
        if(isPremium) return;

        AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, smartSizeBunnerPosition);
    }

    void LoadInterstital() {
        if(isPremium) return;

        AdMobAndroid.requestInterstital(fullScreenBunnerAndroid);
    }

    /// <summary>
    /// Показать, если запрошено достаточное число раз, и прошло более минимально необходимого времени после предыдущего показа
    /// </summary>
    public void ShowRequetedInterstita() {
        if(isPremium) return;

        // Check premium purchase
        if (PlayerPrefs.HasKey ("no_ads") && PlayerPrefs.GetString ("no_ads") == "true") {
            return;
        }

        // With the defaults of 4 and 5 min, calls only add to the count until 300 s have passed
        // and at least four requests were made. The next call after that displays the ad.
        requestCount ++;
        bool showByTime = (Time.time - lastShowTime) > showNotOftenMin*60;
        bool showByRequest =  requestCount >= showEachRequest;

        bool isViedoReady = AdMobAndroid.isInterstitalReady();

        if(showByTime && showByRequest) {
            // Removing the handler first keeps at most one subscription when this runs repeatedly.
            // It is added back below only if no ad is loaded.
            AdMobAndroidManager.interstitialReceivedAdEvent -= ShowRequetedInterstita;

            print("SHOW FS");
            if(!isViedoReady) {
                // When the plugin reports a received interstitial, this method runs again and
                // counts as a further request.
                AdMobAndroidManager.interstitialReceivedAdEvent += ShowRequetedInterstita;
                return;
            }

            requestCount = 0;
            lastShowTime = Time.time;
            // The next interstitial is requested 2 s after this one is displayed.
            Invoke("LoadInterstital",2f);// запрошу новый только твез 2 сек

            AdMobAndroid.displayInterstital();
        }
    }

    public void Show(bool isOnTop = true) {

        // Check premium purchase
        if(isPremium) return;
        if(isAdShowedOnTop && isOnTop) return;
        if(isAdShowedOnBottom && !isOnTop) return;

        // The flags are set before the ShowAdvs check, so a call blocked by "ShowAdvs" = "false"
        // still marks that side as shown until Hide runs.
        isAdShowedOnTop = isOnTop;
        isAdShowedOnBottom = !isOnTop;

        if (PlayerPrefs.HasKey ("ShowAdvs") && PlayerPrefs.GetString ("ShowAdvs") == "false") {
            return;
        }
        print("createBanner "+isOnTop);
        AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, isOnTop? AdMobAdPlacement.TopCenter:AdMobAdPlacement.BottomCenter);
    }
    public void Hide() {
        // Clearing both flags lets the next Show create a banner on either side.
        isAdShowedOnTop = isAdShowedOnBottom = false;

        print("Hide bunner");
        AdMobAndroid.destroyBanner();
    }
}
