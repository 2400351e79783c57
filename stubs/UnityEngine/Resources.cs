// Part of the engine stand-in: Resources, over the folder "Resources" beside the program (or
// GAME_RESOURCES_PATH): X.prefab is a view, X.json a data asset, X.txt a sprite atlas (one sprite
// name a line), X.wav a sound clip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Sprite[]> atlases = new Dictionary<string, Sprite[]>();

        static string Root
        {
            get { return Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// A .json asset loads only when the requested type is ScriptableObject or derives from it,
        /// so Load(path) gives null for it, where Unity returns the asset whatever its type.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out Object found) && type.IsInstanceOfType(found)) return found;
            string file = Path.Combine(Root, path);
            Object asset = null;
            if (File.Exists(file + ".prefab"))
            {
                asset = ViewLoader.Load(file + ".prefab");
            }
            else if (File.Exists(file + ".wav"))
            {
                asset = new AudioClip { name = Path.GetFileName(path) };
            }
            else if (File.Exists(file + ".json") && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                asset = (Object)JsonUtility.FromJson(File.ReadAllText(file + ".json"), type);
                asset.name = Path.GetFileName(path);
            }
            if (asset == null || !type.IsInstanceOfType(asset)) return null;
            assets[path] = asset;
            return asset;
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return LoadAll(path, typeof(T)).Cast<T>().ToArray();
        }

        static Object[] LoadAll(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (File.Exists(file + ".txt"))
            {
                if (!atlases.TryGetValue(path, out Sprite[] sprites))
                {
                    sprites = File.ReadAllLines(file + ".txt").Where(l => l.Trim().Length > 0)
                        .Select(l => new Sprite { name = l.Trim() }).ToArray();
                    atlases[path] = sprites;
                }
                return sprites.Where(type.IsInstanceOfType).ToArray();
            }
            if (!Directory.Exists(file)) return new Object[0];
            return Directory.GetFiles(file, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.Combine(path, Path.GetRelativePath(file, f)))
                .Select(f => Load(Path.ChangeExtension(f, null), type)).Where(a => a != null).ToArray();
        }

        /// <summary>
        /// The body is empty, so cached assets stay until Forget, unlike Unity, which frees assets
        /// nothing references and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static void Forget()
        {
            assets.Clear();
            atlases.Clear();
        }
    }
}
