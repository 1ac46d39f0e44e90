using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts the console player afresh on the main menu and feeds it commands.</summary>
public abstract class PlayerTest
{
    readonly StringWriter output = new StringWriter();

    protected PlayerTest()
    {
        Engine.Reset();
        Engine.Output = output;
        Engine.SceneBuilder = Scenes.Build;
        Engine.Load(0);
    }

    /// <summary>Runs the commands and returns what they printed; no script may throw.</summary>
    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) Commands.Run(command);
        Assert.DoesNotContain("exception:", output.ToString());
        return output.ToString();
    }

    protected static GameObject Find(string name) => Engine.Find(name);

    protected static T Script<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>From the menu through the picker into level 1, then on with next to LEVEL; stops before the countdown ends when asked.</summary>
    protected string Race(int level = 1, bool countdown = true)
    {
        Run("wait 0.1", "press Play", "wait 0.1", "press okBtn");
        foreach (var _ in Enumerable.Range(1, level - 1)) Run("wait 0.2", "press LevelComplete/next");
        return Run(countdown ? "wait 7" : "wait 0.1");
    }
}
