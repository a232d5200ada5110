/*
 * Keeps a TCP connection to the configured address and socket on a background thread. Each state
 * change goes through SetStatus and every chunk read goes through FireData. Open, Close and the
 * reader share m_Lock, and the generation count in m_nOpen lets Close or a later Open retire a
 * running thread. The thread checks IsCurrent before each attempt and during each wait, and it
 * drops a connection that completes after it was retired. Write sends on whichever client is
 * current and returns false when there is none or the send throws.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using HubComms;

namespace Ixmebex.Communication
{
    /// <summary>
    /// TCP client link to the address and socket of an INetClient, read when Open is called. A
    /// reader thread raises the data received; while the config's GetRetry() is true a failed or
    /// dropped link is tried again every second until Close.
    /// </summary>
    public class ClientStream : Connection
    {
        private INetClient m_Config;
        private TcpClient m_Client;
        private object m_Lock = new object();
        private int m_nOpen;        // bumped by Open and Close, so an old reader thread stops
        /// <summary>
        /// True from Open until Close, or until the current generation's reader gives up because
        /// retry is off.
        /// </summary>
        private bool m_bOpen;

        public ClientStream(INetClient cfg)
        {
            m_Config = cfg;
        }

        public override void Open()
        {
            int nOpen;
            lock (m_Lock)
            {
                // A second Open while a reader is running does nothing, so only one thread belongs
                // to the current generation.
                if (m_bOpen) { return; }
                m_bOpen = true;
                nOpen = ++m_nOpen;
            }
            SetStatus(ConnectionStatus.Connecting);
            // Each thread captures its own generation number. For example, Open makes it 1, Close
            // bumps the count to 2, and that thread then sees 1 != 2 and leaves its loop.
            Thread t = new Thread(() => Run(nOpen));
            t.IsBackground = true;
            t.Name = "ClientStream " + m_Config.GetName();
            t.Start();
        }

        public override void Close()
        {
            lock (m_Lock)
            {
                m_bOpen = false;
                m_nOpen++;
                // Closing the client ends a blocked read in the reader with an exception, which
                // Read swallows, so the thread returns to its loop and exits there.
                if (m_Client != null) { m_Client.Close(); m_Client = null; }
            }
            SetStatus(ConnectionStatus.Disconnected);
        }

        public override bool Write(byte[] data)
        {
            lock (m_Lock)
            {
                if (m_Client == null) { return false; }
                try
                {
                    m_Client.GetStream().Write(data, 0, data.Length);
                    return true;
                }
                catch (Exception) { return false; }
            }
        }

        private bool IsCurrent(int nOpen)
        {
            lock (m_Lock) { return m_bOpen && nOpen == m_nOpen; }
        }

        private void Run(int nOpen)
        {
            while (IsCurrent(nOpen))
            {
                // A new TcpClient is made on each pass, using the address family of the configured
                // IP so IPv6 addresses work as well as IPv4.
                TcpClient c = new TcpClient(m_Config.GetIpAddress().AddressFamily);
                try
                {
                    c.Connect(m_Config.GetIpAddress(), (int)m_Config.GetSocketId());
                }
                catch (Exception)
                {
                    c.Close();
                    c = null;
                }
                if (c != null)
                {
                    lock (m_Lock)
                    {
                        // Close ran while Connect was blocking, so this connection is closed
                        // instead of being published.
                        if (nOpen != m_nOpen) { c.Close(); return; }
                        m_Client = c;
                    }
                    SetStatus(ConnectionStatus.Connected);
                    Read(c);
                    lock (m_Lock)
                    {
                        // The field is cleared only if it still holds this client, since Close may
                        // already have replaced or cleared it.
                        if (m_Client == c) { m_Client = null; }
                    }
                    c.Close();
                    // A retired thread reports nothing, because Close has already reported
                    // Disconnected.
                    if (IsCurrent(nOpen)) { SetStatus(ConnectionStatus.Disconnected); }
                }
                else if (IsCurrent(nOpen))
                {
                    SetStatus(ConnectionStatus.Failed);
                }
                // With retry off, only one attempt is made. Otherwise the wait is ten 100 ms
                // sleeps with a check between each, so Close ends it within about a tenth of a
                // second.
                if (!m_Config.GetRetry()) { break; }
                for (int i = 0; i < 10 && IsCurrent(nOpen); i++) { Thread.Sleep(100); }
            }
            lock (m_Lock)
            {
                // Only the current generation clears m_bOpen, so an old thread that finishes late
                // cannot mark a newer Open as closed.
                if (nOpen == m_nOpen) { m_bOpen = false; }
            }
        }

        private void Read(TcpClient c)
        {
            byte[] buffer = new byte[4096];
            try
            {
                NetworkStream s = c.GetStream();
                int n;
                // A zero-length read means the peer has closed the connection. Each chunk is
                // copied out because the buffer is reused for the next read.
                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] data = new byte[n];
                    Array.Copy(buffer, data, n);
                    FireData(data);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }
    }
}
