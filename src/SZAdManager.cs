/*
 * Runs the banner rotation and the end-of-game square ad. Start reads a saved opt-out flag into
 * the static DoAds, starts a web request for the wait bounds and sets up Chartboost. Update waits
 * until the GameManager singleton is alive and then calls SetAds once, which starts the
 * self-restarting DisplayAd coroutine. Once GameManager is gone, Update asks JabAdManager for the
 * square ad one time. DisplayAd reads the web reply only on its first pass, then keeps hiding and
 * showing the top banner with random waits between MinWait and MaxWait seconds.
 */
using UnityEngine;
using System;
using System.Collections;

public class SZAdManager : JabSingleton<SZAdManager> {

    /// <summary>
    /// Static, so its value lasts across scenes; Start can turn it off but never turns it back on.
    /// </summary>
    public static bool DoAds = true;

    WWW AdDisplay;

    bool TimeSetFromServer = false;
	
    /// <summary>
    /// Wait bounds in seconds, used as 20 to 30 unless the server reply parses.
    /// </summary>
    float MinWait = 20;
    float MaxWait = 30;

    /// <summary>
    /// Lets the first banner show at once instead of after a wait.
    /// </summary>
    bool m_firstAdToShow = true;

    /// <summary>
    /// True until Update has started the banner loop, so SetAds runs only once.
    /// </summary>
    bool m_inLoading = true;

    bool m_displayedSquareAd = false;
	void Start () {
        
        print(DoAds);
        if (DoAds)
        {
            // A stored nonzero value turns ads off and hides the banner right away.
            DoAds = (PlayerPrefs.GetInt("net.ixdalor.satanszombies.disableads", 0) == 0);
            if (!DoAds)
            {
                JabSingleton<JabAdManager>.Instance.DestroyAdBanner();
            }
        }

        // Sent now and read later in DisplayAd; the reply is checked only once, so if the request
        // has not finished by then the default waits stay.
        AdDisplay = new WWW("http://ixdalor.net/stats2.php?deviceid=" + SystemInfo.deviceUniqueIdentifier);

        ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE",true);
        ChartboostAndroid.cacheInterstitial("fullscreen");
	}

    public void PrepareFullScreen()
    {
        ChartboostAndroid.cacheInterstitial("fullscreen");
    }

    /// <summary>
    /// Clears JabAdManager's interstitial-loaded flag before showing the Chartboost interstitial
    /// cached in Start or PrepareFullScreen.
    /// </summary>
    public void DisplayFullScreenAd()
    {
        JabSingleton<JabAdManager>.Instance.PrepareFullScreenAd();
        ChartboostAndroid.showInterstitial("fullscreen");
    }
    void SetAds() {

        print("#################### PREPARING ADS");
        bool CanDisplay = true;
        if (CanDisplay)
        {
            StartCoroutine(DisplayAd());
            
        }

    
    }

    IEnumerator DisplayAd()
    {
        print("DISPLAYING AD!?");
        if (!TimeSetFromServer)
        {
            TimeSetFromServer = true;
            // The reply is expected as "min#max" with spaces removed; for example "15 # 25"
            // becomes "15#25", giving MinWait 15 and MaxWait 25. If the first value parses but the
            // second fails, MinWait keeps its new value and MaxWait its old one.
            if (AdDisplay.error == null && AdDisplay.isDone)
            {

                try
                {
                    string toUse = AdDisplay.text.Replace(" ", string.Empty);
                    string[] split = toUse.Split(new char[] { '#' });
                    MinWait = float.Parse(split[0]);
                    MaxWait = float.Parse(split[1]);
                }
                catch (Exception _E)
                {
                    print(_E.Message + " ERROR INVALID PARSING STUFF##################");
                }
            }
            else if (AdDisplay.error != null)
            {
                print(AdDisplay.error);
            }
        }
        
        
        // Each pass hides the banner and shows it again, at once on the first pass and otherwise
        // after a random wait. It then leaves the banner up for another random wait and starts a
        // fresh copy of this coroutine.
        JabSingleton<JabAdManager>.Instance.DestroyAdBanner();

        if (m_firstAdToShow)
        {
            m_firstAdToShow = false;
            JabSingleton<JabAdManager>.Instance.DisplayTopBanner();
        }
        else
        {
            yield return new WaitForSeconds(JabMath.RandomFloatInRange(MinWait,MaxWait));
            JabSingleton<JabAdManager>.Instance.DisplayTopBanner();
        }
        yield return new WaitForSeconds(JabMath.RandomFloatInRange(MinWait, MaxWait));
        StartCoroutine(DisplayAd());

    }

	// Update is called once per frame
	void Update () {
        // Three cases: the game is alive, so start the loop once; the game is gone, so show the
        // square ad once; or ads are off, so hide the banner on every frame.
        if (DoAds && JabSingleton<GameManager>.IsAlive)
        {
            if (m_inLoading)
            {
                JabSingleton<JabAdManager>.Instance.DestroyAdBanner();
                m_inLoading = false;

                SetAds();
            }
        
        }
        else if(DoAds && !JabSingleton<GameManager>.IsAlive)
        {
            // Shown at most once in this object's life, even if GameManager stays gone across many
            // frames.
            if (!m_displayedSquareAd)
            {
                m_displayedSquareAd = true;
                print("display squared ad");
                JabSingleton<JabAdManager>.Instance.DisplaySquareAd();
            }
        }
        else if (!DoAds)
        {
            JabSingleton<JabAdManager>.Instance.DestroyAdBanner();
        }
	}
}
