// Stand-in for the iTween tweening plug-in: MoveTo, ScaleTo, RotateTo, RotateAdd and FadeTo with the
// hash keys the game's scripts pass, run each frame on scaled time by the engine stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps every tween in one static list that the engine's per-frame tick advances on scaled time,
/// where iTween instead adds a component to the tweened object; each tween reads its start values
/// when its delay ends and eases toward the hashed x, y and z targets.
/// </summary>
public class iTween
{
    /// <summary>
    /// Only three of iTween's many ease types exist here.
    /// </summary>
    public enum EaseType { linear, easeOutBack, easeOutElastic }
    public enum LoopType { none, loop, pingPong }

    static readonly List<iTween> tweens = new List<iTween>();

    static iTween()
    {
        Engine.Ticking += Tick;
        Engine.Unloading += () => tweens.RemoveAll(t => t.target.destroyed);
    }

    readonly GameObject target;
    readonly string kind;
    readonly bool adding;
    readonly Hashtable args;
    readonly bool[] axes = new bool[3];
    float[] from, to = new float[3];
    float delay, duration, elapsed;
    bool running, backwards;

    iTween(GameObject target, string kind, Hashtable args, bool adding)
    {
        if (target == null) throw new NullReferenceException("iTween has no object to tween");
        this.target = target;
        this.kind = kind;
        this.adding = adding;
        this.args = args;
        string[] names = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
            if (args.ContainsKey(names[i])) { axes[i] = true; to[i] = Number(names[i], 0); }
        delay = Number("delay", 0);
    }

    /// <summary>Keys are read ignoring case; numbers may be int or float.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, "move", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, "scale", args);
    /// <summary>Turns each given axis the shortest way to its angle, so 1080 is no turn at all.</summary>
    public static void RotateTo(GameObject target, Hashtable args) => Add(target, "rotate", args);

    /// <summary>Turns each given axis by its degrees, whole turns included.</summary>
    public static void RotateAdd(GameObject target, Hashtable args) => Add(target, "rotate", args, true);

    /// <summary>Fades the alpha of the object's renderer materials.</summary>
    public static void FadeTo(GameObject target, float alpha, float time) =>
        Add(target, "fade", Hash("x", alpha, "time", time));

    /// <summary>A new tween replaces one of the same kind on the same object.</summary>
    static void Add(GameObject target, string kind, Hashtable args, bool adding = false)
    {
        var tween = new iTween(target, kind, args, adding);
        tweens.RemoveAll(t => t.target == target && t.kind == kind);
        tweens.Add(tween);
        if (tween.delay <= 0) tween.Begin();
    }

    float Number(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    bool Local => args.ContainsKey("islocal") && (bool)args["islocal"];

    Vector3 Value
    {
        get
        {
            var t = target.transform;
            switch (kind)
            {
                case "move": return Local ? t.localPosition : t.position;
                case "scale": return t.localScale;
                case "rotate": return Local ? t.localEulerAngles : t.eulerAngles;
                default: return new Vector3(target.GetComponent<Renderer>().materials[0].color.a, 0, 0);
            }
        }
        set
        {
            var t = target.transform;
            switch (kind)
            {
                case "move": if (Local) t.localPosition = value; else t.position = value; break;
                case "scale": t.localScale = value; break;
                case "rotate": if (Local) t.localEulerAngles = value; else t.eulerAngles = value; break;
                default:
                    foreach (var m in target.GetComponent<Renderer>().materials) m.color.a = value.x;
                    break;
            }
        }
    }

    /// <summary>Takes the start values once the delay is over; speed means time = distance / speed.</summary>
    void Begin()
    {
        running = true;
        var v = Value;
        from = new[] { v.x, v.y, v.z };
        for (int i = 0; i < 3; i++)
            if (!axes[i]) to[i] = from[i];
            else if (adding) to[i] += from[i];
            else if (kind == "rotate") to[i] = from[i] + ((to[i] - from[i]) % 360 + 540) % 360 - 180;
        float distance = (float)Math.Sqrt(Enumerable.Range(0, 3).Sum(i => (to[i] - from[i]) * (to[i] - from[i])));
        duration = args.ContainsKey("time") ? Number("time", 1) : args.ContainsKey("speed") ? distance / Number("speed", 1) : 1;
        Apply(duration <= 0 ? 1 : 0);
        if (duration <= 0) Finish();
    }

    void Apply(float progress)
    {
        float p = Ease(backwards ? 1 - progress : progress);
        Value = new Vector3(from[0] + (to[0] - from[0]) * p, from[1] + (to[1] - from[1]) * p, from[2] + (to[2] - from[2]) * p);
    }

    float Ease(float t)
    {
        // A hash without easetype eases linearly here, whereas iTween's default is easeOutExpo.
        switch (args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear)
        {
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            case EaseType.easeOutElastic:
                if (t <= 0 || t >= 1) return t;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
            default:
                return t;
        }
    }

    void Finish()
    {
        var loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        if (loop != LoopType.none)
        {
            elapsed = 0;
            if (loop == LoopType.pingPong) backwards = !backwards;
            return;
        }
        tweens.Remove(this);
        if (args.ContainsKey("oncomplete"))
        {
            var receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
            receiver.SendMessage((string)args["oncomplete"]);
        }
    }

    /// <summary>Advances every tween of an active object by the scaled frame time.</summary>
    static void Tick()
    {
        foreach (var t in tweens.ToList())
        {
            if (!tweens.Contains(t) || t.target.destroyed || !t.target.activeInHierarchy) continue;
            if (!t.running)
            {
                t.delay -= Time.deltaTime;
                if (t.delay <= 0) t.Begin();
                continue;
            }
            t.elapsed += Time.deltaTime;
            t.Apply(Math.Min(1, t.elapsed / t.duration));
            if (t.elapsed >= t.duration) t.Finish();
        }
    }
}
