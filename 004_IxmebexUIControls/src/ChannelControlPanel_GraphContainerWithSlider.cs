using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    public partial class ChannelControlPanel_GraphContainerWithSlider : UserControl
    {
        #region Public members

        [Browsable(false)]
        public ChannelControlPanel ChannelControlPanel
        {
            get { return m_ChannelControlPanel; }
        }

        [Browsable(false)]
        public GraphContainerWithSlider GraphContainerWithSlider
        {
            get { return m_GraphContainerWithSlider; }
        }

        public ChannelControlPanel_GraphContainerWithSlider()
        {
            InitializeComponent();

            // InitializeComponent must run first, because it creates both child controls that this
            // line links.
            m_ChannelControlPanel.TimeSeriesChannelPanel.ButtonPanel.GraphContainerWithSlider =
                m_GraphContainerWithSlider;
        }

        /// <summary>
        /// No lifetime service - we want this object to stay around forever
        /// Without this override, events which we've subscribed to will fall
        /// off the sky at 5 minutes unless we get a call every so often
        /// </summary>
        /// <returns>do not call me</returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }


        public void Subscribe(IUISubscriptionProxy iSP)
        {
            m_ChannelControlPanel.Subscribe(iSP);
            m_GraphContainerWithSlider.Subscribe(iSP);
        }

        public void UnSubscribe()
        {
            m_ChannelControlPanel.UnSubscribe();
            m_GraphContainerWithSlider.UnSubscribe();
        }

        #endregion 

        /// <summary>
        /// The graph always starts at the channel panel's new right edge and fills the rest of the
        /// client area. The panel must be moved and resized first, because the graph's position is
        /// read from it. For example, at width 907, collapsing the panel to 100 gives the graph X =
        /// 100 and width 807.
        /// </summary>
        private void m_ChannelControlPanel_ExpandCollapsePanelEvent(int requestedXOffset, int requestedWidth)
        {
            m_ChannelControlPanel.Location =
                new Point(m_ChannelControlPanel.Location.X + requestedXOffset, m_ChannelControlPanel.Location.Y);
            m_ChannelControlPanel.Width = requestedWidth;

            m_GraphContainerWithSlider.Location =
                new Point(m_ChannelControlPanel.Location.X + m_ChannelControlPanel.Width,
                          m_GraphContainerWithSlider.Location.Y);

            m_GraphContainerWithSlider.Width = ClientRectangle.Width - m_GraphContainerWithSlider.Location.X;
        }  
    }
}
