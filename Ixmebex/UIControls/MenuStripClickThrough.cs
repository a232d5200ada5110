using System;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Win32 message ids and WM_MOUSEACTIVATE return codes, compared against Message.Msg and
    /// Message.Result in the WndProc overrides below.
    /// </summary>
    public class WinConst
    {
        public const UInt32 WM_MOUSEMOVE = 0x0200;
        public const UInt32 WM_MOUSEACTIVATE = 0x21;
        public const UInt32 MA_ACTIVATE = 1;
        public const UInt32 MA_ACTIVATEANDEAT = 2;
        public const UInt32 MA_NOACTIVATE = 3;
        public const UInt32 MA_NOACTIVATEANDEAT = 4;
    }

	/// <summary>
	/// Menu bar that can act on the first click while its window is inactive and can ignore hover
	/// while another window has focus.
	/// </summary>
	public class MenuStripClickThrough : MenuStrip
	{
        private bool clickThrough = false;
        private bool suppressHighlighting = true;

        public void InvokeFirstMenu()
        {
            if (this.Items.Count > 0)
            {
                // Simulates a left press at client point 0,0 so the first item's drop-down opens;
                // nothing happens when there are no items.
                this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        public bool ClickThrough
        {
            get { return this.clickThrough; }
            set { this.clickThrough = value; }
        }

        /// <summary>
        ///     Sets the suppress highlighting property
        /// </summary>
        public bool SuppressHighlighting
        {
            get { return this.suppressHighlighting; }
            set { this.suppressHighlighting = value; }
        }


        /// <summary>
        /// Mouse moves are dropped before base handling, so no hover highlight is drawn while the
        /// top-level window lacks focus.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // If the mouse is moving but we are not the, "active" form
            // don't process the mouse move messages
            if ((m.Msg == WinConst.WM_MOUSEMOVE) && (this.suppressHighlighting))
            {
                // TopLevelControl is null until the strip is parented, so a mouse move before then
                // would throw here.
                if (this.TopLevelControl.ContainsFocus == false)
                    return;
            }

            base.WndProc(ref m);

            // If we are clicked on but our form is not active, change the result of the message
            // from activate and eat to activate so that the mouse click is not discarded.
            if ((m.Msg == WinConst.WM_MOUSEACTIVATE) && (this.clickThrough))
            {
                // The swap runs after base.WndProc because it must overwrite the result the base
                // handler chose.
                if (m.Result == (System.IntPtr)WinConst.MA_ACTIVATEANDEAT)
                    m.Result = (System.IntPtr)WinConst.MA_ACTIVATE;
            }
        }
    }


    /// <summary>
    /// Toolbar twin of MenuStripClickThrough with the same click-through and highlight rules.
    /// </summary>
    public class ToolStripEx : ToolStrip
    {
        private bool clickThrough = false;
        private bool suppressHighlighting = true;

        public bool ClickThrough
        {
            get { return this.clickThrough; }
            set { this.clickThrough = value; }
        }

        /// <summary>
        ///     Sets the suppress highlighting property
        /// </summary>
        public bool SuppressHighlighting
        {
            get { return this.suppressHighlighting; }
            set { this.suppressHighlighting = value; }
        }

        protected override void WndProc(ref Message m)
        {
            // If the mouse is moving but we are not the, "active" form
            // don't process the mouse move messages
            if ((m.Msg == WinConst.WM_MOUSEMOVE) && (this.suppressHighlighting))
            {
                // Same parent requirement as the menu bar: TopLevelControl must be set by the time
                // mouse moves arrive.
                if (this.TopLevelControl.ContainsFocus == false)
                    return;
            }

            base.WndProc(ref m);

            // If we are clicked on but our form is not active, change the result of the message
            // from activate and eat to activate so that the mouse click is not discarded.
            if ((m.Msg == WinConst.WM_MOUSEACTIVATE) && (this.clickThrough))
            {
                if (m.Result == (System.IntPtr)WinConst.MA_ACTIVATEANDEAT)
                    m.Result = (System.IntPtr)WinConst.MA_ACTIVATE;
            }
        }
    }
}
