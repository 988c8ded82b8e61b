using System;
using System.Globalization;
using System.IO;
using System.Text;
using Host;
using UnityEngine;

/// <summary>
/// A test played through the host's scenes and typed commands, with its own PlayerPrefs file.
/// </summary>
public abstract class HostTest : EngineTest
{
    protected readonly string prefsPath = Path.GetTempFileName();
    protected string StartOutput;

    protected HostTest()
    {
        StartOutput = Game.Start(prefsPath);
    }

    public override void Dispose()
    {
        base.Dispose();
        File.Delete(prefsPath);
    }

    /// <summary>
    /// Starts the game again from the main menu, with these values ("key=value") saved on top of
    /// the first launch's; a value with a decimal point is a float.
    /// </summary>
    protected void Restart(params string[] saved)
    {
        StringBuilder file = new StringBuilder();
        foreach (string pair in saved)
        {
            string[] parts = pair.Split('=');
            file.Append(parts[0]).Append(parts[1].Contains(".") ? "\tfloat\t" : "\tint\t").Append(parts[1]).Append('\n');
        }
        File.AppendAllText(prefsPath, file.ToString());
        StartOutput = Game.Start(prefsPath);
    }

    protected static string Do(params string[] commands)
    {
        StringBuilder output = new StringBuilder();
        foreach (string command in commands)
        {
            output.Append(Game.Run(command));
        }
        return output.ToString();
    }

    /// <summary>
    /// The line that `show NAME` prints for NAME itself.
    /// </summary>
    protected static string Shows(string name)
    {
        return Game.Run("show " + name).Split('\n')[1];
    }

    /// <summary>
    /// The position that `show` printed for NAME.
    /// </summary>
    protected static Vector3 PosOf(string shown, string name)
    {
        string[] xyz = shown.Split(name + " pos=(")[1].Split(')')[0].Split(", ");
        return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
    }

    protected static string Scene()
    {
        return Game.Run("show").Split('\n')[0];
    }

    /// <summary>
    /// Plays on a frame at a time until the condition holds (at most 30 s).
    /// </summary>
    protected static void WaitUntil(Func<bool> condition)
    {
        for (int i = 0; i < 1500 && !condition(); i++)
        {
            Game.Run("wait 0.02");
        }
    }

    protected static void GoToMission(int mission)
    {
        Do("wait 3", "click Btn_SelectLevel", "wait 3", "click Btn_Mission (" + mission + ")", "wait 3");
    }

    protected static void StartLevel(int mission, int level)
    {
        GoToMission(mission);
        Do("click Btn_Level (" + level + ")", "wait 5");
    }

    protected static void PassLevel()
    {
        Do("click Btn_Fire", "wait 1", "click Btn_Fire", "wait 4");
    }
}
