/*
 * Runs an info overlay whose buttons open external pages or a prefilled mail draft through
 * Application.OpenURL. ReturnToMain plays the audio manager's sounds and hides the overlay through
 * its CanvasGroup.
 */
using UnityEngine;

public class InfoScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void ReturnToMain()
	{
		PlayerPrefs.SetString("CurrentScene", "MainMenu");
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();
		Display(false);
	}

	public void FacebookButton()
	{
		Application.OpenURL ("http://www.facebook.com/telnonor");
	}
	public void TwitterFollowButton()
	{
		Application.OpenURL ("http://twitter.com/telnonor");
	}
	public void EmailButton()
	{
		string email = "info@telnonor.com";
		string subject = MyEscapeURL("Run The Joint Feedback");
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	public void WebsiteLinkButton(){
		Application.OpenURL ("http://telnonor.com/");
	}
	string MyEscapeURL (string url) 
	{
		// EscapeURL turns spaces into '+', which a mailto subject can show literally; "a b"
		// becomes "a%20b" instead.
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public void Display(bool value){
				transform.GetComponent<CanvasGroup> ().interactable = value;
		transform.GetComponent<CanvasGroup> ().blocksRaycasts = value;
		// Convert.ToInt32 yields 1 or 0, so alpha is fully opaque or fully transparent.
		transform.GetComponent<CanvasGroup>().alpha = System.Convert.ToInt32 (value);
	}
}
