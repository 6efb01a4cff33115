/*
 * Drives the menu and level select scenes with the ad networks set to fail or succeed, then checks
 * which network showed an ad, which scene followed, the coin count and the popups.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

// Ads between screens, and coins for a watched ad at level select.
public class AdTests : Play
{
    [Fact]
    public void TheAdSceneTriesAdMobWhenChartboostFailsThenLoadsTheSavedDestination()
    {
        host.Start("MainMenu").Frames(1);
        Chartboost.SetLoadingFails(true);
        host.Click("PlayButton");
        // With Chartboost failing, one frame is enough for the ad scene to fall back to AdMob,
        // show one ad there and load LevelSelect.
        host.Frames(1);

        Assert.Equal(0, Chartboost.Shown);
        Assert.Equal(1, AndroidAdMobController.instance.Shown);
        Assert.Equal("LevelSelect", host.Scene);
        Assert.Contains("Ad / Watched / Ad Scene going to LevelSelect", AndroidGoogleAnalytics.instance.Events);
        NoErrors();
    }

    [Fact]
    public void TheAdSceneMovesOnWhenNoAdLoads()
    {
        host.Start("MainMenu");
        Chartboost.SetLoadingFails(true);
        // With both networks failing, the ad scene still has to reach LevelSelect instead of
        // waiting.
        AndroidAdMobController.instance.SetLoadingFails(true);
        host.Click("PlayButton");
        host.Frames(1);
        Assert.Equal("LevelSelect", host.Scene);
        NoErrors();
    }

    [Fact]
    public void AWatchedAdAtLevelSelectAddsFiftyCoinsOnce()
    {
        PlayerPrefs.SetInt("CoinCount", 10);
        host.Start("LevelSelect");
        Assert.True(host.Click("WatchAdButton"));
        // 10 stored coins plus 50 for the watched ad give 60, and the ShowCoinPopUp flag is left
        // at 0.
        Assert.Equal(60, Pref("CoinCount"));
        Assert.Equal(0, Pref("ShowCoinPopUp"));
        Assert.NotNull(GameObject.Find("CoinAnimation"));
        Assert.Null(GameObject.Find("LoadingPopUp"));
        Assert.True(host.Click("WatchAdButton"));
        // A second watch adds exactly 50 more, giving 110, so each watch pays once.
        Assert.Equal(110, Pref("CoinCount"));
        NoErrors();
    }

    [Fact]
    public void AnAdThatFailsToLoadShowsTheNoInternetPopUpAndGivesNothing()
    {
        PlayerPrefs.SetInt("CoinCount", 10);
        host.Start("LevelSelect");
        Chartboost.SetLoadingFails(true);
        AndroidAdMobController.instance.SetLoadingFails(true);
        // No network loads, so the click has to end at the no internet popup with the 10 coins
        // unchanged.
        host.Click("WatchAdButton");

        Assert.NotNull(GameObject.Find("NoInternetPopUp"));
        Assert.Equal(10, Pref("CoinCount"));
        Assert.Equal(0, Pref("ShowCoinPopUp"));
        Assert.True(host.Click("NoInternetOkButton"));
        Assert.Null(GameObject.Find("NoInternetPopUp"));
        NoErrors();
    }
}
