// Stand-in for the real-time multiplayer service that the online game plays through: a small
// transport over UDP on this machine's loopback address. No lobby, no matchmaking, no retries.
// Its settings come from the environment, read on Join:
//   ROOM_PLAYERS  number of participants, 2 to 4 (default 2); they sit in seats 0 .. n-1
//   ROOM_SEAT     this client's seat (default 0)
//   ROOM_PORT     base port (default 47700); seat k listens on ROOM_PORT + k
//   ROOM_ADDRESS  the address of every seat (default 127.0.0.1)
//   ROOM_NAMES    display names by seat, comma-separated (default Player1, Player2, ...)
// Received packets are handed to the game on the main thread, at the start of each frame
// (Engine.frameStarted), from a non-blocking socket: never from a socket thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public static class Room
{
    public class Participant
    {
        public int seat;
        public string name;
    }

    /// <summary>This client's seat, set by Join.</summary>
    public static int seat;
    /// <summary>Everyone in the room, this client too, by seat.</summary>
    public static readonly List<Participant> participants = new List<Participant>();
    /// <summary>Called on the main thread for each packet: the sender's seat and the bytes.</summary>
    public static Action<int, byte[]> received;

    static Socket socket;
    static IPAddress address;
    static int basePort;

    /// <summary>Takes this client's seat: binds its port and starts handing packets to the game.</summary>
    public static void Join()
    {
        Leave();
        int players = Setting("ROOM_PLAYERS", 2);
        seat = Setting("ROOM_SEAT", 0);
        basePort = Setting("ROOM_PORT", 47700);
        address = IPAddress.Parse(Environment.GetEnvironmentVariable("ROOM_ADDRESS") ?? "127.0.0.1");
        string[] names = (Environment.GetEnvironmentVariable("ROOM_NAMES") ?? string.Empty).Split(',');
        participants.Clear();
        for (int k = 0; k < players; k++)
        {
            string name = k < names.Length ? names[k].Trim() : string.Empty;
            participants.Add(new Participant { seat = k, name = name.Length > 0 ? name : "Player" + (k + 1) });
        }
        socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
        socket.Blocking = false;
        socket.Bind(new IPEndPoint(address, basePort + seat));
        Engine.frameStarted += Poll;
    }

    /// <summary>Gives up the seat and its port.</summary>
    public static void Leave()
    {
        Engine.frameStarted -= Poll;
        if (socket != null) socket.Close();
        socket = null;
    }

    public static void SendTo(int to, byte[] data)
    {
        socket.SendTo(data, new IPEndPoint(address, basePort + to));
    }

    public static void SendToOthers(byte[] data)
    {
        foreach (Participant p in participants)
            if (p.seat != seat) SendTo(p.seat, data);
    }

    static int Setting(string name, int fallback)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? fallback : int.Parse(value);
    }

    static void Poll()
    {
        byte[] buffer = new byte[1024];
        while (socket != null && socket.Available > 0)
        {
            EndPoint from = new IPEndPoint(address, 0);
            int length;
            try { length = socket.ReceiveFrom(buffer, ref from); }
            catch (SocketException) { continue; }
            int sender = ((IPEndPoint)from).Port - basePort;
            if (sender < 0 || sender >= participants.Count || sender == seat) continue;
            byte[] data = new byte[length];
            Array.Copy(buffer, data, length);
            try { received?.Invoke(sender, data); }
            catch (Exception e)
            {
                // As with a script's own exception, Unity would log it and go on.
                Engine.errors.Add(e);
                UnityEngine.Debug.Log(e.ToString());
            }
        }
    }
}
