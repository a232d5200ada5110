using System.Xml;

namespace Ixmebex.HubHelper
{
    /// <summary>
    /// Base of the settings kept in XML: each value is the text of a child element named after it.
    /// </summary>
    public abstract class XmlHelper
    {
        /// <summary>
        /// The text of el's child sName, or sDefault when el or that child is missing.
        /// </summary>
        public static string GetXmlString(XmlElement el, string sName, string sDefault)
        {
            XmlElement child = (el != null) ? el[sName] : null;
            return (child != null) ? child.InnerText : sDefault;
        }

        public static void SetXmlString(XmlDocument doc, XmlElement el, string sName, string sValue)
        {
            XmlElement child = doc.CreateElement(sName);
            child.InnerText = sValue;
            el.AppendChild(child);
        }

        /// <summary>
        /// Writes this object as a child of el.
        /// </summary>
        public abstract void SetConfig(XmlDocument doc, XmlElement el);
    }
}
