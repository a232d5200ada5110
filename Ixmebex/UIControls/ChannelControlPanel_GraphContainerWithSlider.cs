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
        /// The channel panel, docked left with its bar on its right, resizes as it expands or
        /// collapses; the graphs, docked to fill, take the rest of the client area.
        /// </summary>
        private void m_ChannelControlPanel_ExpandCollapsePanelEvent(int requestedXOffset, int requestedWidth)
        {
            m_ChannelControlPanel.Width = requestedWidth;
        }
    }
}
