// Part of the engine stand-in: PlayerPrefs, kept in one file (playerprefs.json) under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// What the file holds: each key is in one of the three tables.
        /// </summary>
        sealed class Store
        {
            public Dictionary<string, string> strings = new Dictionary<string, string>();
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
        }

        static Store store;
        static string file;

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                    store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            Data.strings[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            Data.ints[key] = value;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            Data.floats[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Data.strings.ContainsKey(key) || Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Data.strings.Remove(key);
            Data.ints.Remove(key);
            Data.floats.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
            file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
        }

        public static void Save()
        {
            Store data = Data;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(data, Formatting.Indented));
        }

        /// <summary>
        /// Drops the copy in memory: the next use reads the file again, from the folder
        /// persistentDataPath names then.
        /// </summary>
        internal static void Forget()
        {
            store = null;
            file = null;
        }
    }
}
