/*
 * Localises the main menu: it settles the interface language the same way as the level select
 * screen, swaps in a language-specific sprite, then fills the two menu captions. Initialise must
 * assign selectedLanguage before the sprite load and SetTranslations, since both depend on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadTextMainMenu : MonoBehaviour
{
	private string selectedLanguage;
	private string makeABreakForFreedom;
	private string moreGames;

	// Use this for initialization
	void Start ()
	{
		Initialise ();
	}

	public void Initialise ()
	{
		// Runs only when no language is stored; the device language is kept if supported,
		// otherwise English is stored.
		if (PlayerPrefs.GetString ("SelectedLanguageString") == string.Empty) {
			PlayerPrefs.SetString ("SelectedLanguageString", Application.systemLanguage.ToString ());
			if (PlayerPrefs.GetString ("SelectedLanguageString") == "Unknown" || !CheckValidityOfLanguage (PlayerPrefs.GetString ("SelectedLanguageString"))) {
				PlayerPrefs.SetString ("SelectedLanguageString", "English");
			}
		}
		selectedLanguage = PlayerPrefs.GetString ("SelectedLanguageString");
		// The sprite name is built by appending the language, e.g. German gives
		// home-screen_002_German; if no such sprite exists Resources.Load returns null and the
		// image is left with no sprite.
		GameObject.Find ("Layer3").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("home-screen_002_" + selectedLanguage);
		SetTranslations ();
		FillLabels ();
	}

	bool CheckValidityOfLanguage (string language)
	{
		if (language == "English" || language == "German" || language == "Polish" || language == "Russian" || language == "Spanish" || 
			language == "ChineseSimplified" || language == "ChineseTraditional" || language == "LatinAmerican" || 
			language == "Japanese" || language == "Portuguese" || language == "Arabic" || language == "French") {
			return true;
		}
		return false;
	}

	void SetTranslations ()
	{
		// A language outside these cases leaves both captions null, and FillLabels then writes
		// null into the two Text components.
		switch (selectedLanguage) {
		case "English":
			makeABreakForFreedom = "Make A Break For Freedom";
			moreGames = "More Games";
			break;
		case "German":
			makeABreakForFreedom = "Entkomme in die Freiheit";
			moreGames = "Mehr Spiele";
			break;
		case "Polish":
			makeABreakForFreedom = "Wyrwij się na wolność";
			moreGames = "Więcej gier";
			break;
		case "Russian":
			makeABreakForFreedom = "Организуй побег";
			moreGames = "Другие игры";
			break;
		case "Spanish":
			makeABreakForFreedom = "Puedo oler la libertad!";
			moreGames = "Mas juegos";
			break;
		case "ChineseSimplified":
			makeABreakForFreedom = "冲向自由";
			moreGames = "更多游戏";
			break;
		case "ChineseTraditional":
			makeABreakForFreedom = "奮力逃獄以重獲自由";
			moreGames = "更多遊戲";
			break;
		case "LatinAmerican":
			makeABreakForFreedom = "Corre por tu libertad";
			moreGames = "Más juegos";
			break;
		case "Japanese":
			makeABreakForFreedom = "脱走する";
			moreGames = "もっとゲームする";
			break;
		case "Portuguese":
			makeABreakForFreedom = "Fuja Para A Liberdade";
			moreGames = "Mais Jogos";
			break;
		case "Arabic":
			makeABreakForFreedom = "ﺔﻳﺮﺤﻟﺍ ﻰﻟﺇ ﺏﺮﻬﻟﺍ ﻝﻭﺎﺣ";
			moreGames = "ﺏﺎﻌﻟﻷﺍ ﻦﻣ ﺪﻳﺰﻣ";
			break;
		case "French":
			makeABreakForFreedom = "Fait un pause pour être libre";
			moreGames = "Plus De Jeux";
			break;
		}
	}

	void FillLabels ()
	{
		// Both objects are found by name and must be active when this runs.
		GameObject.Find ("MakeABreakForFreedom").GetComponent<Text> ().text = makeABreakForFreedom;
		GameObject.Find ("MoreGamesText").GetComponent<Text> ().text = moreGames;
	}
}
