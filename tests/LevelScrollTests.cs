/*
 * Checks how contacts between players and platforms start and stop the level scroll, read through
 * Levelbehaviour.IsMoving and the Platforms x position. The third argument to Hit picks a later
 * contact phase, Stay or Exit.
 */
using UnityEngine;
using Xunit;

// The CollisionManager starts and stops the scroll from platform contacts.
public class LevelScrollTests : Play
{
    /// <summary>
    /// The property looks Level up again on every read, so it always reads the Level in the scene
    /// that is loaded now.
    /// </summary>
    Levelbehaviour Level { get { return Get<Levelbehaviour>("Level"); } }

    [Fact]
    public void LandingStartsTheScrollASideHitStopsItAndLeavingStartsItAgain()
    {
        PlayLevel("level1");
        Assert.False(Level.IsMoving);

        host.Hit("inmate", "startingPlatform");
        Assert.True(Level.IsMoving);
        float x = GameObject.Find("Platforms").transform.position.x;
        host.Frames(10);
        Assert.True(GameObject.Find("Platforms").transform.position.x < x);

        // A side hit on a polygon platform stops the scroll, and the Platforms position then stays
        // frozen over the next frames.
        host.Hit("inmate", "PolygonPlatform");
        Assert.False(Level.IsMoving);
        x = GameObject.Find("Platforms").transform.position.x;
        host.Frames(10);
        Assert.Equal(x, GameObject.Find("Platforms").transform.position.x);

        host.Hit("inmate", "PolygonPlatform", "Exit");
        Assert.True(Level.IsMoving);
        NoErrors();
    }

    [Fact]
    public void ABoxSideHitHoldsTheScrollUntilBothSideHitsAreCleared()
    {
        PlayLevel("level1");
        host.Hit("inmate", "startingPlatform");
        host.Hit("inmate", "Wall");
        host.Hit("ball", "Wall");
        Assert.False(Level.IsMoving);

        // Clearing one wall hit is not enough: even with the inmate still standing on the ground
        // the scroll stays stopped, and it only restarts once the ball's wall hit clears too.
        host.Hit("inmate", "Wall", "Exit");
        host.Hit("inmate", "startingPlatform", "Stay");
        Assert.False(Level.IsMoving);

        host.Hit("ball", "Wall", "Exit");
        host.Hit("inmate", "startingPlatform", "Stay");
        Assert.True(Level.IsMoving);
    }

    [Fact]
    public void AfterAContinueTheLevelStaysStillUntilThePlayerTaps()
    {
        PlayLevel("level1", ("CoinCount", 100));
        PassFirstStage();
        DieByEnemy();
        Assert.True(host.Click("ContinueButton"));

        host.Frames(10);
        // After a continue, standing on the ground does not restart the scroll; only the tap below
        // does.
        host.Hit("inmate", "startingPlatform", "Stay");
        Assert.False(Level.IsMoving);

        host.Touch(900, 300);
        Assert.True(Level.IsMoving);
        NoErrors();
    }
}
