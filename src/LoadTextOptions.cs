/*
 * Localises the options menu captions and font. Unlike the other screens, language resolution
 * happens inside SetFont, which sets selectedLanguage, so Initialise must call SetFont before
 * SetTranslations and FillLabels. Fonts are applied only to objects tagged DynamicFont rather than
 * to every Text in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadTextOptions : MonoBehaviour
{
	private string selectedLanguage;
	private string removeAds;
	private string restorePurchases;
	private string mute;
	private Font font;
	private GameObject[] textComponents;

	// Use this for initialization
	void Start ()
	{
		Initialise ();
	}

	public void Initialise ()
	{
		// Running SetTranslations before this call would make its switch run on a null
		// selectedLanguage and match nothing.
		SetFont ();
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
		// Each case sets all three captions; an unmatched language leaves them at their previous
		// values.
		switch (selectedLanguage) {
		case "English":
			removeAds = "Remove Ads";
			restorePurchases = "Restore Purchases";
			mute = "Mute";
			break;
		case "German":
			removeAds = "Werbung entfernen";
			restorePurchases = "Käufe wiederherstellen";
			mute = "Stumm stellen";
			break;
		case "Polish":
			removeAds = "Usuń reklamy";
			restorePurchases = "Przywróć Zakupy";
			mute = "Wyciszenie";
			break;
		case "Russian":
			removeAds = "Убрать рекламу";
			restorePurchases = "Восстановить покупки";
			mute = "Убрать звук";
			break;
		case "Spanish":
			removeAds = "Remover publicidad";
			restorePurchases = "Restaurar adquisiciones";
			mute = "Sonido";
			break;
		case "ChineseSimplified":
			removeAds = "删除广告";
			restorePurchases = "恢复购买";
			mute = "静音";
			break;
		case "ChineseTraditional":
			removeAds = "移除廣告";
			restorePurchases = "恢復購買";
			mute = "靜音";
			break;
		case "LatinAmerican":
			removeAds = "Quitar anuncios";
			restorePurchases = "Restaurar compras";
			mute = "Mudo";
			break;
		case "Japanese":
			removeAds = "広告を表示しない";
			restorePurchases = " 購入履歴を復元する";
			mute = "ミュート";
			break;
		case "Portuguese":
			removeAds = "Remover anúncios";
			restorePurchases = "Restaurar Aquisições";
			mute = "Mudo";
			break;
		case "Arabic":
			removeAds = "ﺕﺎﻧﻼﻋﻹﺍ ﺔﻟﺍﺯﺇ";
			restorePurchases = "ﺕﺎﻳﺮﺘﺸﻤﻟﺍ ﺪﻋﺃ";
			mute = "ﻥﻮﻓﺮﻜﻴﻤﻟﺍ ﻖﻠﻏ";
			break;
		case "French":
			removeAds = "Enlever les publicités";
			restorePurchases = "Restaurer les améliorations";
			mute = "Silence";
			break;
		}
	}

	/// <summary>
	/// Public, so calling it alone also resolves and stores the language: a missing preference
	/// becomes the device language if it is one of the twelve supported names, or English
	/// otherwise.
	/// </summary>
	public void SetFont ()
	{
		if (PlayerPrefs.GetString ("SelectedLanguageString") == string.Empty) {
			PlayerPrefs.SetString ("SelectedLanguageString", Application.systemLanguage.ToString ());
			if (PlayerPrefs.GetString ("SelectedLanguageString") == "Unknown" || !CheckValidityOfLanguage (PlayerPrefs.GetString ("SelectedLanguageString"))) {
				PlayerPrefs.SetString ("SelectedLanguageString", "English");
			}
		}
		selectedLanguage = PlayerPrefs.GetString ("SelectedLanguageString");
		switch (selectedLanguage) {
		case "English":
			PlayerPrefs.SetString ("SelectedFont", "Chinese Rocks");
			break;
		case "German":
		case "Polish":
		case "Russian":
		case "Spanish":
		case "ChineseSimplified":
		case "ChineseTraditional":
		case "LatinAmerican":
		case "Japanese":
		case "Portuguese":
		case "Arabic":
		case "French":
			PlayerPrefs.SetString ("SelectedFont", "OpenSans-Bold");
			break;
		}
		// The font name is read back from PlayerPrefs, so an unmatched language reuses whatever
		// font name was stored earlier.
		font = Resources.Load<Font> ("Fonts/" + PlayerPrefs.GetString ("SelectedFont"));
		// FindGameObjectsWithTag returns only active objects; each tagged object must carry a Text
		// component, otherwise GetComponent returns null and the assignment throws.
		textComponents = GameObject.FindGameObjectsWithTag ("DynamicFont");
		for (int i = 0; i < textComponents.Length; i++) {
			textComponents [i].GetComponent<Text> ().font = font;
		}
	}

	void FillLabels ()
	{
		// Lookups are by object name, so renaming any of these text objects in the scene breaks
		// the label update.
		GameObject.Find ("RemoveAdsButtonText").GetComponent<Text> ().text = removeAds;
		GameObject.Find ("RestorePurchasesButtonText").GetComponent<Text> ().text = restorePurchases;
		GameObject.Find ("MuteButtonText").GetComponent<Text> ().text = mute;
	}
}
