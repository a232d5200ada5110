/*
 * Animates a panel between its width at load time and the width of its embedded bar over four
 * timer ticks. When the bar raises ExpandedChange, the panel computes a per-frame width step,
 * disables the bar and starts the timer. Each tick raises ExpandCollapsePanelEvent with a
 * requested width and X shift, and the fourth tick stops the timer and re-enables the bar. The
 * panel never changes its own Width; whatever handles the event applies the values.
 * SetControlBarRightAligned and OnResize keep the bar pinned to the left or right edge at full
 * height.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixmebex.Helpers;

namespace Ixmebex.UIControls
{
	public class ExpandCollapsePanelEx: System.Windows.Forms.UserControl
	{
		public delegate void ExpandCollapsePanelDelegate(int requestedXOffset, int requestedWidth);
		public event ExpandCollapsePanelDelegate	ExpandCollapsePanelEvent;
		private ExpandCollapseBarEx					m_ExpandCollapseBarEx;
		private System.Windows.Forms.Timer			m_AnimationTimer;
		private int									m_nNumFramesAnimated = 0;
		private const int							m_nNumAnimationFrames = 4;
		private int									m_ExpandedWidth = 0;
		private double								m_dAnimationWidthDelta = 0d;
        /// <summary>
        /// This interval is applied at every start and replaces the 50 ms set in
        /// InitializeComponent.
        /// </summary>
        private int                                 m_TimerInterval = 30;
		private System.ComponentModel.IContainer components = null;

		public ExpandCollapsePanelEx()
		{
			InitializeComponent();
			DoubleBuffered = true;
        }

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void ExpandCollapsePanelEx_Load(object sender, System.EventArgs e)
		{
			// This is the only place the target width is set, so it is the width at load (224 with
			// the designer size). Later resizing does not change it.
			m_ExpandedWidth = Width;
		}

		private void m_ExpandCollapseBarEx_ExpandedChange(bool wantExpanded)
		{
			// Example: (224 - 23) / 4 = 50.25 pixels per frame. The double cast keeps the
			// fraction, which integer division would drop.
			m_dAnimationWidthDelta = (m_ExpandedWidth - m_ExpandCollapseBarEx.Width) / (double)m_nNumAnimationFrames;

			// The LHS bar is re-enabled after the animation completes in order to make it
			// appear that it's expanding / collapsing in a single go.
			m_ExpandCollapseBarEx.Enabled = false;
			// Resetting the count makes every change play all four frames.
			m_nNumFramesAnimated = 0;

			// Animate...
			m_AnimationTimer.Interval = m_TimerInterval;
			m_AnimationTimer.Start();
		}

		private void m_AnimationTimer_Tick(object sender, System.EventArgs e)
		{
			int requestedXOffset = 0;
			int requestedWidth = 0;

			m_nNumFramesAnimated++;
			
			// Direction follows the bar's current Expanded state. Expanding sends widths 73, 123,
			// 173, then 224, and collapsing sends 173, 123, 73, then 23. The last frame always
			// uses the exact target width.
			if (m_ExpandCollapseBarEx.Expanded)
			{
				if (m_nNumFramesAnimated == m_nNumAnimationFrames)
				{
					requestedWidth = m_ExpandedWidth;

					if (!m_ExpandCollapseBarEx.RightAligned)
					{
						// The shift is a per-frame amount, not a running total. 50.25 truncates to
						// 50, so it is sent as -50 on each expanding frame and +50 on each
						// collapsing frame, and only when the bar is not right aligned.
						requestedXOffset = -1 * (int) m_dAnimationWidthDelta;
					}
				}
				else
				{
					requestedWidth = (int)(m_ExpandCollapseBarEx.Width + m_nNumFramesAnimated * m_dAnimationWidthDelta);

					if (!m_ExpandCollapseBarEx.RightAligned)
					{
						requestedXOffset = -1 * (int) m_dAnimationWidthDelta;
					}
				}
			}
			else
			{
				if (m_nNumFramesAnimated == m_nNumAnimationFrames)
				{
					requestedWidth = m_ExpandCollapseBarEx.Width;

					if (!m_ExpandCollapseBarEx.RightAligned)
					{
						requestedXOffset = (int) m_dAnimationWidthDelta;
					}
				}
				else
				{
					requestedWidth = (int)(m_ExpandedWidth - m_nNumFramesAnimated * m_dAnimationWidthDelta);

					if (!m_ExpandCollapseBarEx.RightAligned)
					{
						requestedXOffset = (int) m_dAnimationWidthDelta;
					}
				}
			}

			if (ExpandCollapsePanelEvent != null)
			{
				ExpandCollapsePanelEvent(requestedXOffset, requestedWidth);
			}

			// Only the fourth tick reaches this point, so the bar stays disabled for the whole
			// animation.
			if (m_nNumFramesAnimated >= m_nNumAnimationFrames)
			{
				m_AnimationTimer.Stop();
				m_ExpandCollapseBarEx.Enabled = true;
			}
		}

        public override object InitializeLifetimeService()
        {
           return null;
        }

		protected override void OnResize(System.EventArgs e)
		{
			// The bar's X position depends on Width, so it is placed again on every resize.
			SetControlBarRightAligned(m_ExpandCollapseBarEx.RightAligned);
			base.OnResize (e);
		}

        public void SetControlBarRightAligned(bool value)
        {
            m_ExpandCollapseBarEx.RightAligned = value;

            if (m_ExpandCollapseBarEx.RightAligned)
            {
                // With the designer sizes (panel 224 wide, bar 23 wide), x = 201, the same value
                // InitializeComponent sets.
                m_ExpandCollapseBarEx.Location    = new System.Drawing.Point(Width - m_ExpandCollapseBarEx.Width, 0);
                m_ExpandCollapseBarEx.Size        = new Size (m_ExpandCollapseBarEx.Width, this.Height);
            }
            else
            {
                m_ExpandCollapseBarEx.Location    = new System.Drawing.Point(0, 0);
                m_ExpandCollapseBarEx.Size        = new Size (m_ExpandCollapseBarEx.Width, this.Height);
            }
        }

        public bool GetControlBarRightAligned()
        {
            return m_ExpandCollapseBarEx.RightAligned;
        }

        public bool IsControlBarRightAligned { get => GetControlBarRightAligned(); set => SetControlBarRightAligned(value); }

        public string Description { get => m_ExpandCollapseBarEx.Description; set => m_ExpandCollapseBarEx.Description = value; }

        public void ExpandPanel()
		{
			m_ExpandCollapseBarEx.ExpandPanel();
		}

		public void CollapsePanel()
		{
			m_ExpandCollapseBarEx.CollapsePanel();
		}

		public bool IsExpanded()
		{
			return m_ExpandCollapseBarEx.Expanded;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_AnimationTimer = new System.Windows.Forms.Timer(this.components);
			this.m_ExpandCollapseBarEx = new Ixmebex.UIControls.ExpandCollapseBarEx();
			this.SuspendLayout();
			// 
			// m_AnimationTimer
			// 
			this.m_AnimationTimer.Interval = 50;
			this.m_AnimationTimer.Tick += new System.EventHandler(this.m_AnimationTimer_Tick);
			// 
			// m_ExpandCollapseBarEx
			// 
			this.m_ExpandCollapseBarEx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_ExpandCollapseBarEx.BackColor = System.Drawing.Color.Black;
			this.m_ExpandCollapseBarEx.BorderWidth = 2;
			this.m_ExpandCollapseBarEx.Description = "";
			this.m_ExpandCollapseBarEx.Expanded = true;
			this.m_ExpandCollapseBarEx.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_ExpandCollapseBarEx.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_ExpandCollapseBarEx.Location = new System.Drawing.Point(201, 0);
			this.m_ExpandCollapseBarEx.Margin = new System.Windows.Forms.Padding(0);
			this.m_ExpandCollapseBarEx.Name = "m_ExpandCollapseBarEx";
			this.m_ExpandCollapseBarEx.Radius = 6;
			this.m_ExpandCollapseBarEx.RightAligned = true;
			this.m_ExpandCollapseBarEx.Size = new System.Drawing.Size(23, 259);
			this.m_ExpandCollapseBarEx.TabIndex = 0;
			this.m_ExpandCollapseBarEx.ExpandedChange += new Ixmebex.UIControls.ExpandCollapseBarEx.BooleanDelegateHandler(this.m_ExpandCollapseBarEx_ExpandedChange);
			// 
			// ExpandCollapsePanelEx
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_ExpandCollapseBarEx);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.SteelBlue;
			this.Name = "ExpandCollapsePanelEx";
			this.Size = new System.Drawing.Size(224, 259);
			this.Load += new System.EventHandler(this.ExpandCollapsePanelEx_Load);
			this.ResumeLayout(false);

		}

	}
}
