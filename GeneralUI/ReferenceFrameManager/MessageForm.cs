/*
 * Shows a message in a dark, fixed-size dialog whose buttons are built from a MessageBoxButtons
 * value. Each button carries its DialogResult, so pressing it closes the dialog with that result;
 * ShowDialog wraps building, modal display and disposal in one call.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GeneralUI.ReferenceFrameManager
{
	/// <summary>
	/// Modal message box in the application's dark style, with the buttons MessageBoxButtons names.
	/// </summary>
	public class MessageForm : Form
	{
		private Label				m_Label;
		private FlowLayoutPanel		m_ButtonPanel;

		public MessageForm(string sMessage, MessageBoxButtons buttons)
		{
			InitializeComponent();
			m_Label.Text = sMessage;

			// Any value not listed, such as plain OK, gets a single OK button.
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:			AddButtons(DialogResult.OK, DialogResult.Cancel); break;
				case MessageBoxButtons.YesNo:				AddButtons(DialogResult.Yes, DialogResult.No); break;
				case MessageBoxButtons.YesNoCancel:			AddButtons(DialogResult.Yes, DialogResult.No, DialogResult.Cancel); break;
				case MessageBoxButtons.RetryCancel:			AddButtons(DialogResult.Retry, DialogResult.Cancel); break;
				case MessageBoxButtons.AbortRetryIgnore:	AddButtons(DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore); break;
				default:									AddButtons(DialogResult.OK); break;
			}
		}

		/// <summary>
		/// Shows the message modally and returns the button the user pressed.
		/// </summary>
		public static DialogResult ShowDialog(string sMessage, MessageBoxButtons buttons)
		{
			using (MessageForm form = new MessageForm(sMessage, buttons))
			{
				return form.ShowDialog();
			}
		}

		private void AddButtons(params DialogResult[] results)
		{
			// The panel flows right to left, so the first button ends up on the right.
			for (int i = results.Length - 1; i >= 0; i--)
			{
				Button button = new Button();
				button.Text = results[i].ToString();
				button.DialogResult = results[i];
				button.FlatStyle = FlatStyle.Flat;
				button.ForeColor = Color.SteelBlue;
				button.Size = new Size(90, 36);
				m_ButtonPanel.Controls.Add(button);
			}

			// Controls[last] holds results[0], so Enter picks OK, Yes or Abort. Controls[0] holds
			// the last result given, so Escape picks Cancel, No or Ignore. With a single OK
			// button, both are the same button.
			AcceptButton = (IButtonControl)m_ButtonPanel.Controls[m_ButtonPanel.Controls.Count - 1];
			CancelButton = (IButtonControl)m_ButtonPanel.Controls[0];
		}

		private void InitializeComponent()
		{
			this.m_Label = new System.Windows.Forms.Label();
			this.m_ButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			// 
			// m_Label
			// 
			this.m_Label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_Label.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_Label.Name = "m_Label";
			this.m_Label.Padding = new System.Windows.Forms.Padding(10);
			this.m_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_ButtonPanel
			// 
			this.m_ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_ButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.m_ButtonPanel.Name = "m_ButtonPanel";
			this.m_ButtonPanel.Size = new System.Drawing.Size(400, 48);
			// 
			// MessageForm
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(400, 160);
			this.Controls.Add(this.m_Label);
			this.Controls.Add(this.m_ButtonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Message";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
