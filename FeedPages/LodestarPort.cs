/*
 * Keeps one shared command port to a Lodestar device over a network or serial link. GetPort builds
 * it lazily from the static s_Config, and NewPort replaces it. ResetConnection creates the link
 * and hooks DataHandler for incoming bytes and PortCfgHandler for hub configuration changes.
 * Incoming bytes are NSH-decoded when the format asks for it and fed to the parser, and ReceiveTg
 * splits the text into responses ending at CR LF or a ":/>" prompt, which FireProcessResponse
 * parses and broadcasts. Outgoing commands either go straight to the link or are queued through
 * the base CommandQueue, and two flags track command and bootloader mode.
 */
namespace FeedPages {
	using System;
	using System.Linq;
	using System.Net;
	using System.Xml;
	using System.Windows.Forms;
	using Ixmebex.Communication;
	using Ixmebex.HubHelper;
	using HubComms;
	using PageInterfaces;
	using InsHubCmd;
	using A5Wrapper;
	using NshApi;

	public class LodestarPort : CommandQueue, ILodestar {
		/// <summary>
		/// Shared configuration read by every instance for format and link settings; while it is
		/// null GetPort creates nothing.
		/// </summary>
		public static IPortConfig	        s_Config            = null;
		/// <summary>
		/// The instance handed out by GetPort; NewPort clears it so the next GetPort builds a
		/// replacement.
		/// </summary>
		private static LodestarPort         s_Port              = null;
		/// <summary>
		/// Received text not yet ended by CR LF or the ":/&gt;" prompt; ReceiveTg appends to it and
		/// removes each complete response.
		/// </summary>
		private string                      m_sBuffer           = "";
		/// <summary>
		/// Set when the command-mode entry sequence is sent or queued; isCommandMode reports true
		/// while this or the bootloader flag is set.
		/// </summary>
		protected bool                      m_bReceivingCommands = false;
		protected bool                      m_bReceivingBootLoaderCommands = false;
		static                              LodestarPort() {
		}
		/// <summary>
		/// Direct writes copy this with ToArray before optional NSH encoding; queued sends pass it
		/// to BinarySend as it is.
		/// </summary>
		protected byte[]       c_bCmd = { 0x10, (byte)'c', (byte)'m', (byte)'d', 0x0d, 0x0a }; // DLE "cmd" CR LF
		protected byte[]       c_bBootLoaderCmd = { 0x0f, (byte)'s', (byte)'o', (byte)'n', 0x0d, 0x0a }; // SI "son" CR LF
		protected byte[]       c_bEsc = { 0x1b }; // ESC
		/// <summary>
		/// Rebuilds the link from s_Config. It unhooks from hub config changes, drops queued
		/// commands and detaches DataHandler from the old link, then creates the new link and
		/// attaches the status, config and data handlers. If no link can be made it logs and
		/// returns with m_Connection null, so Execute and SendCmd then do nothing.
		/// </summary>
		public void ResetConnection() {
			HubConfigMain hm = HubConfigMain.GetConfig();
			// Paired with the subscribe at the end, so a repeated reset does not leave two
			// subscriptions.
			hm.UnsubscribeToLodestar(PortCfgHandler);

			// Commands queued for the old link are discarded rather than sent on the new one.
			m_cmdQueue.Clear();
			if (m_Connection != null) {
				m_Connection.RemoveListener(DataHandler);
			}
			
			// CreateConnection returns null for an unknown link type: the port then has no link.
			m_Connection = CreateConnection(s_Config);
			if (m_Connection == null) {
				GenericPage.s_Report.LogMsg(string.Format("{0} Port: no link of type {1}", m_PortName, s_Config.GetName()));
				return;
			}
			m_Connection.AddConnectionStatus(ConnectionHandler);

			hm.SubscribeToLodestar(PortCfgHandler);
			m_Connection.AddListener(DataHandler);
		}

		/// <summary>
		/// Motion, time and GGA position values return fixed defaults here (zeros, 1970-01-01, "N",
		/// "E", empty time) and are virtual so a subclass can supply live values.
		/// </summary>
		public virtual double dHeading => 0;
		public virtual double dRoll => 0;
		public virtual double dPitch => 0;
		public virtual double dSurge => 0;
		public virtual double dSway => 0;
		public virtual double dHeave => 0;
		public virtual double dHour => 0;
		public virtual double dMins => 0;
		public virtual double dSeconds => 0;
		public virtual double dMilliSeconds => 0;
		public virtual double dYear => 1970;
		public virtual double dMonth => 1;
		public virtual double dDay => 1;
		public virtual double dTsysUTCTime => 0;
		public virtual bool dTsysValid => false;
		public virtual double dINGGA_LatDeg => 0;
		public virtual double dINGGA_LatMin => 0;
		public virtual string sINGGA_NS => "N";
		public virtual double dINGGA_LongiDeg => 0;
		public virtual double dINGGA_LongiMin => 0;
		public virtual string sINGGA_EW => "E";
		public virtual string sINGGA_Time => "";
		public virtual double dINGGA_Depth => 0;

		/// <summary>
		/// Protected, so instances come from GetPort or a subclass; it connects at once using
		/// s_Config, which must already be set.
		/// </summary>
		protected LodestarPort() {
			m_PortName = "LodestarCmd";
			ResetConnection();
		}
		/// <summary>
		/// Runs on garbage collection and detaches this port from hub config changes and from the
		/// link's data events.
		/// </summary>
		~LodestarPort() {
			HubConfigMain hm = HubConfigMain.GetConfig();
			hm.UnsubscribeToLodestar(PortCfgHandler);

			if (m_Connection != null) {
				m_Connection.RemoveListener(DataHandler);
			}
		}

		/// <summary>
		/// Chooses the link by the config's name. "Lodestar" gives a client stream built from the
		/// INetClient view, and "SerialLodestar" gives a serial stream from the ISerialConfig view.
		/// Any other name, or an exception while building, yields null.
		/// </summary>
		protected Connection CreateConnection(IPortConfig pc) {
			Connection c = null;
			try {
				switch (pc.GetName()) {
					case "Lodestar":
						c = new ClientStream(pc as INetClient);
						break;
					case "SerialLodestar":
						c = new SerialStream(pc as ISerialConfig);
						break;
				}
			}
			catch (Exception ex) { GenericPage.s_Report.LogMsg(ex.ToString()); }
			return c;
		}

		/// <summary>
		/// Makes this instance the one GetPort returns; any previous shared port is replaced
		/// without being disconnected.
		/// </summary>
		public void SetPort() {
			s_Port = this;
		}
		/// <summary>
		/// Replaces the config and drops the shared port, so GetPort builds a fresh one with the
		/// new config. The old instance is disconnected and no longer follows the hub's config.
		/// </summary>
		public static LodestarPort NewPort(IPortConfig pCfg) {
			if (s_Port != null) {
				HubConfigMain.GetConfig().UnsubscribeToLodestar(s_Port.PortCfgHandler);
				s_Port.Disconnect();
			}
			s_Config = pCfg;
			s_Port = null;
			// With a null pCfg this returns null, because GetPort creates nothing without a
			// config.
			return GetPort();
		}
		/// <summary>
		/// Creates the shared port on first use; returns null while s_Config is null.
		/// </summary>
		public static LodestarPort GetPort() {
			if (s_Port == null && s_Config != null) {
				s_Port = new LodestarPort();
			}
			return s_Port;
		}

		// Feed Event
		private static event GenericPage.PropertyChangedHandler s_ValuesChangedEvent;
		/// <summary>
		/// These events are static, so subscribers stay attached across NewPort and receive events
		/// from whichever port is current.
		/// </summary>
		public static void SubscribeToValuesChanged(GenericPage.PropertyChangedHandler ev) {
			s_ValuesChangedEvent += ev;
		}
		public static void UnsubscribeToValuesChanged(GenericPage.PropertyChangedHandler ev) {
			s_ValuesChangedEvent -= ev;
		}
		/// <summary>
		/// Raises the change event with no arguments; does nothing when nobody is subscribed.
		/// </summary>
		public static void FireValuesChanged() {
			if (s_ValuesChangedEvent != null) {
				s_ValuesChangedEvent();
			}
		}
		private static event GenericPage.ReceiveLine s_ReceiveLineEvent;
		public static void SubscribeToReceiveLineFeed(GenericPage.ReceiveLine ev) {
			s_ReceiveLineEvent += ev;
		}
		public static void UnsubscribeFromReceiveLineFeed(GenericPage.ReceiveLine ev) {
			s_ReceiveLineEvent -= ev;
		}
		public static void FireReceiveLineFeed(string sMsg) {
			if (s_ReceiveLineEvent != null) {
				s_ReceiveLineEvent(sMsg);
			}
		}
		private static event CommandResponse s_ProcessResponse;
		public static void SubscribeToCommandResponse(CommandResponse e) {
			s_ProcessResponse += e;
		}
		public static void UnsubscribeFromCommandResponse(CommandResponse e) {
			if (s_ProcessResponse != null)
				s_ProcessResponse -= e;
		}
		/// <summary>
		/// Strips every "?" from the response and splits it into non-empty CR LF lines. Each line
		/// goes to LodestarCfg.ParseLine, and each line it accepts raises FireMsgDescription with
		/// the stored description. Subscribers then get the whole cleaned text. Example:
		/// "ok?\r\n:/&gt;" becomes "ok\r\n:/&gt;", checked as the lines "ok" and ":/&gt;".
		/// </summary>
		protected void FireProcessResponse(string sMsg) {
			string[] delimiters = { "\r\n" };
			sMsg = sMsg.Replace("?", "");

			string[] lines = sMsg.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
			foreach (string line in lines) {
				if(LodestarCfg.ParseLine(line)) FireMsgDescription(LodestarCfg.s_sDescription);
			}
			if(s_ProcessResponse != null) s_ProcessResponse(sMsg);
		}
		// The configuration has changed
		private void PortCfgHandler(HubConfig.NetServer nc) {
			// Called by the hub when the Lodestar network server settings change; forwards the new
			// address and socket.
			GenericPage.s_Report.LogMsg(string.Format("Update {0} Port to {1}:{2}", nc.Name, nc.GetIpAddress(), nc.GetSocketId()));
			UpdatePortCfg(nc.GetIpAddress(), nc.GetSocketId());
		}
		/// <summary>
		/// Compares the new address and socket with the current network config. If either differs,
		/// it disconnects and writes the new values into s_Config itself, so the next connect uses
		/// them. Equal values leave the link untouched, and exceptions are logged and ignored.
		/// </summary>
		public void UpdatePortCfg(IPAddress ip, uint nSocket) { // time to reset the socket
			try {
				INetClient nc = s_Config as INetClient; // what we currently have
				if (nSocket != nc.GetSocketId()) {
					GenericPage.s_Report.LogMsg("Sockets are different");
				}
				if (ip.Equals(nc.GetIpAddress()) == false) {
					GenericPage.s_Report.LogMsg("IPAddess is different");
				}
				if (nSocket != nc.GetSocketId() || ip.Equals(nc.GetIpAddress()) == false) {
					Disconnect();
					nc.SetIpAddress(ip);
					nc.SetSocketId(nSocket);
				}
			}
			catch (Exception e) { GenericPage.s_Report.LogMsg(e.ToString()); }
		}
		/// <summary>
		/// Same pattern for a serial link: a different port name disconnects and stores the new
		/// name in s_Config; exceptions are logged.
		/// </summary>
		public void UpdatePortCfg(string sSerialPort) { // time to reset the socket
			try {
				ISerialConfig pc = s_Config as ISerialConfig; // what we currently have
				if (pc != null && pc.GetPortId() != sSerialPort) {
					GenericPage.s_Report.LogMsg("Serial Port is different");
				}
				if (sSerialPort != pc.GetPortId()) {
					Disconnect();
					pc.SetPortId(sSerialPort);
				}
			}
			catch (Exception e) { GenericPage.s_Report.LogMsg(e.ToString()); }
		}

		// from the telegram we have received
		protected override void ProcessMsg(XmlDocument xDoc) {
		}

		// from the command line
		public override bool Execute(string sCmd) {
			// Encodes the command as ASCII, so characters outside ASCII become "?". Sends it
			// tagged as a Lodestar command and returns false only when there is no link.
			bool bOk = false;
			if (m_Connection != null) {
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				Telegram t = new Telegram();
				t.Packet = encoding.GetBytes(sCmd);
				t.m_MsgTag = TelegramUid.Filter_LsCommand();

				SendTelegram(t); // allows us to trace the message if it is being logged
				bOk = true;
			}
			return bOk;
		}
		/// <summary>
		/// Byte form of Execute: the bytes go out unchanged under the same Lodestar command tag.
		/// </summary>
		public override bool Execute(byte[] bCmd) {
			bool bOk = false;
			if (m_Connection != null) {
				Telegram t = new Telegram();
				t.Packet = bCmd;
				t.m_MsgTag = TelegramUid.Filter_LsCommand();

				SendTelegram(t); // allows us to trace the message if it is being logged
				bOk = true;
			}
			return bOk;
		}

		/// <summary>
		/// Acts only for a Lodestar-format config. With bSendNow it writes the entry sequence
		/// straight to the link, NSH-encoding it when the format includes Nsh; otherwise a
		/// BinarySend is queued behind earlier commands. The command flag is set at once in both
		/// cases, even before a queued sequence goes out.
		/// </summary>
		public virtual void SetCommandMode(bool bSendNow) {
			if (s_Config.IsType(StreamFormat.Lodestar)) {
				if (bSendNow) {
					byte[] rgb = c_bCmd.ToArray();
					if (s_Config.IsType(StreamFormat.Nsh)) {
						rgb = NshUtility.NshEncode(rgb);
					}
					m_Connection.Write(rgb);
				}
				else {
					InsHub_Command cmd = new BinarySend(m_Connection, c_bCmd, "Command Mode");
					if (cmd != null) AddCommand(cmd);
				}
				m_bReceivingCommands = true;
			}
		}
		/// <summary>
		/// Has no format check, unlike SetCommandMode; it moves the state to bootloader mode, with
		/// the bootloader flag on and the plain command flag off.
		/// </summary>
		public virtual void SendBootLoaderCommandEntrySeq(bool bSendNow) {
			if (bSendNow) {
				byte[] rgb = c_bBootLoaderCmd.ToArray();
				if (s_Config.IsType(StreamFormat.Nsh)) {
					rgb = NshUtility.NshEncode(rgb);
				}
				m_Connection.Write(rgb);
			}
			else {
				InsHub_Command cmd = new BinarySend(m_Connection,c_bBootLoaderCmd, "Bootloader Command Mode");
				if (cmd != null) AddCommand(cmd);
			}
			m_bReceivingBootLoaderCommands = true;
			m_bReceivingCommands = false;
		}
		public virtual void SetBootLoaderCommandmode(bool bValue) {
			m_bReceivingBootLoaderCommands = bValue;
		}
		/// <summary>
		/// Sends an empty command and then "loadhex clrflash.hex" immediately, bypassing the queue,
		/// and then clears both mode flags.
		/// </summary>
		public virtual void SetBootLoaderEscape() {
			SendCmdNow("");
			SendCmdNow("loadhex clrflash.hex");
			m_bReceivingBootLoaderCommands = false;
			m_bReceivingCommands = false;
		}
		/// <summary>
		/// Sends ESC only while isCommandMode is true; otherwise nothing is sent and the flags stay
		/// as they are. Only the command flag is cleared, so isCommandMode can stay true if the
		/// bootloader flag was set.
		/// </summary>
		public virtual void SetEscape(bool bSendNow) {
			if(isCommandMode()) {
				if(bSendNow) {
					byte[] rgb = c_bEsc.ToArray();
					if (s_Config.IsType(StreamFormat.Nsh)) {
						rgb = NshUtility.NshEncode(rgb);
					}
					m_Connection.Write(rgb);
				}
				else {
					InsHub_Command cmd = new BinarySend(m_Connection, c_bEsc, "Escape");
					if (cmd != null) AddCommand(cmd);
				}
				m_bReceivingCommands = false;
			}
		}
		/// <summary>
		/// Same as SetEscape but without the isCommandMode check; clears only the command flag.
		/// </summary>
		public virtual void SetForceEscape(bool bSendNow) {
			if (bSendNow) {
				byte[] rgb = c_bEsc.ToArray();
				if (s_Config.IsType(StreamFormat.Nsh)) {
					rgb = NshUtility.NshEncode(rgb);
				}
				m_Connection.Write(rgb);
			}
			else {
				InsHub_Command cmd = new BinarySend(m_Connection, c_bEsc, "Escape");
				if (cmd != null) AddCommand(cmd);
			}
			m_bReceivingCommands = false;
		}

		/// <summary>
		/// Returns false for any config that is neither Lodestar nor LodestarSerial, whatever the
		/// flags hold.
		/// </summary>
		public virtual bool isCommandMode() {
			bool b = false;
			if (s_Config.IsType(StreamFormat.Lodestar) ||
				s_Config.IsType(StreamFormat.LodestarSerial)
				) {
				b = m_bReceivingCommands || m_bReceivingBootLoaderCommands;
			}
			return b;
		}
		/// <summary>
		/// Wraps the text in a LodestarCmd and queues it; nothing happens without a link.
		/// </summary>
		public virtual void SendCmd(string sCmd) {
			if (m_Connection != null) {
				InsHub_Command cmd = new LodestarCmd(m_Connection, sCmd);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		/// <summary>
		/// Builds the same LodestarCmd as SendCmd but sends it at once through Execute, as binary
		/// or text depending on the command.
		/// </summary>
		public virtual void SendCmdNow(string sCmd) {
			if (m_Connection != null) {
				InsHub_Command cmd = new LodestarCmd(m_Connection, sCmd);
				if (cmd != null) {
					if (cmd.isBinary()) {
						Execute(cmd.CreateBinary());
					} else {
						Execute(cmd.CreateCommand());
					}
				}
			}
		}

		/// <summary>
		/// Appends the telegram as ASCII to m_sBuffer and drops one leading CR LF. It then
		/// repeatedly cuts off the text up to and including the first CR LF, or the first ":/&gt;"
		/// when there is no CR LF, and passes each piece to FireProcessResponse. Example: "\r\nver
		/// 1\r\nok:/&gt;x" fires "ver 1\r\n" then "ok:/&gt;" and leaves "x" for the next telegram.
		/// </summary>
		protected override void ReceiveTg(TelegramWrapper tg) {
			System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
			m_sBuffer += enc.GetString(tg.m_Data);
			int n = 0;

			// process the data
			// remove the leading \r\n
			// extract the full answer and remove from the buffer
			if (m_sBuffer.StartsWith("\r\n")) {
				// n is still 0 here, so exactly the two leading characters are removed.
				m_sBuffer = m_sBuffer.Remove(0, n + 2);
			}
			string s = null;
			while (m_sBuffer.ToUpper().Contains("\r\n") || m_sBuffer.ToUpper().Contains(":/>")) {
				n = m_sBuffer.IndexOf("\r\n");
				if (n >= 0) {
					s = m_sBuffer.Substring(0, n + 2);
					m_sBuffer = m_sBuffer.Remove(0, n + 2);
					FireProcessResponse(s);
				}
				else {
					n = m_sBuffer.IndexOf(":/>");
					if (n >= 0) {
						s = m_sBuffer.Substring(0, n + 3);
						m_sBuffer = m_sBuffer.Remove(0, n + 3);
						FireProcessResponse(s);
					}
				}
			}
		}
		/// <summary>
		/// Link listener: NSH-decodes the bytes when the format includes Nsh and feeds each byte to
		/// m_Parser, then returns false.
		/// </summary>
		protected virtual bool DataHandler(ref byte[] bData) {
			if (s_Config.IsType(StreamFormat.Nsh)) {
				bData = NshUtility.NshDecode(ref bData);
			}
			foreach (byte b in bData) {
				m_Parser.ProcessByte(b);
			}
			return false;
		}
		// Following functions required by the page
		public override string ToString() {
			return s_Config.ToString();
		}
		public virtual void SendByteArray(byte[] dbuffer) {
			if (m_Connection != null) {
				Execute(dbuffer);
			}
		}
		/// <summary>
		/// Swaps the port's own DataHandler for the caller's listener, so incoming bytes go to the
		/// caller instead of m_Parser until RemoveDataReceivedListener puts DataHandler back.
		/// </summary>
		public virtual void AddDataReceivedListener(DataReceivedEvent ev) {
			if (m_Connection != null) {
				m_Connection.RemoveListener(DataHandler); // always need this
				m_Connection.AddListener(ev);
			}
		}
		/// <summary>
		/// Reattaches DataHandler before removing the caller's listener.
		/// </summary>
		public virtual void RemoveDataReceivedListener(DataReceivedEvent ev) {
			if (m_Connection != null) {
				m_Connection.AddListener(DataHandler);
				m_Connection.RemoveListener(ev);
			}
		}
		/// <summary>
		/// True only when every bit of format is present in the config's format; a Lodestar|Nsh
		/// config matches both IsType(Lodestar) and IsType(Nsh).
		/// </summary>
		public virtual bool IsType(StreamFormat format) {
			return (s_Config.GetFormat() & format) == format;
		}
	}
}
