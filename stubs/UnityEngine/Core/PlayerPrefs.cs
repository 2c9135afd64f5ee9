// Stand-in for the Unity engine's PlayerPrefs: kept in a JSON file in the profile's folder (Application.persistentDataPath).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> store
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file))
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        internal static void reload() { values = null; }

        /// <summary>
        /// Each set, DeleteKey and DeleteAll writes the whole file at once, while Unity writes its
        /// preferences to disk only on Save or when the application quits.
        /// </summary>
        private static void set(string key, object value) { store[key] = value; Save(); }

        public static void SetInt(string key, int value) { set(key, value); }
        public static void SetFloat(string key, float value) { set(key, value); }
        public static void SetString(string key, string value) { set(key, value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return store.TryGetValue(key, out object v) && (v is long || v is int) ? System.Convert.ToInt32(v) : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return store.TryGetValue(key, out object v) && (v is double || v is float) ? System.Convert.ToSingle(v) : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }
        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void DeleteKey(string key) { store.Remove(key); Save(); }
        public static void DeleteAll() { store.Clear(); Save(); }
        public static void Save()
        {
            if (values == null) return;
            File.WriteAllText(file, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }
}
