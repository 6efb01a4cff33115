/*
 * Covers the end panels after a death, pause and the back key. Replays are counted in DeathsInARow
 * to send every fifth one through AdScene, and the back key walks back from a level through the
 * pause pop-up and LevelSelect to the main menu and then to quitting.
 */
using UnityEngine;
using Xunit;

// End-panel navigation, pause and the back key.
public class NavigationTests : Play
{
    void PlayAndDie()
    {
        // After a replay the new run starts with a click on PlayPanel.
        host.Click("PlayPanel");
        DieByEnemy();
    }

    [Fact]
    public void EveryFifthReplayInARowGoesThroughAnAd()
    {
        PlayLevel("level1");
        DieByEnemy();
        // Each of the first four replays reloads level1 directly and raises DeathsInARow by 1.
        for (int death = 1; death <= 4; death++)
        {
            Assert.True(host.Click("ReplayButton"));
            Assert.Equal("level1", host.Scene);
            Assert.Equal(death, Pref("DeathsInARow"));
            PlayAndDie();
        }
        // The fifth replay in a row goes through AdScene and resets the count to 0.
        host.Click("ReplayButton");
        Assert.Equal("AdScene", host.Scene);
        host.Frames(1);
        Assert.Equal("level1", host.Scene);
        Assert.Equal(0, Pref("DeathsInARow"));
        NoErrors();
    }

    [Fact]
    public void WithAdsRemovedReplayNeverShowsAnAd()
    {
        // Even with 9 deaths in a row saved, AdsRemoved sends the replay straight back to the
        // level.
        PlayLevel("level1", ("AdsRemoved", 1), ("DeathsInARow", 9));
        DieByEnemy();
        host.Click("ReplayButton");
        Assert.Equal("level1", host.Scene);
        NoErrors();
    }

    [Fact]
    public void LevelSelectAndHomeGoThroughTheAdScene()
    {
        PlayLevel("level1");
        DieByEnemy();
        host.Click("LevelSelectButton");
        Assert.Equal("AdScene", host.Scene);
        host.Frames(1);
        Assert.Equal("LevelSelect", host.Scene);

        host.Load("level1");
        PlayAndDie();
        host.Click("HomeButton");
        host.Frames(1);
        Assert.Equal("MainMenu", host.Scene);
        // Both LevelSelect and Home went through the ad scene, so two ads have been shown.
        Assert.Equal(2, ChartboostSDK.Chartboost.Shown);
        NoErrors();
    }

    [Fact]
    public void OptionsAndCharacterSelectOpenOverTheEndPanels()
    {
        PlayLevel("level1");
        DieByEnemy();
        host.Click("OptionsButton");
        // CurrentScene is set to Options while that screen is open and back to InGame when it
        // closes.
        Assert.Equal("Options", PlayerPrefs.GetString("CurrentScene"));
        Assert.True(host.Click("MuteButton"));
        host.Click("OptionsScreenBackButton");
        Assert.Null(GameObject.Find("OptionsScreen"));
        Assert.Equal("InGame", PlayerPrefs.GetString("CurrentScene"));

        host.Click("CharacterSelectButton");
        Assert.Equal(1f, Get<CanvasGroup>("CharacterSelectScreen").alpha);
        // Choosing character 0 from the end panel leads to LevelSelect.
        Assert.True(host.Click("0"));
        host.Frames(1);
        Assert.Equal("LevelSelect", host.Scene);
        NoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndTheBackKeyPausesThenLeavesTheLevel()
    {
        PlayLevel("level1");
        host.Hit("inmate", "startingPlatform");
        host.Click("PauseButton");
        // A time scale of 0 freezes the scroll, so the Platforms position does not move over the
        // paused frames.
        Assert.Equal(0f, Time.timeScale);
        float x = GameObject.Find("Platforms").transform.position.x;
        host.Frames(10);
        Assert.Equal(x, GameObject.Find("Platforms").transform.position.x);
        host.Click("ResumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PausePopUp"));

        // The first Escape pauses; the second leaves through AdScene to LevelSelect; then Escape
        // goes on to MainMenu, and in the menu it asks to quit.
        host.Key(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PausePopUp"));
        host.Key(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("AdScene", host.Scene);
        host.Frames(1);
        Assert.Equal("LevelSelect", host.Scene);
        host.Key(KeyCode.Escape);
        Assert.Equal("MainMenu", host.Scene);
        host.Key(KeyCode.Escape);
        Assert.True(Runtime.QuitRequested);
        NoErrors();
    }

    [Fact]
    public void TheBackKeyClosesEachMenuScreen()
    {
        host.Start("MainMenu");
        host.Click("OptionsButton");
        host.Key(KeyCode.Escape);
        Assert.Null(GameObject.Find("OptionsScreen"));
        host.Click("CharacterButton");
        host.Key(KeyCode.Escape);
        Assert.Null(GameObject.Find("CharacterSelectScreen"));
        host.Click("InfoButton");
        host.Key(KeyCode.Escape);
        Assert.Equal(0f, Get<CanvasGroup>("InfoScreen").alpha);
        host.Click("MoreGamesButton");
        host.Key(KeyCode.Escape);
        Assert.Equal(0f, Get<CanvasGroup>("MoreGamesScreen").alpha);
        Assert.False(Runtime.QuitRequested);

        // Escape in the tutorial goes back to LevelSelect.
        host.Load("Instructions");
        host.Key(KeyCode.Escape);
        Assert.Equal("LevelSelect", host.Scene);
        NoErrors();
    }
}
