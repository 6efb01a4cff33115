/*
 * Localises the instructions screen's two jump prompts and swaps the font of every active Text in
 * the scene. Initialise resolves the language like the other text loaders. SetFont then records a
 * font name under "SelectedFont" and applies it, and SetTranslations and FillLabels write the
 * prompt to the left and right instruction labels. SetFont reads selectedLanguage, so it relies on
 * Initialise having set that field first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadTextInstructionsScreen : MonoBehaviour {
    private string selectedLanguage;
    private string tapToJump;

    /// <summary>
    /// Both fields are refreshed by each SetFont call.
    /// </summary>
    Font font;
    Text[] textComponents;

	// Use this for initialization
	void Start () {        
        Initialise();
	}

    public void Initialise()
    {
        // On first run this stores the device language, or English when that language is Unknown
        // or unsupported.
        if (PlayerPrefs.GetString("SelectedLanguageString") == string.Empty)
        {
            PlayerPrefs.SetString("SelectedLanguageString", Application.systemLanguage.ToString());
            if (PlayerPrefs.GetString("SelectedLanguageString") == "Unknown" || !CheckValidityOfLanguage(PlayerPrefs.GetString("SelectedLanguageString")))
                PlayerPrefs.SetString("SelectedLanguageString", "English");
        }

        selectedLanguage = PlayerPrefs.GetString("SelectedLanguageString");

        SetFont();

        SetTranslations();
        FillLabels();
    }

    bool CheckValidityOfLanguage(string language)
    {
        if (language == "English" || language == "German" || language == "Polish" || language == "Russian" || language == "Spanish" || language == "ChineseSimplified" || language == "ChineseTraditional" || language == "LatinAmerican" || language == "Japanese" || language == "Portuguese" || language == "Arabic" || language == "French")
            return true;
        else
            return false;
    }

    void SetTranslations()
    {
        // A stored name that matches no case leaves tapToJump unchanged, which is null on the
        // first call.
        switch (selectedLanguage)
        {
            case "English":
                // The \n splits the prompt over two lines; several languages keep it on one.
                tapToJump = "Tap To\nJump!";
                break;
            case "German":
                tapToJump = "Antippen zum\nSpringen!";
                break;
            case "Polish":
                tapToJump = "Stuknij żeby\nskoczyć! ";
                break;
            case "Russian":
                tapToJump = "Нажмите чтобы\nперейти!";
                break;
            case "Spanish":
                tapToJump = "Toca para\nsaltar!";
                break;
            case "ChineseSimplified":
                tapToJump = "点击跳跃！";
                break;
            case "ChineseTraditional":
                tapToJump = "點擊跳躍！";
                break;
            case "LatinAmerican":
                tapToJump = "¡Toca para saltar!";
                break;
            case "Japanese":
                tapToJump = "タップしてジャンプ！";
                break;
            case "Portuguese":
                tapToJump = "Toque Para Pular!";
                break;
            case "Arabic":
                tapToJump = "!ﺰﻔﻘﻠﻟ ﺮﻘﻧﺍ";
                break;
            case "French":
                tapToJump = "Clic pour sauter!";
                break;
        }
    }

    /// <summary>
    /// Only English, German, Polish, Russian and Spanish write a font name; for the other seven
    /// languages, whatever SelectedFont already holds is loaded.
    /// </summary>
    public void SetFont()
    {
        switch (selectedLanguage)
        {
            case "English":
                PlayerPrefs.SetString("SelectedFont", "Chinese Rocks");
                break;
            case "German":
                PlayerPrefs.SetString("SelectedFont", "OpenSans-Bold");
                break;
            case "Polish":
                PlayerPrefs.SetString("SelectedFont", "OpenSans-Bold");
                break;
            case "Russian":
                PlayerPrefs.SetString("SelectedFont", "OpenSans-Bold");
                break;
            case "Spanish":
                PlayerPrefs.SetString("SelectedFont", "OpenSans-Bold");
                break;
        }

        // Set font for all text objects
        font = Resources.Load<Font>("Fonts/" + PlayerPrefs.GetString("SelectedFont"));
        // FindObjectsOfType returns only active Text components, so labels activated later keep
        // their own font.
        textComponents = FindObjectsOfType<Text>();
        for (int i = 0; i < textComponents.Length; i++)
            textComponents[i].font = font;
    }

    void FillLabels()
    {
        // Both instruction labels show the same text.
        GameObject.Find("InstructionsTextLeft").GetComponent<Text>().text = tapToJump;
        GameObject.Find("InstructionsTextRight").GetComponent<Text>().text = tapToJump;
    }    
}
