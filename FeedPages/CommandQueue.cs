/*
 * Base class for a port that sends queued commands one at a time and reassembles replies from a
 * byte stream. Callers add commands with AddCommand, and a 300 ms timer then sends one and waits
 * for an acknowledgement. That acknowledgement comes either from a parsed XML reply in ReceiveTg
 * or from a text response seen by AckCommandsResponse. A command with no reply is resent once,
 * then dropped after a further timeout. Derived classes supply the connection, ProcessMsg and both
 * Execute overloads, and usually send through SendTelegram, which frames a packet with the A5
 * start byte, tag, length, timestamp, XOR checksum and 5A end byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HubComms;
using A5Wrapper;
using System.Xml;
using InsHubCmd;
using PageInterfaces;

namespace FeedPages
{
    public abstract class CommandQueue
    {
        protected string m_PortName = "Base";

        protected const byte StartA5 = 0xA5;

        /// <summary>
        /// Added to the packet length to give the length field written by SendTelegram.
        /// </summary>
        protected const int MinPktLen = 13;

        protected Connection m_Connection;
        protected ParseByteStream m_Parser = new ParseByteStream();

        /// <summary>
        /// Six zero bytes written in place of a timestamp in every outgoing frame.
        /// </summary>
        protected byte[] m_EmptyTimestamp = new byte[6];
        
        public delegate void CommandResponse(string sMsg);
        
        #region data received

        public void SubscribeToData(Ixmebex.Communication.DataReceivedEvent ev) { m_Connection.AddListener(ev); }
        public void UnsubscribeToData(Ixmebex.Communication.DataReceivedEvent ev) { m_Connection.RemoveListener(ev); }

        #endregion

        #region connection

        public void SubscribeToConnection(Ixmebex.Communication.ConnectionStatusEvent ev)
        {
            GenericPage.s_Report.LogMsg(string.Format("Subscribing to {0}", m_PortName));
            m_Connection.AddConnectionStatus(ev);
        }
        public void UnsubscribeToConnection(Ixmebex.Communication.ConnectionStatusEvent ev) { m_Connection.RemoveConnectionStatus(ev); }

        #endregion

        #region queue state

        public delegate void QueueStateDelegate(int nLen);
        private QueueStateDelegate m_QueueStateEvent;

        public void SubscribeToQueueState(QueueStateDelegate ev) { m_QueueStateEvent += ev; }
        public void UnsubscribeToQueueState(QueueStateDelegate ev) { m_QueueStateEvent -= ev; }
        protected void FireQueueState(int nLen)
        {
            if (m_QueueStateEvent != null) { m_QueueStateEvent(nLen); }
        }

        #endregion

        #region MsgDescriptionEvent

        private event CommandResponse m_MsgDescEvent;
        public void SubscribeToMsgDescription(CommandResponse ev) { m_MsgDescEvent += ev; }
        public void UnsubscribeToMsgDescription(CommandResponse ev) { m_MsgDescEvent -= ev; }
        protected void FireMsgDescription(string sMsg)
        {
            if(m_MsgDescEvent!=null)
            {
                m_MsgDescEvent(sMsg);
            }
        }

        #endregion

        public CommandQueue()
        {
            // Every telegram the parser completes is passed to ReceiveTg, including those fed by
            // derived classes.
            m_Parser.SubscribeToTelegramReceived(ReceiveTg);
        }

        /// <summary>
        /// Process each byte received
        /// </summary>
        /// <param name="Data">byte to process</param>
        /// <returns>Telegrams found</returns>
        protected bool ReceiveReply(ref byte[] Data)
        {
            // Each byte goes through m_Parser, which raises ReceiveTg whenever a whole telegram is
            // complete. The return value is always false.
            foreach (byte b in Data)
            {
                m_Parser.ProcessByte(b);
            }

            return (false);
        }

        /// <summary>
        /// Call back to notify of a new telegram received
        /// </summary>
        /// <param name="tg">telegram returned</param>
        protected virtual void ReceiveTg(TelegramWrapper tg)
        {
            // The payload is decoded as ASCII and every CRLF is removed before parsing it as XML.
            // An empty result is ignored.
            ASCIIEncoding StrEncode = new ASCIIEncoding();
            string sString = StrEncode.GetString(tg.m_Data);
            sString = sString.Replace("\r\n", "");
         
            if (!string.IsNullOrEmpty(sString))
            {
                m_Doc = new XmlDocument();
                try
                {
                    // If LoadXml or ProcessMsg throws, the exception is swallowed and bAckReceived
                    // stays false. The queue then keeps waiting until it times out.
                    m_Doc.LoadXml(sString);
                    ProcessMsg(m_Doc);
                    // A reply acknowledges the command waiting for it.
                    bAckReceived = true;
                }
                catch (Exception /*ex*/)
                {
                }
            }
        }

        protected void ConnectionHandler(Ixmebex.Communication.ConnectionStatus conn)
        {
            GenericPage.s_Report.LogMsg(string.Format("{0} Port: {1}", m_PortName, conn.ToString()));
        }


        public Ixmebex.Communication.ConnectionStatus GetStatus() { return (m_Connection.m_Connected); }
        public void Connect()
        {
            GenericPage.s_Report.LogMsg(string.Format("{0} Port: try to connect", m_PortName));
            // Clearing m_bDisconnect cancels any earlier CloseWhenEmpty request.
            if (m_Connection != null) { m_Connection.Open(); }
            m_bDisconnect = false;
        }

        public virtual void Disconnect()
        {
            // Closes only a link that is currently Connected.
            if (m_Connection != null && m_Connection.m_Connected == Ixmebex.Communication.ConnectionStatus.Connected)
            {
                m_Connection.Close();
            }
        }

        private bool m_bDisconnect;
        /// <summary>
        /// The timer calls Disconnect once it finds the command queue empty.
        /// </summary>
        public void CloseWhenEmpty() { m_bDisconnect = true; }

        public XmlDocument m_Doc;

        protected System.Timers.Timer m_tmCmd;
        /// <summary>
        /// Starts true so the first queued command is sent on the first timer tick without waiting.
        /// </summary>
        private bool bAckReceived = true;
        private InsHub_Command m_LastCommandSent;
        private ushort m_nWaitForCommandResponse;

        /// <summary>
        /// Set after the last command has been resent once, so the next timeout abandons it instead
        /// of sending it again.
        /// </summary>
        private bool m_bTrySendingLastCmd;

        protected Queue<InsHub_Command> m_cmdQueue = new Queue<InsHub_Command>();
        protected byte End5A = 0x5A;

        /// <summary>
        /// Called from AddCommand under the queue lock. The timer is created and the response
        /// subscription is registered only once.
        /// </summary>
        protected void InitTimer()
        {
            if (m_tmCmd == null)
            {
                // With a 300 ms interval, 16 ticks without a reply make a wait of about 4.8 s.
                m_tmCmd = new System.Timers.Timer(300);
                m_tmCmd.Elapsed += new System.Timers.ElapsedEventHandler(m_tmCmd_Elapsed);
                LodestarPort.SubscribeToCommandResponse(AckCommandsResponse);
            }

            // A count of one means the queue was empty before this command, so any leftover wait
            // or retry state is cleared.
            if (m_cmdQueue.Count == 1)
            {
                m_nWaitForCommandResponse = 0;
                m_bTrySendingLastCmd = false;
            }

            m_tmCmd.Start();
        }

        /// <summary>
        /// The timer is stopped while the tick runs and started again at the end, so ticks never
        /// overlap. It stays stopped once the queue is empty.
        /// </summary>
        protected void m_tmCmd_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            bool bStartTimer = true;
            m_tmCmd.Stop();

            // Commands are queued from other threads: the queue and the wait state change only
            // under this lock, as in AddCommand.
            lock (m_cmdQueue)
            {
                // Nothing is sent or counted while disconnected, but the timer keeps running while
                // commands remain in the queue.
                if (m_Connection != null && m_Connection.m_Connected == Ixmebex.Communication.ConnectionStatus.Connected && 
                        m_cmdQueue.Count > 0)
                {
                    // When the previous command has been acknowledged, the next one is taken off
                    // the queue and sent as binary or text, and becomes the command that awaits a
                    // reply.
                    if (bAckReceived)
                    {
                        InsHub_Command cmd = m_cmdQueue.Dequeue();
                        bAckReceived = false;
                        if (cmd.isBinary())
                        {
                            Execute(cmd.CreateBinary());
                        }
                        else
                        {
                            Execute(cmd.CreateCommand());
                        }
                        m_LastCommandSent = cmd;
                        m_nWaitForCommandResponse = 0;
                        m_bTrySendingLastCmd = false;
                    }
                    else
                    {
                        // Timeline for a command with no reply: at the 16th tick it is resent and
                        // the count restarts, and at the next 16th tick it is marked acknowledged
                        // so the following tick moves on. That is about 9.6 s in all.
                        m_nWaitForCommandResponse++;
                        if (m_nWaitForCommandResponse == 16 && m_bTrySendingLastCmd)
                        {
                            bAckReceived = true;                    
                        }

                        if (m_nWaitForCommandResponse == 16 && !m_bTrySendingLastCmd)
                        {
                            bAckReceived = false;
                            if (m_LastCommandSent.isBinary())
                            {
                                Execute(m_LastCommandSent.CreateBinary());
                            }
                            else
                            {
                                Execute(m_LastCommandSent.CreateCommand());
                            }
                            m_nWaitForCommandResponse = 0;
                            m_bTrySendingLastCmd = true;
                        }
                    }
                }

                // Once the queue is empty the timer is not restarted. A pending CloseWhenEmpty
                // request closes the link here.
                if (m_cmdQueue.Count == 0)
                {
                    bStartTimer = false;

                    if (m_bDisconnect) { Disconnect(); }
                }
            }

            if (bStartTimer)
            {
                m_tmCmd.Start();
            }
        }

        /// <summary>
        /// Any one of these replies acknowledges the waiting command: a four-character message
        /// containing "ok", an eight-character message containing "not ok", or text carrying either
        /// fixed marker. Subscribers are then told the queue length.
        /// </summary>
        private void AckCommandsResponse(string sMsg)
        {
            if (sMsg.ToLower().Contains("ok") && sMsg.Length==4)
            {
                bAckReceived = true;
            }
            if (sMsg.ToLower().Contains("not ok") && sMsg.Length == 8)
            {
                bAckReceived = true;
            }
            if (sMsg.Contains("% SAINTS Command Line") || sMsg.Contains("? - ERROR"))
            {
                bAckReceived = true;
            }
            FireQueueState(m_cmdQueue.Count);
        }

        /// <summary>
        /// Enqueues and starts the timer under the same lock that the timer tick takes.
        /// </summary>
        protected void AddCommand(InsHub_Command cmd)
        {
            lock (m_cmdQueue)
            {
                m_cmdQueue.Enqueue(cmd);
                InitTimer();
            }
        }



        /// <summary>
        /// X-Or each element of the buffer to create the checksum
        /// </summary>
        /// <param name="buffer">Buffer to calculate the checksum</param>
        /// <returns>checksum</returns>
        public byte CalculateChecksum(List<byte> bList)
        {
            // XOR of every byte in the list. For example, 0xA5 and 0x01 give 0xA4, and an empty
            // list gives 0.
            byte checksum = 0;
            foreach (byte byteBuffer in bList)
            {
                checksum = (byte)(checksum ^ byteBuffer);
            }
            return checksum;
        }

        protected abstract void ProcessMsg(XmlDocument xDoc);
        public abstract bool Execute(string sCmd);
        public abstract bool Execute(byte[] msg);

        public virtual void SendTelegram(Telegram telegram)
        {
            // Telegrams without data are skipped, so nothing is written.
            if (telegram.HasData())
            {
                List<byte> msgBytes = new List<byte>();
                msgBytes.Add(StartA5);
                msgBytes.AddRange(telegram.m_MsgTag.GetBytes());
                
                // The length field is the packet length plus MinPktLen. For example, a 5-byte
                // packet gives 18.
                msgBytes.AddRange(HelperFunctions.ConvertToBytes((short)(telegram.Packet.Length + MinPktLen)));
                msgBytes.AddRange(m_EmptyTimestamp);
                msgBytes.AddRange(telegram.Packet);

                // The checksum covers every byte from the start byte through the packet. The end
                // byte follows it and is not included.
                msgBytes.Add(CalculateChecksum(msgBytes));
                msgBytes.Add(End5A);
                m_Connection.Write(msgBytes.ToArray());
            }
        }
    }
}
