/*
 * Draws a striped horizontal bar for a percentage, or a status word when no bar applies. Each
 * display property setter stores its value and invalidates, and OnPaint renders from those fields.
 * It paints the background, then an optional border, then either the bar or centred text. Critical
 * or Overriden turns the foreground red, and Critical also replaces the bar with text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Ixmebex.UIControls
{
    public class ProgressIndicator : UserControl
    {
       /// <summary>
       /// The range is -1 to 100. Any negative value means no value and is painted as text.
       /// </summary>
       private double		m_dPercent = 0;
       private int			m_StripWidth = 2;
       private bool			m_bBorderEnabled = false;
       private Color		m_BorderColor = Color.SteelBlue;
       private bool			m_bCritical = false;
       private bool			m_bOverriden = false;
       private ToolTip		m_ToolTip;
       private System.ComponentModel.IContainer components = null;


       /// <summary>
       /// Gets or sets the border colour.
       /// </summary>
       /// <value>The border colour.</value>
       public Color BorderColor
       {
          set
          {
             m_BorderColor = value;
             Invalidate();
          }
          get
          {
             return m_BorderColor;
          }
       }

       /// <summary>
       /// Gets or sets whether or not the failed battery overridden.
       /// </summary>
       /// <value>The failed battery overridden.</value>
       public bool Overriden
       {
          set
          {
             m_bOverriden = value;
             Invalidate();
          }
          get
          {
             return m_bOverriden;
          }
       }

       /// <summary>
       /// Gets or sets whether or not the battery is critical.
       /// </summary>
       /// <value>The critical.</value>
       public bool Critical
       {
          set
          {
             m_bCritical = value;
             Invalidate();
          }
          get
          {
             return m_bCritical;
          }
       }

       /// <summary>
       /// Gets or sets whether or not to draw the border.
       /// </summary>
       /// <value>The border enabled.</value>
       public bool BorderEnabled
       {
          set
          {
             m_bBorderEnabled = value;
             Invalidate();
          }
          get
          {
             return m_bBorderEnabled;
          }
       }

       /// <summary>
       /// Gets or sets the amount of charge.
       /// </summary>
       /// <value>The percent.</value>
       public double Percent
       {
          set
          {
             // Example: 150 is stored as 100 and -5 as -1. A repaint is requested only when the
             // stored value changes.
             if (value < -1) value = -1;
             if (value > 100) value = 100;
             if (value != m_dPercent)
             {
                m_dPercent = value;
                Invalidate();
             }
          }
          get
          {
             return m_dPercent;
          }
       }

		public ProgressIndicator()
		{
			InitializeComponent();

			BorderStyle = BorderStyle.None;
			DoubleBuffered = true;
			Margin = new Padding(0);
			Padding = new Padding(3);
		
			BackColor = Color.Black;
			ForeColor = Color.SteelBlue;
		}

       /// <summary>
       /// Returning null gives this object a remoting lease that never expires.
       /// </summary>
       public override object InitializeLifetimeService()
       {
          return null;
       }

       protected override void OnPaint(PaintEventArgs e)
       {
          using (SolidBrush backBrush = new SolidBrush(BackColor))
          {
             e.Graphics.FillRectangle(backBrush, ClientRectangle);
          }

          if (BorderEnabled)
          {
             using (Pen pen = new Pen(m_BorderColor, 1))
             {
                Rectangle rect = ClientRectangle;

                // DrawRectangle covers width+1 by height+1 pixels, so shrinking by one keeps the
                // right and bottom edges inside the control.
                rect.Width -= 1;
                rect.Height -= 1;

                e.Graphics.DrawRectangle(pen, rect);
             }
          }

          Color colorFore = ForeColor;

          // Overriden only changes colour here. With a percentage and Critical off, the bar is
          // still drawn, in red.
          if (m_bCritical || m_bOverriden)
          {
             colorFore = Color.Red;
          }

          using (SolidBrush foreBrush = new SolidBrush(colorFore))
          {
             if (m_dPercent >= 0 && !Critical)
             {
                bool bDrawStrip;
                int	x;
                Rectangle rect = ClientRectangle;

                rect.Y += Padding.Top;
                rect.Height -= Padding.Top + Padding.Bottom;

                rect.X += Padding.Left;
                rect.Width -= Padding.Left + Padding.Right;

                // Example: the default 150×25 size with padding 3 leaves an inner width of 144,
                // and 50% fills 72 pixels.
                rect.Width = (int) Math.Round((m_dPercent * rect.Width) / 100);
                // The clip keeps stripes inside the filled area and cuts off the last strip, which
                // starts left of rect.X.
                e.Graphics.SetClip(rect);

                if (rect.Width > 0)
                {
                   bDrawStrip = true;
                   // Walks leftward from the right end in strip-width steps and draws on every
                   // other step, giving 2-pixel stripes and 2-pixel gaps aligned to the right end.
                   // For width 72 the stripes cover 70–72, 66–68 and so on down to -2–0, which the
                   // clip removes.
                   for (x = rect.Width; x >= 0; x -= m_StripWidth)
                   {
                      if (bDrawStrip)
                      {
                         Rectangle stripRect = new Rectangle(new Point(rect.X + x - m_StripWidth, rect.Y), new Size(m_StripWidth, rect.Height));

                         e.Graphics.FillRectangle(foreBrush, stripRect);
                      }

                      bDrawStrip = !bDrawStrip;
                   }
                }
             }
             else
             {
                StringFormat sf = new StringFormat();

                sf.Alignment = StringAlignment.Center;

                // Overriden wins over Critical when both are set. With neither set, which means a
                // negative percent, the text is "Unknown".
                string strCriticalText = "Unknown";

                if (m_bCritical)
                {
                   strCriticalText = m_bCritical ? "LOW" : "Unknown";
                }

                if (m_bOverriden)
                {
                   strCriticalText = m_bOverriden ? "OVERIDDEN" : "Unknown";
                }

                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                Rectangle textRect = ClientRectangle;
                // The text sits 3 pixels lower than the client area's top.
                textRect.Y += 3;
                textRect.Height -= 3;
				
                e.Graphics.DrawString(strCriticalText, Font, foreBrush, textRect, sf);
                sf.Dispose();
             }
          }
       }

       public void SetTooltipString(string sText)
       {
          m_ToolTip.SetToolTip(this, sText);
       }

       /// <summary>
       /// The tooltip is left inactive. SetTooltipString does not set Active back, so new text will
       /// not show until something reactivates it.
       /// </summary>
       public void RemoveAllToolTips()
       {
          m_ToolTip.RemoveAll();
          m_ToolTip.Active = false;
       }

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// m_ToolTip
			// 
			this.m_ToolTip.IsBalloon = true;
			this.m_ToolTip.ShowAlways = true;
			// 
			// ProgressIndicator
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "ProgressIndicator";
			this.Size = new System.Drawing.Size(150, 25);
			this.m_ToolTip.SetToolTip(this, "Battery Status");
			this.ResumeLayout(false);
		}
	}
}
