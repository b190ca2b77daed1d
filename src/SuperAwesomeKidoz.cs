using UnityEngine;
using com.adjust.sdk;
using com.ootii.Input;
using UnityEngine.UI;
using com.ootii.Messages;
using GameAnalyticsSDK;
using DG.Tweening;
using LitJson;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.SceneManagement;


/// <summary>
/// Routes AdManager ad events to the SuperAwesome SDK and reports shows and closes through
/// MessageDispatcher and static events.
/// </summary>
public class SuperAwesomeKidoz:MonoBehaviour {

    public delegate void SAKidozAdsReturn();
    public static event SAKidozAdsReturn SAInterstitualNotLoaded;
    public static event SAKidozAdsReturn KiduzInterstitualNotLoaded;
    public static event SAKidozAdsReturn SAVideoNotLoaded;
    public static event SAKidozAdsReturn AdsClosed;
    public int placementIdBanner;
    public int placementIdInterstitial;
    public int placementIdVideo;

    //		Create banner
    SuperAwesome.SABannerAd banner;

    private bool IAPIsBought;
    public bool canShowAds;
    // Set when a show is asked for, so only that load plays an ad; the loads after an ad is shown
    // or closed only get the next one ready.
    private bool videoAsked, interstitialAsked;
   public bool TestMode=true;
    void OnEnable()
    {
        MessageDispatcher.AddListener("OnIAPBought", OnDestroyAdmob, true);
        AdManager.kidozStartBanners += ShowKidozBanner;
        AdManager.ShowkidozInterstitual += showKidozInterstitial;
        AdManager.SAkidozDestroyBanners += HideSAKidozBanner;
        AdManager.SuperAStartBanners += ShowSuperABanner;
        AdManager.ShowSuperAInterstitual += ShowSuperAInterstitial;
        AdManager.ShowSuperAVideo += OnShowSuperAVideo;

        // The ad SDKs are set up only when "RemoveAds" is missing or holds a value other than 1;
        // otherwise the banner is never created.
        if (ES2.Exists("RemoveAds"))
        {
            if (ES2.Load<int>("RemoveAds") == 1)
            {

                IAPIsBought = true;
            }
            else
            {
                IAPIsBought = false;
                OnLoadAll();
            }

        }
        else
        {
            IAPIsBought = false;
            OnLoadAll();
        }
        // This resets on every enable, and only an adLoaded callback sets it back to true.
        canShowAds = false;
    }

    private void OnLoadAll()
    {
        // Test mode is switched on for interstitials and video only, before any of their loads.
        if (TestMode)

        {
            SuperAwesome.SAInterstitialAd.enableTestMode();
            SuperAwesome.SAVideoAd.enableTestMode();
        }
        banner = SuperAwesome.SABannerAd.createInstance();
        // Orientation and the close button are set once here, ahead of the first load in the show
        // methods.
        SuperAwesome.SAInterstitialAd.setOrientationLandscape();
        SuperAwesome.SAVideoAd.setOrientationLandscape();
        SuperAwesome.SAVideoAd.enableCloseButton();
        banner.load(placementIdBanner);


    }
    void OnDisable()
    {
        MessageDispatcher.RemoveListener("OnIAPBought", OnDestroyAdmob, true);
        AdManager.kidozStartBanners -= ShowKidozBanner;
        AdManager.ShowkidozInterstitual -= showKidozInterstitial;
        AdManager.SAkidozDestroyBanners -= HideSAKidozBanner;
        AdManager.SuperAStartBanners -= ShowSuperABanner;
        AdManager.ShowSuperAInterstitual -= ShowSuperAInterstitial;
        AdManager.ShowSuperAVideo -= OnShowSuperAVideo;
    }

    void OnKidozInterstitialReady(string value)
    {

    }

    void OnKidozinterstitialOnLoadFail(string value)
    {
    }

    void ShowSuperABanner()
    {

        // The banner is loaded only once, in OnLoadAll, so this plays only if that load has
        // finished.
        if (banner.hasAdAvailable())
        {
            banner.play();
        }


    }

    void OnShowSuperAVideo()
    {

        // This is set before the load so that the next adLoaded plays the ad. Reloads after a
        // show, failure or close leave it false, so they only cache the next ad.
        videoAsked = true;
        SuperAwesome.SAVideoAd.load(placementIdVideo);
        // The callback is registered again on every show request, after load has been called.
        SuperAwesome.SAVideoAd.setCallback(delegate (int placementIdVideo, SuperAwesome.SAEvent evt)
        {
            switch (evt)
            {

                case SuperAwesome.SAEvent.adLoaded:
                    Debug.Log("Ad loaded for " + placementIdVideo);
                    canShowAds = true;

                    if (!videoAsked) break;
                    videoAsked = false;
                    SuperAwesome.SAVideoAd.play(placementIdVideo);
                    MessageDispatcher.SendMessage(this, "SUPERAWESOMEVIDEOSHOWN", 1, 0f);
                    break;
                case SuperAwesome.SAEvent.adFailedToLoad:
                    Debug.Log("adFailedToLoad for " + placementIdVideo);
                    canShowAds = false;
                    // A failed load is retried straight away with the same placement.
                    SuperAwesome.SAVideoAd.load(placementIdVideo);

                    break;
                case SuperAwesome.SAEvent.adShown:
                    Debug.Log("adShown for " + placementIdVideo);

                    SuperAwesome.SAVideoAd.load(placementIdVideo);

                    break;
                case SuperAwesome.SAEvent.adFailedToShow:
                    Debug.Log("adFailedToShow for " + placementIdVideo);
                    canShowAds = false;
                    SuperAwesome.SAVideoAd.load(placementIdVideo);
                    break;
                case SuperAwesome.SAEvent.adClicked:


                    break;
                case SuperAwesome.SAEvent.adClosed:
                    Debug.Log("adClicked for " + placementIdVideo);

						// Only video closes raise AdsClosed; interstitial closes just reload.
						if(AdsClosed!=null)
						AdsClosed();
						
                    SuperAwesome.SAVideoAd.load(placementIdVideo);
                    break;

            }
        }
);


    }

    void ShowSuperAInterstitial()
    {

        // This works the same way as videoAsked, so that only the load requested here plays.
        interstitialAsked = true;
        SuperAwesome.SAInterstitialAd.load(placementIdInterstitial);

        SuperAwesome.SAInterstitialAd.setCallback(delegate (int placementIdInterstitial, SuperAwesome.SAEvent evt)
        {
            switch (evt)
            {

                case SuperAwesome.SAEvent.adLoaded:
                    Debug.Log("Ad loaded for " + placementIdInterstitial);
                    canShowAds = true;

                    if (!interstitialAsked) break;
                    interstitialAsked = false;
                    SuperAwesome.SAInterstitialAd.play(placementIdInterstitial);
                    MessageDispatcher.SendMessage(this, "SUPERAWESOMEINTERSTITIALSHOWN", 1, 0f);
                    break;
                case SuperAwesome.SAEvent.adFailedToLoad:
                    canShowAds = false;
                    Debug.Log("adFailedToLoad for " + placementIdInterstitial);
                    SuperAwesome.SAInterstitialAd.load(placementIdInterstitial);

                    break;
                case SuperAwesome.SAEvent.adShown:
                    Debug.Log("adShown for " + placementIdInterstitial);
                    SuperAwesome.SAInterstitialAd.load(placementIdInterstitial);

                    break;
                case SuperAwesome.SAEvent.adFailedToShow:
                    Debug.Log("adFailedToShow for " + placementIdInterstitial);
                    canShowAds = false;
                    SuperAwesome.SAInterstitialAd.load(placementIdInterstitial);

                    break;
                case SuperAwesome.SAEvent.adClicked:


                    break;
                case SuperAwesome.SAEvent.adClosed:
                    Debug.Log("adClicked for " + placementIdInterstitial);
                    SuperAwesome.SAInterstitialAd.load(placementIdInterstitial);

                    break;

            }
        }
);

    }

    void showKidozInterstitial()
    {
        // No SDK call is made here; only the shown message is sent.
        MessageDispatcher.SendMessage(this, "KIDOZINTERSTITIALSHOWN", 1, 0f);
    }

    void ShowKidozBanner()
    {

    }
    public void didLoadAd()
    {
       
    }
    void HideSAKidozBanner()
    {
		// The AdManager destroy event and the "OnIAPBought" message close the banner in the same
		// way.
		IAPIsBought = true;
		banner.close();
    }

	void OnDestroyAdmob(IMessage rMessage)
	{
		IAPIsBought = true;
		banner.close();
	}

    public void didFailToLoadAd(int placementId)
    {
        Debug.Log("[Unity] - didFailToLoadAd " + placementId);

        // An interstitial load failure takes no action; only a banner failure goes on to
        // addBannerToViewKidoz.
        if (placementId == placementIdInterstitial)
        {
            
        }
        else if (placementId == placementIdBanner)
        {
            addBannerToViewKidoz();

        }
    }



 
    public void addBannerToViewKidoz()
    {

    }

    public void hideBannerToView()
    {
       
    }

    public void showfeedKidoz()
    {

    }

    public void hidefeedKidoz()
    {

    }



    private void bannerContentLoadedFailed(string value) 
    {
       
    }





}
