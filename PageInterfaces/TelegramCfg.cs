using System;
using System.Collections.Generic;
using System.Xml;
using Ixmebex.HubHelper;
using Ixmebex.UID;

namespace PageInterfaces
{
    /// <summary>
    /// A telegram definition: its message id, name, observation type and the subtype of each of its
    /// fields in order (SubTypes child, comma-separated). Loaded definitions are kept in
    /// s_Telegrams.
    /// </summary>
    public class TelegramCfg : XmlHelper
    {
        public static string s_ConfigId = "Telegram";
        public static List<TelegramCfg> s_Telegrams = new List<TelegramCfg>();

        public byte m_nId;
        public string m_sName;
        public EObservationType m_eoType;
        public List<EObservationSubType> m_SubTypes = new List<EObservationSubType>();

        public TelegramCfg(XmlElement el)
        {
            m_nId = Convert.ToByte(GetXmlString(el, "Id", "0"));
            m_sName = GetXmlString(el, "Name", "");
            m_eoType = (EObservationType)Enum.Parse(typeof(EObservationType), GetXmlString(el, "ObservationType", "Unknown"));
            foreach (string s in GetXmlString(el, "SubTypes", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                m_SubTypes.Add((EObservationSubType)Enum.Parse(typeof(EObservationSubType), s.Trim()));
            }
        }

        public override void SetConfig(XmlDocument doc, XmlElement el)
        {
            XmlElement nel = doc.CreateElement(s_ConfigId);
            el.AppendChild(nel);
            SetXmlString(doc, nel, "Id", m_nId.ToString());
            SetXmlString(doc, nel, "Name", m_sName);
            SetXmlString(doc, nel, "ObservationType", m_eoType.ToString());
            SetXmlString(doc, nel, "SubTypes", string.Join(",", m_SubTypes));
        }

        /// <summary>
        /// The loaded definition of message nMsg, or null.
        /// </summary>
        public static TelegramCfg FindTelegramFromId(byte nMsg)
        {
            return s_Telegrams.Find(t => t.m_nId == nMsg);
        }
    }
}
