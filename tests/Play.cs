using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host's scene as a player would: commands, and what the game prints.</summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.Load(null);
        AndroidActivity.billingPays = false;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose() { Console.SetOut(console); }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static void Do(params string[] commands) { foreach (var c in commands) Host.Run(c); }

    protected static GameObject Go(string name) { return GameObject.Find(name); }

    protected static T Get<T>(string name) where T : Component { return Go(name).GetComponent<T>(); }

    protected static UiManager Ui => Get<UiManager>("UiManager");

    protected static Transform Man => Go("paratrooper").transform;

    protected static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    /// <summary>Loads the game and starts a run; a first play goes through the help screen.</summary>
    protected static void StartRun(bool first = true)
    {
        Host.Load("game");
        Do("tap start", "wait 1");
        if (first) Do("wait 2", "tap", "wait 0.1");
        Do("wait 1.5");
    }

    protected static void Walk(float x)
    {
        string side = x < Man.position.x ? "btn_left" : "btn_right";
        int frames = (int)(Math.Abs(x - Man.position.x) / 3.3f);
        if (frames == 0) return;
        Do("hold " + side);
        Frames(frames - 1);
        Do("release " + side);
    }

    /// <summary>Stands where the wind carries the paratrooper onto the island (193 frames of fall), jumps and waits for the next level.</summary>
    protected static void Land()
    {
        var island = Go("island").transform;
        float drift = Charactor.displacement * 193;
        Walk(Math.Clamp(island.position.x - drift, 20, 620));
        for (int i = 0; i < 1000 && Math.Abs(island.position.x - (Man.position.x + drift)) > 3; i++) Engine.Frame();
        Do("tap btn_mid", "wait 7");
    }

    /// <summary>Walks far from the island, jumps and waits for the fall.</summary>
    protected static void Fall()
    {
        Walk(Go("island").transform.position.x < 320 ? 620 : 20);
        Do("tap btn_mid", "wait 6");
    }
}
