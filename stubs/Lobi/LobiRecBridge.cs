// Stand-in for the Lobi video recording SDK: keeps the capture settings and state and the last post, and logs them.
using UnityEngine;

namespace Kayac.Lobi.SDK
{
    public static class LobiRecBridge
    {
        public static bool micEnable;
        public static float micVolume;
        public static float gameSoundVolume;
        public static int capturePerFrame;
        public static bool preventSpoiler;
        public static bool isCapturing;

        public static string lastPostTitle;
        public static string lastPostDescription;
        public static long lastPostScore;
        public static string lastPostCategory;
        public static string lastPostMetaJson;

        public static bool IsSupported() { return true; }

        public static void SetMicEnable(bool enabled) { micEnable = enabled; }
        public static void SetMicVolume(float volume) { micVolume = volume; }
        public static void SetGameSoundVolume(float volume) { gameSoundVolume = volume; }
        public static void SetCapturePerFrame(int frames) { capturePerFrame = frames; }
        public static void SetPreventSpoiler(bool prevent) { preventSpoiler = prevent; }

        public static void StartCapturing()
        {
            isCapturing = true;
            Debug.Log("LobiRec: start capturing");
        }

        public static void StopCapturing()
        {
            isCapturing = false;
            Debug.Log("LobiRec: stop capturing");
        }

        public static void PresentLobiPost(string title, string description, long score, string category, string metaJson)
        {
            lastPostTitle = title;
            lastPostDescription = description;
            lastPostScore = score;
            lastPostCategory = category;
            lastPostMetaJson = metaJson;
            Debug.Log("LobiRec: post " + title + " / " + description + " " + metaJson);
        }
    }
}
