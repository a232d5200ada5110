using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using FeedPages;
using HubConfig;
using HubStandIn;
using InsHubCmd;
using Ixmebex.Communication;
using PageInterfaces;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("HubLinks")]
    public class LodestarPortTests
    {
        [Fact]
        public void CommandsQueueOneAtATimeResendOnceAndJoinSplitReplies()
        {
            using (HubLinkStandIn h = new HubLinkStandIn(3))
            {
                LodestarPort p = LodestarPort.NewPort(new NetServer(h.PortElement("Lodestar")));
                ConcurrentQueue<string> responses = new ConcurrentQueue<string>();
                ConcurrentQueue<string> descriptions = new ConcurrentQueue<string>();
                LodestarPort.CommandResponse onResponse = s => responses.Enqueue(s);
                LodestarPort.SubscribeToCommandResponse(onResponse);
                p.SubscribeToMsgDescription(s => descriptions.Enqueue(s));
                try
                {
                    p.Connect();
                    Assert.True(HubLinkStandIn.WaitFor(() => p.GetStatus() == ConnectionStatus.Connected));
                    // The instrument loses its replies to "a", to "now" and to the resent "a".
                    h.m_Hub.FindListener("Lodestar").m_nRepliesToDrop = 3;
                    // Timing starts when the first command is queued, and measures how long ?ver
                    // waits behind the unanswered a.
                    Stopwatch sw = Stopwatch.StartNew();
                    p.SendCmd("a");
                    p.SendCmd("?ver");
                    p.SendCmd("b");
                    // Only a is on the wire until its reply comes or the wait runs out; the other
                    // two commands stay queued.
                    Assert.True(HubLinkStandIn.WaitFor(() => h.Received("Lodestar").Length == 1));
                    // SendCmdNow puts now on the wire ahead of the queued commands, so it goes out
                    // second, before the resend of a.
                    p.SendCmdNow("now");
                    Assert.True(HubLinkStandIn.WaitFor(() => h.Received("Lodestar").Contains("?ver\\r\\n"), 30000));
                    long nVerMs = sw.ElapsedMilliseconds;
                    Assert.True(HubLinkStandIn.WaitFor(() => h.Received("Lodestar").Contains("b\\r\\n")));

                    // The Received log holds each line ending written out as
                    // backslash-r-backslash-n text, unlike the real CR LF carried by the
                    // responses.
                    Assert.Equal(new[] { "a\\r\\n", "now\\r\\n", "a\\r\\n", "?ver\\r\\n", "b\\r\\n" }, h.Received("Lodestar"));
                    // Two waits of 16 ticks of 300 ms: "a" once, then once more after the resend.
                    Assert.InRange(nVerMs, 9000, 25000);
                    // The replies that were not dropped reach the static subscriber as raw text,
                    // and the version reply also yields the description ver = 1.
                    Assert.True(HubLinkStandIn.WaitFor(() => responses.Count(r => r == "ok\r\n") == 2));
                    Assert.Contains("ver 1\r\n", responses);
                    Assert.Contains(Hub.c_Prompt, responses);
                    Assert.Equal(new[] { "ver = 1" }, descriptions.ToArray());
                }
                finally
                {
                    LodestarPort.UnsubscribeFromCommandResponse(onResponse);
                    p.Disconnect();
                }
            }
        }

        [Fact]
        public void CommandsQueuedFromManyThreadsAreAllKept()
        {
            using (HubLinkStandIn h = new HubLinkStandIn())
            {
                // Not connected, so the timer sends nothing and every command stays queued.
                LodestarPort p = LodestarPort.NewPort(new NetServer(h.PortElement("Lodestar")));
                // A hundred thousand enqueues from the thread pool must all be kept, so the count
                // below shows whether every concurrent enqueue reached the shared queue.
                Parallel.For(0, 100000, i => p.SendCmd("a"));
                // m_cmdQueue is a private field declared on CommandQueue and read by reflection
                // from the port, so the test sees the queue without sending anything.
                Assert.Equal(100000, ((Queue<InsHub_Command>)typeof(CommandQueue).GetField("m_cmdQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p)).Count);
            }
        }

        [Fact]
        public void UnknownLinkTypeGivesAPortWithNoLink()
        {
            using (HubLinkStandIn h = new HubLinkStandIn())
            {
                // The second argument gives the link type. Other is not Lodestar, yet Connect,
                // SendCmd and Disconnect are still expected to return without throwing.
                LodestarPort p = LodestarPort.NewPort(new NetServer(h.PortElement("Lodestar", "Other")));
                p.Connect();
                p.SendCmd("a");
                p.Disconnect();
                Assert.Contains(((HubLinkReport)GenericPage.s_Report).m_Lines, s => s.Contains("Other"));
            }
        }

        [Theory]
        [InlineData("Lodestar")]
        [InlineData("LodestarNsh")]
        public void ModeSwitchingReachesTheInstrument(string sPort)
        {
            using (HubLinkStandIn h = new HubLinkStandIn())
            {
                // Both port names are given the Lodestar link type, so the same mode changes are
                // checked on each listener.
                LodestarPort p = LodestarPort.NewPort(new NetServer(h.PortElement(sPort, "Lodestar")));
                Listener l = h.m_Hub.FindListener(sPort);
                ConcurrentQueue<string> responses = new ConcurrentQueue<string>();
                LodestarPort.CommandResponse onResponse = s => responses.Enqueue(s);
                LodestarPort.SubscribeToCommandResponse(onResponse);
                try
                {
                    p.Connect();
                    Assert.True(HubLinkStandIn.WaitFor(() => p.GetStatus() == ConnectionStatus.Connected));

                    p.SetCommandMode(true);
                    Assert.True(p.isCommandMode());
                    Assert.True(HubLinkStandIn.WaitFor(() => l.m_bCommandMode));
                    Assert.True(HubLinkStandIn.WaitFor(() => responses.Contains("ok\r\n")));

                    p.SetEscape(true);
                    Assert.False(p.isCommandMode());
                    Assert.True(HubLinkStandIn.WaitFor(() => !l.m_bCommandMode));
                    int nReceived = h.Received(sPort).Length;
                    // Escaping a second time while already escaped must send nothing within 300
                    // ms.
                    p.SetEscape(true);
                    Thread.Sleep(300);
                    Assert.Equal(nReceived, h.Received(sPort).Length);

                    p.SetCommandMode(false);
                    // SetCommandMode(false) still leaves the listener in command mode here;
                    // SetForceEscape(false) is what takes it out.
                    Assert.True(HubLinkStandIn.WaitFor(() => l.m_bCommandMode));
                    p.SetForceEscape(false);
                    Assert.True(HubLinkStandIn.WaitFor(() => !l.m_bCommandMode));

                    p.SendBootLoaderCommandEntrySeq(true);
                    Assert.True(p.isCommandMode());
                    Assert.True(HubLinkStandIn.WaitFor(() => l.m_bBootLoader));
                    p.SetBootLoaderEscape();
                    Assert.False(p.isCommandMode());
                    // Leaving the boot loader sends the loadhex clrflash.hex line and a bare line
                    // ending.
                    Assert.True(HubLinkStandIn.WaitFor(() => h.Received(sPort).Contains("loadhex clrflash.hex\\r\\n")));
                    Assert.Contains("\\r\\n", h.Received(sPort));
                }
                finally
                {
                    LodestarPort.UnsubscribeFromCommandResponse(onResponse);
                    p.Disconnect();
                }
            }
        }
    }
}
