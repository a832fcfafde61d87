using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays scene 0 as the example builds it, through the example's commands, on a prefs file of the
/// tests' own; each step runs one second of frames and returns what was printed.
/// </summary>
static class Player
{
    static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".txt");

    /// <summary>Starts the program with these saved values; a board "2 . . .|..." is saved as the game.</summary>
    public static string Start(string board = null, params (string key, object value)[] saved)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        PlayerPrefs.DeleteAll();
        if (board != null)
        {
            int[][] rows = board.Split('|').Select(r => r.Split(' ').Select(v => v == "." ? 0 : int.Parse(v)).ToArray()).ToArray();
            for (int i = 0; i < 16; i++)
            {
                PlayerPrefs.SetInt("Arr" + i / 4 + i % 4, rows[i / 4][i % 4]);
            }
            PlayerPrefs.SetInt("Arr", 16);
        }
        foreach (var (key, value) in saved)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        return Relaunch();
    }

    /// <summary>The next start of the program, reading the saved prefs anew.</summary>
    public static string Relaunch() => Capture(() => Host.Load(Scene0.Build));

    public static string Do(string command) => Capture(() => Assert.True(Scene0.Command(command)));

    public static string Wait() => Capture(() => { });

    static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
            Host.Run(1f);
            output.Write(Scene0.Screen());
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>The board drawn on the screen, as "2 . . .|...".</summary>
    public static string Board(string screen) =>
        string.Join("|", screen.Split('\n').SkipWhile(l => !l.StartsWith("Score:")).Skip(1).Take(4).Select(l => string.Join(" ", l.Split(' ', StringSplitOptions.RemoveEmptyEntries))));

    /// <summary>The saved board in the same form.</summary>
    public static string Saved() =>
        string.Join("|", Enumerable.Range(0, 4).Select(r => string.Join(" ", Enumerable.Range(0, 4).Select(c => PlayerPrefs.GetInt("Arr" + r + c, 0) is int v && v > 0 ? v.ToString() : "."))));

    public static string[] Notes(string output) => output.Split('\n').Where(l => l.StartsWith("note ")).Select(l => l.Trim()).ToArray();

    public static string Line(string screen, string start) => screen.Split('\n').First(l => l.StartsWith(start)).Trim();

    public static bool InView(string screen, string panel) => Line(screen, "in view:").Split(' ').Contains(panel);
}
