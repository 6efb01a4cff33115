/*
 * Localises the in-game HUD and menus, then chooses the win message from the level progress stored
 * in preferences. Initialise resolves the language from "SelectedLanguageString", seeding it from
 * the device language and falling back to English. SetTranslations then fills fourteen string
 * fields and FillLabels pushes them out. Most strings go straight into UI Text objects found by
 * name. Four are handed to fields on the DuringGame and AfterUI components, and one goes to the
 * Inspector-assigned winAPrizeTextObject. The win text depends on GetNextLevelNumber, which
 * derives a level number from the digits in the loaded scene's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadTextInGame : MonoBehaviour {
    /// <summary>
    /// Assigned in the Inspector rather than found by name; FillLabels writes the crate prompt into
    /// it, not the winAPrize string.
    /// </summary>
    public Text winAPrizeTextObject;
    private string selectedLanguage;
    private string tapToStart;
    private string best;
    private string unitsMeasuredIn; // m for meters
    private string freeGiftIn;
    private string freeGift;
    private string earn;
    private string winAPrize;
    private string removeAds;
    private string continueText;
    /// <summary>
    /// winTextUnlock and winTextNothing are alternatives, and FillLabels puts exactly one of them
    /// into WinText.
    /// </summary>
    private string winTextUnlock;
    private string winTextNothing;
    private string stageTwo;
    private string stageThree;
    private string chooseCrate;

	// Use this for initialization
	void Start () {        
        Initialise();
	}

    /// <summary>
    /// Calling this again re-reads the preference and rewrites every label, so a language changed
    /// elsewhere takes effect.
    /// </summary>
    public void Initialise()
    {
        if (PlayerPrefs.GetString("SelectedLanguageString") == string.Empty)
        {
            // The device language's enum name, e.g. "Japanese", is stored so it can match a case
            // in SetTranslations.
            PlayerPrefs.SetString("SelectedLanguageString", Application.systemLanguage.ToString());
            // Unknown or unsupported device languages fall back to English, so a first run never
            // stores a name without a case.
            if (PlayerPrefs.GetString("SelectedLanguageString") == "Unknown" || !CheckValidityOfLanguage(PlayerPrefs.GetString("SelectedLanguageString")))
                PlayerPrefs.SetString("SelectedLanguageString", "English");
        }

        // A value stored earlier is used without validation; if it matches no case, the fourteen
        // fields keep their previous values, which are null on the first call.
        selectedLanguage = PlayerPrefs.GetString("SelectedLanguageString");
        SetTranslations();

        FillLabels();
    }

    /// <summary>
    /// Case-sensitive comparison against the twelve language names that SetTranslations handles.
    /// </summary>
    bool CheckValidityOfLanguage(string language)
    {
        if (language == "English" || language == "German" || language == "Polish" || language == "Russian" || language == "Spanish" || language == "ChineseSimplified" || language == "ChineseTraditional" || language == "LatinAmerican" || language == "Japanese" || language == "Portuguese" || language == "Arabic" || language == "French")
            return true;
        else
            return false;
    }

    void SetTranslations()
    {
        // A matching case assigns the same fourteen fields, so changing language replaces every
        // string at once.
        switch (selectedLanguage)
        {
            case "English":
                tapToStart = "Tap To Start!";
                // The trailing space is part of the string handed to DuringGame, as is the leading
                // space in the unit below.
                best = "Best: ";
                unitsMeasuredIn = " m";
                freeGiftIn = "Free Gift in: ";
                freeGift = "Free Gift";
                earn = "Earn";
                winAPrize = "Win A Prize";
                removeAds = "Remove Ads";
                continueText = "Continue Running?";
                winTextNothing = "Congratulations!\nYou Win!";
                winTextUnlock = "Congratulations!\nYou've Unlocked The Next Level!";
                stageTwo = "STAGE TWO";
                stageThree = "STAGE THREE";
                chooseCrate = "Choose the lucky crate!";
                break;
            case "German":
                tapToStart = "Antippen zum Starten!";
                best = "Rekord: ";
                unitsMeasuredIn = " m";
                freeGiftIn = "Gratis-Geschenk in: ";
                freeGift = "Gratis-Geschenk";
                earn = "Verdiene";
                winAPrize = "Gewinne einen Preis";
                removeAds = "Werbung entfernen";
                continueText = "Weiterspielen?";
                winTextNothing = "Gratuliere!\nDu hast gewonnen!";
                winTextUnlock = "Gratuliere!\nDu hast den nächsten Level freigeschaltet!";
                stageTwo = "ABSCHNITT ZWEI";
                stageThree = "ABSCHNITT DREI";
                chooseCrate = "Wähle die Glückskiste!";
                break;
            case "Polish":
                tapToStart = "Stuknij żeby zacząć!";
                best = "Najlepsze: ";
                unitsMeasuredIn = " m";
                freeGiftIn = "Darmowy prezent w: ";
                freeGift = "Darmowy prezent";
                earn = "Zarób";
                winAPrize = "Wygraj nagrodę";
                removeAds = "Usuń reklamy";
                continueText = "Biegniesz dalej?";
                winTextNothing = "Gratulacje!\nWygrałeś!";
                winTextUnlock = "Gratulacje!\nOdblokowałeś następny poziom!";
                stageTwo = "ETAP DRUGI";
                stageThree = "ETAP TRZECI";
                chooseCrate = "Wybierz szczęśliwą skrzynię!";
                break;
            case "Russian":
                tapToStart = "Нажмите, чтобы начать!";
                best = "Лучшее: ";
                unitsMeasuredIn = " м";
                freeGiftIn = "Бесплатный подарок в: ";
                freeGift = "Бесплатный подарок";
                earn = "Заработай";
                winAPrize = "Выиграй";
                removeAds = "Убрать рекламу";
                continueText = "Продолжить?";
                winTextNothing = "Поздравляем\nс победой!";
                winTextUnlock = "Поздравляем!\nВы открыли следующий этап!";
                stageTwo = "ВТОРОЙ ЭТАП";
                stageThree = "ТРЕТИЙ ЭТАП";
                chooseCrate = "Выберите счастливый ящик!";
                break;
            case "Spanish":
                tapToStart = "Toca para empezar!";
                best = "Record: ";
                unitsMeasuredIn = " m";
                freeGiftIn = "Premio en: ";
                freeGift = "Premio";
                earn = "Gana";
                winAPrize = "Gana un premio";
                removeAds = "Remover publicidad";
                continueText = "Seguir corriendo?";
                winTextNothing = "Felicidades!\nHas ganado!";
                winTextUnlock = "Felicidades!\nHas pasado al siguiente nivel!";
                stageTwo = "SEGUNDA FASE";
                stageThree = "TERCERA FASE";
                chooseCrate = "Elige el contenedor!";
                break;
            case "ChineseSimplified":
                tapToStart = "点击开始！";
                best = "最好的: ";
                unitsMeasuredIn = " m";
                freeGiftIn = "免费礼物在: ";
                freeGift = "免费礼物";
                earn = "赚取";
                winAPrize = "赢得奖励";
                removeAds = "删除广告";
                continueText = "继续运行？";
                winTextNothing = "恭喜！你赢了！";
                winTextUnlock = "恭喜！你解锁了下一关！";
                stageTwo = "第二关";
                stageThree = "第三关";
                chooseCrate = "选择幸运宝箱！";
                break;
            case "ChineseTraditional":
                tapToStart = "點擊開始！";
                best = "最高紀錄：";
                unitsMeasuredIn = " m";
                freeGiftIn = "免費禮物於：";
                freeGift = "免費禮物";
                earn = "贏取";
                winAPrize = "贏得獎品";
                removeAds = "移除廣告";
                continueText = "繼續逃獄？";
                winTextNothing = "恭喜！你獲勝了！";
                winTextUnlock = "恭喜！你已解鎖下個等級！";
                stageTwo = "第二關";
                stageThree = "第三關";
                chooseCrate = "選擇幸運寶箱";
                break;
            case "LatinAmerican":
                tapToStart = "¡Toca para comenzar!";
                best = "Mejor: ";
                unitsMeasuredIn = " m";
                freeGiftIn = "Regalo gratis en: ";
                freeGift = "Regalo gratis";
                earn = "Gana";
                winAPrize = "Gana un premio";
                removeAds = "Quitar anuncios";
                continueText = "¿Seguir corriendo?";
                winTextNothing = "¡Felicidades! ¡Ganaste!";
                winTextUnlock = "¡Felicidades! ¡Desbloqueaste el siguiente nivel!";
                stageTwo = "ETAPA DOS";
                stageThree = "ETAPA TRES";
                chooseCrate = "¡Elige el cofre ganador!";
                break;
            case "Japanese":
                tapToStart = "タップしてスタート！";
                best = "最高：";
                unitsMeasuredIn = " m";
                freeGiftIn = "無料のギフトはこの中に：";
                freeGift = "無料のギフト";
                earn = "稼ぐ";
                winAPrize = "賞を獲得する";
                removeAds = "広告を表示しない";
                continueText = "実行を続けますか？";
                winTextNothing = "おめでとう！あなたの勝ち！";
                winTextUnlock = "おめでとう！次のレベルのアンロックに成功！";
                stageTwo = "第2ステージ";
                stageThree = "第3ステージ";
                chooseCrate = "幸運の木箱を選んでね！";
                break;
            case "Portuguese":
                tapToStart = "Toque para Começar!";
                best = "Melhor: ";
                unitsMeasuredIn = " m";
                freeGiftIn = "Presente Grátis em: ";
                freeGift = "Presente Grátis";
                earn = "Obtenha";
                winAPrize = "Ganhe um Prêmio";
                removeAds = "Remover anúncios";
                continueText = "Continuar Fugindo?";
                winTextNothing = "Parabéns! Você Ganhou!";
                winTextUnlock = "Parabéns! Você Habilitou O Próximo Nível!";
                stageTwo = "ESTÁGIO DOIS";
                stageThree = "ESTÁGIO TRÊS";
                chooseCrate = "Escolha a caixa da sorte!";
                break;
            case "Arabic":
                tapToStart = "!ﺀﺪﺒﻠﻟ ﺮﻘﻧﺍ";
                best = " :ﻞﻀﻓﻷﺍ";
                unitsMeasuredIn = "ﻡ ";
                freeGiftIn = " :ﻝﻼﺧ ﺔﻴﻧﺎﺠﻣ ﺔﻳﺪﻫ";
                freeGift = "ﺔﻴﻧﺎﺠﻣ ﺔﻳﺪﻫ";
                earn = "ﺐﺴﻛﺍ";
                winAPrize = "ﺓﺰﺋﺎﺠﺑ ﺰﻓ";
                removeAds = "ﺕﺎﻧﻼﻋﻹﺍ ﺔﻟﺍﺯﺇ";
                continueText = "؟ﺏﺮﻬﻟﺍ ﺔﻠﺻﺍﻮﻣ ﺪﻳﺮﺗ ﻞﻫ";
                winTextNothing = "!ﺖﺤﺑﺭ ﺪﻘﻟ !ﺎﻨﻴﻧﺎﻬﺗ";
                winTextUnlock = "!ﻲﻟﺎﺘﻟﺍ ﻯﻮﺘﺴﻤﻟﺍ ﻰﻟﺇ ﺖﻠﻘﺘﻧﺍ !ﺎﻨﻴﻧﺎﻬﺗ";
                stageTwo = "ﺔﻴﻧﺎﺜﻟﺍ ﺔﻠﺣﺮﻤﻟﺍ";
                stageThree = "ﺔﻟﺎﺜﻟﺍ ﺔﻠﺣﺮﻤﻟﺍ";
                chooseCrate = "!ﻅﻮﻈﺤﻤﻟﺍ ﻕﻭﺪﻨﺼﻟﺍ ﺮﺘﺧﺍ";
                break;
            case "French":
                tapToStart = "Clic pour commencer";
                best = "Meilleur: ";
                unitsMeasuredIn = " m";
                freeGiftIn = "Cadeau gratuit dans: ";
                freeGift = "Cadeau gratuit";
                earn = "Collecté";
                winAPrize = "Gagne un prix";
                removeAds = "Enlever les publicités";
                continueText = "Continuer la course?";
                winTextNothing = "Félicitation! Tu as gagné!";
                winTextUnlock = "Félicitation! Tu as débloqué le prochain niveau!";
                stageTwo = "ÉTAPE DEUX";
                stageThree = "ÉTAPE TROIS";
                chooseCrate = "Trouve la boîte chance!";
                break;
        }
    }

    /// <summary>
    /// Every target must be an active GameObject carrying the named component. GameObject.Find
    /// skips inactive objects, and a missing one throws before the later labels are set.
    /// </summary>
    void FillLabels()
    {
        // Both tap prompts receive the same text.
        GameObject.Find("TapToPlay").GetComponent<Text>().text = tapToStart;
        GameObject.Find("TapToPlay1").GetComponent<Text>().text = tapToStart;
        // These four strings go into fields on DuringGame and AfterUI rather than into Text
        // labels; those components decide where they appear.
        GameObject.Find("DuringGame").GetComponent<DuringGame>().best = best;
        GameObject.Find("DuringGame").GetComponent<DuringGame>().unitsMeasuredInText = unitsMeasuredIn;
        GameObject.Find("AfterGame").GetComponent<AfterUI>().freeGiftInText = freeGiftIn;
        GameObject.Find("AfterGame").GetComponent<AfterUI>().freeGiftText = freeGift;
        GameObject.Find("EarnCoinsText").GetComponent<Text>().text = earn;
        GameObject.Find("WinPrizeText").GetComponent<Text>().text = winAPrize;
        GameObject.Find("RemoveAdsPanelText").GetComponent<Text>().text = removeAds;
        GameObject.Find("ContinueText").GetComponent<Text>().text = continueText;
        // Both stage banners are filled here, whether or not the current level uses them.
        GameObject.Find("StageTwo").GetComponent<Text>().text = stageTwo;
        GameObject.Find("StageThree").GetComponent<Text>().text = stageThree;
        // The crate prompt, not winAPrize, goes to the Inspector-assigned label.
        winAPrizeTextObject.text = chooseCrate;

        // Example: in a scene named "Level3", nextLevelNumber is 4. If UnlockedLevel_4 reads 0,
        // WinText announces the unlock; otherwise it shows the plain win text.
        int nextLevelNumber = GetNextLevelNumber();
        // A next level of 10 or above always gets the plain win text, so no UnlockedLevel_ key
        // past 9 is ever read.
        if (nextLevelNumber < 10)
        {
            // GetInt returns 0 for a missing key, so a level never recorded counts as still locked
            // and gets the unlock message.
            if (PlayerPrefs.GetInt("UnlockedLevel_" + nextLevelNumber) == 0)
                GameObject.Find("WinText").GetComponent<Text>().text = winTextUnlock;
            else
                GameObject.Find("WinText").GetComponent<Text>().text = winTextNothing;
        }
        else
            GameObject.Find("WinText").GetComponent<Text>().text = winTextNothing;
    }

    // Use this to get the next level number from the loaded scene name
    public int GetNextLevelNumber()
    {
        // Application.loadedLevelName gives the name of the scene currently loaded.
        string sceneName = Application.loadedLevelName;

        string numbers = string.Empty;
        // Stays 0 when the name holds no digits, so the method still returns a number.
        int sceneNumber = 0;

        // Every digit is kept in order, even from separate runs: "World2Level3" yields "23", not
        // "3".
        for (int i = 0; i < sceneName.Length; i++)
            if (char.IsDigit(sceneName[i]))
                numbers += sceneName[i];

        // Without this check a digit-free name would reach int.Parse. With it, such a name gives 0
        // and a result of 1, while more digits than an int can hold make int.Parse throw
        // OverflowException.
        if (numbers.Length > 0)
            sceneNumber = int.Parse(numbers);

        // Adding one turns the current scene's number into the next level's, e.g. 3 becomes 4.
        sceneNumber++;

        return sceneNumber;
    }
}
