// Stand-in for Unity's PlayerPrefs: int and string values by key, kept in memory and, when the host names a
// file, written there on every change so that progress lasts between runs.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Host call: reads the saved values from a file and writes changes back to it.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                values[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add((kv.Value is int ? "int" : "string") + "\t" + kv.Key + "\t"
                    + string.Format(CultureInfo.InvariantCulture, "{0}", kv.Value));
            File.WriteAllLines(file, lines);
        }

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }
}
