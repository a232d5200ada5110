/*
 * Paints a rounded rectangle filled with PanelColour and outlined with BorderColour, using a path
 * from GraphicsSupport. Every appearance setter and every resize invalidates the control, so
 * OnPaint rebuilds the path from the current client size on each paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ixmebex.Helpers;

namespace Ixmebex.UIControls
{
    public partial class RoundPanelControl : UserControl
    {
        private int m_Radius = 8;
        private int m_BorderWidth = 1;
        private Color m_BorderColor = Color.White;
        private Color m_PanelColour = Color.FromArgb(214, 223, 247);


        public Color BorderColour
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; this.Invalidate(); }
        }

        public Color PanelColour
        {
            get { return m_PanelColour; }
            set { m_PanelColour = value; this.Invalidate(); }
        }

        public int BorderWidth
        {
            get { return m_BorderWidth; }
            set { m_BorderWidth = value; this.Invalidate(); }
        }

        public int Radius
        {
            get { return m_Radius; }
            set { m_Radius = value; this.Invalidate(); }
        }
        
        public RoundPanelControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Add any initialization after the InitializeComponent() call
            this.DoubleBuffered = true;
            // Lets BackColor take a partly transparent colour.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // With UserPaint, all drawing happens in OnPaint, with no separate background erase.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void RoundPanelControl_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Find the rectangle spanned by the control
            Rectangle rect = this.ClientRectangle;
            // Width and height lose a pixel so the path's right and bottom edges fall inside the
            // client area.
            rect.Width -= 1; // need to make it 1px smaller to be safe
            rect.Height -= 1;

            // The pen is centred on the path, so half its width, rounded up, is kept clear on each
            // side. A 3 px border gives 2, and a 78 x 87 control yields a 73 x 82 rectangle at (2,
            // 2).
            int borderSize = (int)Math.Ceiling(m_BorderWidth / 2.0f);
            rect.Inflate(-borderSize, -borderSize);

            // Create the path for the control
            GraphicsPath path = GraphicsSupport.CreateRoundedRectanglePath(rect, m_Radius);

            // Draw the background color
            using (SolidBrush backgroundBrush = new SolidBrush(Color.Transparent))
            {
                e.Graphics.FillRectangle(backgroundBrush, this.ClientRectangle);
            }

            // Panel Colour
            using (SolidBrush panelBrush = new SolidBrush(m_PanelColour))
            {
                // Filled before the border is drawn, so the stroke covers the fill's edge.
                e.Graphics.FillPath(panelBrush, path);
            }

            // Draw the border
            if (m_BorderWidth > 0)
            {
                // Only reached for a positive width; zero draws no border at all.
                using (Pen borderPen = new Pen(m_BorderColor, m_BorderWidth))
                {
                    e.Graphics.DrawPath(borderPen, path);
                }
            }

            // Clean up after us
            path.Dispose();

            // The base call comes last, so Paint subscribers draw over the panel.
            base.OnPaint(e);
        }
    }
}
