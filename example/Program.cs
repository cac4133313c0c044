/*
 * Drives a scene from standard input. Main finds the project root, loads PlayerPrefs and a scene,
 * then hands each line to Run until input ends or a quit stops the engine, printing any thrown
 * error and reading on. Run maps a line to simulated presses, clicks, keys, pauses or waits. It
 * then runs one more frame, unless the command was show, quit, blank or unknown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads a scene, runs its frames and passes on what a player types, one command a
/// line (see README). PlayerPrefs are kept in PlayerPrefs.txt at the project's root.
/// </summary>
public static class Host
{
    /// <summary>The project's root: the folder above this program that holds Assets.</summary>
    public static readonly string root = Root(AppContext.BaseDirectory);

    /// <summary>
    /// Climbs one folder at a time until it finds one holding Assets. The trailing slash is trimmed
    /// first because GetDirectoryName of a path ending in one returns that same folder.
    /// </summary>
    static string Root(string dir) { return Directory.Exists(Path.Combine(dir, "Assets")) ? dir : Root(Path.GetDirectoryName(dir.TrimEnd('/'))); }

    public static void Main(string[] args)
    {
        PlayerPrefs.Load(Path.Combine(root, "PlayerPrefs.txt"));
        Load(args.FirstOrDefault() ?? "game");
        string line;
        while (Engine.running && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        // When input simply ends, this still sends OnApplicationQuit and saves PlayerPrefs; after
        // a quit command it returns at once.
        Engine.Quit();
    }

    /// <summary>Loads the game scene, or with "demo" the SDK's demo scene, and runs its first frame.</summary>
    public static void Load(string scene)
    {
        Application.dataPath = Path.Combine(root, "Assets");
        Engine.Load(scene == "demo" ? Scenes.Demo : Scenes.Game);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        // This is only a warning: the command still runs with a null target, which Engine.Mouse
        // ignores.
        if (target == null && words.Length > 1 && words[0] is "tap" or "hold" or "release") Console.WriteLine("nothing named " + words[1] + " on screen");
        switch (words.FirstOrDefault())
        {
            // OnMouseDown fires in the frame run here and OnMouseUp in the frame that closes Run,
            // so a tap spans two frames.
            case "tap":
                Engine.Press(target);
                Engine.Frame();
                Engine.Release(target);
                break;
            case "hold":
                Engine.Press(target);
                break;
            case "release":
                Engine.Release(target);
                break;
            case "click":
                Engine.Click(Number(words[1]), Number(words[2]));
                break;
            case "key":
                Engine.Key(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // The closing frame counts too: wait 1 gives 1 / 0.02 = 50, so 49 frames run here
                // and one after; wait 0 still runs that one.
                for (int i = 1; i < Math.Round(Number(words[1]) / Engine.deltaTime); i++) Engine.Frame();
                break;
            case "pause":
            case "resume":
                Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                break;
            case "config":
                EasySDK.Instance.SSWSdkConfig(words[1]);
                break;
            case "show":
                Engine.Frame();
                Show();
                return;
            case "quit":
                Engine.Quit();
                return;
            case null:
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same on any locale; a missing word throws here and
    /// Main prints the error.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>The screen as text: each active object with its place, and its text, sprite or animation.</summary>
    static void Show()
    {
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var sprite = go.GetComponent<tk2dSprite>();
            var text = go.GetComponent<tk2dTextMesh>();
            // Objects with neither a sprite nor text are printed only when they are the parent of
            // an active child.
            if (sprite == null && text == null && !Engine.Objects.Any(o => o.transform.parent == go.transform && o.activeInHierarchy)) continue;
            var line = new string(' ', Depth(go.transform) * 2) + go.name + " " + go.transform.position;
            var anim = go.GetComponent<tk2dSpriteAnimator>();
            float turn = go.transform.rotation.eulerAngles.z;
            if (sprite != null && sprite.enabled) line += " sprite " + sprite.spriteId;
            if (text != null) line += " \"" + text.text + "\"";
            if (anim != null && anim.playing != null) line += " playing " + anim.playing;
            if (turn != 0) line += " turned " + turn.ToString("0.#");
            Console.WriteLine(line);
        }
    }

    static int Depth(Transform t) { return t.parent is null ? 0 : 1 + Depth(t.parent); }
}
