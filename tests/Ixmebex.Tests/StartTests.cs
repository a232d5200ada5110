/*
 * Runs the HubConfig program end to end against the shipped XML settings. NewStart clears two
 * static fields by reflection and makes a temporary folder, so each test starts from fresh
 * configuration. The first test starts a Hub on free sockets and repoints the settings at it. It
 * then follows monitor data into a graph channel and alarm commands into the report log, and
 * checks that Save writes back to the file. The second test runs the main window with no hub and
 * checks that log lines written from other threads land on the window's thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using FeedPages;
using HubStandIn;
using Ixmebex.UID;
using Ixmebex.UIControls;
using PageInterfaces;
using ViewWrapper;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("HubLinks")]
    public class StartTests
    {
        /// <summary>
        /// Files are looked up in the application base directory, so the shipped XML has to be
        /// copied beside the test assembly.
        /// </summary>
        private static string Shipped(string sFile)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFile);
        }

        /// <summary>
        /// A hub configuration and chart list of the test's own, and a folder for its files.
        /// </summary>
        private static string NewStart()
        {
            // Setting the private statics s_Config and s_ChartList to null drops anything an
            // earlier test left in them.
            typeof(HubConfigMain).GetField("s_Config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(ChartCfg).GetField("s_ChartList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // A GUID in the name keeps repeated runs from sharing a folder.
            string sFolder = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }

        [Fact]
        public void TheShippedSettingsStartThePortsAndMonitorTelegramsReachAGraphChannel()
        {
            GenericPage.s_Report = new HubLinkReport();
            string sFolder = NewStart();

            // The shipped stand-in, every link on a free socket.
            XmlDocument hubDoc = new XmlDocument();
            hubDoc.Load(Shipped("HubStandIn.xml"));
            // Every socket is set to zero, so the hub takes free ports. The ports it actually
            // chose are read back from ManagementSocket and FindListener below.
            hubDoc.DocumentElement["ManagementPort"].InnerText = "0";
            hubDoc.DocumentElement["ConfigFolder"].InnerText = sFolder;
            foreach (XmlElement el in hubDoc.SelectNodes("//Port/SocketId")) { el.InnerText = "0"; }
            Hub hub = new Hub(hubDoc.DocumentElement);
            hub.Start();

            // The shipped settings, pointed at it.
            XmlDocument doc = new XmlDocument();
            doc.Load(Shipped("HubConfig.xml"));
            doc.SelectSingleNode("//ManagementPort/SocketId").InnerText = hub.ManagementSocket.ToString();
            doc.SelectSingleNode("//AlarmPort/SocketId").InnerText = hub.FindListener("Alarms").m_nSocket.ToString();
            doc.SelectSingleNode("//MonitorPort/SocketId").InnerText = hub.FindListener("Monitor").m_nSocket.ToString();
            // SelectSingleNode returns only the first Port element, and that one is pointed at the
            // third listener.
            doc.SelectSingleNode("//Port/SocketId").InnerText = hub.FindListener("Lodestar").m_nSocket.ToString();
            string sFile = Path.Combine(sFolder, "HubConfig.xml");
            doc.Save(sFile);

            HubConfig.Program p = new HubConfig.Program(sFile);
            // The results of Start arrive on other threads, so the assertions below poll with
            // WaitFor instead of checking at once.
            p.Start();
            try
            {
                // The hub's configuration arrives, and the monitor telegrams build the proxy's tree.
                Assert.True(HubLinkStandIn.WaitFor(() => HubConfigMain.GetConfig().m_Ports.Count == 3));
                Assert.True(HubLinkStandIn.WaitFor(() => p.m_Proxy.GetJobUIDTree().FindNodesByName("Attitude").Count == 1));
                ObservationUIDNode roll = p.m_Proxy.GetJobUIDTree().FindNodesByName("Roll").Cast<ObservationUIDNode>().Single();

                Graph graph = new Graph();
                graph.SetXAxisTimeBased();
                graph.Subscribe(p.m_Proxy);
                // The channel is identified by the Roll node's source UID, type and subtype, with
                // null passed as the last argument.
                graph.AddTimeChannelToNewStackingYAxis(new ObservationSubscriptionSource(roll.SourceUID, roll.ObservationType, roll.ObservationSubType, null));
                GraphObservation go = graph.GetGraphObservationsForYAxis(graph.YAxes[0].Name).Single();
                // Graph hands values to its window thread: pump it.
                FormTyping.Pump(() => go.PlottedPoints.Count >= 10, 10000);
                Assert.True(go.PlottedPoints.Count >= 10);
                // The stand-in's Roll is the second field: 2 sin(...), so it is not a copy of Pitch.
                Assert.Contains(go.PlottedPoints.Cast<TimePlotPoint>(), pt => Math.Abs(pt.YValue) > 1.0);

                // Alarm telegrams are logged.
                p.m_Alarm.SendCmd("overheat");
                // The log must hold a line that starts with the alarm prefix and contains the text
                // that was sent.
                Assert.True(HubLinkStandIn.WaitFor(() => ((HubLinkReport)GenericPage.s_Report).m_Lines.Any(s => s.StartsWith("Alarm: ") && s.Contains("overheat"))));

                // Closing writes the settings back.
                p.Save();
                XmlDocument saved = new XmlDocument();
                saved.Load(sFile);
                Assert.Equal(hub.ManagementSocket.ToString(), saved.SelectSingleNode("//ManagementPort/SocketId").InnerText);
                // Save writes two Telegram elements and a ViewMap directly under Settings, besides
                // the port sockets.
                Assert.Equal(2, saved.SelectNodes("/Settings/Telegram").Count);
                Assert.NotNull(saved.SelectSingleNode("/Settings/ViewMap"));
            }
            finally
            {
                // The program stops before the hub, and the folder is deleted even when an
                // assertion fails.
                p.Stop();
                hub.Stop();
                Directory.Delete(sFolder, true);
            }
        }

        [Fact]
        public void TheWindowStartsTheLinksWhereAReportFromAnotherThreadReachesTheLogOnTheWindowsThread()
        {
            string sFolder = NewStart();
            // No hub: every link of the shipped settings points at a closed socket.
            string sSocket = HubRepointTests.FreeSocket().ToString();
            XmlDocument doc = new XmlDocument();
            doc.Load(Shipped("HubConfig.xml"));
            foreach (XmlElement el in doc.SelectNodes("//SocketId")) { el.InnerText = sSocket; }
            string sFile = Path.Combine(sFolder, "HubConfig.xml");
            doc.Save(sFile);

            HubConfig.MainForm form = new HubConfig.MainForm(new HubConfig.Program(sFile));
            // m_Log is private, so reflection fetches the TextBox that the form writes its log
            // into.
            TextBox log = (TextBox)typeof(HubConfig.MainForm).GetField("m_Log", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            List<Thread> writers = new List<Thread>();
            // Every text change records the thread that made it. All of them must turn out to be
            // the test thread, which owns the form.
            log.TextChanged += (s, e) =>
            {
                lock (writers) { writers.Add(Thread.CurrentThread); }
                // The first line is written while Program.Start runs: a link reports from its own thread then.
                if (writers.Count == 1)
                {
                    // The new thread is joined for at most five seconds, and its line must still
                    // reach the log through the window's thread.
                    Thread link = new Thread(() => form.LogMsg("Report from a link"));
                    link.Start();
                    link.Join(5000);
                }
            };
            try
            {
                form.Show();
                // Pumping continues until both the other thread's line and a Failed line show in
                // the log.
                FormTyping.Pump(() => log.Text.Contains("Report from a link") && log.Text.Contains("Failed"), 10000);
                Assert.Contains("Report from a link", log.Text);
                Assert.Contains("Failed", log.Text);
                lock (writers) { Assert.All(writers, t => Assert.Same(Thread.CurrentThread, t)); }
            }
            finally
            {
                form.Close();
                Directory.Delete(sFolder, true);
            }
        }
    }
}
