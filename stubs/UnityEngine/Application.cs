// Stand-in for the Unity engine (UnityEngine): Application and Screen, with the device's settings settable by the host.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown
    }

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

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
            Player.OpenedURLs.Add(url);
        }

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
