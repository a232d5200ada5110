using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// The chart tool: the GraphControlPanel, to create, rename, activate and remove graphs, beside
    /// the channel panel and the graphs with their time slider. Its settings are the graph control
    /// panel's, which saves the channel panel and the graphs with its own.
    /// </summary>
    public class GraphTool : UserControl
    {
        private GraphControlPanel m_GraphControlPanel;
        private ChannelControlPanel_GraphContainerWithSlider m_ChannelsAndGraphs;

        public GraphTool()
        {
            InitializeComponent();

            m_GraphControlPanel.ChannelControlPanel = m_ChannelsAndGraphs.ChannelControlPanel;
            m_GraphControlPanel.GraphContainerWithSlider = m_ChannelsAndGraphs.GraphContainerWithSlider;
        }

        public GraphControlPanel GraphControlPanel { get { return m_GraphControlPanel; } }

        public ChannelControlPanel_GraphContainerWithSlider ChannelsAndGraphs { get { return m_ChannelsAndGraphs; } }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Subscribe(IUISubscriptionProxy iSP)
        {
            m_GraphControlPanel.Subscribe(iSP);
            m_ChannelsAndGraphs.Subscribe(iSP);
        }

        public void UnSubscribe()
        {
            m_GraphControlPanel.UnSubscribe();
            m_ChannelsAndGraphs.UnSubscribe();
        }

        public void SaveXML(ref XmlDocument doc, ref XmlElement formElement)
        {
            m_GraphControlPanel.SaveXML(ref doc, ref formElement);
        }

        public void LoadXML(XmlElement formElement)
        {
            m_GraphControlPanel.LoadXML(formElement);
        }

        /// <summary>
        /// The graph control panel, docked left with its bar on its right, resizes as it expands or
        /// collapses; the channels and graphs, docked to fill, take the rest of the width.
        /// </summary>
        private void m_GraphControlPanel_ExpandCollapsePanelEvent(int requestedXOffset, int requestedWidth)
        {
            m_GraphControlPanel.Width = requestedWidth;
        }

        private void InitializeComponent()
        {
            this.m_GraphControlPanel = new GraphControlPanel();
            this.m_ChannelsAndGraphs = new ChannelControlPanel_GraphContainerWithSlider();
            this.SuspendLayout();
            // 
            // m_GraphControlPanel
            // 
            this.m_GraphControlPanel.Dock = DockStyle.Left;
            this.m_GraphControlPanel.IsControlBarRightAligned = true;
            this.m_GraphControlPanel.Location = new Point(0, 0);
            this.m_GraphControlPanel.Name = "m_GraphControlPanel";
            this.m_GraphControlPanel.Size = new Size(272, 596);
            this.m_GraphControlPanel.TabIndex = 0;
            this.m_GraphControlPanel.ExpandCollapsePanelEvent += new ExpandCollapsePanelEx.ExpandCollapsePanelDelegate(this.m_GraphControlPanel_ExpandCollapsePanelEvent);
            // 
            // m_ChannelsAndGraphs
            // 
            this.m_ChannelsAndGraphs.Dock = DockStyle.Fill;
            this.m_ChannelsAndGraphs.Location = new Point(272, 0);
            this.m_ChannelsAndGraphs.Name = "m_ChannelsAndGraphs";
            this.m_ChannelsAndGraphs.Size = new Size(907, 596);
            this.m_ChannelsAndGraphs.TabIndex = 1;
            // 
            // GraphTool
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.Controls.Add(this.m_ChannelsAndGraphs);
            this.Controls.Add(this.m_GraphControlPanel);
            this.ForeColor = Color.SteelBlue;
            this.Name = "GraphTool";
            this.Size = new Size(1179, 596);
            this.ResumeLayout(false);
        }
    }
}
