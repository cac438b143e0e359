// Stand-in for the Unity engine (PlayerPrefs), written from the game's callers: kept in PlayerPrefs.json under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which keeps changes in memory until PlayerPrefs.Save or a normal quit, this
    /// stub rewrites the whole JSON file on every Set call.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string file;

        private static Dictionary<string, object> Values
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values is null || file != path)
                {
                    file = path;
                    values = new Dictionary<string, object>();
                    if (File.Exists(path))
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                            values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
                }
                return values;
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
    }
}
