using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the example host, in memory, and reads what it prints.
/// </summary>
public abstract class GameTest
{
    /// <summary>The game's static fields as the first launch finds them.</summary>
    static readonly Dictionary<FieldInfo, object> launchState = typeof(ButtonCtrl).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));
    readonly StringWriter output = new StringWriter();
    protected Host host;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    /// <summary>A new launch at that scene: the game's static state starts over, the prefs stay.</summary>
    protected string Launch(int scene)
    {
        foreach (KeyValuePair<FieldInfo, object> field in launchState)
        {
            field.Key.SetValue(null, field.Value);
        }
        host = new Host();
        host.Start(scene);
        return Run();
    }

    /// <summary>Runs the commands and gives what was printed since the last call.</summary>
    protected string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Execute(command);
        }
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.LastOrDefault(g => g.name == name);
    }

    protected string StartTimedRound()
    {
        return Run("tap TitleToLevelSelect", "tap SelectTimeLevel", "tap HelpToPlaying", "wait 4.1");
    }

    protected string StartChallenge()
    {
        return Run("tap TitleToLevelSelect", "tap SelectChallengeLevel");
    }

    protected string Basket()
    {
        return Run("drag -3 0 0 3", "hit ScoreJudgeUp", "hit ScoreJudgeDown");
    }
}
