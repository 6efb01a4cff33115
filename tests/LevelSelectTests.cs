/*
 * Tests the level wheel, which opens centred on the position saved in LevelSelectPosX. The centred
 * level fills the name and lolly counters, and a click on it opens that level's scene when it is
 * unlocked.
 */
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level wheel.
public class LevelSelectTests : Play
{
    void StartAt(int level)
    {
        // Level n is centred when the saved offset is -n wheel items, so StartAt(3) stores -3
        // times WheelItemWidth.
        PlayerPrefs.SetFloat("LevelSelectPosX", -level * Scenes.WheelItemWidth);
        host.Start("LevelSelect");
    }

    [Fact]
    public void TheCentredLevelShowsItsNameAndLolliesAndOpensItsScene()
    {
        PlayerPrefs.SetInt("UnlockedLevel_3", 1);
        PlayerPrefs.SetInt("level3BasicLolly0", 1);
        PlayerPrefs.SetInt("level3AdvancedLolly0", 1);
        StartAt(3);

        Assert.Equal("Pig Farm", Text("LevelNameText"));
        // Each counter shows collected over total for one lolly tier, read from keys with the
        // level3 prefix.
        Assert.Equal("1/3", Text("BasicLollyCounterText"));
        Assert.Equal("0/2", Text("IntermediateLollyCounterText"));
        Assert.Equal("1/1", Text("AdvancedLollyCounterText"));
        // Unlocked levels are drawn white and locked ones black.
        Assert.Equal(Color.black, Get<Image>("Level2").color);
        Assert.Equal(Color.white, Get<Image>("Level3").color);

        Assert.True(host.Click("Level3"));
        Assert.Equal("level3", host.Scene);
        Assert.Equal(3, Pref("SelectedLevel"));
        NoErrors();
    }

    [Fact]
    public void AFingerHeldStillAfterASwipeStopsTheWheel()
    {
        StartAt(4);
        // SwipeThenHold gives the wheel position at the moment the finger stops and again while it
        // is held; equal values mean the held finger froze the wheel.
        var (stopped, held) = SwipeThenHold(-40);
        Assert.InRange(stopped, -900f, -800.01f);
        Assert.Equal(stopped, held);
        NoErrors();
    }

    [Fact]
    public void LevelZeroOpensTheTutorial()
    {
        StartAt(0);
        host.Click("Level0");
        Assert.Equal("Instructions", host.Scene);
        NoErrors();
    }

    [Fact]
    public void ALockedLevelDoesNothing()
    {
        StartAt(4);
        // The click on the locked level is taken, but the scene does not change.
        Assert.True(host.Click("Level4"));
        Assert.Equal("LevelSelect", host.Scene);
        Assert.Equal(Color.black, Get<Image>("Level4").color);
        NoErrors();
    }
}
