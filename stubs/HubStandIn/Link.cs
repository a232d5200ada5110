/*
 * Each Listener binds a TcpListener to the loopback address and stores the port actually bound, so
 * a requested port of 0 yields a free one, then accepts clients on a background thread. Each
 * client becomes a Session that is added to the locked m_Sessions list before its own background
 * read thread starts. On Nsh links the read bytes are unwrapped first; on Lodestar links, mode
 * sequences go straight to Hub.Receive, and all other bytes feed the parser, whose telegrams reach
 * the hub. Send frames a payload as 0xA5, the tag, a length, six zero bytes, the payload, an XOR
 * checksum and 0x5A.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using A5Wrapper;
using HubComms;
using Ixmebex.HubHelper;
using NshApi;

namespace HubStandIn
{
    /// <summary>
    /// One listening socket of the stand-in on 127.0.0.1, with the clients it accepted. Its format
    /// says what it is (management, instrument, alarm or monitor link); an instrument link keeps the
    /// instrument's mode.
    /// </summary>
    public class Listener
    {
        public string m_sName;
        public StreamFormat m_Format;
        public int m_nSocket;
        public bool m_bCommandMode;
        public bool m_bBootLoader;
        /// <summary>
        /// Replies the instrument leaves out, to try a lost reply.
        /// </summary>
        public int m_nRepliesToDrop;

        private Hub m_Hub;
        private TcpListener m_Listener;
        private List<Session> m_Sessions = new List<Session>();

        public Listener(Hub hub, string sName, StreamFormat format, int nSocket)
        {
            m_Hub = hub;
            m_sName = sName;
            m_Format = format;
            m_Listener = new TcpListener(IPAddress.Loopback, nSocket);
            m_Listener.Start();
            m_nSocket = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            Thread t = new Thread(Accept);
            t.IsBackground = true;
            t.Start();
        }

        public bool IsType(StreamFormat sf) { return (m_Format & sf) == sf; }

        public void Stop()
        {
            m_Listener.Stop();
            lock (m_Sessions)
            {
                foreach (Session s in m_Sessions) { s.Close(); }
                m_Sessions.Clear();
            }
        }

        public void Broadcast(TelegramUid tag, byte[] payload)
        {
            lock (m_Sessions)
            {
                foreach (Session s in m_Sessions) { s.Send(tag, payload); }
            }
        }

        public void Remove(Session s)
        {
            lock (m_Sessions) { m_Sessions.Remove(s); }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = m_Listener.AcceptTcpClient();
                    Session s = new Session(m_Hub, this, c);
                    lock (m_Sessions) { m_Sessions.Add(s); }
                    m_Hub.Log(string.Format("{0}: client connected", m_sName));
                    s.Start();
                }
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// One client of a listener: its bytes are read into telegrams (or, on an instrument link, mode
    /// sequences written straight) and handed to the hub; what goes back is framed the same way,
    /// Nsh-wrapped on an Nsh link.
    /// </summary>
    public class Session
    {
        private static readonly byte[] c_bCmd = { 0x10, (byte)'c', (byte)'m', (byte)'d' };
        private static readonly byte[] c_bBootLoaderCmd = { 0x0f, (byte)'s', (byte)'o', (byte)'n' };
        private const byte c_bEsc = 0x1b;

        private Hub m_Hub;
        private Listener m_Listener;
        private TcpClient m_Client;
        private ParseByteStream m_Parser = new ParseByteStream();

        public Session(Hub hub, Listener l, TcpClient c)
        {
            m_Hub = hub;
            m_Listener = l;
            m_Client = c;
            m_Parser.SubscribeToTelegramReceived(tg => m_Hub.Receive(m_Listener, this, tg.m_Tag, tg.m_Data));
        }

        public void Start()
        {
            Thread t = new Thread(Read);
            t.IsBackground = true;
            t.Start();
        }

        public void Close() { m_Client.Close(); }

        public void Send(TelegramUid tag, byte[] payload)
        {
            List<byte> l = new List<byte>();
            l.Add(0xA5);
            l.AddRange(tag.GetBytes());
            l.AddRange(HelperFunctions.ConvertToBytes((short)(payload.Length + 13)));
            l.AddRange(new byte[6]);
            l.AddRange(payload);
            byte checksum = 0;
            foreach (byte b in l) { checksum ^= b; }
            l.Add(checksum);
            l.Add(0x5A);
            byte[] frame = l.ToArray();
            if (m_Listener.IsType(StreamFormat.Nsh)) { frame = NshUtility.NshEncode(frame); }
            try
            {
                lock (this) { m_Client.GetStream().Write(frame, 0, frame.Length); }
            }
            catch (Exception) { }
        }

        private void Read()
        {
            byte[] buffer = new byte[4096];
            try
            {
                NetworkStream s = m_Client.GetStream();
                int n;
                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] data = new byte[n];
                    Array.Copy(buffer, data, n);
                    // On an Nsh link only Nsh-wrapped bytes may switch the instrument's mode.
                    bool bWrapped = true;
                    if (m_Listener.IsType(StreamFormat.Nsh))
                    {
                        int nWas = data.Length;
                        NshUtility.NshDecode(ref data);
                        bWrapped = data.Length < nWas;
                    }
                    if (m_Listener.IsType(StreamFormat.Lodestar) && bWrapped && IsModeSequence(data))
                    {
                        m_Hub.Receive(m_Listener, this, TelegramUid.Filter_LsCommand(), data);
                        continue;
                    }
                    foreach (byte b in data) { m_Parser.ProcessByte(b); }
                }
            }
            catch (Exception) { }
            m_Client.Close();
            m_Listener.Remove(this);
            m_Hub.Log(string.Format("{0}: client gone", m_Listener.m_sName));
        }

        public static bool StartsWith(byte[] data, byte[] seq)
        {
            if (data.Length < seq.Length) { return false; }
            for (int i = 0; i < seq.Length; i++) { if (data[i] != seq[i]) { return false; } }
            return true;
        }

        public static bool IsCommandSeq(byte[] data) { return StartsWith(data, c_bCmd); }
        public static bool IsBootLoaderSeq(byte[] data) { return StartsWith(data, c_bBootLoaderCmd); }
        public static bool IsEscape(byte[] data) { return data.Length > 0 && data[0] == c_bEsc; }
        public static bool IsModeSequence(byte[] data) { return IsCommandSeq(data) || IsBootLoaderSeq(data) || IsEscape(data); }
    }
}
