/*
 * Holds a time series channel panel and an XY channel panel stacked in the same place and passes
 * every call on to both, time series first. Both get the same subscription proxy, every graph
 * added or removed whatever its type, and the same form element to save into and load from. Each
 * public panel property exposes a panel so the caller can bring it to the front.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Ixmebex.UID;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Collapsible panel beside the graphs holding the channel panel of each kind of graph in the
    /// same place; selecting a graph brings its kind's panel to the front.
    /// </summary>
    public class ChannelControlPanel : ExpandCollapsePanelEx
    {
        private TimeSeriesChannelPanel m_TimeSeriesChannelPanel;
        private XYChannelPanel m_XYChannelPanel;

        public ChannelControlPanel()
        {
            InitializeComponent();
        }

        public TimeSeriesChannelPanel TimeSeriesChannelPanel { get { return m_TimeSeriesChannelPanel; } }

        public XYChannelPanel XYChannelPanel { get { return m_XYChannelPanel; } }

        /// <summary>
        /// Subscribe both with the same proxy before use; UnSubscribe releases both.
        /// </summary>
        public void Subscribe(IUISubscriptionProxy iSP)
        {
            m_TimeSeriesChannelPanel.Subscribe(iSP);
            m_XYChannelPanel.Subscribe(iSP);
        }

        public void UnSubscribe()
        {
            m_TimeSeriesChannelPanel.UnSubscribe();
            m_XYChannelPanel.UnSubscribe();
        }

        public void OnGraphAdded(DataObjectUID graphUID)
        {
            m_TimeSeriesChannelPanel.OnGraphAdded(graphUID);
            m_XYChannelPanel.OnGraphAdded(graphUID);
        }

        public void OnGraphRemoved(DataObjectUID graphUID)
        {
            m_TimeSeriesChannelPanel.OnGraphRemoved(graphUID);
            m_XYChannelPanel.OnGraphRemoved(graphUID);
        }

        /// <summary>
        /// Both panels write into the one formElement, and LoadXML reads in the same order.
        /// </summary>
        public void SaveXML(ref XmlDocument doc, ref XmlElement formElement)
        {
            m_TimeSeriesChannelPanel.SaveXML(ref doc, ref formElement);
            m_XYChannelPanel.SaveXML(ref doc, ref formElement);
        }

        public void LoadXML(XmlElement formElement)
        {
            m_TimeSeriesChannelPanel.LoadXML(formElement);
            m_XYChannelPanel.LoadXML(formElement);
        }

        private void InitializeComponent()
        {
            this.m_TimeSeriesChannelPanel = new TimeSeriesChannelPanel();
            this.m_XYChannelPanel = new XYChannelPanel();
            this.SuspendLayout();
            // 
            // Both panels fill the space left of the expand/collapse bar
            // 
            this.m_XYChannelPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_XYChannelPanel.BackColor = Color.Black;
            this.m_XYChannelPanel.Location = new Point(0, 0);
            this.m_XYChannelPanel.Name = "m_XYChannelPanel";
            this.m_XYChannelPanel.Size = new Size(199, 259);
            this.m_TimeSeriesChannelPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_TimeSeriesChannelPanel.Location = new Point(0, 0);
            this.m_TimeSeriesChannelPanel.Name = "m_TimeSeriesChannelPanel";
            this.m_TimeSeriesChannelPanel.Size = new Size(199, 259);
            // 
            // ChannelControlPanel
            // 
            this.Controls.Add(this.m_TimeSeriesChannelPanel);
            this.Controls.Add(this.m_XYChannelPanel);
            this.Name = "ChannelControlPanel";
            this.ResumeLayout(false);
        }
    }
}
