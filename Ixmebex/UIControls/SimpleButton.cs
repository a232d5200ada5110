/*
 * Draws a flat button entirely by hand: the property setters store a value and call Invalidate,
 * and OnPaint later reads all the fields to draw the border and place the image and label. Mouse
 * down and up set a private pressed flag, which moves the content and switches the border colour.
 * On a click, a toggle button flips Checked first, then the base Click and this class's own Click
 * are raised. Layout uses two rectangles: the border outline inset by half the border width, and a
 * content area inset by border plus margin, in which Align positions the image and label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ixmebex.Helpers;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Flat button with a rounded border, an optional image beside its label, and an optional
    /// toggle (Checked) state. A press shifts the content by PressShift pixels and, when
    /// UseButtonPressedBorderColour is set, draws the border in ButtonPressedBorderColour, as does
    /// the checked state.
    /// </summary>
    public class SimpleButton : Control
    {
        public delegate void SimpleButtonDelegate(object sender, EventArgs e);

        /// <summary>
        /// Raised when the button is clicked, after a toggle button has changed Checked
        /// </summary>
        public new event SimpleButtonDelegate Click;

        #region Private fields
        private uint m_BorderWidth = 2;
        private Color m_ButtonNormalBorderColour = Color.SteelBlue;
        private Color m_ButtonPressedBorderColour = Color.Orange;
        private bool m_bChecked = false;
        private bool m_bHideImageWhenDisabled = false;
        private int m_HorizontalImageOverlapWithText = 0;
        private Image m_Image = null;
        private ContentAlignment m_ImageAlignment = ContentAlignment.MiddleCenter;
        private uint m_InsideBorderMargin = 2;
        private string m_Label = string.Empty;
        /// <summary>
        /// Applied to both x and y while pressed, so the content moves down and right by this many
        /// pixels.
        /// </summary>
        private uint m_PressShift = 2;
        private ContentAlignment m_TextAlignment = ContentAlignment.MiddleCenter;
        private TextImageRelation m_TextImageRelation = TextImageRelation.ImageBeforeText;
        private bool m_bToggle = false;
        private bool m_bUseButtonPressedBorderColour = true;
        private int m_VerticalTextShift = 0;
        /// <summary>
        /// Set only while the left button is held down. Unlike Checked, it also drives the content
        /// shift in OnPaint.
        /// </summary>
        private bool m_bPressed = false;
        #endregion

        public SimpleButton()
        {
            // UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint, and the buffering
            // stops flicker. SupportsTransparentBackColor must be set before the Transparent
            // BackColor below, which WinForms otherwise rejects. ResizeRedraw is needed because
            // every rectangle in OnPaint is derived from Width and Height.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            ForeColor = Color.SteelBlue;
        }

        #region Public properties
        public uint BorderWidth { get { return m_BorderWidth; } set { m_BorderWidth = value; Invalidate(); } }
        public Color ButtonNormalBorderColour { get { return m_ButtonNormalBorderColour; } set { m_ButtonNormalBorderColour = value; Invalidate(); } }
        public Color ButtonPressedBorderColour { get { return m_ButtonPressedBorderColour; } set { m_ButtonPressedBorderColour = value; Invalidate(); } }
        public bool Checked { get { return m_bChecked; } set { m_bChecked = value; Invalidate(); } }
        public bool HideImageWhenDisabled { get { return m_bHideImageWhenDisabled; } set { m_bHideImageWhenDisabled = value; Invalidate(); } }
        /// <summary>
        /// Pixels by which image and label are drawn into each other's space
        /// </summary>
        public int HorizontalImageOverlapWithText { get { return m_HorizontalImageOverlapWithText; } set { m_HorizontalImageOverlapWithText = value; Invalidate(); } }
        public Image Image { get { return m_Image; } set { m_Image = value; Invalidate(); } }
        public ContentAlignment ImageAlignment { get { return m_ImageAlignment; } set { m_ImageAlignment = value; Invalidate(); } }
        /// <summary>
        /// Pixels between the border and the content
        /// </summary>
        public uint InsideBorderMargin { get { return m_InsideBorderMargin; } set { m_InsideBorderMargin = value; Invalidate(); } }
        /// <summary>
        /// A null label is stored as empty, so OnPaint can use m_Label.Length without a null check.
        /// </summary>
        public string Label { get { return m_Label; } set { m_Label = value ?? string.Empty; Invalidate(); } }
        public uint PressShift { get { return m_PressShift; } set { m_PressShift = value; Invalidate(); } }
        public ContentAlignment TextAlignment { get { return m_TextAlignment; } set { m_TextAlignment = value; Invalidate(); } }
        public TextImageRelation TextImageRelation { get { return m_TextImageRelation; } set { m_TextImageRelation = value; Invalidate(); } }
        /// <summary>
        /// A toggle button flips Checked on each click
        /// </summary>
        public bool Toggle { get { return m_bToggle; } set { m_bToggle = value; } }
        public bool UseButtonPressedBorderColour { get { return m_bUseButtonPressedBorderColour; } set { m_bUseButtonPressedBorderColour = value; Invalidate(); } }
        public int VerticalTextShift { get { return m_VerticalTextShift; } set { m_VerticalTextShift = value; Invalidate(); } }
        #endregion

        /// <summary>
        /// A null lease makes the remoting lifetime of this MarshalByRefObject unlimited.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region Overridden methods
        protected override void OnClick(EventArgs e)
        {
            // Checked is flipped before either event fires, so handlers see the new state.
            // Handlers added through a Control reference reach base.OnClick; those added through
            // SimpleButton reach the hiding Click event below.
            if (m_bToggle)
                Checked = !Checked;

            base.OnClick(e);
            if (Click != null)
                Click(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press with another button clears the flag rather than leaving an earlier state.
            m_bPressed = e.Button == MouseButtons.Left;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any button release ends the pressed look, even when the pointer has left the
            // control.
            m_bPressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Checked gives the pressed border colour but no shift, because the shift below uses
            // m_bPressed alone.
            bool pressedLook = m_bPressed || m_bChecked;
            // Disabled always means a DimGray border, whatever the pressed, checked or colour
            // settings.
            Color border = !Enabled ? Color.DimGray
                : (pressedLook && m_bUseButtonPressedBorderColour ? m_ButtonPressedBorderColour : m_ButtonNormalBorderColour);
            Color text = Enabled ? ForeColor : Color.DimGray;

            // The pen is centred on the path, so insetting by half its width plus one keeps it
            // inside the control. With BorderWidth 2 on a 100x30 button, inset is 2 and the
            // outline is (2,2,96,26).
            int inset = (int)m_BorderWidth / 2 + 1;
            Rectangle outline = new Rectangle(inset, inset, Width - 2 * inset, Height - 2 * inset);
            // Skips the border when the control is too small to hold the outline or the width is
            // 0.
            if (outline.Width > 0 && outline.Height > 0 && m_BorderWidth > 0)
            {
                using (GraphicsPath path = GraphicsSupport.CreateRoundedRectanglePath(outline, 4))
                using (Pen pen = new Pen(border, m_BorderWidth))
                {
                    g.DrawPath(pen, path);
                }
            }

            int shift = m_bPressed ? (int)m_PressShift : 0;
            // With BorderWidth 2 and InsideBorderMargin 2 on 100x30, margin is 4 and content is
            // (4,4,92,22). When pressed with shift 2 it becomes (6,6,92,22): same size, so it can
            // reach 2 px past the right and bottom margin.
            int margin = (int)(m_BorderWidth + m_InsideBorderMargin);
            Rectangle content = new Rectangle(margin + shift, margin + shift, Width - 2 * margin, Height - 2 * margin);

            // A disabled image is either hidden or drawn unchanged; it is never greyed.
            Image image = (Enabled || !m_bHideImageWhenDisabled) ? m_Image : null;
            Size textSize = TextRenderer.MeasureText(m_Label, Font);
            // Forcing an empty size for an empty label makes the Width > 0 tests below skip the
            // text entirely.
            if (m_Label.Length == 0)
                textSize = Size.Empty;

            // Side-by-side layout applies only to ImageBeforeText with both parts present. Every
            // other relation falls to the else branch, where image and text are aligned
            // independently and may overlap.
            if (image != null && textSize.Width > 0 && m_TextImageRelation == TextImageRelation.ImageBeforeText)
            {
                // Image and label side by side, centred together
                int total = image.Width + textSize.Width - m_HorizontalImageOverlapWithText;
                // Image 16 wide, text 40, overlap 4: total is 52, and in content (4,4,92,22) x = 4
                // + 20 = 24. The image sits at 24 and the text starts at 24 + 16 - 4 = 36.
                int x = content.Left + (content.Width - total) / 2;
                g.DrawImage(image, x, content.Top + (content.Height - image.Height) / 2, image.Width, image.Height);
                // The text box spans the full content height so VerticalCenter centres it.
                // VerticalTextShift moves the whole box down, or up when negative.
                Rectangle textRect = new Rectangle(x + image.Width - m_HorizontalImageOverlapWithText, content.Top + m_VerticalTextShift, textSize.Width, content.Height);
                TextRenderer.DrawText(g, m_Label, Font, textRect, text, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            else
            {
                if (image != null)
                {
                    Rectangle imageRect = Align(content, image.Size, m_ImageAlignment);
                    g.DrawImage(image, imageRect);
                }
                if (textSize.Width > 0)
                {
                    Rectangle textRect = Align(content, textSize, m_TextAlignment);
                    textRect.Offset(0, m_VerticalTextShift);
                    // NoClipping lets glyphs run past the measured box, for example after the
                    // VerticalTextShift offset.
                    TextRenderer.DrawText(g, m_Label, Font, textRect, text, TextFormatFlags.NoClipping);
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Centres size in area, then overrides x for the left or right column and y for the top or
        /// bottom row. This works because each ContentAlignment value is a single bit. Example:
        /// MiddleRight, area (4,4,92,22), size 16x16 gives x = 96 - 16 = 80, y = 4 + 3 = 7. A size
        /// larger than the area gives a position before the area's start, so centred content
        /// overflows on both sides.
        /// </summary>
        private static Rectangle Align(Rectangle area, Size size, ContentAlignment alignment)
        {
            int x = area.Left + (area.Width - size.Width) / 2;
            int y = area.Top + (area.Height - size.Height) / 2;

            if ((alignment & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0)
                x = area.Left;
            else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                x = area.Right - size.Width;

            if ((alignment & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0)
                y = area.Top;
            else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                y = area.Bottom - size.Height;

            return new Rectangle(x, y, size.Width, size.Height);
        }
        #endregion
    }
}
