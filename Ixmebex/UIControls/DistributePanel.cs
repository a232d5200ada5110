/*
 * Lays out this panel's children with its own DistributeLayout by overriding LayoutEngine, so
 * FlowDirection simply forwards to that engine.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Ixmebex.UIControls
{
    public class DistributePanel : Panel
    {
        private DistributeLayout    m_LayoutEngine = new DistributeLayout();
        public FlowDirection FlowDirection
        {
            get => m_LayoutEngine.FlowDirection; set
            {
                m_LayoutEngine.FlowDirection = value;
                // Layout runs at once, so the children move as soon as the direction changes
                // rather than waiting for the next layout pass.
                m_LayoutEngine.Layout(this, new LayoutEventArgs(this, ""));
            }
        }

        private System.ComponentModel.IContainer components = null;

        public DistributePanel()
        {
            DoubleBuffered = true;
        }

        public override LayoutEngine LayoutEngine
        {
            get
            {
                return m_LayoutEngine;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
