/*
 * Sets up the dedicated ad scene: it resets the DeathsInARow counter, picks a house or regular ad
 * unit and Chartboost location from the ShowHouseAd preference, starts the ad through the
 * persistent AdManager, and logs an analytics event naming the next scene.
 */
using UnityEngine;

public class AdScene : MonoBehaviour {

    string adID;

	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("DeathsInARow", 0);
        

        // A ShowHouseAd value of exactly 1 selects the house ad; any other value, including an
        // unset key that reads as 0, selects the regular ad.
        if (PlayerPrefs.GetInt("ShowHouseAd") == 1)
        {
            adID = "YOUR_ADMOB_HOUSE_AD_UNIT_ID";
            GameObject.Find("AdManager").GetComponent<AdManager>().StartAdd(adID, ChartboostSDK.CBLocation.locationFromName("HouseAd"));

        }
        else
        {
            adID = "YOUR_ADMOB_REGULAR_AD_UNIT_ID";
            GameObject.Find("AdManager").GetComponent<AdManager>().StartAdd(adID, ChartboostSDK.CBLocation.locationFromName("RegularAd"));
        }

        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Ad", "Watched", "Ad Scene going to " + PlayerPrefs.GetString("LevelToGoTo"));
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
