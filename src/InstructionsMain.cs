/*
 * Runs the tutorial scene. It counts jumps reported through IncrementJumpCount, shows how many
 * remain, and enables the continue button once enough are done. On a first run it also stamps the
 * current date and time into PlayerPrefs. Either exit stores a flag marking the tutorial as seen,
 * then loads the next scene asynchronously behind a loading overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsMain : MonoBehaviour
{
	public GameObject loadingPopUp;

    private int jumpsNeeded = 5;
    /// <summary>
    /// Starting at -2 means the first two reported jumps don't count toward the five; while
    /// negative, the display shows 0.
    /// </summary>
    private int jumpCount = -2;
	// Use this for initialization
	void Start()
    {
		PlayerPrefs.SetString("CurrentScene", "Instructions");

		// GetInt returns 0 for a missing key, so this branch runs until NextScene or
		// ReturnToLevelSelect stores 1.
		if(PlayerPrefs.GetInt("InstructionsPlayedBefore")==0)
		{
			PlayerPrefs.SetInt("YearTimeLastFreeGift", System.DateTime.Now.Year);
			PlayerPrefs.SetInt("MonthTimeLastFreeGift", System.DateTime.Now.Month);
			PlayerPrefs.SetInt("DayTimeLastFreeGift", System.DateTime.Now.Day);
			PlayerPrefs.SetInt("HoursTimeLastFreeGift", System.DateTime.Now.Hour);
			PlayerPrefs.SetInt("MinutesTimeLastFreeGift", System.DateTime.Now.Minute);
		}

		Debug.Log("Instructions 'Start()' completed");
	}

    
    // Update is called once per frame
    void Update()
    {
        if (jumpCount < 0) 
        {
            GameObject.Find("JumpCount").GetComponent<Text>().text = "0";
        }
        else
        {
            GameObject.Find("JumpCount").GetComponent<Text>().text = string.Empty + (jumpsNeeded - jumpCount);
        }

        // Clamps the shown value: with jumpCount 7, 5 - 7 = -2 would otherwise be displayed.
        if(jumpsNeeded - jumpCount < 0)
        {
            GameObject.Find("JumpCount").GetComponent<Text>().text = "0";
        }
       
        // Once jumpCount reaches jumpsNeeded the button is switched on, and this method never
        // switches it off.
        if (jumpCount >= jumpsNeeded)
        {
            GameObject.Find("instructionsButton").GetComponent<Image>().enabled = true;
            GameObject.Find("instructionsButton").GetComponent<Button>().enabled = true;
        }
    }
    
    public void IncrementJumpCount()
    {
        jumpCount++;
    }
    public void NextScene()
    {
			PlayerPrefs.SetString("CurrentScene", "InGame");
			PlayerPrefs.SetInt("InstructionsPlayedBefore",1);
				GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();

		// The popup is activated, made opaque and set to block raycasts before loading starts, so
		// it covers the scene and absorbs taps while the level loads.
		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup>().alpha = 1.0f;
		loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = true;
		Application.LoadLevelAsync("level0");
    }
	public void ReturnToLevelSelect()
	{
			PlayerPrefs.SetString("CurrentScene", "LevelSelect");
			PlayerPrefs.SetInt("InstructionsPlayedBefore",1);
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();
		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup>().alpha = 1.0f;
		loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = true;
			Application.LoadLevelAsync("LevelSelect");

	}
}
