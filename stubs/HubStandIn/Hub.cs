/*
 * Builds a set of local links from one settings element. Start opens the management listener, then
 * ApplyListeners opens one Listener per NetServer port of the held configuration, and a timer
 * calls SendMonitor every MonitorPeriod milliseconds to broadcast sine-valued doubles to each
 * monitored listener. Listeners pass what they read to Receive, which answers by format:
 * management text goes to Manage, which edits m_Config and reapplies listeners; instrument lines
 * go to Instrument, which updates m_Instrument values and splits its reply into ReplyChunk-sized
 * sends. m_Config is the lock for both the configuration and m_Ports, while Log appends to
 * m_Received under that list's own lock. Start must run before ManagementSocket or Stop, which use
 * fields Start sets; Stop disposes the timer and listeners, then sets m_Stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using HubComms;
using Ixmebex.HubHelper;

namespace HubStandIn
{
    /// <summary>
    /// STAND-IN for the hub (a server that commands other machines) and the instrument behind it,
    /// neither of which is rebuilt here: a plain program that lets the client's links run on this
    /// machine. On 127.0.0.1 only, it answers:
    /// - the management link (its own socket): each command with the XML reply the client's
    ///   HubConfigMain.ProcessXml reads, from the ports and pipes it holds and changes;
    /// - each NetServer port of its configuration, by format: Lodestar = the instrument's command
    ///   line ("ok\r\n" and the prompt for each command, command mode on DLE "cmd", bootloader mode
    ///   on SI "son", out on ESC; Nsh = Nsh-wrapped), A5Wrapper = alarms (an alarm telegram for each
    ///   command), Monitored = monitor telegrams (one little-endian double per field of each
    ///   telegram of its settings, sine waves over time).
    /// </summary>
    public class Hub
    {
        public const string c_Prompt = "C:/>";

        public ManualResetEvent m_Stopped = new ManualResetEvent(false);
        /// <summary>
        /// Everything the links received, one line each, newest last.
        /// </summary>
        public List<string> m_Received = new List<string>();
        public bool m_bEcho;
        public XmlDocument m_Config = new XmlDocument();

        private XmlElement m_Settings;
        private string m_sFolder;
        private string m_sCfgFile;
        private int m_nReplyChunk;
        private int m_nLogged;
        private Listener m_Management;
        private Dictionary<string, Listener> m_Ports = new Dictionary<string, Listener>();
        private Dictionary<string, string> m_Instrument = new Dictionary<string, string>();
        private Timer m_Monitor;
        private DateTime m_Start = DateTime.UtcNow;

        public Hub(XmlElement settings)
        {
            m_Settings = settings;
            m_sFolder = XmlHelper.GetXmlString(settings, "ConfigFolder", ".");
            m_sCfgFile = XmlHelper.GetXmlString(settings, "ConfigFile", "hub.xml");
            m_nReplyChunk = Convert.ToInt32(XmlHelper.GetXmlString(settings, "ReplyChunk", "0"));
            m_Config.AppendChild(m_Config.ImportNode(settings["HubConfig"], true));
            foreach (XmlElement el in settings.SelectNodes("Instrument/Setting"))
            {
                m_Instrument[el.GetAttribute("Name")] = el.InnerText;
            }
        }

        public int ManagementSocket { get { return m_Management.m_nSocket; } }

        public void Start()
        {
            m_Management = new Listener(this, "Management", StreamFormat.Management,
                Convert.ToInt32(XmlHelper.GetXmlString(m_Settings, "ManagementPort", "4001")));
            Log(string.Format("Management: listening on 127.0.0.1:{0}", m_Management.m_nSocket));
            lock (m_Config) { ApplyListeners(); }
            int nPeriod = Convert.ToInt32(XmlHelper.GetXmlString(m_Settings, "MonitorPeriod", "200"));
            m_Monitor = new Timer(SendMonitor, null, nPeriod, nPeriod);
        }

        public void Stop()
        {
            m_Monitor.Dispose();
            m_Management.Stop();
            lock (m_Config)
            {
                foreach (Listener l in m_Ports.Values) { l.Stop(); }
                m_Ports.Clear();
            }
            Log("Stopped");
            m_Stopped.Set();
        }

        /// <summary>
        /// The listener of the port named sName, or null.
        /// </summary>
        public Listener FindListener(string sName)
        {
            lock (m_Config) { return m_Ports.Values.FirstOrDefault(l => l.m_sName == sName); }
        }

        public void Log(string sMsg)
        {
            lock (m_Received) { m_Received.Add(sMsg); }
            if (m_bEcho) { Console.WriteLine(sMsg); }
        }

        /// <summary>
        /// A telegram (or a mode sequence written straight) from a client of listener l.
        /// </summary>
        public void Receive(Listener l, Session s, TelegramUid tag, byte[] data)
        {
            string sText = Encoding.ASCII.GetString(data);
            Log(string.Format("{0} [{1}]: {2}", l.m_sName, tag, sText.Replace("\r", "\\r").Replace("\n", "\\n")));
            if (l == m_Management)
            {
                XmlElement reply = Manage(sText);
                s.Send(tag, Encoding.ASCII.GetBytes(reply.OuterXml));
                if (sText.Trim() == "EXIT") { new Thread(Stop).Start(); }
            }
            else if (l.IsType(StreamFormat.Lodestar))
            {
                Instrument(l, s, tag, data, sText);
            }
            else if (l.IsType(StreamFormat.A5Wrapper))
            {
                XmlDocument doc = new XmlDocument();
                XmlElement alarm = doc.CreateElement("Alarm");
                XmlHelper.SetXmlString(doc, alarm, "Text", sText.TrimEnd('\r', '\n'));
                XmlHelper.SetXmlString(doc, alarm, "Time", DateTime.UtcNow.ToString("o"));
                s.Send(tag, Encoding.ASCII.GetBytes(alarm.OuterXml));
            }
        }

        private void Instrument(Listener l, Session s, TelegramUid tag, byte[] data, string sText)
        {
            StringBuilder reply = new StringBuilder();
            if (Session.IsCommandSeq(data))
            {
                l.m_bCommandMode = true;
                l.m_bBootLoader = false;
                reply.Append("ok\r\n" + c_Prompt);
            }
            else if (Session.IsBootLoaderSeq(data))
            {
                l.m_bBootLoader = true;
                l.m_bCommandMode = false;
                reply.Append("ok\r\n" + c_Prompt);
            }
            else if (Session.IsEscape(data))
            {
                l.m_bCommandMode = false;
                l.m_bBootLoader = false;
                reply.Append("ok\r\n");
            }
            else
            {
                if (sText.EndsWith("\r\n")) { sText = sText.Substring(0, sText.Length - 2); }
                foreach (string sLine in sText.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                {
                    if (l.m_nRepliesToDrop > 0) { l.m_nRepliesToDrop--; continue; }
                    string[] words = sLine.Split(new char[] { ' ' }, 2);
                    string sValue;
                    if (sLine.StartsWith("?") && m_Instrument.TryGetValue(sLine.Substring(1), out sValue))
                    {
                        reply.Append(sLine + " " + sValue + "\r\n");
                    }
                    else if (words.Length == 2 && m_Instrument.ContainsKey(words[0]))
                    {
                        m_Instrument[words[0]] = words[1];
                    }
                    reply.Append("ok\r\n" + c_Prompt);
                }
            }
            string sReply = reply.ToString();
            int nChunk = m_nReplyChunk > 0 ? m_nReplyChunk : Math.Max(sReply.Length, 1);
            for (int i = 0; i < sReply.Length; i += nChunk)
            {
                s.Send(tag, Encoding.ASCII.GetBytes(sReply.Substring(i, Math.Min(nChunk, sReply.Length - i))));
            }
        }

        private void SendMonitor(object state)
        {
            double t = (DateTime.UtcNow - m_Start).TotalSeconds;
            List<Listener> monitors;
            lock (m_Config) { monitors = m_Ports.Values.Where(l => l.IsType(StreamFormat.Monitored)).ToList(); }
            int k = 0;
            foreach (XmlElement el in m_Settings.SelectNodes("Monitor/Telegram"))
            {
                TelegramUid tag = new TelegramUid(Convert.ToByte(XmlHelper.GetXmlString(el, "LeverArm", "0")), Convert.ToByte(XmlHelper.GetXmlString(el, "Id", "0")));
                int nFields = XmlHelper.GetXmlString(el, "SubTypes", "").Split(',').Length;
                List<byte> payload = new List<byte>();
                for (int i = 0; i < nFields; i++)
                {
                    double d = (i + 1) * Math.Sin(2 * Math.PI * t / (10 + k) + i);
                    byte[] b = BitConverter.GetBytes(d);
                    if (!BitConverter.IsLittleEndian) { Array.Reverse(b); }
                    payload.AddRange(b);
                }
                foreach (Listener l in monitors) { l.Broadcast(tag, payload.ToArray()); }
                k++;
            }
        }

        /// <summary>
        /// Opens a listener for each NetServer port with a link format, moves one whose socket
        /// changed and closes those whose port went. A socket of 0 takes a free one, written back.
        /// Called with m_Config locked.
        /// </summary>
        private void ApplyListeners()
        {
            HashSet<string> seen = new HashSet<string>();
            foreach (XmlElement el in m_Config.DocumentElement.SelectNodes("Port[Type='NetServer']"))
            {
                StreamFormat sf = (StreamFormat)Enum.Parse(typeof(StreamFormat), XmlHelper.GetXmlString(el, "Format", "None"));
                if ((sf & (StreamFormat.Lodestar | StreamFormat.A5Wrapper | StreamFormat.Monitored)) == 0) { continue; }
                string sId = XmlHelper.GetXmlString(el, "Id", "0");
                int nSocket = Convert.ToInt32(XmlHelper.GetXmlString(el, "SocketId", "0"));
                string sName = XmlHelper.GetXmlString(el, "Name", "");
                seen.Add(sId);
                Listener l;
                if (m_Ports.TryGetValue(sId, out l))
                {
                    if ((nSocket == 0 || l.m_nSocket == nSocket) && l.m_Format == sf) { l.m_sName = sName; continue; }
                    l.Stop();
                }
                try
                {
                    l = new Listener(this, sName, sf, nSocket);
                }
                catch (Exception e)
                {
                    m_Ports.Remove(sId);
                    Log(string.Format("{0}: cannot listen on {1}: {2}", sName, nSocket, e.Message));
                    continue;
                }
                m_Ports[sId] = l;
                SetChild(el, "SocketId", l.m_nSocket.ToString());
                Log(string.Format("{0} ({1}): listening on 127.0.0.1:{2}", sName, sf, l.m_nSocket));
            }
            foreach (string sId in m_Ports.Keys.Where(k => !seen.Contains(k)).ToList())
            {
                m_Ports[sId].Stop();
                m_Ports.Remove(sId);
            }
        }

        private static void SetChild(XmlElement el, string sName, string sValue)
        {
            XmlElement c = el[sName];
            if (c == null) { c = el.OwnerDocument.CreateElement(sName); el.AppendChild(c); }
            c.InnerText = sValue;
        }

        /// <summary>
        /// Carries out one management command ("Name Key=Value;Key=Value") and gives its reply.
        /// </summary>
        public XmlElement Manage(string sCmd)
        {
            string[] parts = sCmd.Trim().Split(new char[] { ' ' }, 2);
            Dictionary<string, string> args = new Dictionary<string, string>();
            if (parts.Length > 1)
            {
                foreach (string sArg in parts[1].Split(';'))
                {
                    string[] kv = sArg.Split(new char[] { '=' }, 2);
                    args[kv[0]] = kv.Length > 1 ? kv[1] : "";
                }
            }
            lock (m_Config)
            {
                XmlDocument doc = new XmlDocument();
                XmlElement reply = doc.CreateElement("Reply");
                reply.SetAttribute("Cmd", parts[0]);
                reply.SetAttribute("Result", "ok");
                XmlElement root = m_Config.DocumentElement;
                XmlElement el = null;
                string sId;
                args.TryGetValue("Id", out sId);
                switch (parts[0])
                {
                    case "GTCF":
                        return (XmlElement)doc.ImportNode(root, true);
                    case "GTST":
                        XmlElement status = doc.CreateElement("HubStatus");
                        foreach (XmlElement p in root.SelectNodes("Port"))
                        {
                            XmlElement ps = doc.CreateElement("Port");
                            status.AppendChild(ps);
                            XmlHelper.SetXmlString(doc, ps, "Id", XmlHelper.GetXmlString(p, "Id", ""));
                            XmlHelper.SetXmlString(doc, ps, "Connected", XmlHelper.GetXmlString(p, "Connected", "False"));
                        }
                        return status;
                    case "ListSerial":
                        return List(doc, "SerialList", "Port", SerialPort.GetPortNames());
                    case "ListFiles":
                        return List(doc, "FileList", "File", Directory.GetFiles(m_sFolder, "*.xml").Select(f => Path.GetFileName(f)));
                    case "NewPort":
                    case "NewPipe":
                        string sKind = parts[0].Substring(3);
                        el = m_Config.CreateElement(sKind);
                        sId = (root.SelectNodes(sKind + "/Id").Cast<XmlNode>().Select(n => Convert.ToInt32(n.InnerText)).DefaultIfEmpty(0).Max() + 1).ToString();
                        SetChild(el, "Id", sId);
                        if (sKind == "Port")
                        {
                            SetChild(el, "Logging", "False");
                            SetChild(el, "Connected", "False");
                        }
                        else
                        {
                            SetChild(el, "Enabled", "True");
                        }
                        root.AppendChild(el);
                        reply.SetAttribute("Id", sId);
                        break;
                    case "ConfigPort": case "DeletePort": case "ConnectPort": case "DisconnectPort": case "CfgPortLogging":
                        el = (XmlElement)root.SelectSingleNode(string.Format("Port[Id='{0}']", sId));
                        break;
                    case "ConfigPipe": case "DeletePipe": case "EnablePipe": case "DisablePipe":
                        el = (XmlElement)root.SelectSingleNode(string.Format("Pipe[Id='{0}']", sId));
                        break;
                    case "ConfigLogging":
                        el = root;
                        break;
                    case "FlushLogs":
                        string sPath = XmlHelper.GetXmlString(root, "LogPath", "");
                        if (sPath.Length > 0)
                        {
                            lock (m_Received)
                            {
                                File.AppendAllLines(Path.Combine(sPath, "HubStandIn.log"), m_Received.Skip(m_nLogged));
                                m_nLogged = m_Received.Count;
                            }
                        }
                        return reply;
                    case "SaveCfgNew":
                        m_sCfgFile = Path.GetFileName(args["File"]);
                        m_Config.Save(Path.Combine(m_sFolder, m_sCfgFile));
                        return reply;
                    case "SaveCfg":
                        m_Config.Save(Path.Combine(m_sFolder, m_sCfgFile));
                        return reply;
                    case "LoadCfg":
                        string sFile = Path.Combine(m_sFolder, Path.GetFileName(args["File"]));
                        if (!File.Exists(sFile)) { break; }
                        m_sCfgFile = Path.GetFileName(sFile);
                        m_Config.Load(sFile);
                        ApplyListeners();
                        return reply;
                    case "EXIT":
                        return reply;
                }
                if (el == null)
                {
                    reply.SetAttribute("Result", "error");
                    return reply;
                }
                switch (parts[0])
                {
                    case "DeletePort": case "DeletePipe": root.RemoveChild(el); break;
                    case "ConnectPort": SetChild(el, "Connected", "True"); break;
                    case "DisconnectPort": SetChild(el, "Connected", "False"); break;
                    case "EnablePipe": SetChild(el, "Enabled", "True"); break;
                    case "DisablePipe": SetChild(el, "Enabled", "False"); break;
                    default:
                        foreach (KeyValuePair<string, string> kv in args)
                        {
                            if (kv.Key != "Id") { SetChild(el, kv.Key, kv.Value); }
                        }
                        break;
                }
                ApplyListeners();
                return reply;
            }
        }

        private static XmlElement List(XmlDocument doc, string sName, string sItem, IEnumerable<string> items)
        {
            XmlElement list = doc.CreateElement(sName);
            foreach (string s in items)
            {
                XmlElement i = doc.CreateElement(sItem);
                i.InnerText = s;
                list.AppendChild(i);
            }
            return list;
        }
    }
}
