using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using A5Wrapper;
using FeedPages;
using HubComms;
using Ixmebex.Communication;
using Ixmebex.HubHelper;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("HubLinks")]
    public class AlarmPortTests
    {
        private static uint Socket(HubLinkStandIn h, string sName)
        {
            return Convert.ToUInt32(h.PortElement(sName)["SocketId"].InnerText);
        }

        [Fact]
        public void AlarmCommandsGoOutTaggedAndAlarmTelegramsComeBack()
        {
            using (HubLinkStandIn h = new HubLinkStandIn())
            {
                AlarmPort a = new AlarmPort(new AlarmPortCfg("127.0.0.1", Socket(h, "Alarms")));
                ConcurrentQueue<TelegramWrapper> telegrams = new ConcurrentQueue<TelegramWrapper>();
                // The handler is subscribed before Connect, so no early reply is missed. The queue
                // is concurrent because the callback fills it while the test thread reads it.
                a.SubscribeToTelegrams(t => telegrams.Enqueue(t));
                try
                {
                    a.Connect();
                    Assert.True(HubLinkStandIn.WaitFor(() => a.GetStatus() == ConnectionStatus.Connected));
                    a.SendCmd("Pump 2 pressure low");
                    a.SendCmd("Pump 3 pressure low");
                    // Each alarm reply acknowledges its command, so the second follows within a tick or two.
                    Assert.True(HubLinkStandIn.WaitFor(() => telegrams.Count == 2, 3000));
                    // Each command is recorded once, in the order sent.
                    Assert.Equal(new[] { "Pump 2 pressure low\\r\\n", "Pump 3 pressure low\\r\\n" }, h.Received("Alarms"));
                    // The log line carries 91, which is 0x5b, the same telegram type the reply is
                    // checked for below.
                    Assert.Contains(h.m_Hub.m_Received, s => s.StartsWith("Alarms [0:91]: Pump 2"));
                    TelegramWrapper tg = telegrams.First();
                    // The reply's tag must carry the type of a TelegramUid(0, 0x5b).
                    Assert.Equal(new TelegramUid(0, 0x5b).m_TgType, tg.m_Tag.m_TgType);
                    Assert.Contains("<Text>Pump 2 pressure low</Text>", Encoding.ASCII.GetString(tg.m_Data));
                }
                finally
                {
                    a.Disconnect();
                }
            }
        }

        [Fact]
        public void TelegramFrameArrivesWholeAndCorruptFramesAreDropped()
        {
            using (HubLinkStandIn h = new HubLinkStandIn())
            {
                // What the port writes for one telegram.
                TcpListener capture = new TcpListener(IPAddress.Loopback, 0);
                // Port 0 lets the operating system pick a free loopback port, which is read back
                // from LocalEndpoint for the port's configuration.
                capture.Start();
                AlarmPort a = new AlarmPort(new AlarmPortCfg("127.0.0.1", (uint)((IPEndPoint)capture.LocalEndpoint).Port));
                byte[] frame = new byte[15];
                a.Connect();
                // Accepting starts after Connect, because the started listener already queues the
                // pending connection.
                var accept = capture.AcceptTcpClientAsync();
                Assert.True(accept.Wait(5000));
                using (TcpClient c = accept.Result)
                {
                    Assert.True(HubLinkStandIn.WaitFor(() => a.GetStatus() == ConnectionStatus.Connected));
                    Assert.True(a.Execute("x1"));
                    c.ReceiveTimeout = 5000;
                    int n = 0;
                    // A stream Read may return fewer bytes than asked, so the loop keeps reading
                    // until all 15 have arrived.
                    while (n < frame.Length) { n += c.GetStream().Read(frame, n, frame.Length - n); }
                    a.Disconnect();
                }
                capture.Stop();
                Assert.Equal(15, frame[3]);

                // Makes two damaged copies of the frame: one with byte 13 inverted (XOR 0xff flips
                // every bit), one with its last byte, 14, cleared.
                byte[] badSum = (byte[])frame.Clone();
                badSum[13] ^= 0xff;
                byte[] badEnd = (byte[])frame.Clone();
                badEnd[14] = 0;
                using (TcpClient r = new TcpClient())
                {
                    r.Connect(IPAddress.Loopback, (int)Socket(h, "Alarms"));
                    byte[] all = badSum.Concat(badEnd).Concat(frame).ToArray();
                    r.GetStream().Write(all, 0, all.Length);
                    Assert.True(HubLinkStandIn.WaitFor(() => h.Received("Alarms").Length == 1));
                    // The pause gives any frame wrongly recovered from the damaged copies time to
                    // appear, so the next assert shows exactly one was accepted.
                    Thread.Sleep(200);
                    Assert.Equal(new[] { "x1" }, h.Received("Alarms"));
                    Assert.Contains(h.m_Hub.m_Received, s => s == "Alarms [0:91]: x1");

                    // The stand-in's one reply, read back by the parser.
                    ParseByteStream parser = new ParseByteStream();
                    ConcurrentQueue<TelegramWrapper> telegrams = new ConcurrentQueue<TelegramWrapper>();
                    parser.SubscribeToTelegramReceived(t => telegrams.Enqueue(t));
                    r.ReceiveTimeout = 5000;
                    byte[] buffer = new byte[1024];
                    while (telegrams.Count == 0)
                    {
                        int n = r.GetStream().Read(buffer, 0, buffer.Length);
                        Assert.True(n > 0);
                        for (int i = 0; i < n; i++) { parser.ProcessByte(buffer[i]); }
                    }
                    Assert.Single(telegrams);
                    // 0x5b is 91, matching the log line checked above.
                    Assert.Equal(0x5b, telegrams.First().m_Tag.Msg);
                    Assert.Contains("<Text>x1</Text>", Encoding.ASCII.GetString(telegrams.First().m_Data));
                }
            }
        }
    }
}
