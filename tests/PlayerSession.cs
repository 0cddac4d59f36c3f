using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Assets.Scripts.GameState.Persistance;
using UnityEngine;

/// <summary>
/// Runs the player program (as ./play does) on its own data folder, typing the commands.
/// </summary>
public class PlayerSession
{
    /// <summary>From the logo to the level selection of a first start.</summary>
    public static readonly string[] ToMainMenu = { "wait 10", "tap", "wait 4", "click PlayButton", "wait 2" };

    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-player-tests-" + Guid.NewGuid().ToString("N"));

    public PlayerSession()
    {
        Directory.CreateDirectory(DataPath);
    }

    /// <summary>Saves a profile of the shipped levels, changed by the test, before the player starts.</summary>
    public PlayerSession WithProfile(Action<ProfileData> change)
    {
        Application.persistentDataPath = DataPath;
        var profile = new ProfileData(LevelsProvider.GetLevelsSegments());
        change(profile);
        profile.SaveToFile();
        return this;
    }

    /// <summary>The resources folder the player reads, when not the project's own.</summary>
    public string ResourcesPath;

    /// <summary>Runs the player with the commands (end of input quits) and returns what it printed.</summary>
    public string Run(params string[] commands)
    {
        return Start("", commands);
    }

    /// <summary>Runs the level editor (under Xvfb when there is no display, for its file dialogs).</summary>
    public string RunEditor(params string[] commands)
    {
        return Start(" LevelEditor", commands);
    }

    private string Start(string arguments, string[] commands)
    {
        var player = "mono \"" + Path.Combine(Path.GetDirectoryName(typeof(PlayerSession).Assembly.Location), "Player.exe") + "\"" + arguments;
        var display = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")) || arguments.Length == 0;
        var start = new ProcessStartInfo(display ? "mono" : "xvfb-run", (display ? "" : "-a ") + (display ? player.Substring(5) : player))
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.EnvironmentVariables["PERSISTENT_DATA_PATH"] = DataPath;
        if (ResourcesPath != null) start.EnvironmentVariables["RESOURCES_PATH"] = ResourcesPath;
        using (var process = Process.Start(start))
        {
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output + error.Result;
        }
    }

    /// <summary>From the logo into the level, then the commands.</summary>
    public static string[] IntoLevel(string level, params string[] commands)
    {
        return Then(Then(ToMainMenu, "click Room " + level, "wait 3"), commands);
    }

    public static string[] Then(string[] first, params string[] more)
    {
        return first.Concat(more).ToArray();
    }

    /// <summary>What each `show NAME` command printed, in order.</summary>
    public static string[] Shows(string output, string name)
    {
        return output.Split(new[] { "> show " + name + "\n" }, StringSplitOptions.None).Skip(1)
            .Select(s => s.IndexOf("\n> ", StringComparison.Ordinal) < 0 ? s : s.Substring(0, s.IndexOf("\n> ", StringComparison.Ordinal))).ToArray();
    }

    /// <summary>The battery charges in a shown tree.</summary>
    public static int Charges(string shown)
    {
        return shown.Split('\n').Count(l => l.Contains("Charge(Clone)"));
    }

    /// <summary>The text printed by the last show command.</summary>
    public static string LastShow(string output)
    {
        var start = output.LastIndexOf("> show", StringComparison.Ordinal);
        var end = output.IndexOf("\n> ", start + 1, StringComparison.Ordinal);
        return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
    }
}
