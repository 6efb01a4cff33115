// What the tests share: a new device session per test, started through the host as the program does.
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected readonly Host host;

    protected Play(int seed = 1)
    {
        host = new Host(seed);
    }

    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    protected static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    /// <summary>Starts a level with the given progress already saved, and presses the play panel.</summary>
    protected void PlayLevel(string level, params (string key, int value)[] saved)
    {
        host.Start("MainMenu");
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        host.Load(level);
        Assert.True(host.Click("PlayPanel"));
    }

    /// <summary>A landing starts the scroll, and the first stage change is passed.</summary>
    protected void PassFirstStage()
    {
        host.Hit("inmate", "startingPlatform");
        host.Trigger("inmate", "StageChange");
        host.Frames(40);
    }

    /// <summary>The inmate runs into the enemy's side, and the end of the run plays out.</summary>
    protected void DieByEnemy()
    {
        host.Hit("inmate", "Enemy");
        host.Frames(40);
    }

    /// <summary>A finger lands on the wheel, moves by dx a moment later, then is held still for a few frames; gives where the carousel was when the finger stopped and where it is after the hold.</summary>
    protected (float stopped, float held) SwipeThenHold(float dx)
    {
        Transform carousel = GameObject.Find("Carousel").transform;
        Input.SetTouches(new Touch { position = new Vector2(0, 0), phase = TouchPhase.Began });
        host.Frames(1);
        System.Threading.Thread.Sleep(50);
        Input.SetTouches(new Touch { position = new Vector2(dx, 0), phase = TouchPhase.Moved });
        host.Frames(1);
        Input.SetTouches(new Touch { position = new Vector2(dx, 0), phase = TouchPhase.Stationary });
        host.Frames(1);
        float stopped = carousel.position.x;
        host.Frames(5);
        Input.SetTouches();
        return (stopped, carousel.position.x);
    }

    protected static void NoErrors()
    {
        Assert.True(Runtime.Errors.Count == 0, string.Join("\n", Runtime.Errors));
    }
}
