using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using A5Wrapper;
using FeedPages;
using HubComms;
using Ixmebex.Communication;
using PageInterfaces;
using ViewWrapper;

namespace HubConfig
{
    /// <summary>
    /// The program's start: reads one settings file, creates the hub configuration, the management,
    /// instrument, alarm and monitor links and the chart proxy, and writes the settings back on close.
    /// </summary>
    public class Program
    {
        public static string s_sDefaultFile = "HubConfig.xml";
        public static string s_sRootId = "Settings";

        // Members
        public string m_sFile;
        public ManagementPortCfg m_ManagementCfg;
        public AlarmPortCfg m_AlarmCfg;
        public MonitorPortCfg m_MonitorCfg;
        public NetServer m_LodestarCfg;
        public ManagementPort m_Management;
        public LodestarPort m_Lodestar;
        public AlarmPort m_Alarm;
        public Connection m_Monitor;
        public ChartSubscriptionProxy m_Proxy = new ChartSubscriptionProxy();
        private ParseByteStream m_MonitorParser = new ParseByteStream();
        private HashSet<ushort> m_Telegrams = new HashSet<ushort>();
        /// <summary>
        /// The main window, when there is one: the proxy's subscribers are its controls, so monitor
        /// telegrams are handed on on its thread.
        /// </summary>
        public ISynchronizeInvoke m_Sync = null;

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string sFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, s_sDefaultFile);
            Application.Run(new MainForm(new Program(sFile)));
        }

        /// <summary>
        /// Reads the port settings, the telegram and lever-arm definitions and the chart list.
        /// </summary>
        public Program(string sFile)
        {
            m_sFile = sFile;
            XmlDocument doc = new XmlDocument();
            doc.Load(sFile);
            XmlElement xRoot = doc.DocumentElement;

            m_ManagementCfg = new ManagementPortCfg(xRoot[ManagementPortCfg.s_ConfigId]);
            m_AlarmCfg = new AlarmPortCfg(xRoot[AlarmPortCfg.s_ConfigId]);
            m_MonitorCfg = new MonitorPortCfg(xRoot[MonitorPortCfg.s_ConfigId]);
            m_LodestarCfg = new NetServer(xRoot[PortConfig.s_ConfigId]);
            TelegramCfg.s_Telegrams.Clear();
            foreach (XmlElement el in xRoot.SelectNodes(TelegramCfg.s_ConfigId))
                TelegramCfg.s_Telegrams.Add(new TelegramCfg(el));
            LeverArmCfg.s_LeverArms.Clear();
            foreach (XmlElement el in xRoot.SelectNodes(LeverArmCfg.s_ConfigId))
                LeverArmCfg.s_LeverArms.Add(new LeverArmCfg(el));
            ChartCfg.LoadConfig(xRoot[ChartCfg.s_ConfigListId]);
        }

        /// <summary>
        /// Creates the links and sets them connecting; GenericPage.s_Report must be set first.
        /// </summary>
        public void Start()
        {
            HubConfigMain.GetConfig();

            m_Management = new ManagementPort(m_ManagementCfg);
            m_Management.SetPort();
            m_Management.GetConfig(null);
            m_Management.GetStatus(null);

            m_Lodestar = LodestarPort.NewPort(m_LodestarCfg);
            m_Lodestar.Connect();

            m_Alarm = new AlarmPort(m_AlarmCfg);
            m_Alarm.SetPort();
            m_Alarm.SubscribeToTelegrams(AlarmTelegram);
            m_Alarm.Connect();

            m_MonitorParser.SubscribeToTelegramReceived(MonitorTelegram);
            m_Monitor = new ClientStream(m_MonitorCfg);
            m_Monitor.AddConnectionStatus(MonitorStatus);
            m_Monitor.AddListener(MonitorData);
            GenericPage.s_Report.LogMsg("Monitor Port: try to connect");
            m_Monitor.Open();
        }

        /// <summary>
        /// Writes every setting back to the file it was read from.
        /// </summary>
        public void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement xRoot = doc.CreateElement(s_sRootId);
            doc.AppendChild(xRoot);

            m_ManagementCfg.SetConfig(doc, xRoot);
            m_AlarmCfg.SetConfig(doc, xRoot);
            m_MonitorCfg.SetConfig(doc, xRoot);
            m_LodestarCfg.SetConfig(doc, xRoot);
            foreach (TelegramCfg t in TelegramCfg.s_Telegrams)
                t.SetConfig(doc, xRoot);
            foreach (LeverArmCfg la in LeverArmCfg.s_LeverArms)
                la.SetConfig(doc, xRoot);
            ChartCfg.SetConfigList(doc, xRoot);
            doc.Save(m_sFile);
        }

        public void Stop()
        {
            m_Management.Disconnect();
            m_Lodestar.Disconnect();
            m_Alarm.Disconnect();
            m_Monitor.Close();
        }

        private void AlarmTelegram(TelegramWrapper tg)
        {
            GenericPage.s_Report.LogMsg(string.Format("Alarm: {0}", System.Text.Encoding.ASCII.GetString(tg.m_Data)));
        }

        private void MonitorStatus(ConnectionStatus conn)
        {
            GenericPage.s_Report.LogMsg(string.Format("Monitor Port: {0}", conn));
        }

        private bool MonitorData(ref byte[] bData)
        {
            foreach (byte b in bData)
                m_MonitorParser.ProcessByte(b);
            return false;
        }

        /// <summary>
        /// A monitor telegram holds one little-endian double per field subtype of its TelegramCfg,
        /// in order. Its first arrival adds the telegram to the chart proxy's tree.
        /// </summary>
        private void MonitorTelegram(TelegramWrapper tg)
        {
            if (m_Sync != null && m_Sync.InvokeRequired)
            {
                m_Sync.BeginInvoke(new ParseByteStream.TelegramReceivedEvent(MonitorTelegram), new object[] { tg });
                return;
            }
            TelegramCfg tCfg = TelegramCfg.FindTelegramFromId(tg.m_Tag.Msg);
            if (tCfg == null)
                return;
            if (m_Telegrams.Add(tg.m_Tag.m_TgType))
                m_Proxy.AddTelegram(tg.m_Tag);
            for (int i = 0; i < tCfg.m_SubTypes.Count && (i + 1) * 8 <= tg.m_Data.Length; i++)
                m_Proxy.FireObservation(tg.m_Tag, tCfg.m_SubTypes[i], BitConverter.ToDouble(tg.m_Data, i * 8));
        }
    }
}
