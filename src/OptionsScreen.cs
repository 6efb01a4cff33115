/*
 * Runs the options screen. Each frame it syncs the mute icon and the remove-ads button with
 * PlayerPrefs flags. Its button handlers toggle mute, start ad removal or restore purchases
 * through IAPManager, and return to the main menu or the game before hiding the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class OptionsScreen : MonoBehaviour
{

	public Sprite[] muteButtonSprites;

	private Image muteButtonimage;

	// Use this for initialization
	void Start()
	{
		muteButtonimage = GameObject.Find ("MuteButtonImage").GetComponent<Image> ();
	}

	// Update is called once per frame
	void Update()
	{
		// A Muted value of 0 shows sprite 0 and anything else shows sprite 1. Polling every frame
		// keeps the icon right even if the flag changes elsewhere.
		if(PlayerPrefs.GetInt("Muted") == 0){
			muteButtonimage.sprite = muteButtonSprites[0];
		}else{
			muteButtonimage.sprite = muteButtonSprites[1];
		}

		if(PlayerPrefs.GetInt("AdsRemoved") == 1){
			GameObject.Find ("RemoveAdsButton").GetComponent<Button> ().interactable = false;
			// Once ads are removed, the button is disabled and its text is dimmed to 35 percent
			// alpha.
			GameObject.Find ("RemoveAdsButtonText").GetComponent<Text> ().color = new Color (1f, 1f, 1f, 0.35f);
		}
		else{
			GameObject.Find ("RemoveAdsButton").GetComponent<Button> ().interactable = true;
			GameObject.Find ("RemoveAdsButtonText").GetComponent<Text> ().color = new Color (1f, 1f, 1f, 1f);
		}
	}

	public void RemoveAds(){
		// The purchase starts only if ads are not yet removed and the IAP manager reports it is
		// initialised.
		if (PlayerPrefs.GetInt ("AdsRemoved") == 0 && GameObject.Find ("IAPManager").GetComponent<IAPManager> ().IsInited ()) {
			GameObject.Find ("IAPManager").GetComponent<IAPManager> ().BuyRemoveAds ();
		}
	}


	public void RestorePurchasesButton(){
		if(GameObject.Find("IAPManager").GetComponent<IAPManager>().IsInited()){
			GameObject.Find ("IAPManager").GetComponent<IAPManager> ().RestorePurchases ();
		}
	}
		

	public void MuteButton(){
		if(PlayerPrefs.GetInt("Muted") == 0){
			PlayerPrefs.SetInt ("Muted", 1);
			GameObject.Find ("AudioManager").GetComponent<AudioManager>().Mute(true);
			GameObject.Find ("MuteButtonImage").GetComponent<Image> ().sprite = muteButtonSprites[1];
		}
		else{
			PlayerPrefs.SetInt ("Muted", 0);
			GameObject.Find ("AudioManager").GetComponent<AudioManager>().Mute(false);
			// The press sound plays only on the unmuting branch, after Mute(false).
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
			GameObject.Find ("MuteButtonImage").GetComponent<Image> ().sprite = muteButtonSprites [0];
		}
	}

	public void BackButton()
	{
		// The scene name decides which text sets are reinitialised and which CurrentScene value is
		// stored. On the main menu, the home-screen image is also reloaded for the selected
		// language string.
		if(Application.loadedLevelName == "MainMenu"){
			PlayerPrefs.SetString("CurrentScene", "MainMenu");

			GameObject.Find ("Canvas").GetComponent<LoadTextMainMenu>().Initialise();
			GameObject.Find ("Canvas").GetComponent<LoadTextAbout>().Initialise();
			GameObject.Find ("Layer3").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("home-screen_002_" + PlayerPrefs.GetString ("SelectedLanguageString"));
		}else{
			PlayerPrefs.SetString("CurrentScene", "InGame");
			GameObject.Find("Canvas").GetComponent<LoadTextInGame>().Initialise();
		}

		GameObject.Find("OptionsScreen").GetComponent<LoadTextOptions>().SetFont();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();

		MakeInvisible ();
	}

	public void MakeVisible()
	{
		GameObject.Find ("OptionsScreenBackButton").GetComponent<Image> ().enabled = true;
		GameObject.Find ("OptionsScreenBackButton").GetComponent<Button> ().enabled = true;


		GetComponentInChildren<LanguageSelectionWheel> ().MakeVisible ();
	}

	public void MakeInvisible()
	{
		GameObject.Find ("OptionsScreenBackButton").GetComponent<Image> ().enabled = false;
		GameObject.Find ("OptionsScreenBackButton").GetComponent<Button> ().enabled = false;

		GetComponentInChildren<LanguageSelectionWheel> ().MakeInvisible ();
		// The screen is deactivated last, after the back button and language wheel are hidden,
		// which also stops this Update polling.
		transform.gameObject.SetActive (false);
	}
}
