/*
 * Backs a more-games panel: four buttons each log an analytics event and open a store page chosen
 * by the running platform, and a back button returns to the main menu. Visibility is controlled
 * through the panel's CanvasGroup in Display rather than by deactivating the object.
 */
using UnityEngine;

public class MoreGamesScreen : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void ReturnToMain ()
	{
		PlayerPrefs.SetString ("CurrentScene", "MainMenu");
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().ChangeScene ();
		// The panel is hidden rather than deactivated, so Display(true) can show it again.
		Display (false);
	}

	public void GameOneButton()
	{
		// The event is sent before the platform check, so it is logged on every platform,
		// including ones where no page opens.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Dunky Dough Ball", "Clicked");
		// Only iOS, Android, Windows Phone 8 and the Windows editor are handled; on any other
		// platform, such as a macOS editor, nothing opens.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("http://itunes.apple.com/app/id967981229");
		}else if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("http://play.google.com/store/apps/details?id=com.brideren.DunkyDoughBall&hl");
		}else if(Application.platform == RuntimePlatform.WP8Player){
			Application.OpenURL("http://www.windowsphone.com/en-us/store/app/dunky-dough-ball/dcdbe4cf-98c0-47e0-8488-33ca054219d1");
		}else if(Application.platform == RuntimePlatform.WindowsEditor){
			// In the Windows editor the button opens the same store as the iPhone branch.
			Application.OpenURL("http://itunes.apple.com/gb/app/dunky-dough-ball/id967981229?mt=8");
		}
	}
	
	public void GameTwoButton()
	{
		// Same pattern as GameOneButton: the event label identifies which game was tapped, and
		// each platform branch opens that game's page.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "MiniBall", "Clicked");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("http://itunes.apple.com/app/id881804144");
		}else if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("http://play.google.com/store/apps/details?id=com.brideren.miniball");
		}else if(Application.platform == RuntimePlatform.WP8Player){
			Application.OpenURL("http://www.games-studio.example/digital-marketing/portfolio/miniball-tap-football/");
		}else if(Application.platform == RuntimePlatform.WindowsEditor){
			Application.OpenURL("http://itunes.apple.com/us/app/miniball-tap-football/id881804144?mt=8#");
		}
	}
	
	public void GameThreeButton()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Knuckles", "Clicked");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("http://itunes.apple.com/app/id917245420");
		}else if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("http://play.google.com/store/apps/details?id=com.telnonor.knucklesbeatenpath");
		}else if(Application.platform == RuntimePlatform.WP8Player){
			Application.OpenURL("http://www.games-studio.example/digital-marketing/portfolio/knuckles/");
		}else if(Application.platform == RuntimePlatform.WindowsEditor){
			Application.OpenURL("http://itunes.apple.com/gb/app/knuckles-beaten-path/id917245420?mt=8");
		}
	}
	
	public void GameFourButton()
	{
		// The Android and Windows Phone branches open the same web page instead of a store
		// listing.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Mutton For Punishment", "Clicked");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("http://itunes.apple.com/app/id665827527");
		}else if (Application.platform == RuntimePlatform.Android) {
			//not yet live
			Application.OpenURL("http://www.games-studio.example/digital-marketing/portfolio/mutton-for-punishment/");
		}else if(Application.platform == RuntimePlatform.WP8Player){
			//not yet live
			Application.OpenURL("http://www.games-studio.example/digital-marketing/portfolio/mutton-for-punishment/");
		}else if(Application.platform == RuntimePlatform.WindowsEditor){
			Application.OpenURL("http://itunes.apple.com/gb/app/mutton-for-punishment-3/id665827527?mt=8");
		}
	}

	public void Display (bool value)
	{
		transform.GetComponent<CanvasGroup> ().interactable = value;
		transform.GetComponent<CanvasGroup> ().blocksRaycasts = value;
		// Convert.ToInt32 maps true to 1 and false to 0, so the panel is either fully opaque or
		// fully transparent; with false it also ignores clicks and stops blocking raycasts.
		transform.GetComponent<CanvasGroup> ().alpha = System.Convert.ToInt32 (value);
	}
}
