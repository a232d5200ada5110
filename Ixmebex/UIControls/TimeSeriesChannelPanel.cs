/*
 * Pairs the job tree with the button panel and forwards the host's calls: Subscribe and
 * UnSubscribe reach both, tree first, while graph added, removed and selected notices and XML
 * saving and loading go only to the button panel.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Ixmebex.UID;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Channel panel of a time-series graph: the job tree to pick an observation from, beside the
    /// TimeSeriesButtonPanel that adds it to, or removes channels from, the active graph's Y axes.
    /// </summary>
    public class TimeSeriesChannelPanel : UserControl
    {
        private JobTreeView m_JobTree;
        private TimeSeriesButtonPanel m_ButtonPanel;

        public TimeSeriesChannelPanel()
        {
            InitializeComponent();

            // The button panel hooks the tree's selection on Load, so it gets the tree now.
            m_ButtonPanel.JobTree = m_JobTree;
        }

        public JobTreeView JobTree { get { return m_JobTree; } }

        public TimeSeriesButtonPanel ButtonPanel { get { return m_ButtonPanel; } }

        /// <summary>
        /// A null lease keeps this remoting object from expiring when idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Subscribe(IUISubscriptionProxy iSP)
        {
            m_JobTree.Subscribe(iSP);
            m_ButtonPanel.Subscribe(iSP);
        }

        public void UnSubscribe()
        {
            m_JobTree.UnSubscribe();
            m_ButtonPanel.UnSubscribe();
        }

        public void OnGraphAdded(DataObjectUID graphUID)
        {
            m_ButtonPanel.OnGraphAdded(graphUID);
        }

        public void OnGraphRemoved(DataObjectUID graphUID)
        {
            m_ButtonPanel.OnGraphRemoved(graphUID);
        }

        /// <summary>
        /// Comes to the front and shows the buttons of the selected graph's axes
        /// </summary>
        public void OnGraphSelected(DataObjectUID graphUID)
        {
            BringToFront();
            m_ButtonPanel.OnGraphSelected(graphUID);
        }

        /// <summary>
        /// The refs pass straight through, so the caller sees any replacement the button panel
        /// makes.
        /// </summary>
        public void SaveXML(ref XmlDocument doc, ref XmlElement formElement)
        {
            m_ButtonPanel.SaveXML(ref doc, ref formElement);
        }

        public void LoadXML(XmlElement formElement)
        {
            m_ButtonPanel.LoadXML(formElement);
        }

        /// <summary>
        /// The 283-wide tree, a 3-pixel gap and the 127-wide panel at x 286 make the 413 width; the
        /// tree, anchored on all sides, takes any resize while the panel stays at the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_JobTree = new JobTreeView();
            this.m_ButtonPanel = new TimeSeriesButtonPanel();
            this.SuspendLayout();
            // 
            // m_JobTree
            // 
            this.m_JobTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_JobTree.BackColor = Color.Black;
            this.m_JobTree.ForeColor = Color.SteelBlue;
            this.m_JobTree.Location = new Point(0, 0);
            this.m_JobTree.Name = "m_JobTree";
            this.m_JobTree.ShowJobEditingContextMenu = false;
            this.m_JobTree.Size = new Size(283, 596);
            this.m_JobTree.TabIndex = 0;
            // 
            // m_ButtonPanel
            // 
            this.m_ButtonPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_ButtonPanel.Location = new Point(286, 0);
            this.m_ButtonPanel.Name = "m_ButtonPanel";
            this.m_ButtonPanel.Size = new Size(127, 596);
            this.m_ButtonPanel.TabIndex = 1;
            // 
            // TimeSeriesChannelPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.Controls.Add(this.m_JobTree);
            this.Controls.Add(this.m_ButtonPanel);
            this.Name = "TimeSeriesChannelPanel";
            this.Size = new Size(413, 596);
            this.ResumeLayout(false);
        }
    }
}
