using System;
using System.Collections.Generic;
using System.Xml;
using Ixmebex.HubHelper;

namespace PageInterfaces
{
    /// <summary>
    /// A lever arm definition: its id and name. Loaded definitions are kept in s_LeverArms.
    /// </summary>
    public class LeverArmCfg : XmlHelper
    {
        public static string s_ConfigId = "LeverArm";
        public static List<LeverArmCfg> s_LeverArms = new List<LeverArmCfg>();

        public byte m_nId;
        public string m_sName;

        public LeverArmCfg(XmlElement el)
        {
            m_nId = Convert.ToByte(GetXmlString(el, "Id", "0"));
            m_sName = GetXmlString(el, "Name", "");
        }

        public override void SetConfig(XmlDocument doc, XmlElement el)
        {
            XmlElement nel = doc.CreateElement(s_ConfigId);
            el.AppendChild(nel);
            SetXmlString(doc, nel, "Id", m_nId.ToString());
            SetXmlString(doc, nel, "Name", m_sName);
        }

        /// <summary>
        /// The loaded definition of lever arm nId, or null.
        /// </summary>
        public static LeverArmCfg FindLeverArmFromId(byte nId)
        {
            return s_LeverArms.Find(l => l.m_nId == nId);
        }
    }
}
