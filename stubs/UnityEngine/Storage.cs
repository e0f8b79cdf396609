// Plain stand-in for the engine's Application, PlayerPrefs and JsonUtility. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        // GAME_DATA_DIR if set, else ./userdata; created when first used.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    // Unity instead picks a per-platform folder and does not read this variable.
                    dataPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "userdata") : env);
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static void Quit()
        {
            PlayerPrefs.Save();
            // Play goes on with only this flag set, whereas Unity's player closes.
            Engine.QuitRequested = true;
            Debug.Log("Application.Quit");
        }
        /// <summary>
        /// Unity would open the url in the system's browser; here it is only logged.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        internal static void Reset() { dataPath = null; }
    }

    // Kept in prefs.json under Application.persistentDataPath; loaded lazily, written on Save().
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }
        static Store Data
        {
            get
            {
                if (store != null) return store;
                store = new Store();
                string f = FilePath;
                if (File.Exists(f))
                {
                    try { store = JsonSerializer.Deserialize<Store>(File.ReadAllText(f), options) ?? new Store(); }
                    catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + f + ": " + e.Message); store = new Store(); }
                }
                return store;
            }
        }
        static void Remove(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }

        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { string v; return Data.strings.TryGetValue(key, out v) ? v : ""; }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void Save()
        {
            if (store == null) return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store, options));
        }

        internal static void Reset() { store = null; }
    }

    // Hands on to System.Text.Json with fields included.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Public properties are filled here too, while Unity's JsonUtility fills only serializable
        /// fields and ignores properties.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
