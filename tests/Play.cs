// Runs the player as a user would: a fresh process, a temporary save folder, the game server
// stand-in on a free loopback port, commands on standard input; gives back what it printed, what it
// saved and the server.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;

public sealed class Play : IDisposable
{
    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public string Out, Err;
    public readonly GameServer Server = new GameServer(FreePort());

    static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    Process player;
    System.Threading.Tasks.Task<string> errors;

    /// <summary>Starts the player; Do sends it commands, Stop ends it.</summary>
    public Play Start()
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "player.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        info.Environment["GAME_SAVE_DIR"] = SaveDir;
        info.Environment["GAME_SERVER"] = Server.Address;
        player = Process.Start(info);
        errors = player.StandardError.ReadToEndAsync();
        Out = "";
        return this;
    }

    /// <summary>Sends commands and gives back what they printed, echoes included.</summary>
    public string[] Do(params string[] commands)
    {
        const string end = "not found: ~";
        foreach (string c in commands.Append("show ~")) player.StandardInput.WriteLine(c);
        var lines = new List<string>();
        for (string l; (l = player.StandardOutput.ReadLine()) != null && l != end;)
            if (l != "> show ~") lines.Add(l);
        Out += string.Join("\n", lines) + "\n";
        return lines.ToArray();
    }

    public Play Stop(bool quit = true)
    {
        if (quit) player.StandardInput.WriteLine("quit");
        player.StandardInput.Close();
        Out += player.StandardOutput.ReadToEnd();
        Err = errors.Result;
        player.WaitForExit();
        player.Dispose();
        return this;
    }

    public Play Run(params string[] commands)
    {
        Start().Do(commands);
        return Stop(false);
    }

    public static readonly string[] Register =
    {
        "click Sprite-TitleScreen", "wait 3.2", "click Sprite-Girl", "type Account/Input tester1", "type Password/Input secret99",
        "type Name/Input Hero", "click Button-Confirm", "click PopupRegistConf/Button-Ok", "wait 0.5", "click PopupRegistComplete/Button-Ok",
    };

    /// <summary>Registers a new player (tester1), marks the tutorial done and saves: the next start goes to Menu.</summary>
    public GameServer.User Registered()
    {
        Run(Register.Concat(new[] { "wait 0.1", "send CharacterDataStatus SetTutorial 99", "send GameDataManageController SaveCharacterDataStatus" }).ToArray());
        return Server.Users.Single(u => u.acc == "tester1");
    }

    /// <summary>Starts the player of a registered save and goes from the title to Menu.</summary>
    public Play Menu()
    {
        Start().Do("click Sprite-TitleScreen", "wait 3");
        return this;
    }

    /// <summary>The text of the first label under PATH.</summary>
    public string Label(string path)
    {
        string line = Do("show " + path).FirstOrDefault(l => l.Contains(" label=\""));
        return line == null ? null : line.Substring(line.IndexOf(" label=\"") + 8).TrimEnd('"');
    }

    /// <summary>Taps every panel of the puzzle's picture.</summary>
    public void SolvePuzzle()
    {
        foreach (string l in Do("show PuzzleManageController").Where(l => l.EndsWith("_shadow")))
            Do("click " + l.Split(' ')[0].Split('/').Last());
    }

    /// <summary>The lines that a command's output printed (the lines after its echo, up to the next).</summary>
    public string[] After(string command, int nth = 1)
    {
        var lines = Out.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
        int at = -1;
        for (int i = 0, seen = 0; i < lines.Count; i++)
            if (lines[i] == "> " + command && ++seen == nth) { at = i; break; }
        if (at < 0) throw new Exception("no command " + command + " in:\n" + Out);
        return lines.Skip(at + 1).TakeWhile(l => !l.StartsWith("> ")).Where(l => l.Length > 0).ToArray();
    }

    public Dictionary<string, string> Saved()
    {
        string file = Path.Combine(SaveDir, "PlayerPrefs.json");
        return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
    }

    /// <summary>Writes the save's parts back (a save edited as by hand).</summary>
    public void Save(Dictionary<string, string> prefs)
    {
        File.WriteAllText(Path.Combine(SaveDir, "PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
    }

    static readonly object prefsLock = new object();

    /// <summary>The saved status (EncryptedPlayerPrefs "dcs", with the keys the game sets), or null.</summary>
    public Dictionary<string, object> Status()
    {
        lock (prefsLock)
        {
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
            EncryptedPlayerPrefs.keys = new[] { "PLACEHOLDER_KEY_1", "PLACEHOLDER_KEY_2", "PLACEHOLDER_KEY_3", "PLACEHOLDER_KEY_4", "PLACEHOLDER_KEY_5" };
            string json = EncryptedPlayerPrefs.GetString("dcs", null);
            return json == null ? null : (Dictionary<string, object>)MiniJSON.Json.Deserialize(json);
        }
    }

    public void Dispose()
    {
        Server.Dispose();
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
    }
}
