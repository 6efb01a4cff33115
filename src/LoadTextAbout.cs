/*
 * Picks the interface language and writes the matching about-screen strings into six named UI Text
 * objects. Initialise reads the language from the "SelectedLanguageString" preference. On first
 * run it seeds that preference from the device language, falling back to English when the device
 * reports Unknown or a language with no translations. SetTranslations then fills six private
 * string fields from one switch case, and FillLabels copies those fields into the scene, so the
 * two must run in that order. Start runs the whole sequence once, and Initialise is public so it
 * can run again after the stored language changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each private string holds one label's text for the current language and stays null until a
/// matching case in SetTranslations assigns it.
/// </summary>
public class LoadTextAbout : MonoBehaviour {
    /// <summary>
    /// Copy of the stored preference taken in Initialise; SetTranslations switches on it.
    /// </summary>
    private string selectedLanguage;
    private string aboutText;
    private string facebookText;
    private string twitterText;
    private string emailText;
    private string websiteText;
    private string smallPrint;

	// Use this for initialization
	void Start () {        
        Initialise();
	}

    /// <summary>
    /// Calling this again re-reads the preference, so a language changed elsewhere is picked up and
    /// all six labels are rewritten.
    /// </summary>
    public void Initialise()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so this branch runs
        // only when no language has been stored yet.
        if (PlayerPrefs.GetString("SelectedLanguageString") == string.Empty)
        {
            // The enum name of the device language is stored first, e.g. SystemLanguage.German
            // becomes "German", which matches a switch case directly.
            PlayerPrefs.SetString("SelectedLanguageString", Application.systemLanguage.ToString());
            // Unknown, or any device language outside the twelve supported names (for example
            // Italian), is replaced by English, so a first run always stores a value that
            // SetTranslations handles.
            if (PlayerPrefs.GetString("SelectedLanguageString") == "Unknown" || !CheckValidityOfLanguage(PlayerPrefs.GetString("SelectedLanguageString")))
                PlayerPrefs.SetString("SelectedLanguageString", "English");
        }

        // A value already stored is used as-is without CheckValidityOfLanguage; a name that
        // matches no case leaves all six fields as they were.
        selectedLanguage = PlayerPrefs.GetString("SelectedLanguageString");
        SetTranslations();

        FillLabels();
    }

    /// <summary>
    /// Exact, case-sensitive comparison against the twelve names that have a case in
    /// SetTranslations, so "english" returns false.
    /// </summary>
    bool CheckValidityOfLanguage(string language)
    {
        if (language == "English" || language == "German" || language == "Polish" || language == "Russian" || language == "Spanish" || language == "ChineseSimplified" || language == "ChineseTraditional" || language == "LatinAmerican" || language == "Japanese" || language == "Portuguese" || language == "Arabic" || language == "French")
            return true;
        else
            return false;
    }

    /// <summary>
    /// A matching case sets all six fields together, so one call replaces the previous language's
    /// text completely.
    /// </summary>
    void SetTranslations()
    {
        switch (selectedLanguage)
        {
            case "English":
                // The \n breaks split the about text across three lines in the label.
                aboutText = "Tidewell Studio Is An Independent,\nLondon Based Digital Creative Agency\nCreating Content For Clients + Themselves.";
                facebookText = "BE OUR FRIEND";
                twitterText = "FOLLOW US";
                emailText = "EMAIL US";
                websiteText = "VISIT OUR WEBSITE";
                smallPrint = "©2015 Tidewell Studio Ltd. All Rights Reserved.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "German":
                aboutText = "Tidewell Studio ist eine unabhängige,\nkreative Londoner Digitalagentur,\ndie Inhalte für Kunden und den Eigenbedarf erstellt.";
                facebookText = "Freunde dich mit uns an";
                twitterText = "Folge uns";
                emailText = "E-Maile uns";
                websiteText = "Besuche unsere Webseite";
                smallPrint = "©2015 Tidewell Studio Ltd. Alle Rechte vorbehalten.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "Polish":
                aboutText = "Tidewell Studio jest niezależną\nkreatywną internetową agencją\nreklamową tworzącą materiały dla klientów i dla siebie";
                facebookText = "Zostań naszym znajomym";
                twitterText = "Śledź nas";
                emailText = "Napisz do nas email";
                websiteText = "Odwiedź naszą stronę";
                smallPrint = "©2015 Tidewell Studio. Wszystkie prawa zastrzeżone.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "Russian":
                aboutText = "Tidewell Studio - независимое агенство в Лондоне,\nкоторое создает контент для себя и клиентов.";
                facebookText = "Стань нашим другом";
                twitterText = "Следи за обновлениями";
                emailText = "Напиши нам";
                websiteText = "Наша страница";
                smallPrint = "©2015 Tidewell Studio Ltd. Все права защищены.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "Spanish":
                aboutText = "Tidewell Studio es una agencia creativa digital\nindependiente situada en Londres,\ncreando contenido original y por encargo.";
                facebookText = "Se nuestro amigo";
                twitterText = "Siguenos";
                emailText = "Nuestro correo";
                websiteText = "Visita nuestra pagina";
                smallPrint = "©2015 Tidewell Studio Ltd. Todos derechos reservados.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "ChineseSimplified":
                aboutText = "Tidewell Studio 是一家总部位于伦敦的独立数字创意机构，为客户和自己创造内容。";
                facebookText = "成为我们的朋友";
                twitterText = "关注我们";
                emailText = "给我们发送电子邮件";
                websiteText = "访问我们的网站";
                smallPrint = "©2015 Tidewell Studio Ltd. 版权所有.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "ChineseTraditional":
                aboutText = "Tidewell Studio 是一間獨立數位創意公司，總部設於倫敦，主要為客戶與自己創作內容。";
                facebookText = "成為我們的朋友";
                twitterText = "追蹤我們";
                emailText = "寄電子郵件給我們";
                websiteText = "拜訪我們的網站";
                smallPrint = "©2015 Tidewell Studio Ltd. 版權所有.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "LatinAmerican":
                aboutText = "Tidewell Studio es un agencia creativa digital de Londres que crea contenidos para uso propio y de clientes.";
                facebookText = "Añádenos como amigo";
                twitterText = "Síguenos";
                emailText = "Escríbenos";
                websiteText = "Visita nuestro sitio web";
                smallPrint = "©2015 Tidewell Studio Ltd. Todos los derechos reservados.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "Japanese":
                aboutText = "Tidewell Studio はロンドンを拠点とし、クライアントと自分達自身のためにコンテンツを制作する独立系のデジタルクリエイティブ・エージェンシーです。";
                facebookText = "友達になってね";
                twitterText = "フォローしてね";
                emailText = "メールしてね";
                websiteText = "ウェブサイトに来てね";
                smallPrint = "©2015 Tidewell Studio Ltd. 著作権所有.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "Portuguese":
                aboutText = "Tidewell Studio é uma agência digital criativa independente situada em Londres que cria conteúdo para clientes e para eles mesmos.";
                facebookText = "Seja nosso amigo";
                twitterText = "Siga-nos";
                emailText = "Mande-nos um email";
                websiteText = "Visite nosso website";
                smallPrint = "©2015 Tidewell Studio Ltd. Todos os direitos reservados.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "Arabic":
                aboutText = "ﺎﻬﺗﺍﺬﻟﻭ ﺀﻼﻤﻌﻠﻟ ﻯﻮﺘﺤﻤﻟﺍ ﺩﺍﺪﻋﺈﺑ ﻡﻮﻘﺗ ،ﻥﺪﻨﻟ ﺎﻫﺮﻘﻣ ،ﻲﻤﻗﺮﻟﺍ ﻉﺍﺪﺑﻺﻟ ﻞﻘﺘﺴﻣ ﺔﻟﺎﻛﻭ Tidewell Studio";
                facebookText = "ﺎﻨﻘﻳﺪﺻ ﻦﻛ";
                twitterText = "ﺎﻨﻌﺑﺎﺗ";
                emailText = "ًﺎﻴﻧﻭﺮﺘﻜﻟﻹﺍ ًﺍﺪﻳﺮﺑ ﺎﻨﻴﻟﺇ ﻞﺳﺭﺃ";
                websiteText = "ﺖﻧﺮﺘﻧﻹﺍ ﻰﻠﻋ ﺎﻨﻌﻗﻮﻣ ﺭﺯ";
                smallPrint = "©2015 Tidewell Studio Ltd. \tﺔﻇﻮﻔﺤﻣ ﻕﻮﻘﺤﻟﺍ ﻊﻴﻤﺟ.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
            case "French":
                aboutText = "Tidewell Studio est une agence de création numérique indépendante basée à Londres, qui créer des contenus pour les clients et eux-mêmes.";
                facebookText = "Devenez ami";
                twitterText = "Suivez-nous";
                emailText = "Contactez-nous";
                websiteText = "Visitez notre site web";
                smallPrint = "©2015 Tidewell Studio Ltd. Tous droits réservés.\ninfo@tidewell.example\t- \twww.tidewell.example";
                break;
        }
    }

    /// <summary>
    /// Looks up each label by GameObject name on every call. GameObject.Find returns only active
    /// objects, so each label must exist and be active. Otherwise GetComponent on the null result
    /// throws and the labels after it stay unset.
    /// </summary>
    void FillLabels()
    {
        GameObject.Find("AboutText").GetComponent<Text>().text = aboutText;
        GameObject.Find("FacebookText").GetComponent<Text>().text = facebookText;
        GameObject.Find("TwitterText").GetComponent<Text>().text = twitterText;
        GameObject.Find("EmailText").GetComponent<Text>().text = emailText;
        GameObject.Find("WebsiteText").GetComponent<Text>().text = websiteText;
        GameObject.Find("SmallPrint").GetComponent<Text>().text = smallPrint;
    }
}
