/*
 * Drives the level select screen. Start logs an analytics view, writes the current scene and
 * resets two counters in PlayerPrefs, then sends locally earned achievements to Google Play.
 * Update keeps the remove-ads button in step with the AdsRemoved pref on every frame. Both
 * watch-ad buttons set WatchingVideoAd, cover the screen with the loading popup and request a
 * video through AdManager. AdFailed and AdClosed hide that popup again, and only AdClosed pays a
 * reward, when ShowCoinPopUp was set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectScreen : MonoBehaviour
{
	public GameObject loadingPopUp;
	public GameObject coinAnimPlay;
	/// <summary>
	/// Achievement ids; each is also a PlayerPrefs key whose value 1 marks it as earned locally.
	/// </summary>
	string[] _allAchievements = new string[10];

	void Start()
	{
		AndroidGoogleAnalytics.instance.SendView(Application.loadedLevelName);
		PlayerPrefs.SetString("CurrentScene", "LevelSelect");
		PlayerPrefs.SetInt("DeathsInARow", 0);
		PlayerPrefs.SetInt("ShowHouseAd", 0);

		// Must be assigned before UnlockAchievements runs, because that method iterates this
		// array.
		_allAchievements = new string[] { "YOUR_ACHIEVEMENT_ID_01", "YOUR_ACHIEVEMENT_ID_02", "YOUR_ACHIEVEMENT_ID_03",
			"YOUR_ACHIEVEMENT_ID_04", "YOUR_ACHIEVEMENT_ID_05", "YOUR_ACHIEVEMENT_ID_06", "YOUR_ACHIEVEMENT_ID_07",
			"YOUR_ACHIEVEMENT_ID_08", "YOUR_ACHIEVEMENT_ID_09", "YOUR_ACHIEVEMENT_ID_10" };

		UnlockAchievements();
	}

	void Update()
	{
		// Checked every frame, so a purchase that completes while the screen is open dims the
		// button at once (alpha 0.35).
		if (PlayerPrefs.GetInt("AdsRemoved") == 1)
		{
			GameObject.Find("RemoveAdsPanelButton").GetComponent<Button>().interactable = false;
			GameObject.Find("RemoveAdsPanelText").GetComponent<Text>().color = new Color(1, 1, 1, 0.35f);
		}
		else
		{
			GameObject.Find("RemoveAdsPanelButton").GetComponent<Button>().interactable = true;
			GameObject.Find("RemoveAdsPanelText").GetComponent<Text>().color = new Color(1, 1, 1, 1);
		}

		// Only ever raised to 1 here; nothing in this file clears it.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && PlayerPrefs.GetInt("ConnectedToPlay") == 0)
			PlayerPrefs.SetInt("ConnectedToPlay", 1);
	}

	public void ReturnToMenu()
	{

		PlayerPrefs.SetString("CurrentScene", "MainMenu");
		GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		// Full alpha plus blocksRaycasts keeps taps from reaching the screen while the scene loads
		// asynchronously.
		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup>().alpha = 1;
		loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = true;
		Application.LoadLevelAsync("MainMenu");
	}

	public void RemoveAds()
	{
		// The purchase starts only when ads are not yet removed and the IAP manager reports it is
		// initialised; otherwise the tap does nothing.
		if (PlayerPrefs.GetInt("AdsRemoved") == 0 && GameObject.Find("IAPManager").GetComponent<IAPManager>().IsInited())
		{
			GameObject.Find("IAPManager").GetComponent<IAPManager>().BuyRemoveAds();
		}
	}

	public void ConnectGooglePlay()
	{
		// UnlockAchievements checks the state itself, so it unlocks only if the connection already
		// reports connected when it runs.
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
			GooglePlayConnection.instance.connect();
			GooglePlayManager.instance.LoadAchievements();
			UnlockAchievements();
		}
		else if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			GooglePlayManager.instance.ShowAchievementsUI();
		}
	}

	void UnlockAchievements()
	{
		// Nothing is sent while disconnected; each call resends every earned id.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			foreach (string achievement in _allAchievements)
			{
				if (PlayerPrefs.GetInt(achievement) == 1)
				{
					GooglePlayManager.instance.UnlockAchievementById(achievement);
					GooglePlayManager.instance.RevealAchievementById(achievement);
				}
			}
		}
	}

	public void WatchAd()
	{
		// Unlike WatchAdLevelSelect, this does not set ShowCoinPopUp, so closing this ad adds no
		// coins.
		PlayerPrefs.SetInt("WatchingVideoAd", 1);
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		CreateAndShowAd();
		AndroidGoogleAnalytics.instance.SendEvent("Button Pressed", "Watch Ad", "Clicked");
	}

	public void WatchAdLevelSelect()
	{
		PlayerPrefs.SetInt("ShowCoinPopUp", 1);
		PlayerPrefs.SetInt("WatchingVideoAd", 1);
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		CreateAndShowAd();

		AndroidGoogleAnalytics.instance.SendEvent("Button Pressed", "Watch Ad", "Clicked");
	}

	void CreateAndShowAd()
	{
		string adUnitId = "YOUR_AD_UNIT_ID";
		// The popup stays up and blocks input until AdFailed or AdClosed hides it.
		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup>().alpha = 1;
		loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = true;
		GameObject.Find("AdManager").GetComponent<AdManager>().StartAdd(adUnitId, ChartboostSDK.CBLocation.locationFromName("VideoAd"));
	}

	public void AdFailed()
	{
		loadingPopUp.SetActive(false);
		loadingPopUp.GetComponent<CanvasGroup>().alpha = 0;
		loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = false;
		GameObject.Find("Canvas").GetComponent<CachedObjects>().noInternetPopUp.SetActive(true);

		// Both flags are cleared so a later AdClosed cannot pay a reward for this failed ad.
		PlayerPrefs.SetInt("WatchingVideoAd", 0);
		PlayerPrefs.SetInt("ShowCoinPopUp", 0);
	}

	public void AdClosed()
	{
		loadingPopUp.SetActive(false);
		loadingPopUp.GetComponent<CanvasGroup>().alpha = 0;
		loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = false;

		// The reward is paid once because the flag is cleared right after. For example, 120 coins
		// becomes 170.
		if (PlayerPrefs.GetInt("ShowCoinPopUp") == 1)
		{
			coinAnimPlay.SetActive(true);
			PlayerPrefs.SetInt("CoinCount", PlayerPrefs.GetInt("CoinCount") + 50);
			PlayerPrefs.SetInt("ShowCoinPopUp", 0);
		}
	}
}
