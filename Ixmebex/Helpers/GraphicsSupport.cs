/*
 * Builds closed GraphicsPath outlines of rectangles with quarter-circle corners, with float and
 * integer overloads that take the same steps. Each path runs clockwise from the top-left corner,
 * adding an arc and then an edge for each of the four corners. The caller receives a new path and
 * must dispose of it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ixmebex.Helpers
{
    public class GraphicsSupport
    {
        //
        // CODE BELOW IS For Rounded Rectangles

        public static GraphicsPath CreateRoundedRectanglePath(RectangleF rect, float cornerRadius)
        {
            GraphicsPath path = new GraphicsPath();
            // Each corner arc sits in a square of side 2*cornerRadius; angles are in degrees,
            // measured clockwise from the positive x axis, so a start of 180 with a sweep of 90
            // traces the top-left quarter.
            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            // Example: rect (0,0,100,50) with radius 10 puts the corner squares at (0,0), (80,0),
            // (80,30) and (0,30).
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            path.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            path.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            path.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            // Adds the last segment back to the start of the top-left arc, so a fill or an outline
            // has no gap.
            path.CloseFigure();
            return path;
        }

        public static GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            path.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            path.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            path.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            path.CloseFigure();
            return path;
        }





    }
}
