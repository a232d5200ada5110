using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using FeedPages;
using HubStandIn;
using PageInterfaces;

namespace Ixmebex.Tests
{
    /// <summary>
    /// Report that keeps every line logged.
    /// </summary>
    public class HubLinkReport : IReport
    {
        public ConcurrentQueue<string> m_Lines = new ConcurrentQueue<string>();
        public void LogMsg(string sMsg) { m_Lines.Enqueue(sMsg); }
    }

    /// <summary>
    /// Starts the hub stand-in in this process on free sockets of 127.0.0.1, with a Lodestar, an
    /// Alarms, a Monitor and a Nsh-wrapped Lodestar port and one pipe; Dispose stops it.
    /// </summary>
    public sealed class HubLinkStandIn : IDisposable
    {
        public Hub m_Hub;
        public string m_sFolder;

        public HubLinkStandIn(int nReplyChunk = 0)
        {
            GenericPage.s_Report = new HubLinkReport();
            // Each test starts with a hub configuration of its own, so no port of another test hears it.
            typeof(HubConfigMain).GetField("s_Config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            m_sFolder = Path.Combine(Path.GetTempPath(), "hubstandin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_sFolder);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(string.Format(@"<HubStandIn><ManagementPort>0</ManagementPort><ConfigFolder>{0}</ConfigFolder>
                <MonitorPeriod>100</MonitorPeriod><ReplyChunk>{1}</ReplyChunk>
                <HubConfig><LogPath></LogPath>{2}{3}{4}{5}
                <Pipe><Id>1</Id><Name>Instrument</Name><InPort>1</InPort><OutPort>3</OutPort><Enabled>True</Enabled></Pipe></HubConfig>
                <Instrument><Setting Name=""ver"">1</Setting></Instrument></HubStandIn>", m_sFolder, nReplyChunk,
                Port(1, "Lodestar", "Lodestar"), Port(2, "Alarms", "A5Wrapper"), Port(3, "Monitor", "Monitored"), Port(4, "LodestarNsh", "Lodestar, Nsh")));
            m_Hub = new Hub(doc.DocumentElement);
            m_Hub.Start();
        }

        private static string Port(int nId, string sName, string sFormat)
        {
            return string.Format("<Port><Id>{0}</Id><Type>NetServer</Type><Name>{1}</Name><Format>{2}</Format><Connected>True</Connected><IpAddress>127.0.0.1</IpAddress><SocketId>0</SocketId></Port>", nId, sName, sFormat);
        }

        /// <summary>
        /// The stand-in's Port element named sName, copied, renamed sAs when given.
        /// </summary>
        public XmlElement PortElement(string sName, string sAs = null)
        {
            lock (m_Hub.m_Config)
            {
                XmlElement el = (XmlElement)m_Hub.m_Config.DocumentElement.SelectSingleNode(string.Format("Port[Name='{0}']", sName)).Clone();
                if (sAs != null) { el["Name"].InnerText = sAs; }
                return el;
            }
        }

        /// <summary>
        /// The texts the stand-in's link sName received, in order.
        /// </summary>
        public string[] Received(string sName)
        {
            lock (m_Hub.m_Received)
            {
                return m_Hub.m_Received.Where(s => s.StartsWith(sName + " [")).Select(s => s.Substring(s.IndexOf("]: ") + 3)).ToArray();
            }
        }

        public static bool WaitFor(Func<bool> cond, int nMs = 5000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(nMs);
            while (!cond())
            {
                if (DateTime.UtcNow > end) { return false; }
                Thread.Sleep(50);
            }
            return true;
        }

        public void Dispose()
        {
            if (!m_Hub.m_Stopped.WaitOne(0)) { m_Hub.Stop(); }
            try { Directory.Delete(m_sFolder, true); } catch (IOException) { }
        }
    }
}
