using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ixmebex.Helpers;

namespace Ixmebex.UIControls
{
	/// <summary>
	/// Vertical collapse bar drawn as a rounded strip with an arrow and its Description. A click,
	/// ExpandPanel or CollapsePanel flips Expanded and then raises ExpandedChange with the new state;
	/// the owning panel animates itself from that event.
	/// </summary>
	public class ExpandCollapseBarEx : System.Windows.Forms.UserControl
	{
		public delegate void BooleanDelegateHandler(bool value);
		public event BooleanDelegateHandler ExpandedChange;

		private bool	m_bExpanded = true;
		private bool	m_bRightAligned = false;
		private int		m_BorderWidth = 1;
		private int		m_Radius = 6;
		private string	m_Description = "";

		public ExpandCollapseBarEx()
		{
			DoubleBuffered = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Setting the state only redraws; ExpandPanel and CollapsePanel also raise ExpandedChange.
		/// </summary>
		public bool Expanded
		{
			get { return m_bExpanded; }
			set { m_bExpanded = value; Invalidate(); }
		}

		/// <summary>
		/// True when the bar sits on the right edge of its panel, which turns the arrow round.
		/// </summary>
		public bool RightAligned
		{
			get { return m_bRightAligned; }
			set { m_bRightAligned = value; Invalidate(); }
		}

		public int BorderWidth
		{
			get { return m_BorderWidth; }
			set { m_BorderWidth = value; Invalidate(); }
		}

		public int Radius
		{
			get { return m_Radius; }
			set { m_Radius = value; Invalidate(); }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value ?? ""; Invalidate(); }
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Does nothing when already expanded, so a panel is never animated towards its own state.
		/// </summary>
		public void ExpandPanel()
		{
			if (!m_bExpanded)
			{
				SetExpandedAndNotify(true);
			}
		}

		public void CollapsePanel()
		{
			if (m_bExpanded)
			{
				SetExpandedAndNotify(false);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			SetExpandedAndNotify(!m_bExpanded);
		}

		private void SetExpandedAndNotify(bool bExpanded)
		{
			Expanded = bExpanded;

			if (ExpandedChange != null)
			{
				ExpandedChange(bExpanded);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle rect = ClientRectangle;
			rect.Width -= 1;
			rect.Height -= 1;
			int borderSize = (int)Math.Ceiling(m_BorderWidth / 2.0f);
			rect.Inflate(-borderSize, -borderSize);

			if (rect.Width > 0 && rect.Height > 0)
			{
				using (GraphicsPath path = GraphicsSupport.CreateRoundedRectanglePath(rect, m_Radius))
				using (SolidBrush backBrush = new SolidBrush(BackColor))
				using (Pen borderPen = new Pen(Enabled ? ForeColor : SystemColors.GrayText, Math.Max(1, m_BorderWidth)))
				using (SolidBrush foreBrush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
				{
					g.FillPath(backBrush, path);
					g.DrawPath(borderPen, path);

					// The arrow points the way the panel will move on the next click.
					bool pointsLeft = (m_bExpanded == m_bRightAligned);
					float cx = rect.X + rect.Width / 2f;
					float half = Math.Max(3f, rect.Width / 4f);
					float top = rect.Y + m_Radius + half;
					PointF[] arrow = pointsLeft
						? new PointF[] { new PointF(cx - half, top), new PointF(cx + half, top - half), new PointF(cx + half, top + half) }
						: new PointF[] { new PointF(cx + half, top), new PointF(cx - half, top - half), new PointF(cx - half, top + half) };
					g.FillPolygon(foreBrush, arrow);

					if (m_Description.Length > 0)
					{
						using (StringFormat sf = new StringFormat(StringFormatFlags.DirectionVertical))
						{
							sf.Alignment = StringAlignment.Center;
							sf.LineAlignment = StringAlignment.Center;
							RectangleF textRect = new RectangleF(rect.X, top + half, rect.Width, rect.Bottom - top - half);
							g.DrawString(m_Description, Font, foreBrush, textRect, sf);
						}
					}
				}
			}

			base.OnPaint(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}
	}
}
