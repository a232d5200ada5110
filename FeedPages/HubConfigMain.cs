/*
 * Keeps one shared copy of the hub's ports, pipes, serial list and file list, and rebuilds it from
 * the XML replies passed to ProcessXml, which dispatches on the element name. A HubConfig reply
 * builds fresh port and pipe lists and swaps them in under the object's lock. It then compares the
 * ports named "Lodestar" and "Alarms" with the previous list and calls that name's subscribers
 * with the new NetServer. HubStatus replies only update the Connected flag of ports already held,
 * so a status that arrives before any configuration changes nothing. Any other reply is logged
 * through GenericPage.s_Report, which must be set before such a reply arrives.
 */
using System.Collections.Generic;
using System.Xml;
using HubConfig;
using PageInterfaces;

namespace FeedPages
{
    /// <summary>
    /// The hub's configuration as the program holds it, from the management replies ProcessXml is
    /// handed: HubConfig (ports and pipes), HubStatus (which ports are connected), SerialList,
    /// FileList and Reply (logged). When a configuration shows the hub's "Lodestar" or "Alarms"
    /// server port new or moved, that port's subscribers are told.
    /// </summary>
    public class HubConfigMain
    {
        public delegate void PortChangedHandler(NetServer nc);

        /// <summary>
        /// Created on the first call to GetConfig; every later caller gets this same instance.
        /// </summary>
        private static HubConfigMain s_Config = null;

        public List<PortConfig> m_Ports = new List<PortConfig>();
        public List<PipeConfig> m_Pipes = new List<PipeConfig>();
        public List<string> m_SerialList = new List<string>();
        public List<string> m_FileList = new List<string>();

        /// <summary>
        /// ApplyConfig calls these subscribers with the NetServer named "Lodestar" when that port
        /// is new or has moved; m_AlarmPortEvent does the same for "Alarms".
        /// </summary>
        private event PortChangedHandler m_LodestarEvent;
        private event PortChangedHandler m_AlarmPortEvent;

        public static HubConfigMain GetConfig()
        {
            if (s_Config == null) { s_Config = new HubConfigMain(); }
            return s_Config;
        }

        public void SubscribeToLodestar(PortChangedHandler ev) { m_LodestarEvent += ev; }
        public void UnsubscribeToLodestar(PortChangedHandler ev) { m_LodestarEvent -= ev; }
        public void SubscribeToAlarmPort(PortChangedHandler ev) { m_AlarmPortEvent += ev; }
        public void UnsubscribeToAlarmPort(PortChangedHandler ev) { m_AlarmPortEvent -= ev; }

        public PipeConfig FindPipeFromId(ushort nId)
        {
            // Returns null when no pipe has that id. The lock keeps the search from running while
            // ApplyConfig swaps the list.
            lock (this) { return m_Pipes.Find(p => p.Id == nId); }
        }

        public void ProcessXml(XmlElement el)
        {
            switch (el.Name)
            {
                case "HubConfig":
                    ApplyConfig(el);
                    break;
                case "HubStatus":
                    lock (this)
                    {
                        foreach (XmlElement pel in el.SelectNodes("Port"))
                        {
                            // The port's Id is compared as text with the reply's Id child, so "3"
                            // finds port 3 but "03" finds nothing. A status for an unknown port is
                            // ignored.
                            PortConfig pc = m_Ports.Find(p => p.Id.ToString() == XmlHelperText(pel, "Id"));
                            // Connected becomes true only for "true" in any letter case; a missing
                            // child reads as "" and clears the flag.
                            if (pc != null) { pc.Connected = string.Equals(XmlHelperText(pel, "Connected"), "true", System.StringComparison.OrdinalIgnoreCase); }
                        }
                    }
                    break;
                case "SerialList":
                    // Each child's inner text becomes one entry, and the whole list is replaced
                    // rather than merged.
                    m_SerialList = ChildTexts(el);
                    break;
                case "FileList":
                    m_FileList = ChildTexts(el);
                    break;
                default:
                    GenericPage.s_Report.LogMsg(string.Format("Hub: {0}", el.OuterXml));
                    break;
            }
        }

        private void ApplyConfig(XmlElement el)
        {
            List<PortConfig> ports = new List<PortConfig>();
            List<PipeConfig> pipes = new List<PipeConfig>();
            // Both lists are built before the lock is taken, so an element that fails to parse
            // throws here and the current configuration stays in place.
            foreach (XmlElement pel in el.SelectNodes(PortConfig.s_ConfigId)) { ports.Add(PortConfig.Create(pel)); }
            foreach (XmlElement pel in el.SelectNodes(PipeConfig.s_ConfigId)) { pipes.Add(new PipeConfig(pel)); }
            List<PortConfig> old;
            lock (this)
            {
                old = m_Ports;
                m_Ports = ports;
                m_Pipes = pipes;
            }
            // The previous port list was kept so the comparison sees what was there before this
            // reply. Subscribers run after the lock is released, on the caller's thread.
            FireIfMoved(old, ports, "Lodestar", m_LodestarEvent);
            FireIfMoved(old, ports, "Alarms", m_AlarmPortEvent);
        }

        private static void FireIfMoved(List<PortConfig> old, List<PortConfig> ports, string sName, PortChangedHandler ev)
        {
            NetServer ns = ports.Find(p => p.Name == sName) as NetServer;
            NetServer was = old.Find(p => p.Name == sName) as NetServer;
            // This fires when the named port is now a NetServer and either was not one before, or
            // its socket id or IP address has changed. For example, "Alarms" moving from socket
            // 5000 to 5001 fires, while a reply repeating 5000 on the same address does not. A
            // named port that has disappeared fires nothing.
            if (ns != null && ev != null &&
                (was == null || was.GetSocketId() != ns.GetSocketId() || !was.GetIpAddress().Equals(ns.GetIpAddress())))
            {
                ev(ns);
            }
        }

        private static string XmlHelperText(XmlElement el, string sName)
        {
            return Ixmebex.HubHelper.XmlHelper.GetXmlString(el, sName, "");
        }

        private static List<string> ChildTexts(XmlElement el)
        {
            List<string> l = new List<string>();
            foreach (XmlNode n in el.ChildNodes) { l.Add(n.InnerText); }
            return l;
        }
    }
}
