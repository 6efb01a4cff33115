/*
 * Runs whole-level scenarios through the shared play host: each test loads a level with PlayLevel
 * and feeds it contacts, triggers, touches, keys and frame steps. It then reads scene objects by
 * name with Get and Text, and saved values with Pref. Every test ends with NoErrors, so a scenario
 * whose asserts all pass still fails if an error was logged along the way. The tests share no
 * state of their own, but the object names, prefs keys and expected numbers tie them closely to
 * the level content.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Playing a level, pick-ups, platforms and stages, scenery.
public class LevelPlayTests : Play
{
    [Fact]
    public void TheRunShowsAndSavesItsDistanceAndFillsTheProgressBar()
    {
        PlayLevel("level1");
        Assert.Equal(Main.GameState.during, Get<Main>("Main").currentState);
        // Landing on the starting platform is what starts the scroll, so without this hit the 60
        // frames would cover no distance.
        host.Hit("inmate", "startingPlatform");
        host.Frames(60);
        host.Click("PauseButton");

        int distance = Get<Main>("Main").GetDistance();
        // Distance is the truncated Platforms x made positive, because the level scrolls left: an
        // x of -5.8 casts to -5 and gives 5.
        Assert.Equal(Mathf.Abs((int)GameObject.Find("Platforms").transform.position.x), distance);
        Assert.InRange(distance, 5, 6);
        Assert.Equal(distance + " m", Text("CurrentDistance"));
        // The best distance is still 0 here because it is only saved when the run ends, which the
        // enemy hit below does.
        Assert.Equal("Best: 0", Text("BestDistance"));
        // Progress is distance as a percentage of 120, so a distance of 6 gives 5; the third
        // argument compares to three decimal places.
        Assert.Equal(distance / 120f * 100, Get<Slider>("ProgressSlider").value, 3);

        host.Click("ResumeButton");
        host.Hit("inmate", "Enemy");
        // The best-distance key ends with the level name, so each level keeps its own record.
        Assert.Equal(distance, Pref("BestDistancelevel1"));
        NoErrors();
    }

    [Fact]
    public void TheRightHalfOrUpMakesTheInmateJumpAndTheLeftHalfOrWTheBall()
    {
        PlayLevel("level1");
        PlayerBallBehaviour inmate = Get<PlayerBallBehaviour>("inmate"), ball = Get<PlayerBallBehaviour>("ball");
        // A touch at x 1000 is taken as the right half and moves only the inmate, with an upward
        // velocity of exactly 7.
        host.Touch(1000, 300);
        Assert.Equal(1, inmate.JumpNumber);
        Assert.Equal(7f, inmate.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(0, ball.JumpNumber);

        host.Touch(200, 300);
        Assert.Equal(1, ball.JumpNumber);
        // A second left touch leaves the count at 1, so a jump already under way is not counted
        // again.
        host.Touch(200, 300);
        Assert.Equal(1, ball.JumpNumber);

        // Both counts are reset so the keyboard asserts start from zero: W jumps only the ball and
        // UpArrow only the inmate.
        inmate.JumpNumber = 0;
        ball.JumpNumber = 0;
        host.Key(KeyCode.W);
        Assert.Equal(0, inmate.JumpNumber);
        Assert.Equal(1, ball.JumpNumber);
        host.Key(KeyCode.UpArrow);
        Assert.Equal(1, inmate.JumpNumber);
        NoErrors();
    }

    [Fact]
    public void ACoinCountsOnceAndALollyStaysCollectedForThatLevel()
    {
        PlayLevel("level1");
        // The coin is found before pickup because GameObject.Find skips inactive objects, and
        // pickup deactivates it.
        GameObject coin = GameObject.Find("Coin(Clone)");
        host.Trigger("inmate", "Coin(Clone)");
        Assert.False(coin.activeSelf);
        Assert.Equal(1, Get<Main>("Main").GetCoinCount());
        Assert.True(Get<ParticleSystem>("CoinExplosion").isPlaying);
        Assert.Equal("1", Text("CoinCounterText"));

        // A collected lolly is saved under the level name plus the lolly name, so its record
        // belongs to that level only.
        host.Trigger("inmate", "IntermediateLolly0");
        Assert.Equal(1, Pref("level1IntermediateLolly0"));
        Assert.Null(GameObject.Find("IntermediateLolly0"));
        // Reloading level1 keeps the collected lolly away while the uncollected BasicLolly0 still
        // appears; level2 reads a different key prefix, so its lolly of the same name shows.
        host.Load("level1");
        Assert.Null(GameObject.Find("IntermediateLolly0"));
        Assert.NotNull(GameObject.Find("BasicLolly0"));
        host.Load("level2");
        Assert.NotNull(GameObject.Find("IntermediateLolly0"));
        NoErrors();
    }

    [Fact]
    public void GlassBreaksUnderThePlayerAndIsBackAfterAContinue()
    {
        // The same 100-coin seed is used wherever a test goes on to continue.
        PlayLevel("level1", ("CoinCount", 100));
        PassFirstStage();
        GameObject glass = GameObject.Find("GlassPlatform");
        host.Hit("inmate", "GlassPlatform");
        Assert.False(glass.activeSelf);
        Assert.NotNull(GameObject.Find("BrokenGlass(Clone)"));
        // Breaking glass also bounces the player up at 6.
        Assert.Equal(6f, Get<Rigidbody2D>("inmate").velocity.y, 3);

        // Dropping the inmate below the level and running 40 frames ends the run, so that
        // ContinueButton can be clicked; continuing reactivates the very glass object that broke.
        Get<Transform>("inmate").position = new Vector3(0, -3, 0);
        host.Frames(40);
        host.Click("ContinueButton");
        Assert.True(glass.activeSelf);
        NoErrors();
    }

    [Fact]
    public void AStageChangeSpeedsUpAndAddsGravityAndJumpPower()
    {
        PlayLevel("level1");
        PassFirstStage();

        // Passing the first stage raises the scroll speed to -7, and initialVelocity is raised
        // with it.
        Assert.Equal(new Vector2(-7, 0), Get<Levelbehaviour>("Level").Velocity);
        Assert.Equal(new Vector2(-7, 0), Get<Levelbehaviour>("Level").initialVelocity);
        Assert.Equal(1.5f, Get<Rigidbody2D>("inmate").gravityScale);
        Assert.Equal(1.5f, Get<Rigidbody2D>("Dog").gravityScale);
        Assert.Equal(8f, Get<PlayerBehaviour>("Player").maxJumpVelocity);
        Assert.Equal("stage1", Get<SpriteRenderer>("BackgroundPart0").sprite.name);
        Assert.True(Get<SpriteRenderer>("moon").enabled);
        Assert.True(Get<AfterUI>("AfterGame").PastFirstStage);
        host.Frames(60);
        // The StageChange object is gone within 60 frames.
        Assert.Null(GameObject.Find("StageChange"));
        NoErrors();
    }

    [Fact]
    public void TriggersLiftTheBoostedPlayerStartWeatherAndWaterAndTiltTheCamera()
    {
        PlayLevel("level1");
        host.Trigger("inmate", "BoostPlatform");
        // Entering the boost sets the vertical velocity to 10, and each Stay call then adds 0.2,
        // giving 10.2.
        Assert.Equal(10f, Get<Rigidbody2D>("inmate").velocity.y);
        host.Trigger("inmate", "BoostPlatform", "Stay");
        Assert.Equal(10.2f, Get<Rigidbody2D>("inmate").velocity.y, 3);

        host.Trigger("inmate", "WeatherTrigger");
        Assert.True(Get<ParticleSystem>("Rain").isPlaying);
        // The weather trigger removes itself, so rain can start only once.
        Assert.Null(GameObject.Find("WeatherTrigger"));
        host.Trigger("inmate", "Hydrant");
        Assert.True(Get<ParticleSystem>("Water").isPlaying);
        Assert.Equal(1, Get<AudioSource>("Hydrant").PlayCount);
        host.Trigger("inmate", "CameraTilt");
        host.Frames(20);
        // Twenty frames are enough for the tilt to reach its full 15 degrees, both in
        // CameraRotation and on the transform.
        Assert.Equal(15f, Get<CameraRotation>("Main Camera").currentRotation);
        Assert.Equal(15f, Get<Transform>("Main Camera").eulerAngles.z, 3);
        NoErrors();
    }

    [Fact]
    public void TheCameraMovesToThePlayersAveragePositionOnlyPastTheAllowedDistance()
    {
        PlayLevel("level1");
        CameraFollowTargets follow = Get<CameraFollowTargets>("Main Camera");
        follow.followOnXAxis = true;
        follow.allowedXDistance = 1;
        Transform camera = Get<Transform>("Main Camera");
        camera.position = new Vector3(2, 0, -15);
        host.Frames(1);
        // The camera, 2 units out, is past the allowed distance of 1, so it moves to the average
        // of the two targets at 0 and -1.5, which is -0.75.
        Assert.Equal((0 - 1.5f) / 2, camera.position.x, 3);

        // Moving one target 1 to the left shifts the average by 0.5, to -1.25. That is within the
        // allowed 1 of -0.75, so the camera stays.
        Get<Transform>("inmate").position += new Vector3(-1, 0, 0);
        host.Frames(1);
        Assert.Equal((0 - 1.5f) / 2, camera.position.x, 3);
        NoErrors();
    }

    [Fact]
    public void TheBackgroundRecyclesItsLeftmostPartAndFollowsTheStage()
    {
        PlayLevel("level1");
        host.Frames(200);
        Transform[] parts = Enumerable.Range(0, 3).Select(i => GameObject.Find("BackgroundPart" + i).transform).ToArray();
        // After 200 frames the first part has been recycled from the left to the right end, 10
        // units beyond the third part.
        Assert.True(parts[0].position.x > parts[2].position.x);
        Assert.Equal(10f, parts[0].position.x - parts[2].position.x, 3);
        NoErrors();
    }

    [Fact]
    public void RopeLinksFollowItsEnds()
    {
        PlayLevel("level1");
        Transform rope = GameObject.Find("Rope").transform;
        // Only active children are counted, so pooled links that are switched off do not count.
        int Links() { return rope.Cast<Transform>().Count(t => t.gameObject.activeSelf); }
        Assert.Equal(7, Links());
        Assert.NotNull(GameObject.Find("LastLink"));

        Transform end = Get<Transform>("RopeEnd");
        end.position += new Vector3(2, 0, 0);
        host.Frames(5);
        Assert.Equal(10, Links());
        // The first link points along (4, -2.5): Atan2 gives about -32 degrees, and adding 360
        // matches eulerAngles, which reports 0 to 360, so about 328.
        float angle = Mathf.Atan2(-2.5f, 4) * Mathf.Rad2Deg + 360;
        Assert.Equal(angle, rope.GetChild(0).eulerAngles.z, 2);

        // Closer ends drop links down to the two the joints need, the end point holding the last.
        end.position = new Vector3(80.2f, 4, 0);
        host.Frames(10);
        Assert.Equal(2, Links());
        Assert.Same(Get<Rigidbody2D>("LastLink"), Get<HingeJoint2D>("RopeEnd").connectedBody);

        // Far ends add links up to the pool's size.
        end.position = new Vector3(100, 4, 0);
        host.Frames(30);
        Assert.Equal(30, Links());
        NoErrors();
    }

    [Fact]
    public void ShadowsFollowThePlatformBelow()
    {
        PlayLevel("level1");
        host.Frames(1);
        Transform shadow = GameObject.Find("inmateShadow").transform;
        // The shadow sits at y 0.5 on the platform under the inmate.
        Assert.Equal(0.5f, shadow.position.y, 3);
        Assert.True(Get<SpriteRenderer>("inmateShadow").enabled);
        float alpha = Get<SpriteRenderer>("inmateShadow").color.a;

        host.Touch(1000, 300);
        host.Frames(5);
        // During the jump the shadow fades as the inmate rises, but it stays at the platform's
        // height.
        Assert.True(Get<SpriteRenderer>("inmateShadow").color.a < alpha);
        Assert.Equal(0.5f, shadow.position.y, 3);
        NoErrors();
    }
}
