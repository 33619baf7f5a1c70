/*
 * Uses an AdMob banner as a full-screen ad. Start creates a hidden top banner, loads an ad and
 * listens for received ads, and ShowAd unhides the banner. CloseAd hides it again and loads the
 * next ad, and NewAd only loads a fresh ad.
 */
using UnityEngine;

public class JabAdMobFullScreen : JabSingleton<JabAdMobFullScreen>
{
    bool m_adReady = false;
    string AdMobId = "YOUR_ADMOB_PUBLISHER_ID";

    void Start()
    {
        AdMobAndroid.createBanner ("YOUR_ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.Smart, AdMobAdPlacement.TopCenter);
        AdMobAndroid.hideBanner (true);
        AdMobAndroid.refreshAd ();
        AdMobAndroidManager.receivedAdEvent += AdReady;
    }

    /// <summary>
    /// Clears the ready flag on show, so the receivedAdEvent handler must run again to set it.
    /// </summary>
    public void ShowAd()
    {
        m_adReady = false;
        

        AdMobAndroid.hideBanner(false);

    }

    public void NewAd()
    {
        AdMobAndroid.refreshAd();
    }

    public void CloseAd()
    {
        m_adReady = false;
        AdMobAndroid.hideBanner(true);


        AdMobAndroid.refreshAd();

    }

    void AdReady()
    {
        m_adReady = true;
    }

    public bool IsAdReady
    {
        get
        {
            return false;
        }
    }
}
