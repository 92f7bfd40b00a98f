// Stand-in for Unity's engine (not rebuilt here): PlayerPrefs, kept in a text file of key=value lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Set, delete and clear each write the whole file at once here, while Unity keeps changes in
    /// memory until Save is called or the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string s_filePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, string> s_values;

        /// <summary>Stand-in only: the file the preferences are kept in; a test points it at a fresh one.</summary>
        public static string FilePath
        {
            get { return s_filePath; }
            set { s_filePath = value; s_values = null; }
        }

        private static Dictionary<string, string> Values => s_values ?? (s_values = !File.Exists(s_filePath)
            ? new Dictionary<string, string>()
            : File.ReadAllLines(s_filePath).Where(line => line.Contains('='))
                  .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1)));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllLines(s_filePath, Values.Select(pair => pair.Key + "=" + pair.Value));
    }
}
