// Stands in for the real-time room service of the co-op mode: rooms of two players over TCP on 127.0.0.1.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandInServer
{
    public static partial class Program
    {
        static partial void startRooms(int port)
        {
            int roomsPort = Rooms.Start(Rooms.PortFor(port));
            Console.WriteLine("Room service listening on 127.0.0.1:" + roomsPort);
        }
    }

    /// <summary>
    /// The room service. Frames both ways: a 4-byte little-endian length, then a type byte and its fields
    /// (BinaryWriter encoding). A client gets WELCOME(version) on connecting. Each room request carries a
    /// ticket that the service repeats in every event of that room to that client.
    /// Requests: JOIN_RANDOM(ticket, level), CREATE_ROOM(ticket, name), JOIN_ROOM(ticket, name), LEAVE_ROOM,
    /// SEND(toAll, reliable, code, length, data), PING(stamp).
    /// Events: JOINED(ticket, host, players), JOIN_FAILED(ticket, reason), PLAYER_JOINED(ticket),
    /// PLAYER_LEFT(ticket), MESSAGE(ticket, echo, reliable, code, length, data), PONG(stamp); echo: the sender's own copy.
    /// The first player of a room is its host; a room holds two players and, once one leaves, takes no one new.
    /// </summary>
    public static class Rooms
    {
        public const byte JOIN_RANDOM = 1;
        public const byte CREATE_ROOM = 2;
        public const byte JOIN_ROOM = 3;
        public const byte LEAVE_ROOM = 4;
        public const byte SEND = 5;
        public const byte PING = 6;

        public const byte WELCOME = 101;
        public const byte JOINED = 102;
        public const byte JOIN_FAILED = 103;
        public const byte PLAYER_JOINED = 104;
        public const byte PLAYER_LEFT = 105;
        public const byte MESSAGE = 106;
        public const byte PONG = 107;

        const int ROOM_SIZE = 2;

        /// <summary>The multiplayer version announced to the game (setting STANDIN_MULTIPLAYER_VERSION, default 11).</summary>
        public static int MultiplayerVersion = readSetting("STANDIN_MULTIPLAYER_VERSION", 11);

        static readonly object gate = new object();
        static TcpListener listener;
        static readonly List<Client> clients = new List<Client>();
        static readonly List<Room> randomRooms = new List<Room>();
        static readonly Dictionary<string, Room> namedRooms = new Dictionary<string, Room>();
        static int roomCount;

        class Client
        {
            public TcpClient tcp;
            public NetworkStream stream;
            public readonly object writeLock = new object();
            public Room room;
            public int ticket;
        }

        class Room
        {
            public string name;
            public bool random;
            public int level;
            public bool open = true;
            public readonly List<Client> players = new List<Client>();
        }

        static int port;

        /// <summary>
        /// The rooms' port on 127.0.0.1, where the game connects: the one last started, else STANDIN_ROOMS_PORT,
        /// else the backend's port (Settings.Port) + 1. Tests may set it.
        /// </summary>
        public static int Port
        {
            get { return port > 0 ? port : PortFor(Settings.Port); }
            set { port = value; }
        }

        /// <summary>The rooms' port for a backend port: STANDIN_ROOMS_PORT if set, else the backend port + 1.</summary>
        public static int PortFor(int serverPort)
        {
            return readSetting("STANDIN_ROOMS_PORT", serverPort + 1);
        }

        /// <summary>Starts listening on 127.0.0.1 at the port (0: any free one), which becomes Port, and returns it.</summary>
        public static int Start(int port)
        {
            lock (gate)
            {
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                TcpListener l = listener;
                Thread accepting = new Thread(() => acceptRoutine(l));
                accepting.IsBackground = true;
                accepting.Start();
                Port = ((IPEndPoint)l.LocalEndpoint).Port;
                return Port;
            }
        }

        /// <summary>Stops listening and drops every client.</summary>
        public static void Stop()
        {
            lock (gate)
            {
                if (listener != null) listener.Stop();
                listener = null;
                foreach (Client c in clients.ToArray()) c.tcp.Close();
            }
        }

        static int readSetting(string name, int byDefault)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? byDefault : int.Parse(value);
        }

        static void acceptRoutine(TcpListener l)
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = l.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                tcp.NoDelay = true;
                Client c = new Client { tcp = tcp, stream = tcp.GetStream() };
                Thread reading = new Thread(() => clientRoutine(c));
                reading.IsBackground = true;
                reading.Start();
            }
        }

        static void clientRoutine(Client c)
        {
            lock (gate) clients.Add(c);
            send(c, WELCOME, w => w.Write(MultiplayerVersion));
            try
            {
                while (true)
                {
                    BinaryReader frame = readFrame(c.stream);
                    if (frame == null) break;
                    handle(c, frame);
                }
            }
            catch (Exception)
            {
            }
            lock (gate)
            {
                leave(c);
                clients.Remove(c);
            }
            c.tcp.Close();
        }

        static void handle(Client c, BinaryReader frame)
        {
            byte type = frame.ReadByte();
            if (type == PING)
            {
                long stamp = frame.ReadInt64();
                send(c, PONG, w => w.Write(stamp));
                return;
            }
            lock (gate)
            {
                switch (type)
                {
                    case JOIN_RANDOM:
                        joinRandom(c, frame.ReadInt32(), frame.ReadInt32());
                        break;
                    case CREATE_ROOM:
                        createRoom(c, frame.ReadInt32(), frame.ReadString());
                        break;
                    case JOIN_ROOM:
                        joinRoom(c, frame.ReadInt32(), frame.ReadString());
                        break;
                    case LEAVE_ROOM:
                        leave(c);
                        break;
                    case SEND:
                        bool toAll = frame.ReadBoolean();
                        bool reliable = frame.ReadBoolean();
                        byte code = frame.ReadByte();
                        byte[] data = frame.ReadBytes(frame.ReadInt32());
                        relay(c, toAll, reliable, code, data);
                        break;
                }
            }
        }

        static void joinRandom(Client c, int ticket, int level)
        {
            leave(c);
            c.ticket = ticket;
            Room room = randomRooms.Find(r => r.open && r.level == level && r.players.Count < ROOM_SIZE);
            if (room == null)
            {
                room = new Room { name = "random-" + (++roomCount), random = true, level = level };
                randomRooms.Add(room);
            }
            enter(c, room);
        }

        static void createRoom(Client c, int ticket, string name)
        {
            leave(c);
            c.ticket = ticket;
            Room room = new Room { name = name };
            namedRooms[name] = room;
            enter(c, room);
        }

        static void joinRoom(Client c, int ticket, string name)
        {
            leave(c);
            c.ticket = ticket;
            Room room;
            if (!namedRooms.TryGetValue(name, out room) || !room.open || room.players.Count >= ROOM_SIZE)
            {
                send(c, JOIN_FAILED, w => { w.Write(ticket); w.Write("No open room " + name); });
                return;
            }
            enter(c, room);
        }

        static void enter(Client c, Room room)
        {
            room.players.Add(c);
            c.room = room;
            bool host = room.players.Count == 1;
            int players = room.players.Count;
            if (players >= ROOM_SIZE)
            {
                close(room);
            }
            send(c, JOINED, w => { w.Write(c.ticket); w.Write(host); w.Write(players); });
            foreach (Client other in room.players)
            {
                if (other != c) send(other, PLAYER_JOINED, w => w.Write(other.ticket));
            }
        }

        static void leave(Client c)
        {
            Room room = c.room;
            if (room == null) return;
            room.players.Remove(c);
            c.room = null;
            close(room);
            foreach (Client other in room.players)
            {
                send(other, PLAYER_LEFT, w => w.Write(other.ticket));
            }
        }

        static void close(Room room)
        {
            room.open = false;
            randomRooms.Remove(room);
            Room named;
            if (room.name != null && namedRooms.TryGetValue(room.name, out named) && named == room && room.players.Count == 0)
            {
                namedRooms.Remove(room.name);
            }
        }

        static void relay(Client c, bool toAll, bool reliable, byte code, byte[] data)
        {
            if (c.room == null) return;
            foreach (Client p in c.room.players)
            {
                if (toAll || p != c)
                {
                    send(p, MESSAGE, w => { w.Write(p.ticket); w.Write(p == c); w.Write(reliable); w.Write(code); w.Write(data.Length); w.Write(data); });
                }
            }
        }

        static void send(Client c, byte type, Action<BinaryWriter> write)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(body);
            writer.Write(type);
            write(writer);
            writer.Flush();
            byte[] length = new byte[4];
            BinaryPrimitives.WriteInt32LittleEndian(length, (int)body.Length);
            lock (c.writeLock)
            {
                try
                {
                    c.stream.Write(length, 0, 4);
                    c.stream.Write(body.GetBuffer(), 0, (int)body.Length);
                }
                catch (Exception)
                {
                    // its reading thread sees the closed connection
                }
            }
        }

        static BinaryReader readFrame(NetworkStream s)
        {
            byte[] length = readExactly(s, 4);
            if (length == null) return null;
            byte[] body = readExactly(s, BinaryPrimitives.ReadInt32LittleEndian(length));
            if (body == null) return null;
            return new BinaryReader(new MemoryStream(body));
        }

        static byte[] readExactly(NetworkStream s, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = s.Read(buffer, read, count - read);
                if (n <= 0) return null;
                read += n;
            }
            return buffer;
        }
    }
}
