/*
 * Starts the main menu and routes its buttons. On the first Start of a session, detected by the
 * absence of an object named AudioManager, it unlocks the first head and level. It then clones the
 * audio, ad, purchase and back-button prefabs, names them and keeps them across scene loads. Every
 * Start resets per-run PlayerPrefs values and restores the previous character. Handlers record a
 * CurrentScene string, use the persistent AudioManager for sounds, send analytics on some buttons,
 * and load scenes or reveal overlay screens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {

	/// <summary>
	/// A prefab to clone; the live copy is later found by the name AudioManager.
	/// </summary>
	public GameObject AudioManager;
	public GameObject AdManager;
	public GameObject IAPManager;
	public GameObject hardwareBackButton;
	public GameObject optionsScreen;
	public GameObject characterSelectScreen;

	public Texture2D shareTexture;

	public GameObject loadingPopUp;

	private static Dictionary<string,int> lookupMap;


	void Awake()
	{

					
	}

	// Use this for initialization
	void Start()
    {
		PlayerPrefs.SetString("CurrentScene", "MainMenu");

		// Instantiate appends "(Clone)" to names, so the renaming below is what lets this check
		// match on later menu visits; without it, each visit would spawn another set.
		if (GameObject.Find ("AudioManager") == null) {

						//Unlocked heads
						PlayerPrefs.SetInt ("Unlockedhead_0", 1);
			// Together with the head above, this keeps the first level playable even with empty
			// PlayerPrefs.
			PlayerPrefs.SetInt("UnlockedLevel_0", 1);



						//singleton game instance and ad manager 
						GameObject theAudioManager = Instantiate (AudioManager);
						theAudioManager.name = "AudioManager";
						// The object survives later LoadLevel calls, which is what lets return
						// visits skip this branch and reuse it.
						DontDestroyOnLoad (theAudioManager);
						GameObject theAdManager = Instantiate (AdManager);
						theAdManager.name = "AdManager";
						DontDestroyOnLoad (theAdManager);

						GameObject theIAPManager = Instantiate (IAPManager);
						theIAPManager.name = "IAPManager";
						DontDestroyOnLoad (theIAPManager);

						GameObject theHardwareBackButton = Instantiate (hardwareBackButton);
						theHardwareBackButton.name = "HardwareBackButton";
						DontDestroyOnLoad (theHardwareBackButton);


						// The saved mute choice is applied only to a newly created audio manager;
						// a surviving one keeps its current state.
						if(PlayerPrefs.GetInt("Muted") == 1)
						{
							theAudioManager.GetComponent<AudioManager>().Mute(true);
						}


				}

        PlayerPrefs.SetInt("ShowHouseAd", 1);

        string currentSceneName = Application.loadedLevelName;
		AndroidGoogleAnalytics.instance.SendView("" + currentSceneName); // Title of the screen

        // These values are reset on every menu visit: deaths in a row go to 0, trial mode is
        // turned off, and three trial lives are given.
        PlayerPrefs.SetInt("DeathsInARow", 0);
		PlayerPrefs.SetInt("UsingTrial", 0);
		PlayerPrefs.SetInt("TrialLivesRemaining", 3);




		// GetInt returns 0 when PreviousCharacter is unset, so a fresh install selects character
		// 0, matching the head unlocked above.
		PlayerPrefs.SetInt("SelectedCharacter", PlayerPrefs.GetInt("PreviousCharacter"));

		


		optionsScreen.GetComponent<LoadTextOptions>().SetFont();

	
	}

    void Update()
    {
		// F9 plays the click sound, then erases every PlayerPrefs key, so unlocks and saved
		// settings fall back to their defaults.
		if (Input.GetKeyDown(KeyCode.F9))
		{
				GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
				PlayerPrefs.DeleteAll();
		}
    }
	public void Play()
    {
		PlayerPrefs.SetString("CurrentScene", "LevelSelect");
		GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup>().alpha = 1.0f;
		loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = true;
        // With AdsRemoved set to 1, level select loads directly; otherwise the destination is
        // stored in LevelToGoTo and AdScene loads first.
        if (PlayerPrefs.GetInt("AdsRemoved") == 1)
        {
			Application.LoadLevel("LevelSelect");
        }
        else
        {
			PlayerPrefs.SetString("LevelToGoTo", "LevelSelect");
            PlayerPrefs.SetInt("ShowHouseAd", 1);
            Application.LoadLevel("AdScene");
        }
    }
	 


    public void Options()
    {
			PlayerPrefs.SetString("CurrentScene", "Options");

			// The screen must be activated first, because GameObject.Find only locates active
			// objects by name.
			optionsScreen.SetActive(true);
			GameObject.Find("OptionsScreen").GetComponent<OptionsScreen>().MakeVisible();
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
    }
    public void Rate()
    {
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		Application.OpenURL("market://details?id=YOUR_APP_ID");
    }


    public void CharacterSelect()
    {
			PlayerPrefs.SetString("CurrentScene", "CharacterSelect");
		// Activation comes before the Find call for the same reason as in Options.
		characterSelectScreen.SetActive (true);
		GameObject.Find ("CharacterSelectScreen").GetComponent<CharacterSelectScreen>().MakeVisible();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
    }

	public void Info()
	{
			PlayerPrefs.SetString("CurrentScene", "Info");
		AndroidGoogleAnalytics.instance.SendEvent("Button Pressed", "About Screen","Clicked");

		GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		// Nothing is activated here, so an active object named InfoScreen must already exist;
		// Display(true) then reveals it through its CanvasGroup.
		GameObject.Find ("InfoScreen").GetComponent<InfoScreen> ().Display (true);
	}
	public void MoreGames()
	{
			PlayerPrefs.SetString("CurrentScene", "MoreGames");
		AndroidGoogleAnalytics.instance.SendEvent("Button Pressed", "More Games","Clicked");
		
		GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		GameObject.Find ("MoreGamesScreen").GetComponent<MoreGamesScreen> ().Display (true);
	}


	


	
	public void Share() {
		AndroidGoogleAnalytics.instance.SendEvent("Button Pressed", "Share-MainMenu","Clicked");

		// Only the listed language names produce a share, and any other value falls through
		// without sharing. Each case passes a localized caption, the same store text and
		// shareTexture.
		switch(PlayerPrefs.GetString ("SelectedLanguageString")) {
		case "English":
			AndroidSocialGate.StartShareIntent("Check Out This Awesome Game!", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);

			break;


		case "German":
			AndroidSocialGate.StartShareIntent("Sieh dir dieses tolle Spiel an!", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;



		case "Polish":
			AndroidSocialGate.StartShareIntent("Zobacz tę rewelacyjną gre", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;


		case "Russian":
			AndroidSocialGate.StartShareIntent("Советуем игру для вас!", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;
		case "Spanish":
			AndroidSocialGate.StartShareIntent("Prueba otros juegos divertidos", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;


		case "ChineseSimplified":
			AndroidSocialGate.StartShareIntent("看看这个超棒的游戏", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;
		case "ChineseTraditional":
			AndroidSocialGate.StartShareIntent("查看這款超棒的遊戲", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;
		case "LatinAmerican":
			AndroidSocialGate.StartShareIntent("Prueba este genial juego", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;


		case "Japanese":
			AndroidSocialGate.StartShareIntent("この最高のゲームをチェックしてね", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;


		case "Portuguese":
			AndroidSocialGate.StartShareIntent("Confira este jogo irado", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;
		case "Arabic":
			AndroidSocialGate.StartShareIntent("ﺔﺸﻫﺪﻤﻟﺍ ﺔﺒﻌﻠﻟﺍ ﻩﺬﻫ ﺮﻈﻧﺍ", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;
		case "French":
			AndroidSocialGate.StartShareIntent("Découvrez ce jeu génial", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture, string.Empty);
			break;


			}
		}

	public void PlayerPrefsButton()
	{
		// Has the same effect as the F9 shortcut, but without the click sound.
		PlayerPrefs.DeleteAll ();
		
	}
	public void TestButton()
	{
		Application.LoadLevel ("MagicScene");
	}
}
