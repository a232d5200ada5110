/*
 * Reads the three port settings classes from one shared XML element. An empty element makes each
 * class fall back to its own default socket. Each class then writes itself under a Settings root
 * by its s_ConfigId, and finally copies details from another port config through UpdateDetails.
 */
using System.Net;
using System.Xml;
using FeedPages;
using Xunit;

namespace Ixmebex.Tests
{
    public class PortCfgTests
    {
        [Fact]
        public void PortSettingsReadWriteDefaultAndUpdate()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Cfg><A><IpAddress>127.0.0.1</IpAddress><SocketId>5100</SocketId></A><Empty/></Cfg>");
            XmlElement el = (XmlElement)doc.DocumentElement["A"];
            XmlElement empty = (XmlElement)doc.DocumentElement["Empty"];

            ManagementPortCfg m = new ManagementPortCfg(el);
            AlarmPortCfg a = new AlarmPortCfg(el);
            MonitorPortCfg mo = new MonitorPortCfg(el);
            Assert.Equal(IPAddress.Loopback, m.GetIpAddress());
            Assert.Equal(5100u, a.GetSocketId());
            Assert.Equal(5100u, mo.GetSocketId());
            // An empty element gives each class a different default socket: 4001 for management,
            // 4004 for alarm and 4002 for monitor.
            Assert.Equal(4001u, new ManagementPortCfg(empty).GetSocketId());
            Assert.Equal(4004u, new AlarmPortCfg(empty).GetSocketId());
            Assert.Equal(4002u, new MonitorPortCfg(empty).GetSocketId());

            XmlDocument outDoc = new XmlDocument();
            XmlElement root = outDoc.CreateElement("Settings");
            outDoc.AppendChild(root);
            // Each SetConfig appends under root an element named by that class's s_ConfigId, and
            // the reads below find it through that name.
            m.SetConfig(outDoc, root);
            a.SetConfig(outDoc, root);
            mo.SetConfig(outDoc, root);
            Assert.Equal(5100u, new ManagementPortCfg(root[ManagementPortCfg.s_ConfigId]).GetSocketId());
            Assert.Equal("127.0.0.1 5100", new AlarmPortCfg(root[AlarmPortCfg.s_ConfigId]).ToString());
            Assert.Equal("127.0.0.1 5100", new MonitorPortCfg(root[MonitorPortCfg.s_ConfigId]).ToString());

            MonitorPortCfg other = new MonitorPortCfg("127.0.0.2", 5200);
            // UpdateDetails returns true when the address or socket actually changed.
            Assert.True(m.UpdateDetails(other));
            Assert.True(a.UpdateDetails(other));
            // The same details a second time change nothing, so it returns false.
            Assert.False(a.UpdateDetails(other));
            Assert.Equal("127.0.0.2 5200", a.ToString());
            Assert.Equal(IPAddress.Parse("127.0.0.2"), m.GetIpAddress());
            Assert.Equal(5200u, m.GetSocketId());
        }
    }
}
