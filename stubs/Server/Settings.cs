// Stand-in server settings: the port (and data folder) shared by the stand-in server and the game's online stand-ins.
using System;
using System.IO;

namespace StandInServer
{
    public static class Settings
    {
        public const int DEFAULT_PORT = 27800;

        private static int port = readPort();

        /// <summary>
        /// The server's port on 127.0.0.1: env var STANDIN_SERVER_PORT, else 27800. Tests that start a
        /// server in-process on another port set it here.
        /// </summary>
        public static int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// The folder holding the server's state file: env var STANDIN_SERVER_DATA, else the
        /// user's local data folder + "/standin-server".
        /// </summary>
        public static string DataFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("STANDIN_SERVER_DATA");
                if (!string.IsNullOrEmpty(folder)) return folder;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "standin-server");
            }
        }

        private static int readPort()
        {
            int value;
            string text = Environment.GetEnvironmentVariable("STANDIN_SERVER_PORT");
            if (!string.IsNullOrEmpty(text) && int.TryParse(text, out value) && value > 0 && value < 65536) return value;
            return DEFAULT_PORT;
        }
    }
}
