// Stand-in for the Unity engine's PlayerPrefs (UnityEngine): values live in memory; Save, and the
// end of the process as Unity's quit, write them to PlayerPrefs.json in the working folder and the
// first use reads that file back, so they outlive the process. DeleteAll clears them,
// Reload reads the file again as a new run would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's PlayerPrefs, there is no HasKey here and there are no float values.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, string> strings;
        private static Dictionary<string, int> ints;

        static PlayerPrefs()
        {
            AppDomain.CurrentDomain.ProcessExit += delegate { Save(); };
        }

        private static void Load()
        {
            if (strings != null) return;
            strings = new Dictionary<string, string>();
            ints = new Dictionary<string, int>();
            if (!File.Exists(FileName)) return;
            var stored = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName));
            foreach (KeyValuePair<string, JsonElement> kv in stored)
            {
                if (kv.Value.ValueKind == JsonValueKind.Number) ints[kv.Key] = kv.Value.GetInt32();
                else strings[kv.Key] = kv.Value.GetString();
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            Load();
            string value;
            return strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load();
            ints.Remove(key);
            strings[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            strings.Remove(key);
            ints[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Load();
            strings.Remove(key);
            ints.Remove(key);
        }

        public static void DeleteAll()
        {
            Load();
            strings.Clear();
            ints.Clear();
        }

        public static void Save()
        {
            Load();
            var stored = new Dictionary<string, object>();
            foreach (KeyValuePair<string, string> kv in strings) stored[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, int> kv in ints) stored[kv.Key] = kv.Value;
            File.WriteAllText(FileName, JsonSerializer.Serialize(stored));
        }

        public static void Reload()
        {
            strings = null;
        }
    }
}
