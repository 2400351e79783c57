// Part of the engine stand-in: PlayerPrefs, kept in one file (playerprefs.json) under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> store;
        static string file;

        static Dictionary<string, string> Data
        {
            get
            {
                if (store == null)
                {
                    file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                    store = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return store;
            }
        }

        public static string GetString(string key)
        {
            return Data.TryGetValue(key, out string v) ? v : "";
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        public static void Save()
        {
            Dictionary<string, string> data = Data;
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
