// Stand-in for UnityEngine.PlayerPrefs: integer keys kept in a plain file, so a later run sees what
// an earlier one saved. The PLAYERPREFS environment variable, or PlayerPrefs.path, points it elsewhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
        static Dictionary<string, int> values = Load();

        public static string path
        {
            get => file;
            set { file = value; values = Load(); }
        }

        static Dictionary<string, int> Load() =>
            File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value)
        {
            if (values.TryGetValue(key, out int v) && v == value) return;
            values[key] = value;
            Save();
        }
        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }
}
