// Part of the engine stand-in: Application (the device's part) and Debug (the log goes to the console).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// The address OpenURL opened last; nothing is opened here.
        /// </summary>
        public static string lastOpenedURL;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        /// <summary>
        /// Where PlayerPrefs keeps its file: GAME_DATA_PATH when set, else a folder in the user's
        /// local data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameSaves");
            }
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }
    }
}
