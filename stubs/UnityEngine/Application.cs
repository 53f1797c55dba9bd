// Engine stand-in: Application (scene loading through Host, quit, URLs, platform and language).
using System;
using System.Globalization;
namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, Unknown
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel => Host.pendingLevel >= 0;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isWebPlayer => false;
        /// <summary>
        /// Editor, web and mobile values never come from here, unlike Unity, which reports the
        /// platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Host.scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            Host.pendingLevel = index;
        }
        public static void LoadLevel(string name)
        {
            int i = Host.scenes.FindIndex(s => s.name == name);
            if (i < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            Host.pendingLevel = i;
        }
        public static bool CanStreamedLevelBeLoaded(string name) => Host.scenes.Exists(s => s.name == name);
        public static float GetStreamProgressForLevel(string name) => 1f;
        public static void Quit() { PlayerPrefs.Save(); Host.QuitRequested = true; }
        /// <summary>
        /// Only a line naming the address goes to the host's output; Unity hands the URL to the
        /// system to open.
        /// </summary>
        public static void OpenURL(string url) => Host.Out.WriteLine("OpenURL " + url);

        // ISO 639-1 codes in SystemLanguage order (Afrikaans = 0 ... Vietnamese = 39).
        static readonly string[] isoCodes = ("af ar eu be bg ca zh cs da nl en et fo fi fr de el he hu is id it ja ko lv lt no pl pt ro ru sh sk sl es sv th tr uk vi").Split(' ');
        public static SystemLanguage systemLanguage
        {
            get
            {
                string iso = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                iso = iso == "iv" ? "en" : iso == "nb" || iso == "nn" ? "no" : iso == "sr" || iso == "hr" || iso == "bs" ? "sh" : iso;
                int i = Array.IndexOf(isoCodes, iso);
                return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
            }
        }
    }
}
