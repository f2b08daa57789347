// Stands in for Unity's PlayerPrefs: a key store kept in a JSON file under Application.persistentDataPath (engine stand-in; see README).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>The file that holds the keys.</summary>
        public static string FilePath
        {
            get { return string.IsNullOrEmpty(Application.persistentDataPath) ? null : Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        internal static void Load()
        {
            lock (values)
            {
                values.Clear();
                string path = FilePath;
                if (path == null || !File.Exists(path)) return;
                try
                {
                    foreach (var p in JObject.Parse(File.ReadAllText(path)).Properties())
                    {
                        var a = (JArray)p.Value;
                        string type = (string)a[0];
                        values[p.Name] = type == "i" ? (object)(int)a[1] : type == "f" ? (object)(float)a[1] : (string)a[1];
                    }
                }
                catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message); }
            }
        }

        public static void Save()
        {
            lock (values)
            {
                string path = FilePath;
                if (path == null) return;
                var o = new JObject();
                foreach (var kv in values)
                    o[kv.Key] = new JArray(kv.Value is int ? "i" : kv.Value is float ? "f" : "s", JToken.FromObject(kv.Value));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, o.ToString());
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            lock (values) return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        private static void Set(string key, object value) { lock (values) values[key] = value; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { lock (values) return values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (values) values.Remove(key); }
        public static void DeleteAll() { lock (values) values.Clear(); }
    }
}
