using System.Diagnostics;

[assembly: CollectionBehavior(MaxParallelThreads = 4)]

/// <summary>Runs the host as a player would: a fresh process in its own folder, commands on standard input.</summary>
public static class HostRun
{
    public static string Play(string scene, string commands, string savedPrefs = null, string folder = null)
    {
        var dir = folder ?? Directory.CreateTempSubdirectory("game").FullName;
        if (savedPrefs != null) File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"), savedPrefs.Replace(" = ", "\t").Replace("; ", "\n"));
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Host.dll")}\" {scene}")
        {
            WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        using var p = Process.Start(start);
        var output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n").Replace(";\n", "\n") + "\n");
        p.StandardInput.Close();
        Assert.True(p.WaitForExit(120000), "the host did not end");
        var text = output.Result + p.StandardError.ReadToEnd();
        if (folder == null) Directory.Delete(dir, true);
        return text;
    }

    /// <summary>From the menu of a fresh game (or a saved one) into the chosen police mission, past its objectives panel.</summary>
    public static string Mission(int level, string commands, string savedPrefs = null, string folder = null)
    {
        return Play("MainMenuPolice", $"call Canvas OnPlayClicked true; call Canvas Onlevel_click {level - 1}; call Canvas Onlevel_select; " +
            $"call Canvas OnWeapon_select; wait 0.1; call Gameplay OK_run Objectives; {commands}", savedPrefs, folder);
    }

    /// <summary>Each line stands in what the game printed.</summary>
    public static void Shows(string output, params string[] lines)
    {
        foreach (var line in lines) Assert.Contains(line, output);
    }

    /// <summary>A saved game with every level open.</summary>
    public const string AllOpen = "int = unlockedlevel = 10; int = unlockedweapon = 1; int = pistol = 1; int = firsthelp = 1";
}
