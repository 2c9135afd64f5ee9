// Stand-in for the Unity engine's Application: the profile's data folder, OpenURL printed, Quit ends the run.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, Android = 11, IPhonePlayer = 8 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        /// <summary>Folder of the profile named by STANDIN_PROFILE (default "default") under STANDIN_DATA (default ~/.local/share/game-standin).</summary>
        public static string persistentDataPath
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("STANDIN_DATA");
                if (string.IsNullOrEmpty(root)) root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-standin");
                string profile = Environment.GetEnvironmentVariable("STANDIN_PROFILE");
                string path = Path.Combine(root, string.IsNullOrEmpty(profile) ? "default" : profile);
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; } = 60;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            StandInPlayer.quitRequested = true;
        }
    }
}
