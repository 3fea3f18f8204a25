// Stand-in for the Unity engine (UnityEngine): Application and Screen, with the device's settings settable by the host.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer, Android }

    public enum SystemLanguage { Chinese, English, Japanese, Korean, ChineseSimplified }

    public static class Application
    {
        static string dataPath;

        public static SystemLanguage systemLanguage { get; set; }
        public static RuntimePlatform platform { get; set; }
        public static string productName { get; set; }
        public static int targetFrameRate { get; set; }

        // PERSISTENT_DATA, else a folder under the home directory; created on first use.
        public static string persistentDataPath
        {
            get
            {
                string p = dataPath ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", productName);
                Directory.CreateDirectory(p);
                return p;
            }
            set => dataPath = value;
        }

        static Application() => Reset();

        internal static void Reset()
        {
            systemLanguage = SystemLanguage.English;
            platform = RuntimePlatform.Android;
            productName = "Quiz";
            targetFrameRate = -1;
            dataPath = null;
            Screen.width = 720;
            Screen.height = 1280;
        }

        /// <summary>
        /// Unlike Unity, no browser opens: the URL is only printed and recorded in
        /// Player.OpenedURLs.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
            Player.OpenedURLs.Add(url);
        }

        /// <summary>
        /// Unity ends the player here; this stub only prints and sets a flag, so execution goes on.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Player.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }
}
