using System;
using System.Net;
using System.Xml;
using Ixmebex.Communication;

namespace HubConfig
{
    /// <summary>
    /// A hub port that listens on an address and socket (IpAddress and SocketId children). As an
    /// INetClient it is the setting a client link uses to reach that port, trying again while it is
    /// down; the one named "Lodestar" is the instrument's command link.
    /// </summary>
    public class NetServer : PortConfig, INetClient
    {
        private IPAddress IpAddress;
        private uint SocketId;

        public NetServer(XmlElement el) : base(el)
        {
            IpAddress = IPAddress.Parse(GetXmlString(el, "IpAddress", IPAddress.Loopback.ToString()));
            SocketId = Convert.ToUInt32(GetXmlString(el, "SocketId", "0"));
        }

        protected override void SetDetails(XmlDocument doc, XmlElement nel)
        {
            base.SetDetails(doc, nel);
            SetXmlString(doc, nel, "IpAddress", IpAddress.ToString());
            SetXmlString(doc, nel, "SocketId", SocketId.ToString());
        }

        public IPAddress GetIpAddress() { return IpAddress; }
        public uint GetSocketId() { return SocketId; }
        public void SetIpAddress(IPAddress n) { IpAddress = n; }
        public void SetSocketId(uint n) { SocketId = n; }
        public bool GetRetry() { return true; }

        public override string ToString()
        {
            return string.Format("{0} {1}", IpAddress, SocketId);
        }
    }

    /// <summary>
    /// A port on a serial line (PortId and BaudRate children); the one named "SerialLodestar" is
    /// the instrument's command link on a local serial port.
    /// </summary>
    public class SerialPortConfig : PortConfig, ISerialConfig
    {
        private string PortId;
        private int BaudRate;

        public SerialPortConfig(XmlElement el) : base(el)
        {
            PortId = GetXmlString(el, "PortId", "");
            BaudRate = Convert.ToInt32(GetXmlString(el, "BaudRate", "9600"));
        }

        protected override void SetDetails(XmlDocument doc, XmlElement nel)
        {
            base.SetDetails(doc, nel);
            SetXmlString(doc, nel, "PortId", PortId);
            SetXmlString(doc, nel, "BaudRate", BaudRate.ToString());
        }

        public string GetPortId() { return PortId; }
        public void SetPortId(string s) { PortId = s; }
        public int GetBaudRate() { return BaudRate; }
    }
}
