/*
 * Routes the Escape key, which is also the Android back button, to the back action of the current
 * screen. The object survives scene loads. On each key release it reads the "CurrentScene" string
 * from PlayerPrefs, which the screens must keep current, and finds that screen's handler by object
 * name. A value it does not recognise does nothing.
 */
using UnityEngine;

public class HardwareBackButton : MonoBehaviour{
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		BackButton ();
	}
	
	void BackButton(){
		// GetKeyUp fires once per release, so holding the key down does not repeat the action.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(PlayerPrefs.GetString("CurrentScene") == "MainMenu")
			{
				 // Going back from the main menu quits the application.
				 Application.Quit();
			}
			else if(PlayerPrefs.GetString("CurrentScene") == "Options")
			{
				GameObject.Find("OptionsScreen").GetComponent<OptionsScreen>().BackButton();
			}
			else if(PlayerPrefs.GetString("CurrentScene") == "CharacterSelect")
			{
				GameObject.Find("CharacterSelectScreen").GetComponent<CharacterSelectScreen>().BackButton();
			}
			else if(PlayerPrefs.GetString("CurrentScene") == "LevelSelect")
			{
				GameObject.Find("Main Camera").GetComponent<LevelSelectScreen>().ReturnToMenu();
			}
			else if(PlayerPrefs.GetString("CurrentScene") == "InGame")
			{
				GameObject.Find("PauseButton").GetComponent<PauseButton>().Pause();
			}
			else if(PlayerPrefs.GetString("CurrentScene") == "Pause")
			{
				// Time scale persists across scene loads, so it is set back to 1 before leaving
				// the paused game for level select.
				Time.timeScale = 1f;
				GameObject.Find("AfterGame").GetComponent<AfterUI>().LevelSelectButton();
			}
			else if(PlayerPrefs.GetString("CurrentScene") == "MoreGames")
			{
				GameObject.Find("MoreGamesScreen").GetComponent<MoreGamesScreen>().ReturnToMain();
			}
			else if(PlayerPrefs.GetString("CurrentScene") == "Info")
			{
				GameObject.Find("InfoScreen").GetComponent<InfoScreen>().ReturnToMain();
			}
			else if(PlayerPrefs.GetString("CurrentScene") == "Instructions")
			{
				GameObject.Find("Main").GetComponent<InstructionsMain>().ReturnToLevelSelect();
			}
		}
	}
}
