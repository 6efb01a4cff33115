/*
 * Covers the main menu's first start and its screens: options with mute and language, character
 * select, info and more-games links, and share. Language, mute and selection are saved in
 * PlayerPrefs and read back into labels, sprites and the audio volume. External effects such as
 * opened links, store replies, messages and shares are recorded by the host and checked after the
 * clicks.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu and its screens.
public class MenuTests : Play
{
    [Fact]
    public void FirstStartMakesTheManagersOnceAndAppliesWhatWasSaved()
    {
        PlayerPrefs.SetInt("Muted", 1);
        PlayerPrefs.SetInt("UsingTrial", 1);
        PlayerPrefs.SetInt("TrialLivesRemaining", 1);
        PlayerPrefs.SetString("SelectedLanguageString", "French");
        // The first start writes the default unlocks for character 0 and level 0 and clears a
        // saved trial: UsingTrial goes back to 0 and the lives are refilled to 3.
        host.Start("MainMenu").Frames(1);

        Assert.Equal(1, Pref("Unlockedhead_0"));
        Assert.Equal(1, Pref("UnlockedLevel_0"));
        Assert.Equal(0, Pref("UsingTrial"));
        Assert.Equal(3, Pref("TrialLivesRemaining"));
        // The saved mute is applied at start, so the volume is 0 before any click.
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("Plus De Jeux", Text("MoreGamesText"));
        Assert.Equal("home-screen_002_French", Get<Image>("Layer3").sprite.name);
        Assert.True(Get<AudioManager>("AudioManager").GetComponents<AudioSource>()[2].isPlaying);

        host.Click("PlayButton");
        host.Frames(1);
        host.Click("BackButton");
        host.Frames(1);
        Assert.Equal("MainMenu", host.Scene);
        // After a round trip to LevelSelect and back, each manager exists exactly once, so
        // reloading the menu does not make copies.
        foreach (string manager in new[] { "AudioManager", "AdManager", "IAPManager", "HardwareBackButton" })
            Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == manager);
        NoErrors();
    }

    [Fact]
    public void PlayGoesToLevelSelectThroughTheAdSceneUnlessAdsAreRemoved()
    {
        host.Start("MainMenu");
        host.Click("PlayButton");
        // Play goes first to AdScene, which one frame later moves on to the scene named in
        // LevelToGoTo.
        Assert.Equal("AdScene", host.Scene);
        host.Frames(1);
        Assert.Equal("LevelSelect", host.Scene);
        Assert.Equal("LevelSelect", PlayerPrefs.GetString("LevelToGoTo"));
        Assert.Equal(1, ChartboostSDK.Chartboost.Shown);

        PlayerPrefs.SetInt("AdsRemoved", 1);
        host.Click("BackButton");
        host.Click("PlayButton");
        Assert.Equal("LevelSelect", host.Scene);
        // With AdsRemoved set, Play skips the ad scene and the shown count stays at 1.
        Assert.Equal(1, ChartboostSDK.Chartboost.Shown);
        NoErrors();
    }

    [Fact]
    public void MuteIsSavedAndFollowedByTheVolumeAndTheIcon()
    {
        host.Start("MainMenu");
        host.Click("OptionsButton");
        host.Click("MuteButton");
        Assert.Equal(1, Pref("Muted"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("sound_off", Get<Image>("MuteButtonImage").sprite.name);

        host.Click("MuteButton");
        Assert.Equal(0, Pref("Muted"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("sound_on", Get<Image>("MuteButtonImage").sprite.name);
        NoErrors();
    }

    [Fact]
    public void ChoosingALanguageSavesItAndRelabelsTheScreen()
    {
        // Starting one item in centres German; only the centred item takes a click, so English
        // does not.
        PlayerPrefs.SetFloat("LanguageSelectPosX", -Scenes.WheelItemWidth);
        host.Start("MainMenu");
        host.Click("OptionsButton");
        Assert.False(host.Click("English"));
        Assert.True(host.Click("German"));

        Assert.Equal("German", PlayerPrefs.GetString("SelectedLanguageString"));
        Assert.Equal("Stumm stellen", Text("MuteButtonText"));
        // Choosing a language also saves the font to use with it.
        Assert.Equal("OpenSans-Bold", PlayerPrefs.GetString("SelectedFont"));
        host.Click("OptionsScreenBackButton");
        Assert.Null(GameObject.Find("OptionsScreen"));
        Assert.Equal("Mehr Spiele", Text("MoreGamesText"));
        Assert.Equal("home-screen_002_German", Get<Image>("Layer3").sprite.name);
        NoErrors();
    }

    [Fact]
    public void AnUpAndDownLanguageWheelSavesTheLanguageShown()
    {
        host.Start("MainMenu");
        Transform options = Get<MainMenu>("MainMenu").optionsScreen.transform;
        // The wheel is reached through the options screen's children because that screen is not
        // yet open, and Find skips inactive objects.
        LanguageSelectionWheel wheel = options.Cast<Transform>().Single(t => t.name == "LanguageSelectionWheel").GetComponent<LanguageSelectionWheel>();
        wheel.horizontal = false;
        wheel.vertical = true;
        host.Click("OptionsButton");
        // On the vertical wheel, moving the carousel to y -100 centres German, as the click below
        // shows.
        Get<Transform>("TextCarousel").position = new Vector3(0, -100, 0);
        host.Frames(1);

        Assert.True(host.Click("German"));
        Assert.Equal("German", PlayerPrefs.GetString("SelectedLanguageString"));
        // German is saved as language index 1 as well as by name.
        Assert.Equal(1, Pref("SelectedLanguage"));
        NoErrors();
    }

    [Fact]
    public void TheCharacterWheelNamesTheCentredItemAndChoosingAnOwnedOneGoesToLevelSelect()
    {
        PlayerPrefs.SetFloat("CharacterSelectPosX", -3 * Scenes.WheelItemWidth);
        PlayerPrefs.SetInt("Unlockedhead_3", 1);
        AndroidInAppPurchaseManager.instance.SetPrice("unlockable.character.2", "0.99");
        host.Start("MainMenu");
        host.Click("CharacterButton");
        host.Frames(1);

        Assert.Equal("Funny Man", Text("ScrollableLabel"));
        Assert.Equal(Color.white, Get<Image>("3").color);
        Assert.Equal(Color.black, Get<Image>("2").color);
        // Item 2 is not centred, so the click on it is not taken; item 3 is centred and owned, so
        // choosing it selects it and goes on to LevelSelect.
        Assert.False(host.Click("2"));
        Assert.True(host.Click("3"));
        host.Frames(1);

        Assert.Equal(3, Pref("SelectedCharacter"));
        Assert.Equal("LevelSelect", host.Scene);
        NoErrors();
    }

    [Fact]
    public void AFingerHeldStillAfterASwipeStopsTheCharacterWheel()
    {
        PlayerPrefs.SetFloat("CharacterSelectPosX", -2 * Scenes.WheelItemWidth);
        host.Start("MainMenu");
        host.Click("CharacterButton");
        var (stopped, held) = SwipeThenHold(40);
        // A swipe of 40 from item 2 stops between items 3 and 4, inside the range shown.
        Assert.InRange(stopped, -399.99f, -300f);
        Assert.Equal(stopped, held);
        NoErrors();
    }

    [Fact]
    public void ALockedCharacterShowsItsPriceAndAsksTheStore()
    {
        PlayerPrefs.SetFloat("CharacterSelectPosX", -2 * Scenes.WheelItemWidth);
        AndroidInAppPurchaseManager.instance.SetPrice("unlockable.character.2", "0.99");
        host.Start("MainMenu");
        host.Click("CharacterButton");
        host.Frames(1);

        Assert.Equal("Penguin Boy", Text("ScrollableLabel"));
        Assert.Equal("0.99", Text("CharacterSelectPriceText"));
        Assert.Equal(Color.black, Get<Image>("2").color);
        Assert.True(host.Click("2"));
        // The store answers a purchase as unpaid, so the message is shown, nothing is unlocked and
        // the menu stays open.
        Assert.Equal("Product Purchase Failed: 6 unpaid", AndroidMessage.Shown.Single());
        Assert.Equal(0, Pref("Unlockedhead_2"));
        Assert.Equal("MainMenu", host.Scene);
        NoErrors();
    }

    [Fact]
    public void InfoAndMoreGamesOpenTheirLinks()
    {
        host.Start("MainMenu");
        // The email button does not take a click until the info screen is open.
        Assert.False(host.Click("EmailButton"));
        host.Click("InfoButton");
        host.Click("EmailButton");
        host.Click("FacebookButton");
        host.Click("InfoBackButton");
        host.Click("MoreGamesButton");
        host.Click("GameTwoButton");
        host.Click("MoreGamesBackButton");
        host.Click("RateButton");

        // Opened links are recorded in click order: the email, the social page, the other game and
        // the rating page.
        Assert.Equal(new[]
        {
            "mailto:info@telnonor.com?subject=Run%20The%20Joint%20Feedback&body=",
            "http://www.facebook.com/telnonor",
            "http://play.google.com/store/apps/details?id=com.brideren.miniball",
            "market://details?id=YOUR_APP_ID"
        }, Application.OpenedURLs);
        // The more-games back button hides its screen by setting alpha to 0 rather than removing
        // it.
        Assert.Equal(0f, Get<CanvasGroup>("MoreGamesScreen").alpha);
        NoErrors();
    }

    [Fact]
    public void ShareSendsTheTextOfTheSavedLanguage()
    {
        PlayerPrefs.SetString("SelectedLanguageString", "German");
        host.Start("MainMenu");
        host.Click("ShareButton");
        // The share text follows the saved language.
        Assert.Equal("Sieh dir dieses tolle Spiel an!", AndroidSocialGate.Shared.Single());
        NoErrors();
    }
}
