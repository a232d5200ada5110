/*
 * Checks that hub links follow socket changes. UpdatePortCfg on a LodestarPort drops the
 * connection only when the socket id actually changes, and the following Connect uses the new id.
 * When the hub moves its Lodestar and Alarms listeners, the next management GetConfig rewrites the
 * socket ids held by the Lodestar and alarm configs, so reconnecting reaches the moved listeners.
 * FreeSocket and ManagementCfg are also used by HubManagementTests.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using FeedPages;
using HubConfig;
using InsHubCmd;
using Ixmebex.Communication;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("HubLinks")]
    public class HubRepointTests
    {
        /// <summary>
        /// Binding to port 0 lets the system choose an unused loopback port; the listener is
        /// stopped before returning, so the number is free at that moment but not reserved.
        /// </summary>
        internal static int FreeSocket()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int n = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return n;
        }

        public static ManagementPortCfg ManagementCfg(HubLinkStandIn h)
        {
            XmlDocument doc = new XmlDocument();
            // The management config points at loopback and at the hub's management socket.
            doc.LoadXml(string.Format("<ManagementPort><IpAddress>127.0.0.1</IpAddress><SocketId>{0}</SocketId></ManagementPort>", h.m_Hub.ManagementSocket));
            return new ManagementPortCfg(doc.DocumentElement);
        }

        [Fact]
        public void NewSocketDisconnectsAndHubPortChangeReachesThePorts()
        {
            using (HubLinkStandIn h = new HubLinkStandIn())
            {
                LodestarPort p = LodestarPort.NewPort(new NetServer(h.PortElement("Lodestar")));
                AlarmPortCfg alarmCfg = new AlarmPortCfg("127.0.0.1", Convert.ToUInt32(h.PortElement("Alarms")["SocketId"].InnerText));
                AlarmPort a = new AlarmPort(alarmCfg);
                ManagementPort m = new ManagementPort(ManagementCfg(h));
                // s_Config is the config the Lodestar link connects with; nLodestar keeps its
                // original socket so the test can switch back to it.
                INetClient lodestarCfg = (INetClient)LodestarPort.s_Config;
                uint nLodestar = lodestarCfg.GetSocketId();
                try
                {
                    p.Connect();
                    Assert.True(HubLinkStandIn.WaitFor(() => p.GetStatus() == ConnectionStatus.Connected));

                    // The same socket leaves the link up; another one drops it and the next Connect uses it.
                    p.UpdatePortCfg(IPAddress.Loopback, nLodestar);
                    Assert.Equal(ConnectionStatus.Connected, p.GetStatus());
                    uint nNsh = Convert.ToUInt32(h.PortElement("LodestarNsh")["SocketId"].InnerText);
                    p.UpdatePortCfg(IPAddress.Loopback, nNsh);
                    Assert.NotEqual(ConnectionStatus.Connected, p.GetStatus());
                    p.Connect();
                    // The hub recording a client on its LodestarNsh listener confirms that Connect
                    // used the new socket.
                    Assert.True(HubLinkStandIn.WaitFor(() => h.m_Hub.m_Received.Contains("LodestarNsh: client connected")));
                    p.UpdatePortCfg(IPAddress.Loopback, nLodestar);
                    p.Connect();
                    a.Connect();
                    Assert.True(HubLinkStandIn.WaitFor(() => p.GetStatus() == ConnectionStatus.Connected && a.GetStatus() == ConnectionStatus.Connected));

                    // The hub moves its Lodestar and Alarms ports; its next configuration re-points the links.
                    m.GetConfig(null);
                    Assert.True(HubLinkStandIn.WaitFor(() => HubConfigMain.GetConfig().m_Ports.Count == 4));
                    int nNewLodestar = FreeSocket();
                    int nNewAlarms = FreeSocket();
                    // Port ids 1 and 2 are the hub's Lodestar and Alarms ports.
                    cfgParamsBase c1 = new cfgParamsBase(1);
                    c1.Set("SocketId", nNewLodestar.ToString());
                    m.ConfigPort(c1, null);
                    cfgParamsBase c2 = new cfgParamsBase(2);
                    c2.Set("SocketId", nNewAlarms.ToString());
                    m.ConfigPort(c2, null);
                    m.GetConfig(null);
                    // The links are not re-pointed until a fresh configuration arrives; even then
                    // they do not reconnect by themselves, which is why Connect is called again
                    // below.
                    Assert.True(HubLinkStandIn.WaitFor(() => lodestarCfg.GetSocketId() == nNewLodestar && alarmCfg.GetSocketId() == nNewAlarms));
                    p.Connect();
                    a.Connect();
                    Assert.True(HubLinkStandIn.WaitFor(() => p.GetStatus() == ConnectionStatus.Connected && a.GetStatus() == ConnectionStatus.Connected));
                    p.SendCmd("after move");
                    a.SendCmd("alarm after move");
                    // Each moved listener receives exactly one message, so no traffic went to the
                    // old sockets.
                    Assert.True(HubLinkStandIn.WaitFor(() => h.Received("Lodestar").Length == 1 && h.Received("Alarms").Length == 1));
                    // The hub's Lodestar listener now sits on the new port.
                    Assert.Equal(nNewLodestar, h.m_Hub.FindListener("Lodestar").m_nSocket);
                }
                finally
                {
                    // All three links are closed even when an assert fails.
                    p.Disconnect();
                    a.Disconnect();
                    m.Disconnect();
                }
            }
        }
    }
}
