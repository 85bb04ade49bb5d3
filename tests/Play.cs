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

    public Play Run(params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "player.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        info.Environment["GAME_SAVE_DIR"] = SaveDir;
        info.Environment["GAME_SERVER"] = Server.Address;
        using (Process p = Process.Start(info))
        {
            var err = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(string.Join("\n", commands) + "\n");
            p.StandardInput.Close();
            Out = p.StandardOutput.ReadToEnd();
            Err = err.Result;
            p.WaitForExit();
        }
        return this;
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
