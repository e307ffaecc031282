// A stand-in for the Unity engine: PlayerPrefs, kept in a plain text file whose path the host sets.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string s_path;
        static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();

        /// <summary>Points the store at a file and reads what an earlier run left there; null keeps it in memory.</summary>
        public static void UseFile(string path)
        {
            s_path = path;
            s_values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static void Set(string key, string value)
        {
            s_values[key] = value;
            if (s_path == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in s_values) lines.Add(kv.Key + "\t" + kv.Value);
            // Every set rewrites the whole file at once in this stub, whereas Unity writes
            // preferences to disk on PlayerPrefs.Save or when the application quits.
            File.WriteAllLines(s_path, lines);
        }

        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        /// <summary>
        /// Newlines in the value become spaces in this stub, unlike Unity, which stores the string
        /// as given.
        /// </summary>
        public static void SetString(string key, string value) { Set(key, value.Replace('\n', ' ')); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v; int i;
            return s_values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v; float f;
            return s_values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return s_values.TryGetValue(key, out v) ? v : defaultValue; }
    }
}
