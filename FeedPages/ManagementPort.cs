/*
 * Provides the configuration and the command channel for the hub's management connection.
 * ManagementPortCfg holds an address and socket, by default the local host's first resolved
 * address and 4001. It reads and writes them as a "ManagementPort" XML element and answers the
 * rest of the port-config interface with fixed values. ManagementPort opens a client stream with
 * that config when built and queues one command object per request through the base CommandQueue.
 * Received XML goes to the hub configuration, and a config with a new address or socket makes it
 * rebuild the stream.
 */
using System;
using System.Net;
using System.Xml;
using System.Windows.Forms;
using Ixmebex.Communication;
using Ixmebex.HubHelper;
using HubComms;
using PageInterfaces;
using InsHubCmd;

namespace FeedPages {
	// save as
	// save
	// get config -> parse config
	// set config
	// set config and save
	// get status
	// get serial list
	// get file list
	// enable port
	// disable port
	// delete port
	public class ManagementPortCfg : XmlHelper, INetClient {
		/// <summary>
		/// Element name used when this config is written as XML.
		/// </summary>
		public static string            s_ConfigId      = "ManagementPort";
		private IPAddress               IpAddress       = null;
		private uint                    SocketId        = 0;
		private StreamFormat            m_Format        = StreamFormat.Management;

		public ManagementPortCfg() {
			// Takes the first address the local host name resolves to, which may be IPv4 or IPv6
			// depending on the resolver's order.
			IpAddress = Dns.GetHostAddresses(Dns.GetHostName())[0];
			SocketId = 4001;
		}
		/// <summary>
		/// Reads IpAddress and SocketId from the element, defaulting to the local host's first
		/// address and 4001; text that does not parse makes IPAddress.Parse or Convert.ToUInt32
		/// throw.
		/// </summary>
		public ManagementPortCfg(XmlElement el) {
			IpAddress = Dns.GetHostAddresses(Dns.GetHostName())[0];
			IpAddress = IPAddress.Parse(GetXmlString(el, "IpAddress", IpAddress.ToString()));
			SocketId = System.Convert.ToUInt32(GetXmlString(el, "SocketId", "4001"));
		}

		/// <summary>
		/// Adds a new child named s_ConfigId under el holding SocketId and IpAddress; each call
		/// adds another child.
		/// </summary>
		public override void SetConfig(XmlDocument doc, XmlElement el) {
			XmlElement nel = doc.CreateElement(s_ConfigId);
			el.AppendChild(nel);
			SetXmlString(doc, nel, "SocketId", SocketId.ToString());
			SetXmlString(doc, nel, "IpAddress", IpAddress.ToString());
		}

		public IPAddress GetIpAddress() {
			return IpAddress;
		}

		public uint GetSocketId() {
			return SocketId;
		}

		/// <summary>
		/// These members return fixed answers (no UDP, retry on, no logging, name "Manager"); the
		/// matching setters accept values and ignore them.
		/// </summary>
		public bool GetUdp() {
			return false;
		}

		public bool GetRetry() {
			return true;
		}

		public void SetIpAddress(IPAddress n) {
			IpAddress = n;
		}

		public void SetSocketId(uint n) {
			SocketId = n;
		}

		public void SetUdp(bool b) {
		}

		public void SetRetry(bool b) {
		}

		/// <summary>
		/// The format is always Management, because SetFormat ignores its argument.
		/// </summary>
		public bool IsType(StreamFormat sf) {
			return (m_Format & sf) == sf;
		}

		public StreamFormat GetFormat() {
			return m_Format;
		}

		public string GetLogSuffix() {
			return "";
		}

		public bool GetLogging() {
			return false;
		}

		public string GetName() {
			return "Manager";
		}

		public int GetLogFlags() {
			return 0;
		}

		public ushort GetLogPeriod() {
			return 0;
		}

		public void SetLogPeriod(ushort nPeriod) {
		}

		public void SetLogFlags(int nFlag) {
		}

		public void SetFormat(StreamFormat sf) {
		}

		public void SetLogSuffix(string s) {
		}

		public void SetLogging(bool b) {
		}

		public void SetName(string s) {
		}

		/// <summary>
		/// Copies socket and address from another network config and returns true if either
		/// changed. A config that is not an INetClient throws on the cast, which is caught, so both
		/// values stay unchanged and the result is false. object.Equals compares addresses by
		/// value.
		/// </summary>
		public bool UpdateDetails(IPortConfig pc) {
			bool bOk = false;
			try {
				INetClient nc = (INetClient)pc;
				if (SocketId != nc.GetSocketId()) {
					SocketId = nc.GetSocketId();
					bOk = true;
				}
				if (!object.Equals(IpAddress, nc.GetIpAddress())) {
					IpAddress = nc.GetIpAddress();
					bOk = true;
				}
			}
			catch (Exception) { }
			return bOk;
		}
	}
	/// <summary>
	/// Management command channel; one instance is shared through SetPort and GetPort.
	/// </summary>
	public class ManagementPort : CommandQueue {
		protected ManagementPortCfg m_Config = null;
		private static ManagementPort s_ManagementPort = null;

		/// <summary>
		/// Keeps the given config object itself, so NewConfig later updates it in place, and opens
		/// the link immediately.
		/// </summary>
		public ManagementPort(ManagementPortCfg cfg) {
			m_PortName = "Management";
			m_Config = cfg;
			m_Connection = new ClientStream(m_Config);
			m_Connection.AddConnectionStatus(ConnectionHandler);
			m_Connection.AddListener(ReceiveReply);
			m_Connection.Open();
		}
		/// <summary>
		/// Only a changed socket or address triggers a reconnect. The link is closed, the values
		/// are copied into the existing config, and ResetConnection builds and opens a new stream;
		/// an identical config does nothing.
		/// </summary>
		public void NewConfig(ManagementPortCfg cfg) {
			if (cfg.GetSocketId() != m_Config.GetSocketId() || !object.Equals(cfg.GetIpAddress(), m_Config.GetIpAddress())) {
				Disconnect();
				m_Config.SetIpAddress(cfg.GetIpAddress());
				m_Config.SetSocketId(cfg.GetSocketId());
				ResetConnection();
			}
		}
		/// <summary>
		/// Detaches both handlers from the old stream before replacing it, so the old stream no
		/// longer reports status or replies here, then wires and opens a new stream. It does not
		/// close the old stream; NewConfig calls Disconnect first.
		/// </summary>
		public void ResetConnection() {
			m_Connection.RemoveConnectionStatus(ConnectionHandler);
			m_Connection.RemoveListener(ReceiveReply);
			m_Connection = new ClientStream(m_Config);
			m_Connection.AddConnectionStatus(ConnectionHandler);
			m_Connection.AddListener(ReceiveReply);
			m_Connection.Open();
		}
		public void SetPort() {
			s_ManagementPort = this;
		}
		/// <summary>
		/// Returns null until some instance has called SetPort.
		/// </summary>
		public static ManagementPort GetPort() {
			return s_ManagementPort;
		}
		/// <summary>
		/// Every request method here follows one pattern: with a link present it builds the
		/// matching command object and queues it, otherwise it does nothing.
		/// </summary>
		public void SendLogging(LogCfgParams pParams, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new ConfigLogging_Command(m_Connection, pParams);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void CfgPortLogging(PortLoggingCfg pParams, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new CfgPortLogging_Command(m_Connection, pParams);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void FlushLogs() {
			if (m_Connection != null) {
				InsHub_Command cmd = new FlushLogs_Command(m_Connection);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void Exit() {
			if (m_Connection != null) {
				InsHub_Command cmd = new EXIT_Command(m_Connection);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void GetConfig(InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new GTCF_Command(m_Connection);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void GetStatus(InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new GTST_Command(m_Connection);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void GetSerialList(InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new ListSerial_Command(m_Connection);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void GetFileList(InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new ListFiles_Command(m_Connection);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void SaveConfig() {
			if (m_Connection != null) {
				InsHub_Command cmd = new SaveCfg_Command(m_Connection);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void SaveConfigAs(string sFile) {
			if (m_Connection != null) {
				InsHub_Command cmd = new SaveCfgNew_Command(m_Connection, sFile);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void LoadConfig(string sFile) {
			if (m_Connection != null) {
				InsHub_Command cmd = new LoadCfg_Command(m_Connection, sFile);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void NewPort(NewPortCmdParams pParams, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new NewPort_Command(m_Connection, pParams);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void ConfigPort(cfgParamsBase pParams, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new ConfigPort_Command(m_Connection, pParams);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		/// <summary>
		/// Port and pipe commands name their target by the numeric id nId.
		/// </summary>
		public void DeletePort(ushort nId, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new DeletePort_Command(m_Connection, nId);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void ConnectPort(ushort nId, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new ConnectPort_Command(m_Connection, nId);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void DisconnectPort(ushort nId, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new DisconnectPort_Command(m_Connection, nId);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void EnablePipe(ushort nId, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new EnablePipe_Command(m_Connection, nId);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void DisablePipe(ushort nId, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new DisablePipe_Command(m_Connection, nId);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void NewPipe(NewPipeCmdParams pParams, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new NewPipe_Command(m_Connection, pParams);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void ConfigPipe(cfgParamsBase pParams, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new ConfigPipe_Command(m_Connection, pParams);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}
		public void DeletePipe(ushort nId, InsHub_Command.ReplyHandler ev) {
			if (m_Connection != null) {
				InsHub_Command cmd = new DeletePipe_Command(m_Connection, nId);
				if (cmd != null) {
					AddCommand(cmd);
				}
			}
		}

		// from the telegram we have received
		protected override void ProcessMsg(XmlDocument xDoc) {
			// Hands the root element of each received XML document to the hub configuration's
			// ProcessXml.
			HubConfigMain.GetConfig().ProcessXml(xDoc.DocumentElement);
		}

		// from the command line
		public override bool Execute(string sCmd) {
			// Text commands become ASCII bytes and go through the byte overload, so both forms
			// share the manager tag.
			var encoding = new System.Text.ASCIIEncoding();
			return Execute(encoding.GetBytes(sCmd));
		}
		/// <summary>
		/// Returns false only when there is no link; otherwise the bytes are sent through
		/// SendTelegram tagged for the manager.
		/// </summary>
		public override bool Execute(byte[] bCmd) {
			bool bOk = false;
			if (m_Connection != null) {
				Telegram t = new Telegram();
				t.Packet = bCmd;
				t.m_MsgTag = TelegramUid.Filter_Manager();

				SendTelegram(t);
				bOk = true;
			}
			return bOk;
		}
	}
}
