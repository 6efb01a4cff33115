/*
 * Plays level 1 or level 9 to a finish or a death and checks the texts, panels, saved prefs and
 * ads that follow: unlocking, win and end panels, the rating request, and paid or ad-based
 * continues.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Finishing a level; death and continue.
public class EndOfRunTests : Play
{
    /// <summary>
    /// Looked up each time it is used, so it always reads the current Main component.
    /// </summary>
    Main Main { get { return Get<Main>("Main"); } }

    /// <summary>
    /// Puts the player below the level and waits 40 frames so the death is handled and the continue
    /// offer shows.
    /// </summary>
    void Fall()
    {
        Get<Transform>("inmate").position = new Vector3(0, -3, 0);
        host.Frames(40);
    }

    [Fact]
    public void FinishingUnlocksTheNextLevelThenShowsTheWinAndEndPanelsAndAsksForARating()
    {
        PlayLevel("level1");
        Assert.Equal("Congratulations!\nYou've Unlocked The Next Level!", Text("WinText"));
        host.Trigger("inmate", "FinishLine");
        // Finishing level 1 records level 2 as unlocked and sets the second achievement's pref.
        Assert.Equal(1, Pref("UnlockedLevel_2"));
        Assert.Equal(1, Pref("YOUR_ACHIEVEMENT_ID_02"));
        Assert.True(Get<AudioManager>("AudioManager").GetComponents<AudioSource>()[0].isPlaying);
        host.Frames(40);
        Assert.Equal(1f, Get<CanvasGroup>("WinPanel").alpha);
        // While the win panel is fully shown, the replay button does not take clicks.
        Assert.False(host.Click("ReplayButton"));

        // After 40 + 110 = 150 frames the win panel has faded to 0 and the end panel's buttons are
        // enabled.
        host.Frames(110);
        Assert.Equal(0f, Get<CanvasGroup>("WinPanel").alpha);
        Assert.True(Get<Button>("ReplayButton").enabled);
        Assert.Equal("Rate me 5 stars!", AndroidRateUsPopUp.Shown.Single());
        NoErrors();
    }

    [Fact]
    public void TheLastLevelUnlocksNothingAndARatedPlayerIsNotAsked()
    {
        PlayLevel("level9", ("Rated", 1));
        Assert.Equal("Congratulations!\nYou Win!", Text("WinText"));
        host.Trigger("inmate", "FinishLine");
        host.Frames(150);
        // Level 9 is the last, so no key is written for a tenth level.
        Assert.False(PlayerPrefs.HasKey("UnlockedLevel_10"));
        Assert.Empty(AndroidRateUsPopUp.Shown);
        NoErrors();
    }

    [Fact]
    public void EachCoinContinueRestoresTheLastSafePlaceAndDoublesTheCostUpTo960()
    {
        PlayLevel("level1", ("CoinCount", 5000));
        PassFirstStage();
        float safeX = Main.PreviousSafeXPlatforms;
        int coins = 5000;
        // The cost starts at 30 and doubles with each continue until it stops at 960: 30 + 60 +
        // 120 + 240 + 480 + 960 + 960 = 2850, so 5000 coins fall to 2150 over the loop.
        foreach (int cost in new[] { 30, 60, 120, 240, 480, 960, 960 })
        {
            Fall();
            Assert.Equal("" + cost, Text("ContinueCostText"));
            Assert.True(host.Click("ContinueButton"));
            coins -= cost;
            Assert.Equal(coins, Main.CoinCount);
            // Each continue moves the platforms back to the X saved after the first stage and puts
            // the player at height 1, to three decimals.
            Assert.Equal(safeX, GameObject.Find("Platforms").transform.position.x);
            Assert.Equal(1f, GameObject.Find("inmate").transform.position.y, 3);
            Assert.Equal(Main.GameState.during, Main.currentState);
            host.Touch(900, 300);
        }
        NoErrors();
    }

    [Fact]
    public void WithoutCoinsTheRunContinuesOnceByAnAd()
    {
        PlayLevel("level1");
        PassFirstStage();
        Fall();
        // Without coins the continue button shows the ad sprite and the cost text is empty.
        Assert.Equal("adToContinue", Get<Image>("ContinueButton").sprite.name);
        Assert.Equal("", Text("ContinueCostText"));
        Assert.True(host.Click("ContinueButton"));
        Assert.Equal(1, ChartboostSDK.Chartboost.Shown);
        Assert.Equal(Main.GameState.during, Main.currentState);
        Assert.True(Main.playerHasSpawned);
        Assert.Equal(0, Pref("CoinCount"));

        host.Touch(900, 300);
        Fall();
        // A second death offers no ad continue; the continue image is hidden and the end panel's
        // replay button is enabled.
        Assert.False(Get<Image>("Continue").enabled);
        Assert.True(Get<Button>("ReplayButton").enabled);
        NoErrors();
    }

    [Fact]
    public void BeforeTheFirstStageOrAfterDecliningADeathShowsTheEndPanels()
    {
        PlayLevel("level1", ("CoinCount", 500));
        // Dying before the first stage is passed skips the continue offer, even with 500 coins.
        Fall();
        Assert.False(Get<Image>("Continue").enabled);
        Assert.True(Get<Button>("HomeButton").enabled);

        host.Load("level1");
        host.Click("PlayPanel");
        PassFirstStage();
        Fall();
        // Declining the offer leads to the same end panels, and the 500 coins are kept.
        Assert.True(host.Click("DontContinueButton"));
        host.Frames(40);
        Assert.False(Get<Image>("Continue").enabled);
        Assert.True(Get<Button>("HomeButton").enabled);
        Assert.Equal(500, Pref("CoinCount"));
        NoErrors();
    }
}
