/*
 * Shows interstitial ads through Chartboost and falls back to an AdMob interstitial when
 * Chartboost fails to load one, then hands control back to the game when the ad ends. A caller
 * invokes StartAdd with an AdMob unit ID and a Chartboost location; the ID is kept in appID for a
 * possible fallback. The close and failure handlers of both networks look at the loaded scene's
 * name: level scenes notify the AfterUI on "AfterGame", "LevelSelect" notifies the
 * LevelSelectScreen on the main camera, and any other scene loads the scene named in the
 * LevelToGoTo preference.
 */
using UnityEngine;
using ChartboostSDK;
using System;
using UnionAssets.FLE;
using UnityEngine.UI;

public class AdManager : MonoBehaviour {

    string appID;
    CBLocation cacheLocation;

    public UnityEngine.Sprite coinsToContinue;
    public UnityEngine.Sprite adToContinue;

    // Use this for initialization
    void Start () {

        // Kept alive across scene loads so that the ad callbacks still arrive after a scene
        // change; each handler then looks up its target objects in whichever scene is loaded at
        // that moment.
        DontDestroyOnLoad(gameObject);

        AddChartBoostEvents();

        // AdMob is initialised with an empty string here; the interstitial unit ID is set only
        // just before each fallback request, in StartAdMobInterstitial.
        SA_Singleton<AndroidAdMobController>.instance.Init(string.Empty);

        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_failed_loading", OnInterstitialFailed);
        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed", OnInterstitialClosed);

        // Pre-caches the "VideoAd" location only; StartAdd shows whatever location its caller
        // passes.
        Chartboost.cacheInterstitial(CBLocation.locationFromName("VideoAd"));
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// appID must be stored before the Chartboost attempt, because didFailToLoadInterstitial later
    /// reads it to request the AdMob fallback.
    /// </summary>
    public void StartAdd(string appID, CBLocation location)
    {
        this.appID = appID;
        CBStartInterstitialAd(location);
    }


    void StartAdMobInterstitial()
    {
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(appID);
        SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
    }

    void OnInterstitialFailed()
    {
        // Contains is case-sensitive, so "LevelSelect" (capital L) does not match "level" and
        // reaches its own branch below.
        if (Application.loadedLevelName.Contains("level"))
        {
            GameObject.Find("AfterGame").GetComponent<AfterUI>().AdFailed();
        }
        else if (Application.loadedLevelName == "LevelSelect")
        {
            Camera.main.GetComponent<LevelSelectScreen>().AdFailed();
        }
        else
        {
            // Any scene that is neither a level nor LevelSelect, such as the dedicated ad scene,
            // moves on to the scene name saved under LevelToGoTo.
            Application.LoadLevel(PlayerPrefs.GetString("LevelToGoTo"));
        }
    }

    void OnInterstitialClosed()
    {
        // Whether the "Continue" image is showing decides between the plain close callback and the
        // continue-after-ad callback; the scene must contain objects named "Continue" and
        // "AfterGame".
        if (Application.loadedLevelName.Contains("level") && !GameObject.Find("Continue").GetComponent<Image>().isActiveAndEnabled)
        {
            GameObject.Find("AfterGame").GetComponent<AfterUI>().AdClosed();
        }
        else if(Application.loadedLevelName.Contains("level") && GameObject.Find("Continue").GetComponent<Image>().isActiveAndEnabled)
        {
            GameObject.Find("AfterGame").GetComponent<AfterUI>().AdClosedToContinue();

        }
        else if(Application.loadedLevelName == "LevelSelect")
        {
            Camera.main.GetComponent<LevelSelectScreen>().AdClosed();
        }
        else
        {
            Application.LoadLevel(PlayerPrefs.GetString("LevelToGoTo"));
        }
        
    }



    /*
     * CHARTBOOST
     */

    void AddChartBoostEvents()
    {
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;

        Chartboost.didDismissInterstitial += CBOnInterstisialsDismissed;
        Chartboost.didCloseInterstitial += CBOnInterstisialsClosed;

        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;

        Chartboost.willDisplayVideo += willdisplayVideo;
    }

    void willdisplayVideo(CBLocation location)
    {
    }

    void CBStartInterstitialAd(CBLocation location)
    {
        Chartboost.showInterstitial(location);
    }

    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("ChartBoost Ad Loaded...");
    }

    void didDisplayInterstitial(CBLocation location)
    {
        Debug.Log("ChartBoost Ad Open...");
    }


    /// <summary>
    /// Chartboost's dismiss event, not its close event, carries the same scene routing as
    /// OnInterstitialClosed; the close handler below only logs.
    /// </summary>
    void CBOnInterstisialsDismissed(CBLocation location)
    {
        if (Application.loadedLevelName.Contains("level") && !GameObject.Find("Continue").GetComponent<Image>().isActiveAndEnabled)
        {
            GameObject.Find("AfterGame").GetComponent<AfterUI>().AdClosed();
        }
        else if (Application.loadedLevelName.Contains("level") && GameObject.Find("Continue").GetComponent<Image>().isActiveAndEnabled)
        {
            GameObject.Find("AfterGame").GetComponent<AfterUI>().AdClosedToContinue();
        }
        else if (Application.loadedLevelName == "LevelSelect")
        {
            Camera.main.GetComponent<LevelSelectScreen>().AdClosed();
        }
        else
        {
            Application.LoadLevel(PlayerPrefs.GetString("LevelToGoTo"));
        }

        Debug.Log("ChartBoost Ad Dismissed...");
    }


    void CBOnInterstisialsClosed(CBLocation location)
    {
        Debug.Log("ChartBoost Ad Closed...");
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        Debug.Log("ChartBoost Ad Loading Failed...");
        // The AdMob fallback is requested only when no Chartboost view is on screen, and it uses
        // the appID from the most recent StartAdd.
        if (!Chartboost.isAnyViewVisible())
        {
            StartAdMobInterstitial();
        }

        Debug.Log("Loading AdMob Ad...");
    }

    /*
     *  End ChartBoost
     */

}
