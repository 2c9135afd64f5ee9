// Stand-in server program: stands in for the online backend (and, from Rooms*.cs, the co-op rooms); `dotnet run --project stubs` starts it.
using System;
using System.Threading;

namespace StandInServer
{
    public static partial class Program
    {
        static void Main(string[] args)
        {
            int port = Settings.Port;
            string folder = Settings.DataFolder;

            Server server = Server.Start(port, folder);
            startRooms(port);
            Console.WriteLine("Stand-in server on 127.0.0.1:" + server.Port + ", state in " + server.StateFile);

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
        }

        /// <summary>The co-op rooms, implemented in Rooms*.cs.</summary>
        static partial void startRooms(int port);
    }
}
