/*
 * Checks the tutorial scene: ground landings count the jump counter down, the continue button only
 * responds once it reads zero, then opens level0 and records a preference; Back goes to
 * LevelSelect.
 */
using UnityEngine;
using Xunit;

// The tutorial counts landings down and lets the player go on after five.
public class TutorialTests : Play
{
    [Fact]
    public void TheContinueButtonAppearsAfterFiveLandingsAndOpensLevelZero()
    {
        host.Start("Instructions");
        Assert.Equal("Tap To\nJump!", Text("InstructionsTextLeft"));
        host.Hit("inmate", "Ground");
        host.Hit("ball", "Ground");
        Assert.Equal("5", Text("JumpCount"));
        // Click returns false here because the counter is still above zero.
        Assert.False(host.Click("instructionsButton"));

        for (int i = 0; i < 4; i++) host.Hit("inmate", "Ground");
        Assert.Equal("1", Text("JumpCount"));
        Assert.False(host.Click("instructionsButton"));
        host.Hit("inmate", "Ground");
        // This extra landing at zero leaves the counter at 0 rather than taking it negative.
        host.Hit("inmate", "Ground");
        Assert.Equal("0", Text("JumpCount"));

        Assert.True(host.Click("instructionsButton"));
        Assert.Equal("level0", host.Scene);
        Assert.Equal(1, Pref("InstructionsPlayedBefore"));
        NoErrors();
    }

    [Fact]
    public void BackReturnsToLevelSelect()
    {
        host.Start("Instructions");
        host.Click("BackButton");
        Assert.Equal("LevelSelect", host.Scene);
        NoErrors();
    }
}
