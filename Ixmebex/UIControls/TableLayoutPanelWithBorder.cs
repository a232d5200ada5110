/*
 * Draws grid lines for a table panel from each cell's own paint call. Outer edges use solid
 * hairline pens, the header row's bottom line and column separators are solid, and the inner lines
 * below the header are dotted. Each cell draws its bottom divider and the separator on its left.
 * Cells on the outer edge also draw that edge.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Ixmebex.UIControls
{
	public class TableLayoutPanelWithBorder: TableLayoutPanel
	{
		private System.ComponentModel.IContainer components = null;

		public TableLayoutPanelWithBorder()
		{
			DoubleBuffered = true;
		}

		protected override void OnCellPaint(TableLayoutCellPaintEventArgs e)
		{
			Rectangle	rect = e.CellBounds;
			// Pens
			Pen				pen = new Pen(Color.DimGray, 0);
			Pen				penDimLine = new Pen(Color.DimGray, 1);
			Pen				penDottedLine = new Pen(Color.DimGray, 0);
			
			try
			{
 				penDottedLine.Alignment = PenAlignment.Center;
				pen.Alignment = PenAlignment.Center;
				penDimLine.Alignment = PenAlignment.Center;
				penDottedLine.DashStyle = DashStyle.Dot;
				pen.DashStyle = DashStyle.Solid;
				penDimLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

				// A single-row table only ever takes this branch, so its bottom edge is the dim
				// header line rather than the last-row edge.
				if (e.Row == 0)
				{
					e.Graphics.DrawLine(penDimLine, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));

					if (e.Column == 0)
					{
						e.Graphics.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
					}
					else
					if (e.Column < (ColumnCount-1))
					{
						// The separator is drawn one pixel left of this cell's bounds.
						e.Graphics.DrawLine(penDimLine, new Point(rect.Left-1, rect.Top), new Point(rect.Left-1, rect.Bottom));
					}
					else
					{
						// CellBounds.Right is one past the last pixel. Narrowing by one puts the
						// right edge on the cell's last column of pixels so it is not lost.
						rect.Width -= 1;
						e.Graphics.DrawLine(penDimLine, new Point(rect.Left-1, rect.Top), new Point(rect.Left-1, rect.Bottom));
						e.Graphics.DrawLine(pen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
					}
					e.Graphics.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
				}
				else
				if (e.Row < (RowCount-1))
				{
					// Middle rows draw no top line, because the row above supplies the divider
					// with its bottom line.
					e.Graphics.DrawLine(penDottedLine, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));

					if (e.Column == 0)
					{
						e.Graphics.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
					}
					else
					if (e.Column < (ColumnCount-1))
					{
						e.Graphics.DrawLine(penDottedLine, new Point(rect.Left-1, rect.Top), new Point(rect.Left-1, rect.Bottom));
					}
					else
					{
						rect.Width -= 1;
						e.Graphics.DrawLine(penDottedLine, new Point(rect.Left-1, rect.Top), new Point(rect.Left-1, rect.Bottom));
						e.Graphics.DrawLine(pen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
					}
				}
				else
				{
					// Lowering the bottom by one keeps the table's bottom edge on the cell's last
					// row of pixels.
					rect.Height -= 1;

					if (e.Column == 0)
					{
						e.Graphics.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
					}
					else
					if (e.Column < (ColumnCount-1))
					{
						e.Graphics.DrawLine(penDottedLine, new Point(rect.Left-1, rect.Top), new Point(rect.Left-1, rect.Bottom));
					}
					else
					{
						rect.Width -= 1;
						e.Graphics.DrawLine(penDottedLine, new Point(rect.Left-1, rect.Top), new Point(rect.Left-1, rect.Bottom));
						e.Graphics.DrawLine(pen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
					}
					e.Graphics.DrawLine(pen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
				}
			}
			catch
			{}
			finally
			{
				// Drawing errors are swallowed by the empty catch. The finally block still
				// disposes all three pens and calls base, which raises any CellPaint handlers.
				penDottedLine.Dispose();
				pen.Dispose();
				penDimLine.Dispose();
                base.OnCellPaint(e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
