/*
 * Drives the game from standard input. Main installs Scenes.Build as the engine's scene builder,
 * loads scene 0, then passes each line to Commands.Run until input ends or a script asks to quit.
 * Run splits a line into words and sends them to Do. A missing or malformed argument produces the
 * usage line instead. After every line, Run carries out any scene load that was asked for. Object
 * lookups go through Named and Active, which log why an object cannot be used and return null, so
 * a command simply stops.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console player: does the engine's part. It loads scene 0, then reads one command a line
/// and hands the player's taps, keys and contacts to the game.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Must be set before the first Load, because Load builds the scene by calling this
        // delegate.
        Engine.SceneBuilder = Scenes.Build;
        Engine.Load(0);
        string line;
        // Ends on end of input, where ReadLine gives null, or as soon as a script's
        // Application.Quit sets QuitRequested.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}

public static class Commands
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Run(string line)
    {
        // Only spaces separate words, and runs of them give no empty words, so "press  Play" still
        // has two words; a tab stays inside a word.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # are skipped, so command scripts can
        // hold notes.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // A missing argument shows up as IndexOutOfRangeException from words[N], and a bad number
        // as FormatException from Parse; both turn into the usage line, while any other exception
        // is not caught here.
        try
        {
            Do(words);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Engine.Log("usage: wait SECONDS | press NAME | key Escape | touch TRIGGER OTHER | drive NAME SPEED | show NAME | state | prefs | load N");
        }
        // Runs after every line, including failed ones, so a load that a tap or touch asked for
        // happens before the next command.
        Engine.LoadPending();
    }

    static void Do(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames of Engine.FrameTime real time, whatever
                // Time.timeScale is: with the default 0.02, "wait 1" runs 50 frames and "wait
                // 0.004" rounds 0.2 down to 0 frames.
                int frames = (int)Math.Round(float.Parse(words[1], Invariant) / Engine.FrameTime);
                for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
                break;
            case "press":
                var pressed = Named(words[1]);
                if (pressed == null) break;
                var button = pressed.GetComponent<tk2dButton>();
                // A null result from Tap counts as accepted; any other string is logged as the
                // reason the tap was refused.
                string refused = button == null ? "not a button" : button.Tap();
                if (refused != null) Engine.Log(words[1] + " is " + refused);
                break;
            case "key":
                // Only KeyCode names parse, matched with case; the key is held for exactly one
                // frame, so Input.GetKey sees it only in that frame's scripts.
                if (!Enum.TryParse(words[1], out KeyCode key)) { Engine.Log("no key " + words[1]); break; }
                Engine.HeldKeys.Add(key);
                Engine.Frame();
                Engine.HeldKeys.Remove(key);
                break;
            case "touch":
                // Both objects must be active in the hierarchy, and OTHER must carry the Collider
                // itself, not on a parent.
                GameObject trigger = Active(words[1]), other = Active(words[2]);
                if (trigger == null || other == null) break;
                var collider = other.GetComponent<Collider>();
                if (collider == null) Engine.Log(words[2] + " has no collider");
                else Engine.Touch(trigger, collider);
                break;
            case "drive":
                var driven = Named(words[1]);
                if (driven == null) break;
                // Searches upward from NAME, so a child such as a vehicle's collider reaches the
                // body above it.
                var body = driven.GetComponentInParent<Rigidbody>();
                if (body == null) Engine.Log(words[1] + " has no body");
                else body.velocity = body.transform.forward * float.Parse(words[2], Invariant);
                break;
            case "show":
                Show(words[1]);
                break;
            case "state":
                Engine.Log("state: scene " + Engine.Scene + ", timeScale " + Number(Time.timeScale)
                    + ", audio pause " + AudioListener.pause + ", volume " + Number(AudioListener.volume)
                    + ", orientation " + Screen.orientation + ", targetFrameRate " + Application.targetFrameRate
                    + ", vSyncCount " + QualitySettings.vSyncCount
                    + ", steering wheel " + RCC_Settings.instance.useSteeringWheelForSteering);
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All) Engine.Log(pref.Key + " = " + pref.Value);
                break;
            case "load":
                // The range matches the four cases of Scenes.Build, so any other number is refused
                // instead of loading an empty scene.
                int scene = int.Parse(words[1]);
                if (scene < 0 || scene > 3) Engine.Log("no scene " + scene);
                else Engine.Load(scene);
                break;
            default:
                Engine.Log("unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Rounds to two places, and adding 0.0 turns a negative zero into plain zero: -0.001 rounds to
    /// -0 and prints "0", not "-0", while 0.5 prints "0.5".
    /// </summary>
    static string Number(float value) => (Math.Round(value, 2) + 0.0).ToString("0.##", Invariant);

    /// <summary>Finds NAME (or a path of names), inactive objects too; says so when it is missing.</summary>
    static GameObject Named(string name)
    {
        // Engine.Find also accepts a path such as "Crashed/menu", which tells apart objects that
        // share a name.
        var found = Engine.Find(name);
        if (found == null) Engine.Log("no " + name);
        return found;
    }

    static GameObject Active(string name)
    {
        var found = Named(name);
        // Logged separately from a missing object, so a failed touch says which of the two cases
        // it hit.
        if (found != null && !found.activeInHierarchy) { Engine.Log(name + " is inactive"); return null; }
        return found;
    }

    static void Show(string name)
    {
        var go = Named(name);
        if (go == null) return;
        var t = go.transform;
        Engine.Log(name + ": active " + go.activeSelf + " (in hierarchy " + go.activeInHierarchy + ") tag " + go.tag);
        Engine.Log("  position " + t.position + " local " + t.localPosition + " euler " + t.eulerAngles + " scale " + t.localScale);
        foreach (var c in go.Components)
        {
            string line = "  " + c.GetType().Name;
            if (c is Behaviour b) line += " enabled " + b.enabled;
            if (c is Rigidbody rb) line += " velocity " + rb.velocity + " isKinematic " + rb.isKinematic;
            if (c is tk2dTextMesh text) line += " text \"" + text.text + "\"";
            if (c is Image image) line += " alpha " + Number(image.color.a);
            // Only the first material's alpha is shown.
            if (c is Renderer renderer) line += " alpha " + Number(renderer.materials[0].color.a);
            Engine.Log(line);
        }
    }
}
