using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// a replacement for the horizontal track bar
    /// </summary>
    public partial class TimeSlider : UserControl
    {
        /// <summary>
        /// This flag gates only mouse dragging. Wheel turns are passed on whatever its value.
        /// </summary>
        bool    m_bEnabled  = true;
        /// <summary>
        /// The size (prior to any scaling) of the slider rectangle
        /// </summary>
        Size    m_ButtonSize                = new Size(60, 22);
        /// <summary>
        /// The thickness (prior to any scaling) of the slider track
        /// </summary>
        int     m_nSliderTrackThickness     = 3;
        /// <summary>
        /// The colour of the slider and track when it is nor us
        /// </summary>
        Color   m_ButtonColourInActive      = Color.SteelBlue;
        /// <summary>
        /// the colour of the slider and track when we are using it
        /// </summary>
        Color   m_ButtonColourActive        = Color.DodgerBlue;
        /// <summary>
        /// the width of the lines we draw for the track and slider itself
        /// </summary>
        float   m_SliderButtonBorderWidth   = 2.0f;
        /// <summary>
        /// The width of the lines which make up the arrows and those which make
        /// the border of the track
        /// </summary>
        float   m_SliderBorderWidth         = 1.0f;
        /// <summary>
        /// Our sliders normalised position
        /// </summary>
        double  m_dSliderPosition;

        /// <summary>
        /// The Left and right arrows at 0,0 used to draw whichever 
        /// one is needed
        /// </summary>
        Point[]   m_LeftArrowPolygon            = new Point[]
                                                      {
                                                          new Point( 4,  4 ), 
                                                          new Point( 4, -4 ), 
                                                          new Point( 0,  0 )
                                                      };

        /// <summary>
        /// The Left and right arrows at 0,0 used to draw whichever 
        /// one is needed
        /// </summary>
        Point[]   m_RightArrowPolygon           = new Point[]
                                                      {
                                                          new Point( 0,  4 ), 
                                                          new Point( 0, -4 ), 
                                                          new Point( 4,  0 )
                                                      };

        public delegate void TimeSliderMove(object sender, TimeSliderEventArgs e);

        /// <summary>
        /// Provided for the host who wants to know the normalised position of the slider
        /// </summary>
        public event TimeSliderMove SliderMoved;

        #region Public members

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

        /// <summary>
        /// Gets and sets the normalised position of the slider (0-1)
        /// </summary>
        public double SliderPosition
        {
            get
            {
                return m_dSliderPosition;
            }
            set
            {
                // Values outside 0..1 are clamped rather than rejected. A repaint happens only
                // when the stored value actually changes.
                if ( value < 0 ) value = 0;
                if (value > 1) value = 1;

                if ( value != m_dSliderPosition )
                {
                    m_dSliderPosition = value;

                    Invalidate();
                    // Refresh paints at once, so the button keeps up with the mouse during a drag
                    // instead of waiting for the message queue.
                    Refresh();
                }
            }
        }
        
        /// <summary>
        /// Sets the thickness of the track we have drawn as we have no control over the 
        /// tick geometry
        /// </summary>
        public int TrackThickness
        {
            get { return m_nSliderTrackThickness; }
            set { m_nSliderTrackThickness = value; Invalidate(); }
        }

        /// <summary>
        /// Gets/Sets the colour the slider track and button will be when not in use
        /// </summary>
        public Color ButtonColourInActive
        {
            get { return m_ButtonColourInActive; }
            set { m_ButtonColourInActive = value; Invalidate(); }
        }
        /// <summary>
        /// Gets/Sets the colour the slider track and button will be when in use
        /// </summary>
        public Color ButtonColourActive
        {
            get { return m_ButtonColourActive; }
            set { m_ButtonColourActive = value; Invalidate(); }
        }

        /// <summary>
        /// Gets/Sets if the manual slider is enabled
        /// we still want to be able to use the mouse wheel when this 
        /// is not enabled
        /// </summary>
        public bool SliderEnabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; Invalidate(); }
        }

        /// <summary>
        /// Gets/Sets the border width (in pixels) of the track border
        /// and the arrows
        /// </summary>
        public float SliderBorderWidth
        {
            get { return m_SliderBorderWidth; }
            set { m_SliderBorderWidth = value; Invalidate(); }
        }

        /// <summary>
        /// Gets/Sets the border width (in pixels) of the slider button
        /// </summary>
        public float SliderButtonBorderWidth
        {
            get { return m_SliderButtonBorderWidth; }
            set { m_SliderButtonBorderWidth = value; Invalidate(); }
        }


        #endregion

        #region construction

        /// <summary>
        /// We do as few sanity checks as possible in 
        /// the constructor for speed at the expense of the caller knowing Stuff
        /// </summary>
        public TimeSlider()
        {
            InitializeComponent();

            DoubleBuffered = true;

            // This goes through the property so that the clamp and the first repaint apply.
            SliderPosition = 0.41899;
        }

        #endregion
        #region event handlers
        private void TimeSlider_Paint(object sender, PaintEventArgs e)
        {
            Graphics        g       = e.Graphics;
            GraphicsPath    path    = null;

            // HighSpeed is used for the background and track outline. AntiAlias is switched on
            // below only for the rounded button, text and arrows.
            g.SmoothingMode             = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            // The same brush paints both the control background and the button face.
            using (SolidBrush br = new SolidBrush(BackColor))
            {
                g.FillRectangle(br, ClientRectangle);

                using (Pen _thinBorderPen = new Pen(m_ButtonColourInActive, 1.0f))
                {
                    using (Pen pen = new Pen(m_ButtonColourInActive, m_SliderButtonBorderWidth))
                    {
                        using ( SolidBrush brText = new SolidBrush(m_ButtonColourInActive) )
                        {
                            Rectangle track = GetSliderTrackRectangle();

                            g.DrawRectangle(_thinBorderPen, track);

                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                            Rectangle buttonRect = default(Rectangle);
                            //
                            // slider itself
                            //
                            int nCenterLine = ClientRectangle.Y + ClientRectangle.Height / 2;
                            // This centres the button on the track point for the position. With
                            // track X 30, width 432 and a 60-wide button, 0 gives X = 0, 0.5 gives
                            // 216 and 1 gives 432, so the button always spans the whole client
                            // width across the range.
                            buttonRect.X = track.X + (int)Math.Round(((double)track.Width) * SliderPosition) - m_ButtonSize.Width / 2;
                            // One pixel is taken off so that the right and bottom edges of the
                            // outline land inside the button's slot.
                            buttonRect.Width = m_ButtonSize.Width - 1;


                            buttonRect.Y = nCenterLine - m_ButtonSize.Height / 2;
                            buttonRect.Height = m_ButtonSize.Height - 1;

                            //
                            // slider button
                            //
                            const int CornerRadius = 3;
                            
                            path = CreateRoundedRectanglePath(buttonRect, CornerRadius);

                            // The button is filled with the background brush so the track line
                            // does not show through it.
                            g.FillPath(br, path);
                            g.DrawPath(pen, path);

                            if (path != null)
                            {
                                path.Dispose();
                            }

                            StringFormat sf = new StringFormat();

                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;

                            g.DrawString("Zoom", Font, brText, buttonRect, sf);
                            sf.Dispose();

                            //
                            // slider arrows
                            //
                            var rightArrow = (Point[])m_RightArrowPolygon.Clone();

                            // The template polygons are cloned, so the stored points stay at the
                            // origin for the next paint.
                            for (int n = 0; n < rightArrow.Length; n++)
                            {
                                // The polygon spans X 0..4, so an offset of Right - 8 leaves the
                                // tip 4 pixels inside the button's right edge. The arrow is
                                // centred vertically on the button.
                                rightArrow[n].X += ((buttonRect.X + buttonRect.Width) - 4) - 4;
                                rightArrow[n].Y += buttonRect.Y + (buttonRect.Height / 2);
                            }

                            g.FillPolygon(brText, rightArrow);

                            var leftArrow = (Point[])m_LeftArrowPolygon.Clone();

                            for (int n = 0; n < leftArrow.Length; n++)
                            {
                                // The left arrow's tip sits 4 pixels inside the button's left
                                // edge, and its back edge sits at 8.
                                leftArrow[n].X += buttonRect.X + 4;
                                leftArrow[n].Y += buttonRect.Y + (buttonRect.Height / 2);
                            }
                            g.FillPolygon(brText, leftArrow);
                        }
                    }
                }
            }
        }

        private void TimeSlider_DoubleClick(object sender, EventArgs e)
        {
            MouseButtons    buttons = MouseButtons;

            Point locPos = PointToScreen(Cursor.Position);
        }

        private void TimeSlider_MouseDown(object sender, MouseEventArgs e)
        {
            // A press is handled like a drag, so clicking anywhere on the track jumps the button
            // there at once.
            TimeSlider_MouseMove(sender, e);
        }

        private void TimeSlider_MouseUp(object sender, MouseEventArgs e)
        {
            // On release, capture is dropped and the button is repainted, and then hosts get the
            // end-of-drag signal (position -1).
            Capture = false;
            Invalidate();
            Refresh();

            FireSliderMoved(false);
        }


        private void TimeSlider_MouseMove(object sender, MouseEventArgs e)
        {
            // goes for left mouse and the right arrow too
            if ( m_bEnabled )
            {
                var buttons = MouseButtons;

                // Equality means a drag happens only when the left button is pressed alone. Chords
                // with other buttons are ignored.
                if (buttons == MouseButtons.Left)
                {
                    Rectangle track = GetSliderTrackRectangle();
                    // The X position is mapped onto the track. For example, on the default control
                    // e.X = 246 gives (246 - 30) / 432 = 0.5. Points outside the track are clamped
                    // to 0 or 1 by the property setter.
                    SliderPosition = ((double)(e.X - track.X)) / ((double)track.Width);

                    if ( SliderPosition < 0 )
                        SliderPosition = 0;

                    if (SliderPosition > 1 )
                        SliderPosition = 1;

                    Invalidate();
                    FireSliderMoved(true);
                }
            }
        }

        private void TimeSlider_MouseEnter(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void TimeSlider_MouseLeave(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void TimeSlider_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// This runs whether or not SliderEnabled is set, so the wheel still works when dragging is
        /// disabled. Only WheelDelta is filled in.
        /// </summary>
        private void TimeSlider_MouseWheel(object sender, MouseEventArgs e)
        {
            var arg = new TimeSliderEventArgs();

            arg.WheelDelta = e.Delta;

            if (SliderMoved != null)
            {
                SliderMoved(this, arg);
            }
        }


        /// <summary>
        /// The initial position is sent, then the release marker, so a host can sync to the
        /// starting value as if a drag had just ended.
        /// </summary>
        private void TimeSlider_Load(object sender, EventArgs e)
        {
            // cause a redraw at the first load
            FireSliderMoved(true);
            FireSliderMoved(false);
        }

        private void TimeSlider_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        #endregion

        /// <summary>
        /// When active, hosts get the current 0..1 position. When not active, they get -1, which
        /// marks a finished movement rather than a position.
        /// </summary>
        void FireSliderMoved(bool bActive)
        {
            if (SliderMoved != null)
            {
                var arg = new TimeSliderEventArgs();

                arg.SliderPosition = bActive ? SliderPosition : -1;

                SliderMoved(this, arg);
            }
        }

        private GraphicsPath CreateRoundedRectanglePath(RectangleF rect, float cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();

            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine( rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y );
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            roundedRect.CloseFigure();

            return roundedRect;
        }

        /// <summary>
        /// The outline is traced clockwise from the top-left. Each corner is a quarter arc inside a
        /// square of side 2 x cornerRadius, and CloseFigure joins the final edge back to the first
        /// arc.
        /// </summary>
        private GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();

            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            roundedRect.CloseFigure();

            return roundedRect;
        }
        private double GetUpperLimit(double dCurrentValue)
        {
            int[] CNiceNumbers = { 1, 2, 5 };   // Numbers that seem to look nice

            double dNiceValue = 1E99;    // Setting this to a large value
            int nBestIndex = 0;
            double dMultiplier = 0.001;

            for (int i = 0; i < CNiceNumbers.Length; i++)
            {
                double dLocMultiplier = 0.001;

                double dLocNiceValue = 0;

                for (int j = 0; j < 15; j++)
                {
                    dLocNiceValue = CNiceNumbers[i] * dLocMultiplier;
                    if (dLocNiceValue > dCurrentValue)
                        break;
                    dLocMultiplier *= 10;
                }

                if (dLocNiceValue < dNiceValue)
                {
                    // Set new values
                    dNiceValue = dLocNiceValue;
                    nBestIndex = i;
                    dMultiplier = dLocMultiplier;
                }
            }

            // Next time we'll select the next lower value
            if ((--nBestIndex) < 0)
            {
                nBestIndex = 2;
                dMultiplier /= 10f;
            }

            // Calculate the final upper limit
            return CNiceNumbers[nBestIndex] * dMultiplier;
        }

        /// <summary>
        /// Gets the rectangle that the slider track and button reside within
        /// </summary>
        private Rectangle GetSliderTrackRectangle()
        {
            Rectangle  clientRect   = ClientRectangle ;
            Rectangle  rect         = clientRect;

            int nCenterLine = clientRect.Y + (clientRect.Height / 2);
            
            rect.Y           = nCenterLine - TrackThickness / 2;
            rect.Height      = TrackThickness;

            rect.X           += m_ButtonSize.Width / 2;
            rect.Width       -= m_ButtonSize.Width;

            return rect;
        }
    }
}
