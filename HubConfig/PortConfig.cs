/*
 * Reads one hub port from its XML element and writes it back in the same shape. Create picks
 * NetServer, SerialPortConfig or this base class from the Type child, so callers get the subclass
 * that matches the port. SetConfig appends a new Port element under the given parent, and
 * SetDetails fills in the fields, which subclasses can extend.
 */
using System;
using System.Xml;
using HubComms;
using Ixmebex.Communication;
using Ixmebex.HubHelper;

namespace HubConfig
{
    /// <summary>
    /// One port of the hub as its configuration lists it: a Port element with Id, Type, Name,
    /// Format, Logging and Connected children. Create picks the class from Type.
    /// </summary>
    public class PortConfig : XmlHelper, IPortConfig
    {
        public static string s_ConfigId = "Port";

        public ushort Id { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public bool Logging { get; set; }
        /// <summary>
        /// Set from the hub's status replies.
        /// </summary>
        public bool Connected { get; set; }
        /// <summary>
        /// IsType tests this value with a bitwise &amp;, so it is treated as a set of bits.
        /// </summary>
        protected StreamFormat m_Format;

        public PortConfig(XmlElement el)
        {
            // A missing child falls back to the default given. A value that is not a number, that
            // Enum.Parse cannot read, or that is not a boolean throws, so a bad element stops
            // construction.
            Id = Convert.ToUInt16(GetXmlString(el, "Id", "0"));
            Type = GetXmlString(el, "Type", "");
            Name = GetXmlString(el, "Name", "");
            m_Format = (StreamFormat)Enum.Parse(typeof(StreamFormat), GetXmlString(el, "Format", "None"));
            Logging = Convert.ToBoolean(GetXmlString(el, "Logging", "false"));
            Connected = Convert.ToBoolean(GetXmlString(el, "Connected", "false"));
        }

        public static PortConfig Create(XmlElement el)
        {
            // Any Type other than "NetServer" or "Serial", including a missing one, gives a plain
            // PortConfig.
            switch (GetXmlString(el, "Type", ""))
            {
                case "NetServer": return new NetServer(el);
                case "Serial": return new SerialPortConfig(el);
                default: return new PortConfig(el);
            }
        }

        public override void SetConfig(XmlDocument doc, XmlElement el)
        {
            XmlElement nel = doc.CreateElement(s_ConfigId);
            el.AppendChild(nel);
            SetDetails(doc, nel);
        }

        protected virtual void SetDetails(XmlDocument doc, XmlElement nel)
        {
            SetXmlString(doc, nel, "Id", Id.ToString());
            SetXmlString(doc, nel, "Type", Type);
            SetXmlString(doc, nel, "Name", Name);
            SetXmlString(doc, nel, "Format", m_Format.ToString());
            SetXmlString(doc, nel, "Logging", Logging.ToString());
            SetXmlString(doc, nel, "Connected", Connected.ToString());
        }

        public string GetName() { return Name; }
        public StreamFormat GetFormat() { return m_Format; }
        /// <summary>
        /// True only when every bit of sf is set in the format. For example, with a format holding
        /// bits A and B, IsType(A) is true and IsType(A|C) is false; IsType of a zero value is
        /// always true.
        /// </summary>
        public bool IsType(StreamFormat sf) { return (m_Format & sf) == sf; }

        public override string ToString()
        {
            return string.Format("{0} {1}", Id, Name);
        }
    }
}
