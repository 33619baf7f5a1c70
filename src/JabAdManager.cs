/*
 * Wraps AdMob calls for the banners and interstitials that SZAdManager drives. Start creates a
 * hidden top banner, requests and shows an interstitial, and hooks the dismissal and failure
 * events; each dismissal requests the next interstitial. DestroyAdBanner hides the banner and
 * loads a fresh ad. DisplayTopBanner and DisplaySquareAd recreate the banner at the top or as a
 * medium square in the center and unhide it.
 */
using UnityEngine;

public class JabAdManager : JabSingleton<JabAdManager> {

    public string PublisherID = "YOUR_ADMOB_PUBLISHER_ID";
    public string TopBannerID = "YOUR_TOP_BANNER_ID";

    public string IntersialID = "YOUR_INTERSTITIAL_ID";


    int m_AdFailCount = 0;
    bool m_IntersitialLoaded;
    WWW AdDisplay;

    bool m_doAdMob = true;
    bool m_bannerCreated = false;

    bool m_ReadyToDisplayFullScreenAd = false;

	void Start () {
        AdMobAndroid.createBanner ("YOUR_ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.Smart, AdMobAdPlacement.TopCenter);
        AdMobAndroid.hideBanner (true);


        AdMobAndroidManager.interstitialDismissingScreenEvent += FinishAd;

        AdMobAndroid.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

        AdMobAndroid.displayInterstital ();

        AdMobAndroidManager.failedToReceiveAdEvent += Fail;
	}


    void Fail(string _id)
    {
        m_AdFailCount++;
        if (m_AdFailCount > int.MaxValue)
        {
            DestroyAdBanner();
            m_doAdMob = false;
        }
    }
    void ShowGameEndAd()
    {
        m_IntersitialLoaded = false;

        AdMobAndroid.displayInterstital();
    }
    
    /// <summary>
    /// Requests the next interstitial as soon as one is dismissed, so the next request starts
    /// without waiting for a later call.
    /// </summary>
    void FinishAd()
    {
        print("FINISH AD");
        AdMobAndroid.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
    }

    void InterstitialLoaded()
    {
        m_IntersitialLoaded = true;
    }

    public bool CanShowIntersitial
    {
        get
        {
            return m_IntersitialLoaded;
        }
    }

    /// <summary>
    /// Hides rather than destroys the banner, and refreshAd loads a new ad so the next show has
    /// one. SZAdManager calls this every frame once ads are off.
    /// </summary>
    public void DestroyAdBanner()
    {
        AdMobAndroid.hideBanner (true);
        AdMobAndroid.refreshAd ();
    }

    public void DisplaySquareAd()
    {

        AdMobAndroid.createBanner ("YOUR_ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.Medium, AdMobAdPlacement.Center);
        AdMobAndroid.refreshAd ();
        AdMobAndroid.hideBanner (false);

    }

    public void DisplayTopBanner()
    {
        print("####################DISPLAYING TOP BANNER AD");
        // m_doAdMob starts true and only Fail can clear it.
        if (m_doAdMob)
        {
            AdMobAndroid.createBanner ("YOUR_ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.Smart, AdMobAdPlacement.TopCenter);
            AdMobAndroid.refreshAd ();
            AdMobAndroid.hideBanner (false);
         
        }
        else
        {
         
        }
	}

    public void PrepareFullScreenAd()
    {
        
        // Called by SZAdManager.DisplayFullScreenAd before a Chartboost interstitial shows, so
        // CanShowIntersitial reads false afterwards.
        m_IntersitialLoaded = false;

    }

    void FullScreenAdReady()
    {
        print("##########################READY TO DISPLAY FULLSCREEN AD");
        m_ReadyToDisplayFullScreenAd = true;
    }

   

    public void DisplayFullscreenAd()
    {
    }
    public void DisplaySquareCenterBanner()
    {
    }
}
