/*
 * Defines the alarm feed connection: AlarmPortCfg holds the fixed TCP endpoint settings and
 * AlarmPort is the CommandQueue that talks over it. AlarmPort builds a ClientStream from its
 * config object and pushes every received byte into the inherited parser, whose telegrams reach
 * ReceiveTg and any subscribers added through SubscribeToTelegrams. Outgoing text goes through
 * SendCmd into the timed command queue, and each queued command is then sent by Execute as an
 * A5-framed telegram. When the hub configuration reports a new alarm endpoint, PortCfgHandler
 * closes the link and rewrites the shared config object. Connect has to be called afterwards to
 * open it again.
 */
using System;
using System.Text;
using System.Xml;
using System.Net;
using System.Xml.XPath;
using System.Diagnostics;

using HubComms;
using HubConfig;
using Ixmebex.HubHelper;
using Ixmebex.Communication;
using InsHubCmd;
using PageInterfaces;

namespace FeedPages
{
    /// <summary>
    /// Alarm endpoint settings exposed through INetClient; only the address and socket can change,
    /// the other setters either throw or do nothing, and the getters return fixed values.
    /// </summary>
    public class AlarmPortCfg : XmlHelper, INetClient
    {
        private IPAddress IpAddress;
        private uint SocketId;
        /// <summary>
        /// Fixed at A5Wrapper because SetFormat throws, so GetFormat and IsType always see this
        /// value.
        /// </summary>
        private StreamFormat m_Format = StreamFormat.A5Wrapper;
        public AlarmPortCfg()
            : base()
        {
            // Defaults to the first address the local host name resolves to and socket 4004.
            IpAddress = Dns.GetHostAddresses(Dns.GetHostName())[0];
            SocketId = 4004;
        }

        /// <summary>
        /// Element name used by SetConfig when writing these settings.
        /// </summary>
        public static string s_ConfigId = "AlarmPort";
        public AlarmPortCfg(string pAddr, uint nSock)
            : base()
        {
            IpAddress = IPAddress.Parse(pAddr);
            SocketId = nSock;
        }

        /// <summary>
        /// Starts from the first local address so that it can be passed to GetXmlString as the
        /// default. IPAddress.Parse and Convert.ToUInt32 throw a FormatException when the stored
        /// text is not a valid address or number.
        /// </summary>
        public AlarmPortCfg(XmlElement el)
        {
            IpAddress = Dns.GetHostAddresses(Dns.GetHostName())[0];
            IpAddress = IPAddress.Parse(GetXmlString(el, "IpAddress", IpAddress.ToString()));
            SocketId = Convert.ToUInt32(GetXmlString(el, "SocketId", "4004"));
        }

        /// <summary>
        /// Appends one child element named by s_ConfigId and stores SocketId and IpAddress as text
        /// under it, which the XmlElement constructor reads back.
        /// </summary>
        public override void SetConfig(XmlDocument doc, XmlElement el)
        {
            XmlElement pel = doc.CreateElement(s_ConfigId); el.AppendChild(pel);
            SetXmlString(doc, pel, "SocketId", SocketId.ToString());
            SetXmlString(doc, pel, "IpAddress", IpAddress.ToString());
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", IpAddress.ToString(), SocketId);
        }

        public IPAddress GetIpAddress() { return IpAddress; }
        public UInt32 GetSocketId() { return SocketId; }
        public bool GetUdp() { return false; }
        public bool GetRetry() { return false; }

        public void SetIpAddress(IPAddress n) { IpAddress = n; }
        public void SetSocketId(uint n) { SocketId = n; }
        public void SetUdp(bool b) { throw (new NotImplementedException()); }
        public void SetRetry(bool b) { throw (new NotImplementedException()); }

        /// <summary>
        /// Flag test: true only when every bit of sf is set in m_Format, so
        /// IsType(StreamFormat.A5Wrapper) is true here.
        /// </summary>
        public bool IsType(StreamFormat sf) { return ((m_Format & sf) == sf); }
        public StreamFormat GetFormat() { return (m_Format); }

        public string GetLogSuffix() { return ""; }
        public bool GetLogging() { return (false); }

        public string GetName() { return "Alarms"; }

        public int GetLogFlags() { return 0; }
        public UInt16 GetLogPeriod() { return 0; }

        public void SetLogPeriod(UInt16 nPeriod) { }
        public void SetLogFlags(int nFlag) { }

        public void SetFormat(StreamFormat sf) { throw (new NotImplementedException()); }
        public void SetLogPath(string s) { throw (new NotImplementedException()); }
        public void SetLogSuffix(string s) { throw (new NotImplementedException()); }
        public void SetLogging(bool b) { throw (new NotImplementedException()); }
        public void SetName(string s) { throw (new NotImplementedException()); }
        /// <summary>
        /// Copies the socket and address from another INetClient and returns true when either one
        /// changed. If pc is not an INetClient, the cast throws, the exception is swallowed and
        /// false is returned. Nothing is reconnected here.
        /// </summary>
        public bool UpdateDetails(IPortConfig pc)
        {
            bool bRetVal = false;

            try
            {
                INetClient pPc = (INetClient)pc;

                if (SocketId != pPc.GetSocketId())
                {
                    SocketId = pPc.GetSocketId();
                    bRetVal = true;
                }

                // object.Equals is used so a null address on either side does not throw.
                if (!object.Equals(IpAddress, pPc.GetIpAddress()))
                {
                    IpAddress = pPc.GetIpAddress();
                    bRetVal = true;
                }
            }
            catch (System.Exception /*ex*/)
            {
            }

            return bRetVal;
        }
    }

    /// <summary>
    /// Alarm port connection that feeds received bytes to the inherited parser and sends commands
    /// as A5-framed telegrams.
    /// </summary>
    public class AlarmPort : CommandQueue
    {
        protected AlarmPortCfg m_Config;

        public AlarmPort(AlarmPortCfg cfg) : base()
        {
            m_PortName = "LsAlarms";
            m_Config = cfg;
            // The ClientStream gets this same config object, so later changes made by
            // PortCfgHandler are made on the instance it was built with.
            m_Connection = new ClientStream(m_Config);
            m_Connection.AddConnectionStatus(ConnectionHandler);

            // Registers for alarm port endpoint changes from the hub configuration. The finalizer
            // removes this registration again.
            HubConfigMain.GetConfig().SubscribeToAlarmPort(PortCfgHandler);
            // Received data goes byte by byte to m_Parser, whose telegrams reach ReceiveTg through
            // the base constructor's subscription.
            m_Connection.AddListener(DataHandler);
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object. It detaches the config and
        /// data handlers and does not close the connection.
        /// </summary>
        ~AlarmPort()
        {
            HubConfigMain.GetConfig().UnsubscribeToAlarmPort(PortCfgHandler);
            if (m_Connection != null)
            {
                m_Connection.RemoveListener(DataHandler);
            }
        }

        /// <summary>
        /// Lets outside code receive the same parsed telegrams that ReceiveTg gets.
        /// </summary>
        public void SubscribeToTelegrams(ParseByteStream.TelegramReceivedEvent ev) { m_Parser.SubscribeToTelegramReceived(ev); }
        public void UnsubscribeToTelegrams(ParseByteStream.TelegramReceivedEvent ev) { m_Parser.UnsubscribeFromTelegramReceived(ev); }

        /// <summary>
        /// set global port handle
        /// </summary>
        public void SetPort() { s_Port = this; }
        /// <summary>
        /// get global port handle
        /// </summary>
        /// <returns></returns>
        public static AlarmPort GetPort()
        {
            // Returns null until SetPort has been called. If SetPort is called more than once, the
            // last instance to call it wins.
            return s_Port;
        }

        #region Response

        private event CommandResponse m_ProcessResponse;
        public void SubscribeToCommandResponse(CommandResponse e) { m_ProcessResponse += e; }
        public void UnsubscribeFromCommandResponse(CommandResponse e) { m_ProcessResponse -= e; }
        /// <summary>
        /// Passes each non-empty CRLF-separated line to LodestarCfg.ParseLine first. After that,
        /// subscribers get the whole unsplit message.
        /// </summary>
        protected void FireProcessResponse(string sMsg)
        {
            string[] lines = sMsg.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                LodestarCfg.ParseLine(line);
            }

            if (m_ProcessResponse != null)
            {
                m_ProcessResponse(sMsg);
            }
        }

        #endregion

        /// <summary>
        /// Process Port been resubscribed
        /// </summary>
        /// <param name="nc"></param>
        void PortCfgHandler(NetServer nc)
        {
            GenericPage.s_Report.LogMsg(string.Format("Update {0} Port to {1}:{2}", nc.Name, nc.GetIpAddress(), nc.GetSocketId()));
            try
            {
                // Acts only when the socket or the address differs from the current config. If nc
                // has no address, the resulting exception is logged below.
                if (nc.GetSocketId() != m_Config.GetSocketId() || !nc.GetIpAddress().Equals(m_Config.GetIpAddress()))
                {
                    // Closes the link before rewriting the endpoint. Nothing reconnects here, so
                    // Connect must be called to use the new address and socket.
                    Disconnect();
                    m_Config.SetIpAddress(nc.GetIpAddress()); m_Config.SetSocketId(nc.GetSocketId());
                }
            }
            catch (System.Exception ex)
            {
                GenericPage.s_Report.LogMsg(ex.ToString());
            }
        }

        /// <summary>
        /// Send string command
        /// </summary>
        /// <param name="sCmd"></param>
        public void SendCmd(string sCmd)
        {
            if (m_Connection != null)
            {
                // The text is wrapped as a LodestarCmd bound to this connection and queued. The
                // timer sends it later, not this call.
                InsHub_Command cmd = new LodestarCmd(m_Connection, sCmd);
                if (cmd != null)
                {
                    AddCommand(cmd);
                }
            }
        }

        /// <summary>
        /// Alarm replies need no XML handling. ReceiveTg still marks the waiting command as
        /// acknowledged after calling this.
        /// </summary>
        protected override void ProcessMsg(XmlDocument xDoc)
        {
        }

        /// <summary>
        /// Send Alarm port message
        /// </summary>
        /// <param name="sCmd"></param>
        public override bool Execute(string sCmd)
        {
            // ASCII encoding turns any character outside 0–127 into '?'.
            ASCIIEncoding StrEncode = new ASCIIEncoding();
            return (Execute(StrEncode.GetBytes(sCmd)));
        }

        /// <summary>
        /// Send Alarm port message
        /// </summary>
        /// <param name="bCmd"></param>
        public override bool Execute(byte[] bCmd)
        {
            bool bRetVal = false;
            if (m_Connection != null)
            {
                Telegram tg = new Telegram();
                tg.Packet = bCmd;
                // Every alarm message uses this fixed tag, which SendTelegram writes right after
                // the start byte.
                tg.m_MsgTag = new TelegramUid(0, 0x5b);
                SendTelegram(tg);
                bRetVal = true;
            }
            // True whenever a connection object exists, even if SendTelegram skipped an empty
            // packet or the write failed.
            return (bRetVal);
        }

        /// <summary>
        /// Process each byte received
        /// </summary>
        /// <param name="Data">byte to process</param>
        /// <returns>Telegrams found</returns>
        private bool DataHandler(ref byte[] bData)
        {
            foreach (byte b in bData)
            {
                m_Parser.ProcessByte(b);
            }

            // Always reports that no telegram was handled here; telegrams are delivered through
            // the parser's event instead.
            return (false);
        }

        /// <summary>
        /// handle for global port
        /// </summary>
        private static AlarmPort s_Port;
    }

}
