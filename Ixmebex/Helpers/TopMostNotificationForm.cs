using System;
using System.Windows.Forms;

namespace Ixmebex.Helpers
{
    public partial class TopMostNotificationForm : Form
    {
        public TopMostNotificationForm(string sMessage)
        {
            InitializeComponent();

            // The local creation time heads the message. Set as lines, as a text box breaks lines only at CR LF.
            this.m_Label.Lines = (DateTime.Now.ToString() + "\n\n" + sMessage).Replace("\r", "").Split('\n');
        }

        private void m_ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TopMostNotificationForm_Load(object sender, EventArgs e)
        {
            // TopMost comes from the designer. This also raises the window above its siblings when
            // it first loads.
            this.BringToFront();
        }

        private void m_Label_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
