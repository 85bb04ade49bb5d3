// Stand-in for the engine's PlayerPrefs: string, int and float values kept in one file,
// PlayerPrefs.json, in the folder GAME_SAVE_DIR names (the working folder's save/ when unset).
// Every change is written at once, so what one run saved, the next run has; a file changed
// meanwhile by hand is read again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string message) : base(message) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string valuesFile;
        static DateTime valuesWritten;

        static string FilePath()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.CurrentDirectory, "save");
            return Path.Combine(dir, "PlayerPrefs.json");
        }

        static Dictionary<string, string> Values()
        {
            string file = FilePath();
            DateTime written = File.Exists(file) ? File.GetLastWriteTimeUtc(file) : DateTime.MinValue;
            if (values == null || valuesFile != file || valuesWritten != written)
            {
                valuesFile = file;
                valuesWritten = written;
                values = File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                    : new Dictionary<string, string>();
            }
            return values;
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values().TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values()[key] = value; Save(); }

        public static void Save()
        {
            string file = FilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(Values(), new JsonSerializerOptions
            {
                WriteIndented = true,
                Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            }));
            valuesWritten = File.GetLastWriteTimeUtc(file);
        }
    }
}
