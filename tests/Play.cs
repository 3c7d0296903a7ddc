using System;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the example player as its own process, feeds it typed commands and returns what it printed.</summary>
static class Play
{
    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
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
