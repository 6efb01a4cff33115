/*
 * Plays level 1 and sets off each hazard by moving the player or the dog ball, or by sending a
 * trigger or collision, then checks the hazard's own reaction and whether Main moved to its after
 * state.
 */
using UnityEngine;
using Xunit;

// Hazards.
public class HazardTests : Play
{
    Main Main { get { return Get<Main>("Main"); } }

    [Fact]
    public void ADogChasesWhilePlayingUntilItRunsIntoAPlatformSide()
    {
        host.Start("level1");
        host.Frames(5);
        Rigidbody2D dog = Get<Rigidbody2D>("Dog");
        // The dog stays still until the run starts.
        Assert.Equal(0f, dog.velocity.x);

        host.Click("PlayPanel");
        host.Frames(2);
        // Two frames after the play panel is tapped, the dog runs at 4 units along X.
        Assert.Equal(4f, dog.velocity.x);

        // Running into a wall side stops the dog within 10 frames.
        host.Hit("Dog", "Wall");
        host.Frames(10);
        Assert.Equal(0f, dog.velocity.x);
        NoErrors();
    }

    [Fact]
    public void AnEnemyStompedFromAboveDiesAndOneHitFromTheSideKills()
    {
        PlayLevel("level1");
        GameObject enemy = GameObject.Find("Enemy");
        // At height 1.6 the player is above the enemy, so the hit is a stomp: the enemy's collider
        // is turned off, the player bounces up at 7, survives, and the enemy is gone 50 frames
        // later.
        Get<Transform>("inmate").position = new Vector3(0, 1.6f, 0);
        host.Hit("inmate", "Enemy");
        Assert.False(enemy.GetComponent<Collider2D>().enabled);
        Assert.Equal(new Vector2(0, 7), Get<Rigidbody2D>("inmate").velocity);
        Assert.True(Get<PlayerBehaviour>("Player").alive);
        host.Frames(50);
        Assert.Null(GameObject.Find("Enemy"));

        host.Load("level1");
        host.Click("PlayPanel");
        // From the reloaded start the player meets the enemy from the side, which spawns HitEnemy,
        // ends the run and vibrates once.
        host.Hit("inmate", "Enemy");
        Assert.NotNull(GameObject.Find("HitEnemy"));
        Assert.Equal(Main.GameState.after, Main.currentState);
        Assert.Equal(1, Handheld.Vibrations);
        NoErrors();
    }

    [Fact]
    public void ALaunchedMissileEndsTheRun()
    {
        PlayLevel("level1");
        Assert.Null(GameObject.Find("Missile"));
        host.Trigger("inmate", "MissileTrigger");
        // The trigger launches the missile, which changes its tag and shows its sprite; over five
        // frames its X then falls as it flies left.
        Assert.Equal("LaunchedMissile", GameObject.Find("Missile").tag);
        Assert.True(Get<SpriteRenderer>("Missile").enabled);
        float x = GameObject.Find("Missile").transform.position.x;
        host.Frames(5);
        Assert.True(GameObject.Find("Missile").transform.position.x < x);

        host.Trigger("inmate", "Missile");
        Assert.Null(GameObject.Find("Missile"));
        Assert.True(Get<ParticleSystem>("MissileExplosion").isPlaying);
        Assert.Equal(Main.GameState.after, Main.currentState);
        NoErrors();
    }

    [Fact]
    public void TheHelicopterDropsBombsWhoseFireEndsTheRun()
    {
        PlayLevel("level1");
        host.Trigger("inmate", "HelicopterTrigger");
        Assert.NotNull(GameObject.Find("Helicopter"));
        // 100 frames give the helicopter time to drop at least one bomb.
        host.Frames(100);
        Assert.NotNull(GameObject.Find("HelicopterBomb(Clone)"));

        // A bomb that reaches a platform leaves fire, and touching that fire ends the run.
        host.Trigger("HelicopterBomb(Clone)", "startingPlatform");
        Assert.NotNull(GameObject.Find("HelicopterFire(Clone)"));
        host.Trigger("inmate", "HelicopterFire(Clone)");
        Assert.Null(GameObject.Find("HelicopterFire(Clone)"));
        Assert.Equal(Main.GameState.after, Main.currentState);
        NoErrors();
    }

    [Theory]
    [InlineData("dog")]
    [InlineData("fall")]
    [InlineData("drift")]
    public void ADogFallingOrDriftingApartEndsTheRun(string how)
    {
        PlayLevel("level1");
        // Three ways to lose the dog ball: staying in contact with the Dog, falling to y -2.5, or
        // drifting left to x -9.5.
        if (how == "dog") host.Hit("ball", "Dog", "Stay");
        if (how == "fall") Get<Transform>("ball").position = new Vector3(-1.5f, -2.5f, 0);
        if (how == "drift") Get<Transform>("ball").position = new Vector3(-9.5f, 1, 0);
        host.Frames(2);
        Assert.Equal(Main.GameState.after, Main.currentState);
        // Source 3 plays when the run ends, as in the audio test.
        Assert.True(Get<AudioManager>("AudioManager").GetComponents<AudioSource>()[3].isPlaying);
        NoErrors();
    }

    [Fact]
    public void NothingHarmsThePlayerBeforeTheRunStarts()
    {
        host.Start("level1");
        // The same drift position used in the theory does nothing before the play panel is tapped,
        // so the state stays at beginning.
        Get<Transform>("ball").position = new Vector3(-9.5f, 1, 0);
        host.Frames(5);
        Assert.Equal(Main.GameState.beginning, Main.currentState);
        NoErrors();
    }
}
