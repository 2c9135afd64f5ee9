/*
 * The co-op connection: talks to the room service of the stand-in server over TCP on 127.0.0.1
 * (its port: StandInServer.Rooms.Port, by default STANDIN_ROOMS_PORT, else STANDIN_SERVER_PORT + 1). Two players meet in a
 * room (random match by level, or a named room for an invitation); the room's creator is host.
 * Messages go to the other player or to both; everything received reaches the game on its frame
 * loop and is handed to the current connectionHandler.
 */
using System;
using System.Collections.Generic;
using System.Buffers.Binary;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// The reading and pinging threads touch only latency, answersAwaited and the stream; every other
/// result reaches the fields through methods posted with StandInPlayer.Post.
/// </summary>
public class ConnectionController {

    public enum MatchmakingResult { WAITING, SUCCESS, FAILED }

    // requests to the room service
    private const byte JOIN_RANDOM = 1;
    private const byte CREATE_ROOM = 2;
    private const byte JOIN_ROOM = 3;
    private const byte LEAVE_ROOM = 4;
    private const byte SEND = 5;
    private const byte PING = 6;

    // events from the room service
    private const byte WELCOME = 101;
    /// <summary>
    /// Each frame starts with one of these type bytes; every type that receive handles carries the
    /// request ticket next, while PONG carries the timestamp of its PING.
    /// </summary>
    private const byte JOINED = 102;
    private const byte JOIN_FAILED = 103;
    private const byte PLAYER_JOINED = 104;
    private const byte PLAYER_LEFT = 105;
    private const byte MESSAGE = 106;
    private const byte PONG = 107;

    /// <summary>
    /// Pause between pings; each PONG echoes the timestamp sent, so latency is refreshed about once
    /// a second while connected.
    /// </summary>
    private const int PING_INTERVAL_MS = 1000;

    private static ConnectionController instance;

    /// <summary>
    /// Created on first call and kept in a static field, so the room state outlives any scene load.
    /// </summary>
    public static ConnectionController getInstance() {
        if (instance == null) {
            instance = new ConnectionController();
        }
        return instance;
    }

    private mNetworkConnectionHandler handler;
    /// <summary>
    /// Room events waiting for a handler, in arrival order; clearRoom empties it so a left room's
    /// events never reach a later handler.
    /// </summary>
    private readonly Queue<Action<mNetworkConnectionHandler>> heldEvents = new Queue<Action<mNetworkConnectionHandler>>();

    /// <summary>
    /// Receives the room's messages and the other player's leaving. While it is null (a scene is being
    /// loaded) they are held, and handed over from the frame after one is set.
    /// </summary>
    public mNetworkConnectionHandler connectionHandler {
        get {
            return handler;
        }
        set {
            handler = value;
            if (handler != null && heldEvents.Count > 0) {
                StandInPlayer.Post(deliverHeldEvents);
            }
        }
    }

    private TcpClient client;
    private NetworkStream stream;
    private readonly object writeLock = new object();

    /// <summary>
    /// connecting is set by connect and cleared by connectionMade or connectionFailed; connected
    /// changes only in connectionMade and connectionLost.
    /// </summary>
    private bool connected;
    private bool connecting;
    /// <summary>
    /// Callbacks of every connect call made while an attempt is under way, combined into one
    /// delegate and run once when the attempt ends.
    /// </summary>
    private Action connectCallbacks;
    /// <summary>
    /// The version number the room service sends in its WELCOME frame.
    /// </summary>
    private int onlineVersion;

    /// <summary>
    /// Round-trip time in milliseconds of the last ping, written by the reading thread and read by
    /// the game, hence volatile.
    /// </summary>
    private volatile int latency;

    // answers awaited from the room service (join replies and the echoes of messages to all): the typed commands wait for them
    private int answersAwaited;

    /// <summary>
    /// Ticket of the current join request; 0 means none, and receive drops every event whose ticket
    /// differs.
    /// </summary>
    private int ticket;
    /// <summary>
    /// Counter that hands out tickets; it only grows, so the first ticket is 1 and a stale reply
    /// cannot match a later request.
    /// </summary>
    private int lastTicket;
    private bool inRoom;
    private bool host;
    /// <summary>
    /// True once both players are in the room; connectionLost uses it to decide whether the handler
    /// hears of the disconnect.
    /// </summary>
    private bool coplayerPresent;
    private mPlayer coplayer;

    private Action<MatchmakingResult> matchmakingCallback;
    private Action<bool> joinCallback;
    /// <summary>
    /// Sends the invitation; set by invitePlayer and run once, when the JOINED reply for the
    /// created room arrives.
    /// </summary>
    private Action pendingInvitation;

    // Connection

    public void connect(Action callback) {
        // When already connected, the callback is handed to StandInPlayer.Post rather than called
        // inside this method.
        if (connected) {
            if (callback != null) StandInPlayer.Post(callback);
            return;
        }
        connectCallbacks += callback;
        // A second call during an attempt only adds its callback; one thread serves all of them.
        if (connecting) return;
        connecting = true;

        int port = getRoomsPort();
        // Balanced by the EndWork the connecting thread calls after it has posted either success
        // or failure.
        StandInPlayer.BeginWork();
        Thread thread = new Thread(() => connectionRoutine(port));
        thread.IsBackground = true;
        thread.Start();
    }

    public bool isConnected() {
        return connected;
    }

    public int getOnlineVersion() {
        return onlineVersion;
    }

    public int getLatency() {
        return latency;
    }

    private static int getRoomsPort() {
        return StandInServer.Rooms.Port;
    }

    private void connectionRoutine(int port) {
        // Runs on its own thread: connects, reads the WELCOME frame, then keeps reading frames
        // until the stream ends or fails.
        TcpClient c = new TcpClient();
        NetworkStream s;
        int version;
        try {
            c.NoDelay = true;
            c.Connect("127.0.0.1", port);
            s = c.GetStream();
            BinaryReader welcome = readFrame(s);
            // A missing frame or any other first type counts as a failure; the catch disposes the
            // client and posts the reason.
            if (welcome == null || welcome.ReadByte() != WELCOME) throw new IOException("no welcome from the room service");
            version = welcome.ReadInt32();
        } catch (Exception e) {
            c.Dispose();
            StandInPlayer.Post(() => connectionFailed(e.Message));
            StandInPlayer.EndWork();
            return;
        }

        // The thread keeps its own c and s for reading; connectionMade copies them into the fields
        // on the frame loop.
        StandInPlayer.Post(() => connectionMade(c, s, version));
        StandInPlayer.EndWork();

        Thread pinger = new Thread(() => pingRoutine(c, s));
        pinger.IsBackground = true;
        pinger.Start();

        try {
            while (true) {
                BinaryReader frame = readFrame(s);
                if (frame == null) break;
                byte type = frame.ReadByte();
                // PONG is handled on this thread rather than posted: its timestamp, taken when the
                // PING was sent, is compared with the current Stopwatch ticks.
                if (type == PONG) {
                    long sent = frame.ReadInt64();
                    // Example: with Frequency 10,000,000 and 250,000 ticks elapsed, latency =
                    // 250,000 * 1000 / 10,000,000 = 25 ms.
                    latency = (int)((Stopwatch.GetTimestamp() - sent) * 1000 / Stopwatch.Frequency);
                    continue;
                }
                StandInPlayer.Post(() => receive(type, frame));
                // A waiting command is released as soon as its reply is read here, while handling
                // still goes through receive; a MESSAGE counts only when its echo flag is set.
                if (type == JOINED || type == JOIN_FAILED || type == MESSAGE && isEcho(frame)) {
                    answerArrived();
                }
            }
        } catch (Exception) {
        }
        // Reached at the end of the stream or on any read error; after the loss is posted, each
        // answer still awaited gets its EndWork.
        c.Dispose();
        StandInPlayer.Post(() => connectionLost(c));
        while (Volatile.Read(ref answersAwaited) > 0) {
            answerArrived();
        }
    }

    /// <summary>
    /// Reads byte 5 straight from the buffer (type at 0, ticket at 1 to 4), leaving the reader's
    /// position for receive; GetBuffer works because readFrame makes the stream publicly visible.
    /// </summary>
    private static bool isEcho(BinaryReader frame) {
        // MESSAGE: type, ticket, echo, ...
        return frame.BaseStream.Length > 5 && ((MemoryStream)frame.BaseStream).GetBuffer()[5] != 0;
    }

    /// <summary>
    /// Counts one more reply to wait for and holds one unit of StandInPlayer work until
    /// answerArrived.
    /// </summary>
    private void awaitAnswer() {
        Interlocked.Increment(ref answersAwaited);
        StandInPlayer.BeginWork();
    }

    /// <summary>
    /// If the count was already 0 the decrement is undone, so a surplus reply never drives it
    /// negative or calls EndWork unpaired.
    /// </summary>
    private void answerArrived() {
        if (Interlocked.Decrement(ref answersAwaited) >= 0) {
            StandInPlayer.EndWork();
        } else {
            Interlocked.Increment(ref answersAwaited);
        }
    }

    /// <summary>
    /// Runs on its own thread, sending a timestamped PING every second until a write to the stream
    /// fails.
    /// </summary>
    private void pingRoutine(TcpClient c, NetworkStream s) {
        while (send(s, PING, w => w.Write(Stopwatch.GetTimestamp()))) {
            Thread.Sleep(PING_INTERVAL_MS);
        }
    }

    private void connectionMade(TcpClient c, NetworkStream s, int version) {
        client = c;
        stream = s;
        onlineVersion = version;
        connected = true;
        connecting = false;
        runConnectCallbacks();
    }

    private void connectionFailed(string reason) {
        Debug.Log("Connection to the room service failed - " + reason);
        connecting = false;
        runConnectCallbacks();
    }

    private void runConnectCallbacks() {
        // The delegate is taken and cleared before it runs, so a callback that calls connect again
        // joins a new round.
        Action callbacks = connectCallbacks;
        connectCallbacks = null;
        if (callbacks != null) callbacks();
    }

    private void connectionLost(TcpClient c) {
        // A loss posted for an older client is ignored once another connection has replaced it.
        if (client != c) return;
        Debug.Log("Connection to the room service lost");
        client = null;
        stream = null;
        connected = false;
        showConnectionLostDialog();

        // Read before clearRoom resets the flags; the disconnect is delivered after clearRoom,
        // because clearRoom also empties the held events.
        bool otherWasThere = inRoom && coplayerPresent;
        clearRoom();
        finishMatchmaking(MatchmakingResult.FAILED);
        finishJoin(false);
        if (otherWasThere) {
            deliver(h => h.onDisconnect("Connection lost"));
        }
    }

    private ConnectionLostDialog connectionLostDialog;

    private void showConnectionLostDialog() {
        // Loaded from Resources the first time; later losses reactivate the same dialog object.
        if (connectionLostDialog == null) {
            connectionLostDialog = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("prefabs/ui/ConnectionLostDialog")).GetComponent<ConnectionLostDialog>();
        } else {
            connectionLostDialog.gameObject.SetActive(true);
        }
    }

    // Rooms

    public bool isInRoom() {
        return inRoom;
    }

    public bool isHost() {
        return host;
    }

    public mPlayer getCoplayer() {
        return coplayer;
    }

    public void setCoplayer(mPlayer coplayer) {
        this.coplayer = coplayer;
    }

    public void findRandomCoopMatch(int level, Action<MatchmakingResult> callback) {
        // Leaving first fails any earlier search or join, so only the newest callback stays
        // registered.
        LeaveRoomAndCancelMatchmaking();
        matchmakingCallback = callback;
        connect(() => {
            // If another search, invitation or leave replaced or cleared the callback while
            // connecting, this connect result is ignored.
            if (matchmakingCallback != callback) return;
            if (!connected) {
                finishMatchmaking(MatchmakingResult.FAILED);
                return;
            }
            int t = newTicket();
            // Raised before sending, so the reply counted on the reading thread finds it.
            awaitAnswer();
            send(stream, JOIN_RANDOM, w => { w.Write(t); w.Write(level); });
        });
    }

    /// <summary>
    /// Creates the invitation's room (named after this player's PlayFab id and the level) and, once in it,
    /// sends the invitation through the Cloud Script; the result comes when the friend joins.
    /// </summary>
    public void invitePlayer(int level, string playFabId, Action<MatchmakingResult> callback) {
        LeaveRoomAndCancelMatchmaking();
        matchmakingCallback = callback;
        // For a PlayFab id X and level 3, the room is named X-3.
        string roomName = Singleton<mPlayfabManager>.Instance.getPlayfabId() + "-" + level;
        connect(() => {
            if (matchmakingCallback != callback) return;
            if (!connected) {
                finishMatchmaking(MatchmakingResult.FAILED);
                return;
            }
            // Kept until JOINED, so the invitation goes out only once the room exists; a failed or
            // cancelled request drops it.
            pendingInvitation = () => Singleton<mPlayfabManager>.Instance.invitePlayerToMultiMatch(playFabId, level, roomName);
            int t = newTicket();
            awaitAnswer();
            send(stream, CREATE_ROOM, w => { w.Write(t); w.Write(roomName); });
        });
    }

    public void acceptInvitation(Invitation invitation, Action<bool> callback) {
        LeaveRoomAndCancelMatchmaking();
        joinCallback = callback;
        connect(() => {
            if (joinCallback != callback) return;
            if (!connected) {
                finishJoin(false);
                return;
            }
            int t = newTicket();
            awaitAnswer();
            send(stream, JOIN_ROOM, w => { w.Write(t); w.Write(invitation.getRoomName()); });
        });
    }

    public void LeaveRoomAndCancelMatchmaking() {
        // LEAVE_ROOM goes out only when there is a room or a pending request; ticket 0 then makes
        // receive drop any reply still on its way.
        if (connected && (inRoom || ticket != 0)) {
            send(stream, LEAVE_ROOM, null);
        }
        ticket = 0;
        clearRoom();
        finishMatchmaking(MatchmakingResult.FAILED);
        finishJoin(false);
    }

    public void SendMessageToAll(bool reliable, byte code, byte[] data) {
        sendToRoom(true, reliable, code, data);
    }

    public void SendMessageToOtherPlayer(bool reliable, byte code, byte[] data) {
        sendToRoom(false, reliable, code, data);
    }

    private void sendToRoom(bool toAll, bool reliable, byte code, byte[] data) {
        // Outside a room nothing is sent; data must not be null, since its Length is written.
        if (!inRoom) return;
        // Only messages to all wait for an answer, and their echoed MESSAGE releases it.
        if (toAll) awaitAnswer();
        // Body after the SEND type: toAll, reliable, code, the data length as Int32, then the
        // bytes.
        send(stream, SEND, w => {
            w.Write(toAll);
            w.Write(reliable);
            w.Write(code);
            w.Write(data.Length);
            w.Write(data);
        });
    }

    private int newTicket() {
        lastTicket++;
        ticket = lastTicket;
        return ticket;
    }

    private void clearRoom() {
        inRoom = false;
        host = false;
        coplayerPresent = false;
        coplayer = null;
        pendingInvitation = null;
        heldEvents.Clear();
    }

    /// <summary>
    /// Queued first, so a new event comes after those held earlier; with no handler it stays
    /// queued.
    /// </summary>
    private void deliver(Action<mNetworkConnectionHandler> roomEvent) {
        heldEvents.Enqueue(roomEvent);
        deliverHeldEvents();
    }

    private void deliverHeldEvents() {
        while (handler != null && heldEvents.Count > 0) {
            heldEvents.Dequeue()(handler);
        }
    }

    private void finishMatchmaking(MatchmakingResult result) {
        // Cleared before the call so the callback may start a new search; any result but SUCCESS
        // also drops an invitation not yet sent.
        Action<MatchmakingResult> callback = matchmakingCallback;
        matchmakingCallback = null;
        if (result != MatchmakingResult.SUCCESS) pendingInvitation = null;
        if (callback != null) callback(result);
    }

    private void finishJoin(bool success) {
        Action<bool> callback = joinCallback;
        joinCallback = null;
        if (callback != null) callback(success);
    }

    /// <summary>
    /// Both players are in the room: this player's nickname and hero go to the other side.
    /// </summary>
    private void roomFilled() {
        // Reached from JOINED with more than one player or from PLAYER_JOINED, so both the joiner
        // and the creator send their player.
        coplayerPresent = true;
        finishMatchmaking(MatchmakingResult.SUCCESS);
        finishJoin(true);

        mPlayer me = new mPlayer(Singleton<mPlayfabManager>.Instance.getNickname(),
            Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero());
        SendMessageToOtherPlayer(true, mNetworkConnectionHandler.RUNNABLE_MESSAGE_CODE,
            mNetworkRunnableMessage.deconstructMessage(new mSetCoplayerRunnableMessage(me)));
    }

    // Events of the room service, on the frame loop; those of an earlier room (another ticket) are dropped.

    private void receive(byte type, BinaryReader frame) {
        // With ticket 0 no request is pending, so even a frame carrying ticket 0 is dropped.
        if (frame.ReadInt32() != ticket || ticket == 0) return;

        switch (type) {
        case JOINED:
            inRoom = true;
            host = frame.ReadBoolean();
            // A count above 1 means the room already held the other player, so it is filled at
            // once; otherwise PLAYER_JOINED fills it later.
            int players = frame.ReadInt32();
            coplayerPresent = false;
            coplayer = null;
            if (pendingInvitation != null) {
                Action invitation = pendingInvitation;
                pendingInvitation = null;
                invitation();
            }
            if (players > 1) roomFilled();
            break;

        case JOIN_FAILED:
            Debug.Log("Joining a room failed - " + frame.ReadString());
            // Clearing the ticket drops any later event of the failed request.
            ticket = 0;
            finishMatchmaking(MatchmakingResult.FAILED);
            finishJoin(false);
            break;

        case PLAYER_JOINED:
            roomFilled();
            break;

        case PLAYER_LEFT:
            // The coplayer is forgotten but inRoom stays true.
            coplayerPresent = false;
            coplayer = null;
            deliver(h => h.onDisconnect("Other player left the room"));
            break;

        case MESSAGE:
            // Skips the echo flag, which only mattered for counting answers on the reading thread.
            frame.ReadBoolean();
            bool reliable = frame.ReadBoolean();
            byte code = frame.ReadByte();
            // Layout after the echo flag: reliable, code, an Int32 length, then that many bytes.
            byte[] data = frame.ReadBytes(frame.ReadInt32());
            deliver(h => h.handleMessage(data, code, reliable));
            break;
        }
    }

    // Framing: a 4-byte little-endian length, then the frame (a type byte and its fields).

    private bool send(NetworkStream s, byte type, Action<BinaryWriter> write) {
        // Without a stream nothing is written and false comes back.
        if (s == null) return false;
        MemoryStream body = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(body);
        writer.Write(type);
        if (write != null) write(writer);
        writer.Flush();

        byte[] length = new byte[4];
        // Example: a PING is the type byte plus an 8-byte timestamp, so the prefix is 9, written
        // as 09 00 00 00.
        BinaryPrimitives.WriteInt32LittleEndian(length, (int)body.Length);
        // The lock keeps the pinger's frames and the game's frames from interleaving their length
        // and body writes.
        lock (writeLock) {
            try {
                s.Write(length, 0, 4);
                s.Write(body.GetBuffer(), 0, (int)body.Length);
                return true;
            } catch (Exception) {
                // the reading side reports the lost connection
                return false;
            }
        }
    }

    private static BinaryReader readFrame(NetworkStream s) {
        // Returns null when the stream ends inside the length or the body.
        byte[] length = readExactly(s, 4);
        if (length == null) return null;
        byte[] body = readExactly(s, BinaryPrimitives.ReadInt32LittleEndian(length));
        if (body == null) return null;
        return new BinaryReader(new MemoryStream(body, 0, body.Length, false, true));
    }

    private static byte[] readExactly(NetworkStream s, int count) {
        byte[] buffer = new byte[count];
        int read = 0;
        // Read may return fewer bytes than asked, so it loops; a return of 0 means the other side
        // closed the stream.
        while (read < count) {
            int n = s.Read(buffer, read, count - read);
            if (n <= 0) return null;
            read += n;
        }
        return buffer;
    }
}
