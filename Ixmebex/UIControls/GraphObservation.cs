using System;
using System.Collections.Generic;
using System.Xml;
using Ixmebex.Helpers;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// One observation plotted on a graph channel: its subscription source, the names that
    /// describe it and the points plotted so far (at most RingBufferSize, oldest dropped first).
    /// </summary>
    public class GraphObservation
    {
        #region Private fields
        private ObservationSubscriptionSource m_Source = new ObservationSubscriptionSource();
        private int m_RingBufferSize = 86400;
        private List<PlotPoint> m_PlottedPoints = new List<PlotPoint>();
        private string m_SourceName = string.Empty;
        private string m_SourceParentName = string.Empty;
        private string m_WithRespectToName = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Empty observation, filled in by LoadXML
        /// </summary>
        public GraphObservation()
        {
        }

        public GraphObservation(ObservationSubscriptionSource oss, int ringBufferSize)
        {
            m_Source = oss;
            m_RingBufferSize = ringBufferSize;
        }
        #endregion

        #region Public properties
        public ObservationSubscriptionSource Source { get { return m_Source; } }

        /// <summary>
        /// Most points kept in PlottedPoints. A smaller size drops the oldest at once.
        /// </summary>
        public int RingBufferSize
        {
            get { return m_RingBufferSize; }
            set
            {
                m_RingBufferSize = value;
                TrimPoints();
            }
        }

        /// <summary>
        /// Points plotted so far, oldest first
        /// </summary>
        public List<PlotPoint> PlottedPoints { get { return m_PlottedPoints; } }
        #endregion

        #region Public methods
        public void AddPoint(PlotPoint point)
        {
            m_PlottedPoints.Add(point);
            TrimPoints();
        }

        /// <summary>
        /// Looks up the names of the source, its parent and the frame of reference through the
        /// proxy. They are kept, and saved, so a loaded graph can describe its channels before it
        /// subscribes again.
        /// </summary>
        public void UpdateDescriptions(IUISubscriptionProxy iSP)
        {
            m_SourceName = iSP.GetReferenceFrameName(m_Source.ObservationSourceUID) ?? string.Empty;
            m_SourceParentName = iSP.GetReferenceFrameParentName(m_Source.ObservationSourceUID) ?? string.Empty;
            m_WithRespectToName = m_Source.WithRespectToUID != null ? iSP.GetReferenceFrameName(m_Source.WithRespectToUID) ?? string.Empty : string.Empty;
        }

        /// <summary>
        /// The quantity plotted, e.g. "Heading": the title of a Y axis the observation starts.
        /// </summary>
        public string GetAxisDescription()
        {
            string txt = EnumSupport.GetDescriptionAttributeFromEnumValue(m_Source.ObservationSubType);
            return txt.Length > 0 ? txt : m_Source.ObservationSubType.ToString();
        }

        /// <summary>
        /// Parent, source and quantity, and the frame of reference when there is one, e.g.
        /// "Arm 1 HPR Heading" or "Ship Position Eastings wrt World".
        /// </summary>
        public string GetChannelDescription()
        {
            string txt = (m_SourceParentName + " " + m_SourceName + " " + GetAxisDescription()).Trim();
            if (m_WithRespectToName.Length > 0)
                txt += " wrt " + m_WithRespectToName;

            return txt;
        }

        public void SaveXML(ref XmlDocument doc, ref XmlElement graphObservationElement)
        {
            if (graphObservationElement == null)
                return;

            XMLHelper.SaveAttribute(ref doc, ref graphObservationElement, "RingBufferSize", m_RingBufferSize);
            XMLHelper.SaveAttribute(ref doc, ref graphObservationElement, "SourceName", m_SourceName);
            XMLHelper.SaveAttribute(ref doc, ref graphObservationElement, "SourceParentName", m_SourceParentName);
            XMLHelper.SaveAttribute(ref doc, ref graphObservationElement, "WithRespectToName", m_WithRespectToName);

            XmlElement sourceElement = doc.CreateElement("Source");
            graphObservationElement.AppendChild(sourceElement);
            m_Source.SaveXML(ref doc, ref sourceElement);
        }

        public void LoadXML(XmlElement graphObservationElement)
        {
            if (graphObservationElement == null)
                return;

            m_RingBufferSize = XMLHelper.LoadAttribute(graphObservationElement, "RingBufferSize", m_RingBufferSize);
            m_SourceName = XMLHelper.LoadAttribute(graphObservationElement, "SourceName", string.Empty);
            m_SourceParentName = XMLHelper.LoadAttribute(graphObservationElement, "SourceParentName", string.Empty);
            m_WithRespectToName = XMLHelper.LoadAttribute(graphObservationElement, "WithRespectToName", string.Empty);

            m_Source = new ObservationSubscriptionSource();
            m_Source.LoadXML(graphObservationElement.SelectSingleNode("Source") as XmlElement);
        }
        #endregion

        #region Private methods
        private void TrimPoints()
        {
            int excess = m_PlottedPoints.Count - Math.Max(0, m_RingBufferSize);
            if (excess > 0)
                m_PlottedPoints.RemoveRange(0, excess);
        }
        #endregion
    }
}
