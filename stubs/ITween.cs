// Stand-in for iTween: moves, rotations, scales and punches run frame by frame by the engine's loop.
// Easing is not rendered: motion is linear.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    internal class Tween
    {
        public GameObject target, onCompleteTarget;
        public string kind, onComplete;
        public Vector3 from, to;
        public float duration, done;
        public bool paused;
    }

    internal static readonly List<Tween> tweens = new List<Tween>();

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Start(target, "move", target.transform.position, args); }

    public static void RotateTo(GameObject target, Hashtable args) { Start(target, "rotate", target.transform.rotation.eulerAngles, args); }

    public static void ScaleTo(GameObject target, Hashtable args) { Start(target, "scale", target.transform.localScale, args); }

    /// <summary>Swings the scale out by x, y, z and back to where it was.</summary>
    public static void PunchScale(GameObject target, Hashtable args) { Start(target, "punch", target.transform.localScale, args); }

    public static void Pause(GameObject target) { tweens.FindAll(t => t.target == target).ForEach(t => t.paused = true); }

    public static void Resume(GameObject target) { tweens.FindAll(t => t.target == target).ForEach(t => t.paused = false); }

    public static void Stop(GameObject target) { tweens.RemoveAll(t => t.target == target); }

    static void Start(GameObject target, string kind, Vector3 from, Hashtable args)
    {
        tweens.RemoveAll(t => t.target == target && t.kind == kind);
        var t = new Tween { target = target, kind = kind, from = from, onComplete = (string)args["onComplete"], onCompleteTarget = (GameObject)args["onCompleteTarget"] };
        t.to = kind == "punch" ? new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)) : new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z));
        // Only z takes the shorter way round: from 350 to 10 gives 370. iTween's RotateTo does
        // this on all three axes.
        if (kind == "rotate") t.to.z = from.z + ((t.to.z - from.z) % 360 + 540) % 360 - 180;
        var way = t.to - (kind == "punch" ? new Vector3() : from);
        // Without time, the duration is distance over speed, with speed 1 by default. iTween's own
        // default time is one second.
        t.duration = args.ContainsKey("time") ? Get(args, "time", 0) : (float)Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z) / Get(args, "speed", 1);
        tweens.Add(t);
    }

    static float Get(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

    // A tween runs while its object is active; when done it calls onComplete on onCompleteTarget, else on the object.
    internal static void Step(float dt)
    {
        foreach (var t in tweens.ToArray())
        {
            if (t.paused || !t.target.activeInHierarchy || !tweens.Contains(t)) continue;
            t.done = t.duration > 0 ? Math.Min(1, t.done + dt / t.duration) : 1;
            var at = t.from + (t.to - t.from) * t.done;
            if (t.kind == "move") t.target.transform.position = at;
            if (t.kind == "rotate") t.target.transform.rotation = Quaternion.Euler(at.x, at.y, at.z);
            if (t.kind == "scale") t.target.transform.localScale = at;
            // The punch is a single half-sine swing with no decay, unlike iTween's shaking punch
            // curve.
            if (t.kind == "punch") t.target.transform.localScale = t.from + t.to * (float)Math.Sin(Math.PI * t.done) * (t.done < 1 ? 1 : 0);
            if (t.done < 1) continue;
            tweens.Remove(t);
            if (t.onComplete != null) Engine.Send(t.onCompleteTarget ?? t.target, t.onComplete, null, false);
        }
    }
}
