using System;
using System.Xml;
using Ixmebex.HubHelper;

namespace HubConfig
{
    /// <summary>
    /// A pipe of the hub: the data of port InPort goes to port OutPort while it is enabled. Read
    /// from and written to a Pipe element with Id, Name, InPort, OutPort and Enabled children.
    /// </summary>
    public class PipeConfig : XmlHelper
    {
        public static string s_ConfigId = "Pipe";

        public ushort Id { get; set; }
        public string Name { get; set; }
        public ushort InPort { get; set; }
        public ushort OutPort { get; set; }
        public bool Enabled { get; set; }

        public PipeConfig(XmlElement el)
        {
            Id = Convert.ToUInt16(GetXmlString(el, "Id", "0"));
            Name = GetXmlString(el, "Name", "");
            InPort = Convert.ToUInt16(GetXmlString(el, "InPort", "0"));
            OutPort = Convert.ToUInt16(GetXmlString(el, "OutPort", "0"));
            Enabled = Convert.ToBoolean(GetXmlString(el, "Enabled", "true"));
        }

        public override void SetConfig(XmlDocument doc, XmlElement el)
        {
            XmlElement nel = doc.CreateElement(s_ConfigId);
            el.AppendChild(nel);
            SetXmlString(doc, nel, "Id", Id.ToString());
            SetXmlString(doc, nel, "Name", Name);
            SetXmlString(doc, nel, "InPort", InPort.ToString());
            SetXmlString(doc, nel, "OutPort", OutPort.ToString());
            SetXmlString(doc, nel, "Enabled", Enabled.ToString());
        }
    }
}
