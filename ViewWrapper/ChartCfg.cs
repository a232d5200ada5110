/*
 * Keeps one process-wide list of chart configurations and moves it to and from XML. LoadConfig
 * rebuilds the list from the element children of a saved element, reading each child's Id and
 * keeping the element itself. AddChart registers a live graph under an Id. SetConfigList writes
 * every listed chart under a new "ViewMap" element, each as a "View" element with its Id and, when
 * a graph is attached, the graph's own XML. GetList creates the shared list on first use, so every
 * caller sees the same instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ixmebex.HubHelper;
using Ixmebex.UIControls;


namespace ViewWrapper
{
    public class ChartCfg : XmlHelper
    {
        public static string s_ConfigListId = "ViewMap";
        public static string s_ConfigId = "View";
        /// <summary>
        /// Holds the document passed to the most recent SetConfigList call.
        /// </summary>
        public static XmlDocument s_xDoc = null;

        private static List<ChartCfg> s_ChartList = null;

        // Members
        public UInt16 m_nId;
        public XmlElement m_xCfg;
        public Ixmebex.UIControls.GraphTool m_Graph;

        // Functions
        public static List<ChartCfg> GetList()
        {
            if (s_ChartList == null)
                s_ChartList = new List<ChartCfg>();
            return s_ChartList;
        }

        public static void SetConfigList(XmlDocument xDoc, XmlElement xEl)
        {
            XmlElement xNew = xDoc.CreateElement(s_ConfigListId);
            xEl.AppendChild(xNew);
            s_xDoc = xDoc;

            foreach (ChartCfg c in ChartCfg.GetList())
                c.SetConfig(xDoc, xNew);

        }
        /// <summary>
        /// An existing list is cleared first, so the charts read replace any held before.
        /// </summary>
        public static void LoadConfig(XmlElement xEl)
        {
            if (s_ChartList != null)
            {
                s_ChartList.Clear();
            }

            // Instantiate the list
            s_ChartList = ChartCfg.GetList();
            ChartCfg cm = null;

            // Only element children are charts; a comment or text node is skipped.
            foreach (object oEl in xEl)
            {
                if (!(oEl is XmlElement))
                    continue;
                cm = new ChartCfg(oEl as XmlElement);
                s_ChartList.Add(cm);
            }
        }

        /// <summary>
        /// Linear search that returns the first chart with the Id, or null when none matches; with
        /// duplicate Ids, later charts are never found.
        /// </summary>
        public static ChartCfg FindChartFromId(UInt16 nId)
        {
            ChartCfg cm = null;
            foreach (ChartCfg c in ChartCfg.GetList())
            {
                if (c.m_nId == nId)
                {
                    cm = c;
                    break;
                }
            }
            return cm;
        }

        public override void SetConfig(XmlDocument doc, XmlElement cEl)
        {
            XmlElement xNewElement = doc.CreateElement(ChartCfg.s_ConfigId);
            cEl.AppendChild(xNewElement);

            SetXmlString(doc, xNewElement, "Id", m_nId.ToString());
            // Charts built from XML have no graph attached, so they write back only their Id.
            if (m_Graph != null)
                m_Graph.SaveXML(ref doc,ref xNewElement);
        }

        public ChartCfg(XmlElement xEl)
        {
            // A missing Id reads as "0"; Convert.ToUInt16 throws for text that is not a whole
            // number from 0 to 65535.
            m_nId = Convert.ToUInt16(GetXmlString(xEl, "Id", "0"));

            m_xCfg = xEl;
        }

        private ChartCfg(UInt16 nId, Ixmebex.UIControls.GraphTool gt)
        {
            m_nId = nId;
            m_Graph = gt;
        }

        public static ChartCfg AddChart(UInt16 nId, Ixmebex.UIControls.GraphTool gt)
        {
            ChartCfg cm = new ChartCfg(nId,gt);
            // The chart is appended even if its Id is already listed.
            ChartCfg.GetList().Add(cm);

            return cm;
        }

    }
}
