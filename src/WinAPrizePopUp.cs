using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The win-a-prize pop-up beside AfterUI: shows the drawn prize and grants it when it is closed,
/// either the coins written to PrizeText or the character whose sprite is shown.
/// </summary>
public class WinAPrizePopUp : MonoBehaviour
{
	public Sprite coinSprite;
	public Sprite prizeSprite;

	private bool showing;

	// Update is called once per frame
	void Update()
	{
		// AfterUI sets prizeSprite after showing the pop-up, so the image follows it while shown.
		if (showing) {
			GameObject.Find("PrizeImage").GetComponent<Image>().sprite = prizeSprite;
		}
	}

	/// <summary>
	/// Shown or hidden through its CanvasGroup, as the free gift pop-up is. Hiding a shown pop-up
	/// grants its prize, once.
	/// </summary>
	public void ShowHideWinPrize(bool show)
	{
		CanvasGroup popUp = GameObject.Find("WinAPrizePopUp").GetComponent<CanvasGroup>();
		popUp.alpha = System.Convert.ToInt32(show);
		popUp.interactable = show;
		popUp.blocksRaycasts = show;

		if (!show && showing) {
			GrantPrize();
		}
		showing = show;
	}

	void GrantPrize()
	{
		string prize = GameObject.Find("PrizeText").GetComponent<Text>().text;

		if (prize != string.Empty) {
			Main main = GameObject.Find("Main").GetComponent<Main>();
			main.CoinCount += int.Parse(prize);
			PlayerPrefs.SetInt("CoinCount", main.CoinCount);
		} else {
			// A character prize's sprite is named by the character's index.
			PlayerPrefs.SetInt("Unlockedhead_" + prizeSprite.name, 1);
			PlayerPrefs.SetInt("HasWonCharacter", 1);
			GetComponent<AfterUI>().UpdateLockedCharacters();
		}
	}
}
