/*
 * Plays level 2 to its finish, goes back to level select and opens achievements, then checks that
 * exactly one achievement, the one whose id holds "03", is both unlocked and revealed.
 */
using UnityEngine;
using Xunit;

// Achievements earned by finishing levels are unlocked on Google Play.
public class AchievementTests : Play
{
    [Fact]
    public void FinishingLevelTwoUnlocksAndRevealsTheThirdAchievementOnly()
    {
        PlayLevel("level2");
        host.Trigger("inmate", "FinishLine");
        // 150 frames outlast the win panel; while it shows, the end buttons ignore clicks (see
        // EndOfRunTests).
        host.Frames(150);
        Assert.True(host.Click("LevelSelectButton"));
        Assert.Equal("LevelSelect", host.Scene);

        Assert.True(host.Click("AchievementsButton"));
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        Assert.Single(GooglePlayManager.instance.Unlocked);
        Assert.Equal(GooglePlayManager.instance.Unlocked, GooglePlayManager.instance.Revealed);
        Assert.Contains("03", GooglePlayManager.instance.Unlocked[0]);
        NoErrors();
    }
}
