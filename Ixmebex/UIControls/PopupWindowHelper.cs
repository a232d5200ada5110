using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    public class PopupClosedEventArgs : EventArgs
    {
        public PopupClosedEventArgs(Form popup)
        {
            Popup = popup;
        }

        /// <summary>
        /// The popup form that has closed
        /// </summary>
        public Form Popup { get; private set; }
    }

    public class PopupCancelEventArgs : EventArgs
    {
        public PopupCancelEventArgs(Form popup)
        {
            Popup = popup;
        }

        /// <summary>
        /// The popup form being dismissed
        /// </summary>
        public Form Popup { get; private set; }
    }

    public delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);

    public delegate void PopupCancelEventHandler(object sender, PopupCancelEventArgs e);

    /// <summary>
    /// Shows a borderless form as a popup at a screen position, owned by the form of the control
    /// that opens it. Clicking away from the popup dismisses it (PopupCancel, then it closes);
    /// every close, by the popup itself or by dismissal, raises PopupClosed.
    /// </summary>
    public class PopupWindowHelper
    {
        private Form m_Popup = null;

        public event PopupClosedEventHandler PopupClosed;

        public event PopupCancelEventHandler PopupCancel;

        /// <summary>
        /// Shows the popup at location (screen coordinates). A popup still open is closed first.
        /// </summary>
        public void ShowPopup(Control owner, Form popup, Point location)
        {
            if (m_Popup != null)
                m_Popup.Close();

            m_Popup = popup;
            popup.StartPosition = FormStartPosition.Manual;
            popup.Location = location;
            popup.ShowInTaskbar = false;
            popup.Deactivate += new EventHandler(popup_Deactivate);
            popup.FormClosing += new FormClosingEventHandler(popup_FormClosing);
            popup.FormClosed += new FormClosedEventHandler(popup_FormClosed);
            popup.Show(owner != null ? owner.FindForm() : null);
        }

        private void popup_Deactivate(object sender, EventArgs e)
        {
            Form popup = sender as Form;
            if (popup != m_Popup)
                return;

            if (PopupCancel != null)
                PopupCancel(this, new PopupCancelEventArgs(popup));
            popup.Close();
        }

        /// <summary>
        /// A closing popup is no longer the open one, so the deactivation its closing causes
        /// does not dismiss it again.
        /// </summary>
        private void popup_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sender == m_Popup)
                m_Popup = null;
        }

        private void popup_FormClosed(object sender, FormClosedEventArgs e)
        {
            Form popup = sender as Form;
            popup.Deactivate -= new EventHandler(popup_Deactivate);
            popup.FormClosing -= new FormClosingEventHandler(popup_FormClosing);
            popup.FormClosed -= new FormClosedEventHandler(popup_FormClosed);

            if (PopupClosed != null)
                PopupClosed(this, new PopupClosedEventArgs(popup));
        }
    }
}
