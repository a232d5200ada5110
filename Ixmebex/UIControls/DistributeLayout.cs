/*
 * Places the visible child controls of a container in equal slots along one axis, chosen by
 * FlowDirection. Layout counts the visible children, divides the display rectangle's width or
 * height by that count, then walks the child collection in an order set by the direction. Each
 * slot goes to CentreControlInRect, which only moves the child to the slot's centre and never
 * resizes it. Hidden children get no slot and keep their old locations.
 */
using System.Windows.Forms.Layout;
using System.Windows.Forms;
using System.Drawing;

namespace Ixmebex.UIControls
{
    public class DistributeLayout : LayoutEngine
    {
        private System.Windows.Forms.FlowDirection m_FlowDirection;
        public System.Windows.Forms.FlowDirection FlowDirection { get => m_FlowDirection; set => m_FlowDirection = value; }

        public DistributeLayout()
        {
            FlowDirection = FlowDirection.LeftToRight;
        }

        /// <summary>
        /// Every path returns false, so the container's parent is never asked to run its layout
        /// again.
        /// </summary>
        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            Control parent = container as Control;

            int numVisibleControls = 0;

            foreach (Control c in parent.Controls)
            {
                if (c.Visible)
                {
                    numVisibleControls++;
                }
            }

            // With no visible children nothing is moved, and the division by the count below can
            // never see zero.
            if (numVisibleControls == 0)
            {
                return false;
            }
            else
            {
                Rectangle displayRectangle = parent.DisplayRectangle;

                switch (FlowDirection)
                {
                    case FlowDirection.TopDown:
                        {
                            // Integer division drops the remainder. A 100-pixel-high display
                            // rectangle with 3 visible children gives 33-pixel slots at offsets 0,
                            // 33 and 66, and the last pixel stays unused.
                            int calculatedHeight = displayRectangle.Height / numVisibleControls;
                            int currentOffset = 0;

                            // Walking from the highest index down puts the last control in the
                            // collection into the top slot.
                            for (int i = parent.Controls.Count - 1; i >= 0 ; --i)
                            {
                                Control c = parent.Controls[i];

                                if (!c.Visible)
                                {
                                    continue;
                                }

                                Rectangle rcBounds = displayRectangle;
                                rcBounds.Height = calculatedHeight;
                                rcBounds.Y += currentOffset;

                                CentreControlInRect(rcBounds, c);

                                currentOffset += calculatedHeight;
                            }
                        }
                        break;

                    case FlowDirection.BottomUp:
                        {
                            int calculatedHeight = displayRectangle.Height / numVisibleControls;
                            int currentOffset = 0;

                            // Ascending order puts index 0 into the top slot, so the vertical
                            // order is the reverse of TopDown. Both directions still fill slots
                            // from the top of the display rectangle downward.
                            for (int i = 0; i <= parent.Controls.Count - 1; ++i)
                            {
                                Control c = parent.Controls[i];

                                if (!c.Visible)
                                {
                                    continue;
                                }

                                Rectangle rcBounds = displayRectangle;
                                rcBounds.Height = calculatedHeight;
                                rcBounds.Y += currentOffset;

                                CentreControlInRect(rcBounds, c);

                                currentOffset += calculatedHeight;
                            }
                        }
                        break;

                    case FlowDirection.LeftToRight:
                        {
                            int calculatedWidth = displayRectangle.Width / numVisibleControls;
                            int currentOffset = 0;

                            // The highest index takes the leftmost slot.
                            for (int i = parent.Controls.Count - 1; i >= 0; --i)
                            {
                                Control c = parent.Controls[i];

                                if (!c.Visible)
                                {
                                    continue;
                                }

                                Rectangle rcBounds = displayRectangle;
                                rcBounds.Width = calculatedWidth;
                                rcBounds.X += currentOffset;

                                CentreControlInRect(rcBounds, c);

                                currentOffset += calculatedWidth;
                            }
                        }
                        break;

                    case FlowDirection.RightToLeft:
                        {
                            int calculatedWidth = displayRectangle.Width / numVisibleControls;
                            int currentOffset = 0;

                            // Index 0 takes the leftmost slot, and slots are still assigned from
                            // the left edge.
                            for (int i = 0; i <= parent.Controls.Count - 1; ++i)
                            {
                                Control c = parent.Controls[i];

                                if (!c.Visible)
                                {
                                    continue;
                                }

                                Rectangle rcBounds = displayRectangle;
                                rcBounds.Width = calculatedWidth;
                                rcBounds.X += currentOffset;

                                CentreControlInRect(rcBounds, c);

                                currentOffset += calculatedWidth;
                            }
                        }
                        break;
                }

                return false;
            }
        }

        /// <summary>
        /// Each axis is offset by half the spare space, truncated toward zero. A control 20 high in
        /// a 33-pixel slot sits 6 pixels below the slot top. A 40-high control gets -3 and
        /// overhangs both edges of its slot.
        /// </summary>
        private void CentreControlInRect(Rectangle rcBounds, Control c)
        {
            Point adjustedPosition = rcBounds.Location;
            adjustedPosition.X += (rcBounds.Width - c.Width) / 2;
            adjustedPosition.Y += (rcBounds.Height - c.Height) / 2;

            c.Location = adjustedPosition;
        }
    }
}
