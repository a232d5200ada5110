/*
 * Animates a panel between its full width and the width of its expand/collapse bar, but never
 * resizes itself. Toggling the bar starts a timer, and each tick works out a requested width and
 * horizontal shift from the frame count and the cached frame width. Those values go to
 * PanelAnimationFrame subscribers, who apply them. The bar stays disabled until the last tick, so
 * only one animation runs at a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    public partial class AnimatedPanelControl : UserControl
    {
        // Delegates and events

        public delegate void PanelAnimationHandler(int requestedXOffset, int requestedWidth);

        /// <summary>
        /// Raised once per tick with the width the host should give the panel and how far to shift
        /// it; nothing moves unless a subscriber applies them.
        /// </summary>
        public event PanelAnimationHandler PanelAnimationFrame;


        // Public enums
        public enum eExpandBarSide
        {
            Left = 0,
            Right
        }

        // Controls
        private eExpandBarSide m_BarSide = eExpandBarSide.Left;

        // Animation
        private int m_nNumAnimationFrames = 2;
        private int m_nAnimationInterval = 50;
        /// <summary>
        /// Width change per frame, computed on the first toggle and kept for every later animation.
        /// </summary>
        private float m_fFrameWidth = 0.0f;

        // Internal
        private int m_nNumFramesAnimated = 0;
        /// <summary>
        /// Full width captured at the last collapse and restored on the final expand frame; it
        /// stays 0 until a collapse has happened.
        /// </summary>
        private int m_TargetWidth = 0;


        /// <summary>
        /// Must be positive, because the bar-free width is divided by it when an animation first
        /// starts.
        /// </summary>
        public int AnimationFrames
        {
            get { return m_nNumAnimationFrames; }
            set { m_nNumAnimationFrames = value; }
        }

        public int RefreshInterval
        {
            // Reports 0 while the timer does not exist yet; the setter writes the timer directly.
            get { return (timerAnimate == null ? 0 : timerAnimate.Interval); }
            set { timerAnimate.Interval = value; }
        }

        public virtual eExpandBarSide ExpandBarSide
        {
            set
            {
                m_BarSide = value;

                if (m_BarSide == eExpandBarSide.Left)
                {
                    expandCollapseBarControl.Location = new Point(0, 0);
                    expandCollapseBarControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
                }
                else if (m_BarSide == eExpandBarSide.Right)
                {
                    // Placed against the current right edge, so set this after the control is
                    // sized; the right anchor keeps it there on later resizes.
                    expandCollapseBarControl.Location = new Point(this.Width - expandCollapseBarControl.Width, 0);
                    expandCollapseBarControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
                }

                expandCollapseBarControl.RightAligned = (m_BarSide == eExpandBarSide.Right);

                this.Invalidate();
            }
            get { return m_BarSide; }
        }


        public AnimatedPanelControl()
        {
            InitializeComponent();

            this.DoubleBuffered = true;

            // Set defaults
            timerAnimate.Interval = m_nAnimationInterval;
        }

        private void expandCollapseBarControl_ExpandedChange(bool isExpanded)
        {
            // Blocks further toggles until the final tick re-enables the bar.
            expandCollapseBarControl.Enabled = false;

            // Preserve expanded width for when user hits expand again
            if (!isExpanded)
            {
                m_TargetWidth = this.Width;
            }

            // Calculate animation width
            if (m_fFrameWidth == 0.0f)
            {
                // Integer division over the bar-free width: with the default 220 px panel, 30 px
                // bar and 2 frames, (220 - 30) / 2 gives 95.
                m_fFrameWidth = (this.Width - expandCollapseBarControl.Width) / m_nNumAnimationFrames;
            }

            m_nNumFramesAnimated = 0;
            timerAnimate.Enabled = true;
            timerAnimate.Start();
        }


        private void timerAnimate_Tick(object sender, EventArgs e)
        {
            // Counted even with no subscriber, so the timer still stops after AnimationFrames
            // ticks.
            m_nNumFramesAnimated++;

            if (PanelAnimationFrame != null)
            {
                // Calculate offsets
                int requestedXOffset = 0, requestedWidth = 0;

                // The bar's current state picks the direction. With target 220, frame width 95 and
                // 2 frames, collapsing requests 125 then 30, and expanding requests 95 then 220.
                if (expandCollapseBarControl.IsExpanded)
                {
                    // The last frame uses the exact end width rather than the product, so
                    // truncation of the frame width cannot leave the panel short.
                    if (m_nNumFramesAnimated == m_nNumAnimationFrames)
                    {
                        // Expand
                        requestedWidth = m_TargetWidth;

                        // Shift to "un hide"
                        if (ExpandBarSide == eExpandBarSide.Left)
                        {
                            // With the bar on the left, each expand frame asks for a shift of one
                            // frame width to the left, and each collapse frame for the same shift
                            // to the right; a right-side bar needs no shift.
                            requestedXOffset = (int)(m_fFrameWidth * -1);
                        }
                    }
                    else
                    {
                        // Expand
                        requestedWidth = (int)(m_nNumFramesAnimated * m_fFrameWidth);

                        // Shift to "un hide"
                        if (ExpandBarSide == eExpandBarSide.Left)
                        {
                            requestedXOffset = (int)(m_fFrameWidth * -1);
                        }
                    }
                }
                else
                {
                    if (m_nNumFramesAnimated == m_nNumAnimationFrames)
                    {
                        // Shrink
                        requestedWidth = expandCollapseBarControl.Width;

                        // Shift to "hide"
                        if (ExpandBarSide == eExpandBarSide.Left)
                        {
                            requestedXOffset = (int)m_fFrameWidth;
                        }
                    }
                    else
                    {
                        // Shrink
                        requestedWidth = (int)(m_TargetWidth - m_nNumFramesAnimated * m_fFrameWidth);

                        // Shift to "hide"
                        if (ExpandBarSide == eExpandBarSide.Left)
                        {
                            requestedXOffset = (int)m_fFrameWidth;
                        }
                    }
                }


                // Animate
                PanelAnimationFrame.Invoke(requestedXOffset, requestedWidth);
            }

            // Check to see if done
            if (m_nNumFramesAnimated >= m_nNumAnimationFrames)
            {
                // Stopping here and re-enabling the bar releases the lock taken when the toggle
                // began.
                timerAnimate.Enabled = false;
                timerAnimate.Stop();

                expandCollapseBarControl.Enabled = true;
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease keeps the object alive indefinitely under .NET Remoting.
            return null;
        }

        public void ExpandPanel()
        {
            expandCollapseBarControl.ExpandPanel();
        }

        public void CollapsePanel()
        {
            expandCollapseBarControl.CollapsePanel();
        }

        public bool IsExpanded()
        {
            // Reports the bar's state, the same value the ticks use to pick a direction.
            return expandCollapseBarControl.IsExpanded;
        }

    }
}
