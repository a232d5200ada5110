/*
 * Draws a black box with a border, a drop-down arrow and the checked item's image and name, and
 * opens a menu of items below itself when clicked. Each item is held in two places. The menu strip
 * holds items and separators for display, while m_Items holds only the items, and painting and
 * selection go through that list. The selection is kept in each item's Checked flag, which is set
 * from m_SelectedItemUID both when the UID changes and when an item is added. Picking an item sets
 * the selection through the property and then raises Click with that item's UID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ixmebex.UID;

namespace Ixmebex.IntelligentCombos
{
    /// <summary>
    /// Sizes of a MenuCombo: a Big combo shows a larger font.
    /// </summary>
    public enum ComboSize
    {
        /// <summary>
        /// Default size; the selected name is drawn at 8.25 pt.
        /// </summary>
        Small,
        /// <summary>
        /// The selected name is drawn at 12 pt.
        /// </summary>
        Big,
    }

    /// <summary>
    /// Combo box look-alike whose list is a drop-down menu of reference frames, each with its name
    /// and image, in groups split by separators. Picking an item selects it and raises Click with
    /// its UID; setting SelectedItemUID selects without raising Click.
    /// </summary>
    public class MenuCombo : UserControl
    {
        /// <summary>
        /// Handlers receive the UID stored in the picked item's Tag.
        /// </summary>
        public delegate void FrameOfReferenceChangedDelegate(ReferenceFrameUID uid);

        /// <summary>
        /// Raised when the user picks an item from the menu
        /// </summary>
        public new event FrameOfReferenceChangedDelegate Click;

        #region Private fields
        /// <summary>
        /// Shown under the control and never added to Controls, so Dispose releases it explicitly.
        /// </summary>
        private ContextMenuStrip m_Menu = new ContextMenuStrip();
        /// <summary>
        /// Holds no separators, so every entry can be treated as a ToolStripMenuItem when looping.
        /// </summary>
        private List<ToolStripMenuItem> m_Items = new List<ToolStripMenuItem>();
        /// <summary>
        /// May name a UID that no item carries; then nothing is checked and only the border and
        /// arrow are painted.
        /// </summary>
        private ReferenceFrameUID m_SelectedItemUID = null;
        private ComboSize m_ComboSize = ComboSize.Small;
        private int m_BorderWidth = 2;
        private Color m_ButtonNormalBorderColour = Color.SteelBlue;
        #endregion

        public MenuCombo()
        {
            // OnPaint draws the whole face, and ResizeRedraw repaints it on resize because the
            // arrow and text positions come from Width and Height.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
            ForeColor = Color.SteelBlue;
            m_Menu.BackColor = Color.Black;
            m_Menu.ForeColor = Color.SteelBlue;
        }

        #region Public properties
        public int BorderWidth { get { return m_BorderWidth; } set { m_BorderWidth = value; Invalidate(); } }

        public Color ButtonNormalBorderColour { get { return m_ButtonNormalBorderColour; } set { m_ButtonNormalBorderColour = value; Invalidate(); } }

        public ComboSize ComboSize { get { return m_ComboSize; } set { m_ComboSize = value; Invalidate(); } }

        /// <summary>
        /// UID of the item shown, or null for none
        /// </summary>
        public ReferenceFrameUID SelectedItemUID
        {
            get { return m_SelectedItemUID; }
            set
            {
                m_SelectedItemUID = value;
                // Items are compared with == against the new value; with null, only items added
                // with a null UID end up checked.
                foreach (ToolStripMenuItem item in m_Items)
                    item.Checked = (item.Tag as ReferenceFrameUID) == value;
                Invalidate();
            }
        }
        #endregion

        #region Public methods
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Removes every item and separator; the selection is kept
        /// </summary>
        public void Clear()
        {
            // m_SelectedItemUID is left as it is, so items added later with the same UID come back
            // checked.
            m_Menu.Items.Clear();
            m_Items.Clear();
        }

        public void AddItem(ReferenceFrameUID uid, string name, Image image)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(name, image);
            item.Tag = uid;
            item.ForeColor = Color.SteelBlue;
            // An item added after SelectedItemUID was set still shows as selected.
            item.Checked = uid == m_SelectedItemUID;
            item.Click += new EventHandler(item_Click);
            m_Items.Add(item);
            m_Menu.Items.Add(item);
        }

        public void AddSeparator()
        {
            // Separators never enter m_Items, so they are neither painted nor selectable.
            m_Menu.Items.Add(new ToolStripSeparator());
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// A click drops the menu down below the combo
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // With an empty menu a click does nothing; (0, Height) places the menu's top-left
            // corner at the control's bottom-left corner.
            if (m_Menu.Items.Count > 0)
                m_Menu.Show(this, new Point(0, Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(BackColor);

            // The pen is centred on the outline, so insetting by half the width plus one keeps the
            // stroke inside; width 2 gives inset 2 and a Width-4 by Height-4 rectangle.
            int inset = m_BorderWidth / 2 + 1;
            Rectangle outline = new Rectangle(inset, inset, Width - 2 * inset, Height - 2 * inset);
            using (Pen pen = new Pen(m_ButtonNormalBorderColour, m_BorderWidth))
            {
                g.DrawRectangle(pen, outline);
            }

            // Drop-down arrow at the right
            int arrowX = Width - 14;
            // Gives a downward triangle 8 px wide and 5 px tall, 14 px from the right edge.
            int arrowY = Height / 2 - 2;
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                g.FillPolygon(brush, new Point[] { new Point(arrowX, arrowY), new Point(arrowX + 8, arrowY), new Point(arrowX + 4, arrowY + 5) });
            }

            ToolStripMenuItem selected = null;
            foreach (ToolStripMenuItem item in m_Items)
            {
                // The last checked item wins if several items share the selected UID.
                if (item.Checked)
                    selected = item;
            }
            if (selected == null)
                return;

            int x = m_BorderWidth + 3;
            if (selected.Image != null)
            {
                // Keeps the aspect ratio. For example, a 32x16 image in a 20 px high control with
                // border 2 gets height min(16, 12) = 12 and width 32*12/16 = 24, and the Max
                // guards against a zero height.
                int imageHeight = Math.Min(selected.Image.Height, Height - 2 * (m_BorderWidth + 2));
                int imageWidth = selected.Image.Width * imageHeight / Math.Max(1, selected.Image.Height);
                g.DrawImage(selected.Image, x, (Height - imageHeight) / 2, imageWidth, imageHeight);
                x += imageWidth + 3;
            }
            using (Font font = new Font(Font.FontFamily, m_ComboSize == ComboSize.Big ? 12F : 8.25F))
            {
                // Text runs from after the image to 2 px left of the arrow, and Max(0) stops the
                // width going negative on narrow controls.
                Rectangle textRect = new Rectangle(x, 0, Math.Max(0, arrowX - x - 2), Height);
                TextRenderer.DrawText(g, selected.Text, font, textRect, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Menu.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Private methods
        private void item_Click(object sender, EventArgs e)
        {
            ReferenceFrameUID uid = (sender as ToolStripMenuItem).Tag as ReferenceFrameUID;
            // Going through the property rechecks the items and repaints before listeners run, so
            // handlers already see the new SelectedItemUID.
            SelectedItemUID = uid;
            if (Click != null)
                Click(uid);
        }
        #endregion
    }
}
