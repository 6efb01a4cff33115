/*
 * Settles the interface language and uses it to localise a level select screen. The language comes
 * from PlayerPrefs, or on first run from the device language, with English as the fallback, and is
 * cached in selectedLanguage. Initialise then sizes the name array, has SetFont put one font on
 * every active Text, has SetTranslations fill the level names and the remove-ads caption, and has
 * FillLabels write that caption into the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadTextLevelSelectScreen : MonoBehaviour
{
	/// <summary>
	/// SetTranslations writes indexes 0 to 9 directly, so with a matched language any value below
	/// 10 throws IndexOutOfRangeException.
	/// </summary>
	public int numberOfLevels = 10;
	private string selectedLanguage;
	private string[] levelNames;
	private string removeAds;
	private Font font;
	private Text[] textComponents;

	/// <summary>
	/// Returns the field itself, so writes into the array change this component's names; entries
	/// are null until Initialise runs with a recognised language.
	/// </summary>
	public string[] LevelNames {
		get {
			return levelNames;
		}
	}

	// Use this for initialization
	void Start ()
	{
		Initialise ();
	}

	public void Initialise ()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so this runs only while
		// no language is stored; a stored value is never rechecked.
		if (PlayerPrefs.GetString ("SelectedLanguageString") == string.Empty) {
			PlayerPrefs.SetString ("SelectedLanguageString", Application.systemLanguage.ToString ());
			// The device language is kept only if it is one of the twelve names
			// CheckValidityOfLanguage accepts; a device set to Italian, for example, ends up
			// stored as English.
			if (PlayerPrefs.GetString ("SelectedLanguageString") == "Unknown" || !CheckValidityOfLanguage (PlayerPrefs.GetString ("SelectedLanguageString"))) {
				PlayerPrefs.SetString ("SelectedLanguageString", "English");
			}
		}
		selectedLanguage = PlayerPrefs.GetString ("SelectedLanguageString");
		// A new array on every call means names from an earlier language never linger; SetFont
		// must follow the assignment above because it switches on selectedLanguage.
		levelNames = new string[numberOfLevels];
		SetFont ();
		SetTranslations ();
		FillLabels ();
	}

	/// <summary>
	/// Exact, case-sensitive match, so "english" would be rejected.
	/// </summary>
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
		// Every case fills indexes 0 to 9 in the same level order; an unmatched language leaves
		// the array all null and removeAds at its earlier value, null on the first run.
		switch (selectedLanguage) {
		case "English":
			levelNames [0] = "Drop-Off Point";
			levelNames [1] = "Old Town";
			levelNames [2] = "The Street";
			levelNames [3] = "Pig Farm";
			levelNames [4] = "Bridge";
			levelNames [5] = "Oil Fields";
			levelNames [6] = "Manor House";
			levelNames [7] = "Car Dealership";
			levelNames [8] = "Motel Gorman";
			levelNames [9] = "Docklands";
			removeAds = "Remove Ads";
			break;
		case "German":
			levelNames [0] = "Absetzpunkt";
			levelNames [1] = "Altstadt";
			levelNames [2] = "Die Straße";
			levelNames [3] = "Schweinefarm";
			levelNames [4] = "Brücke";
			levelNames [5] = "Ölfelder";
			levelNames [6] = "Herrenhaus";
			levelNames [7] = "Autohändler";
			levelNames [8] = "Motel Gorman";
			levelNames [9] = "Hafenviertel";
			removeAds = "Werbung entfernen";
			break;
		case "Polish":
			levelNames [0] = "Punkt zrzutu";
			levelNames [1] = "Stare Miasto";
			levelNames [2] = "Ulica";
			levelNames [3] = "Ferma Świńska";
			levelNames [4] = "Most";
			levelNames [5] = "Pole Naftowe";
			levelNames [6] = "Posiadłość";
			levelNames [7] = "Sprzedaż Samochodów";
			levelNames [8] = "Motel Gorman";
			levelNames [9] = "Doki";
			removeAds = "Usuń reklamy";
			break;
		case "Russian":
			levelNames [0] = "Точка сброса";
			levelNames [1] = "Старый город";
			levelNames [2] = "Улица";
			levelNames [3] = "Свиноферма";
			levelNames [4] = "Мост";
			levelNames [5] = "Нефтяные поля";
			levelNames [6] = "Поместье";
			levelNames [7] = "Автосалон";
			levelNames [8] = "Motel Gorman";
			levelNames [9] = "Доклендс";
			removeAds = "Убрать рекламу";
			break;
		case "Spanish":
			levelNames [0] = "Punto de entrega";
			levelNames [1] = "El Pueblo";
			levelNames [2] = "La Calle";
			levelNames [3] = "Granja de Cerdos";
			levelNames [4] = "El Puente";
			levelNames [5] = "Campos Petroliferos";
			levelNames [6] = "Casa de Campo";
			levelNames [7] = "Concesionario de Coches";
			levelNames [8] = "Motel Gorman";
			levelNames [9] = "El muelle";
			removeAds = "Remover publicidad";
			break;
		case "ChineseSimplified":
			levelNames [0] = "下客点";
			levelNames [1] = "古镇";
			levelNames [2] = "街道";
			levelNames [3] = "猪场";
			levelNames [4] = "桥梁";
			levelNames [5] = "油田";
			levelNames [6] = "庄园";
			levelNames [7] = "汽车经销商";
			levelNames [8] = "戈尔曼汽车旅馆";
			levelNames [9] = "港区";
			removeAds = "删除广告";
			break;
		case "ChineseTraditional":
			levelNames [0] = "落點";
			levelNames [1] = "舊城區";
			levelNames [2] = "街道";
			levelNames [3] = "養豬場";
			levelNames [4] = "大橋";
			levelNames [5] = "油田";
			levelNames [6] = "莊園";
			levelNames [7] = "汽車經銷商店";
			levelNames [8] = "戈爾曼汽車旅館";
			levelNames [9] = "碼頭區";
			removeAds = "移除廣告";
			break;
		case "LatinAmerican":
			levelNames [0] = "Punto de llegada";
			levelNames [1] = "Pueblo Viejo";
			levelNames [2] = "La Calle";
			levelNames [3] = "Granja de Cerdos";
			levelNames [4] = "Puente";
			levelNames [5] = "Campos Petroliferos";
			levelNames [6] = "Casa Solariega";
			levelNames [7] = "Concesionario";
			levelNames [8] = "Motel Gorman";
			levelNames [9] = "Puerto";
			removeAds = "Quitar anuncios";
			break;
		case "Japanese":
			levelNames [0] = "引渡場所";
			levelNames [1] = "旧市街";
			levelNames [2] = "通り";
			levelNames [3] = "養豚場";
			levelNames [4] = "橋";
			levelNames [5] = "油田";
			levelNames [6] = "マナーハウス";
			levelNames [7] = "自動車ディーラー";
			levelNames [8] = "モーテル・ゴルマン";
			levelNames [9] = "ドックランズ";
			removeAds = "広告を表示しない";
			break;
		case "Portuguese":
			levelNames [0] = "Punto de entrega";
			levelNames [1] = "El Pueblo";
			levelNames [2] = "La Calle";
			levelNames [3] = "Granja de Cerdos";
			levelNames [4] = "El Puente";
			levelNames [5] = "Campos Petroliferos";
			levelNames [6] = "Casa de Campo";
			levelNames [7] = "Concesionario de Coches";
			levelNames [8] = "Motel Gorman";
			levelNames [9] = "El muelle";
			removeAds = "Remover anúncios";
			break;
		case "Arabic":
			levelNames [0] = "ﻝﺍﺰﻧﻹﺍ ﺔﻄﻘﻧ";
			levelNames [1] = "ﺔﻤﻳﺪﻗ ﺓﺪﻠﺑ";
			levelNames [2] = "ﻉﺭﺎﺷ";
			levelNames [3] = "ﺮﻳﺯﺎﻨﺧ ﺔﻋﺭﺰﻣ";
			levelNames [4] = "ﺮﺴﺟ";
			levelNames [5] = "ﻂﻔﻧ ﻝﻮﻘﺣ";
			levelNames [6] = "ﺮﻴﺒﻛ ﻝﺰﻨﻣ";
			levelNames [7] = "ﺕﺍﺭﺎﻴﺴﻟﺍ ﻊﻴﺒﻟ ﺔﻟﺎﻛﻭ";
			levelNames [8] = "ﻥﺎﻣﺭﻮﻏ ﻝُﺯُﻧ";
			levelNames [9] = "ﻦﻔﺴﻟﺍ ﺀﺎﻨﺑ ﺽﻮﺣ";
			removeAds = "ﺕﺎﻧﻼﻋﻹﺍ ﺔﻟﺍﺯﺇ";
			break;
		case "French":
			levelNames [0] = "Endroit de la chute";
			levelNames [1] = "Vieille ville";
			levelNames [2] = "La rue";
			levelNames [3] = "Ferme des cochons";
			levelNames [4] = "Le pont";
			levelNames [5] = "Champ de pétrol";
			levelNames [6] = "Manoir";
			levelNames [7] = "Concession automobile";
			levelNames [8] = "Hotel Gorman";
			levelNames [9] = "Les quais";
			removeAds = "Enlever les publicités";
			break;
		}
	}

	void FillLabels ()
	{
		// GameObject.Find only sees active objects, so the panel text must be active when
		// Initialise runs or this line throws a NullReferenceException.
		GameObject.Find ("RemoveAdsPanelText").GetComponent<Text> ().text = removeAds;
	}

	/// <summary>
	/// English gets one font and the other eleven supported languages share another, stored under
	/// SelectedFont; an unmatched language keeps whatever font name was stored before.
	/// </summary>
	public void SetFont ()
	{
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
		// Resources.Load returns null when no font of that name sits under Resources/Fonts, and
		// that null is then assigned to each Text.
		font = Resources.Load<Font> ("Fonts/" + PlayerPrefs.GetString ("SelectedFont"));
		// Only Text on active objects is returned, so text on inactive objects keeps its old font.
		textComponents = FindObjectsOfType<Text> ();
		for (int i = 0; i < textComponents.Length; i++) {
			textComponents [i].font = font;
		}
	}
}
