/*
 * Builds the trial notice for the selected character: a localised trial sentence followed by that
 * character's name. Initialise resolves the language the same way as the other text loaders and
 * allocates the name array. SetTranslations then fills the names, picks the sentence and writes
 * the combined text to the "TrialBuyText" label. CharacterTrialDescription and the
 * CharacaterDescriptions property reuse that state, so Initialise must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadTextCharacterDescriptions : MonoBehaviour {
    private string selectedLanguage;
    private string trialMessage;
    private string[] characterDescriptions;
    /// <summary>
    /// Sets the array length. SetTranslations writes indices 0 to 9, so a value below 10 set in the
    /// Inspector throws IndexOutOfRangeException.
    /// </summary>
    public int numberOfCharacters = 10;
    /// <summary>
    /// Returns the array itself, so callers see and can change the same entries; it is null before
    /// Initialise runs.
    /// </summary>
    public string[] CharacaterDescriptions
    {
        get { return characterDescriptions; }
    }

	// Use this for initialization
    void Start()
    {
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
        // Reallocated on every call, which drops any entries changed through the property.
        characterDescriptions = new string[numberOfCharacters];
        SetTranslations();        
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
        // The names are the same in every language; only trialMessage depends on the switch below.
        characterDescriptions[0] = "Highway Bob";
        characterDescriptions[1] = "Voodoo Kid";
        characterDescriptions[2] = "Penguin Boy";
        characterDescriptions[3] = "Funny Man";
        characterDescriptions[4] = "Mutant Beast";
        characterDescriptions[5] = "Goldie";
        characterDescriptions[6] = "Big Tash";
        characterDescriptions[7] = "Character8";
        characterDescriptions[8] = "Character9";
        characterDescriptions[9] = "Character10";

        switch (selectedLanguage)
        {
            case "English":
                trialMessage = "You are using a free trial of this character.\n";
                break;
            case "German":
                trialMessage = "Du spielst eine kostenlose Probeversion dieses Charakters.\n";
                break;
            case "Polish":
                trialMessage = "Korzystasz z darmowej próby tej postaci\n";
                break;
            case "Russian":
                trialMessage = "Вы используете бесплатную пробную версию этого персонажа\n";
                break;
            case "Spanish":
                trialMessage = "Estas utilizando una version de prueba de este caracter.\n";
                break;
            case "ChineseSimplified":
                trialMessage = "您正在免费试用该角色\n";
                break;
            case "ChineseTraditional":
                trialMessage = "你正在使用此角色的免費試用版\n";
                break;
            case "LatinAmerican":
                trialMessage = "Estás usando una prueba gratis de este personaje\n";
                break;
            case "Japanese":
                trialMessage = "現在このキャラクターの無料トライアルをご使用中です\n";
                break;
            case "Portuguese":
                trialMessage = "Você está usando um personagem de teste grátis\n";
                break;
            case "Arabic":
                trialMessage = "ﺔﻴﺼﺨﺸﻟﺍ ﻩﺬﻬﻟ ﺔﻴﻧﺎﺠﻣ ﺔﺑﺮﺠﺗ ﻞﻤﻌﺘﺴﺗ\n";
                break;
            case "French":
                trialMessage = "Vous utilisez un essaie gratuit pour ce personnage\n";
                break;
        }

        // SelectedCharacter reads as 0 when unset. Example: English with SelectedCharacter 2 gives
        // the trial sentence, a line break, then "Penguin Boy".
        GameObject.Find("TrialBuyText").GetComponent<Text>().text = trialMessage + characterDescriptions[PlayerPrefs.GetInt("SelectedCharacter")];
    }

    /// <summary>
    /// Uses the same concatenation for any index, so an index outside the array throws.
    /// </summary>
    public string CharacterTrialDescription(int characterIndex)
    {
        return trialMessage + characterDescriptions[characterIndex];
    }
}
