/*
 * Holds the address and socket of the monitor connection, by default the local host's first
 * resolved address and socket 4002, and stores them as a "MonitorPort" XML element. The other
 * network-config members return fixed values (no UDP, no retry, no logging, name "Monitor"), and
 * their setters ignore input.
 */
using System;
using System.Net;
using System.Xml;
using System.Windows.Forms;
using HubComms;
using Ixmebex.HubHelper;
using Ixmebex.Communication;
using PageInterfaces;

namespace FeedPages {
	public class MonitorPortCfg : XmlHelper, INetClient {
		public static string			s_ConfigId		= "MonitorPort";
		private IPAddress				IpAddress		= null;
		private uint					SocketId		= 0;
		private StreamFormat			m_Format		= StreamFormat.Monitored;

		public MonitorPortCfg() {
			IpAddress = Dns.GetHostAddresses(Dns.GetHostName())[0];
			SocketId = 4002;
		}
        /// <summary>
        /// Takes the address as text; IPAddress.Parse throws on text that is not a valid IPv4 or
        /// IPv6 address.
        /// </summary>
        public MonitorPortCfg(string pAddr, uint nSock) {
            IpAddress   = IPAddress.Parse(pAddr);
            SocketId    = nSock;
        }

		/// <summary>
		/// Missing entries fall back to the local host's first address and 4002; text that does not
		/// parse throws.
		/// </summary>
		public MonitorPortCfg(XmlElement el) {
			IpAddress = Dns.GetHostAddresses(Dns.GetHostName())[0];
			IpAddress = IPAddress.Parse(GetXmlString(el, "IpAddress", IpAddress.ToString()));
			SocketId = System.Convert.ToUInt32(GetXmlString(el, "SocketId", "4002"));
		}

		/// <summary>
		/// Each call appends another child element under el.
		/// </summary>
		public override void SetConfig(XmlDocument doc, XmlElement el) { 
			XmlElement nel = doc.CreateElement(s_ConfigId);
			el.AppendChild(nel);
			SetXmlString(doc, nel, "SocketId", SocketId.ToString());
			SetXmlString(doc, nel, "IpAddress", IpAddress.ToString());
		}

		/// <summary>
		/// Gives the address text, a space, then the socket number.
		/// </summary>
		public override string ToString() {
			return string.Format("{0} {1}", IpAddress.ToString(), SocketId);
		}

		public IPAddress GetIpAddress() {
			return IpAddress;
		}

		public uint GetSocketId() {
			return SocketId;
		}
		public bool GetUdp() {
			return false;
		}
		public bool GetRetry() {
			return false;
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
			return "Monitor";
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
		public void SetLogPath(string s) {
		}
		public void SetLogSuffix(string s) {
		}
		public void SetLogging(bool b) {
		}
		public void SetName(string s) {
		}
		/// <summary>
		/// Copies socket and address from another network config and returns true if either
		/// changed. Any failure, such as a config that is not an INetClient, is caught and returns
		/// false.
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
}
