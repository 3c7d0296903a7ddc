using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Runs the example player as its own process, feeds it typed commands and returns what it printed.</summary>
static class Play
{
    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>The first Release play's tutorial, done by its swipes and tap (Android), then quit.</summary>
    public const string Tutorial = "wait 4s\nclick BtnStart\nwait 6s\nswipe up\nwait 1.5s\nswipe right\nwait 2s\nswipe up\nwait 2.5s\ntap\nwait 4.5s\nquit\n";

    /// <summary>The screens that the player's show commands printed, after checking that no exception was logged.</summary>
    public static string[] Shows(string output)
    {
        Assert.DoesNotContain("[Exception]", output);
        return output.Split("\nframe ");
    }

    /// <summary>The number a show printed after a label, such as "coins".</summary>
    public static int Number(string show, string label)
    {
        return int.Parse(Regex.Match(show, label + @": (-?\d+)").Groups[1].Value);
    }

    /// <summary>Asserts a role stands within 12 units of a place, in the given state.</summary>
    public static void At(string show, string role, float x, float y, string state = "RoleIdle")
    {
        Match m = Regex.Match(show, "role " + role + @": at \((-?\d+), (-?\d+)\) (\w+)");
        Assert.True(m.Success && Math.Abs(int.Parse(m.Groups[1].Value) - x) <= 12 && Math.Abs(int.Parse(m.Groups[2].Value) - y) <= 12
            && m.Groups[3].Value == state, role + " not at (" + x + ", " + y + ") " + state + ": " + m.Value);
    }

    public static string Run(string commands, string options = "", string data = null)
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        foreach (string o in options.Split(' ', StringSplitOptions.RemoveEmptyEntries)) start.ArgumentList.Add(o);
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(data ?? NewDataFolder());
        using Process p = Process.Start(start);
        var error = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("\r", ""));
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        if (!p.WaitForExit(120000)) p.Kill();
        return output + error.Result;
    }
}
