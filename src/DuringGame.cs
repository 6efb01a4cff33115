/*
 * Refreshes the in-game HUD every frame: the coin count and current distance come from Main, and
 * the best distance is read from PlayerPrefs under "BestDistance" plus the loaded scene's name.
 * Start caches the three Text components and Main, so those objects must exist when the scene
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuringGame : MonoBehaviour {

    public string unitsMeasuredInText;
    public string best;

    private Text coinCountText;
    private Text currentDistanceText;
    private Text bestDistanceText;

    private Main main;

    // Use this for initialization
	void Start () {
        coinCountText = GameObject.Find("CoinCounter").GetComponentInChildren<Text>();
        currentDistanceText = GameObject.Find("CurrentDistance").GetComponent<Text>();
        bestDistanceText = GameObject.Find("BestDistance").GetComponent<Text>();
        main = GameObject.Find("Main").GetComponent<Main>();
    }

    // Update is called once per frame
    void Update() {

        // For Arabic, labels sit on the other side of the number: with best "Best " and 120
        // stored, others show "Best 120", Arabic "120Best ".
        if (PlayerPrefs.GetString("SelectedLanguageString") == "Arabic")
        {

            coinCountText.text = main.GetCoinCount() + string.Empty;
            currentDistanceText.text = unitsMeasuredInText + main.GetDistance() + string.Empty;
            bestDistanceText.text = PlayerPrefs.GetInt("BestDistance" + Application.loadedLevelName) + best;
        }
        else
        {
            coinCountText.text = string.Empty + main.GetCoinCount();
            currentDistanceText.text = string.Empty + main.GetDistance() + unitsMeasuredInText;
            bestDistanceText.text = best + PlayerPrefs.GetInt("BestDistance" + Application.loadedLevelName);
        }
    }
}
