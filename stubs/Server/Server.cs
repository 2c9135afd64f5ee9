// Stand-in server: stands in for the online backend's transport; one JSON request line per call over TCP on 127.0.0.1, one JSON reply line.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public sealed class Server : IDisposable
    {
        private readonly TcpListener listener;
        private readonly Backend backend;
        private readonly Thread acceptThread;
        private volatile bool stopped;

        /// <summary>The port listened on (the real one when 0 was asked for).</summary>
        public int Port { get; private set; }

        /// <summary>The state file, or null when the state is kept in memory only.</summary>
        public string StateFile { get { return backend.StateFile; } }

        private Server(int port, string dataFolder)
        {
            backend = new Backend(dataFolder);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(acceptLoop) { IsBackground = true, Name = "stand-in server" };
            acceptThread.Start();
        }

        /// <summary>
        /// Starts the server on 127.0.0.1:port (0: any free port, see Port). With a data folder the
        /// state is read from and written to "state.json" in it after every change; with null it
        /// lives in memory only.
        /// </summary>
        public static Server Start(int port, string dataFolder = null)
        {
            return new Server(port, dataFolder);
        }

        public void Stop()
        {
            if (stopped) return;
            stopped = true;
            listener.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        private void acceptLoop()
        {
            while (!stopped)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Thread t = new Thread(() => serve(client)) { IsBackground = true };
                t.Start();
            }
        }

        private void serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
                    string line;
                    while (!stopped && (line = reader.ReadLine()) != null)
                    {
                        JObject reply;
                        try
                        {
                            JObject message = JObject.Parse(line);
                            reply = backend.Handle((string)message["call"], (string)message["ticket"], message["request"] as JObject ?? new JObject());
                        }
                        catch (JsonException e)
                        {
                            reply = Backend.Error("InvalidParams", "Invalid input parameters: " + e.Message);
                        }
                        writer.Write(reply.ToString(Formatting.None) + "\n");
                        writer.Flush();
                    }
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }
    }
}
