/*
 * Dialog built in code that collects a graph's name, type and points per channel. The caller sets
 * GraphList to propose the first free "Graph n" name. NameInUse compares against that list's item
 * texts, both when proposing and on OK, and if GraphList is never set every name counts as free.
 * OK closes with DialogResult.OK only when the trimmed name is non-empty and unused; otherwise it
 * shows the reason in the error label and keeps the form open. The caller then reads GraphName,
 * GraphType and RingBufferSize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Asks for the name, type and ring buffer size of a new graph. OK is refused while the name
    /// is empty or already in GraphList.
    /// </summary>
    public class AskForNewGraphDetailsForm : Form
    {
        /// <summary>
        /// The types Graph can build, as offered in the type list
        /// </summary>
        private static readonly GraphType[] s_GraphTypes = new GraphType[] { GraphType.StackedTimeSeries, GraphType.XYScatter };
        /// <summary>
        /// Entry i names s_GraphTypes[i], so the combo index maps straight to a type, and both
        /// arrays must keep the same length and order.
        /// </summary>
        private static readonly string[] s_GraphTypeNames = new string[] { "Stacked Time Series", "XY Scatter" };

        private ListView m_GraphList = null;
        private TextBox m_NameTextBox;
        private ComboBox m_TypeCombo;
        private NumericUpDown m_RingBufferSizeBox;
        private Label m_ErrorLabel;
        private SimpleButton m_OKButton;
        private SimpleButton m_CancelButton;

        public AskForNewGraphDetailsForm()
        {
            InitializeComponent();
            // Names are added after the controls exist, and index 0 makes the first type the
            // default.
            m_TypeCombo.Items.AddRange(s_GraphTypeNames);
            m_TypeCombo.SelectedIndex = 0;
        }

        #region Public properties
        /// <summary>
        /// The existing graphs' list; its item texts are the names in use. Setting it proposes a
        /// free name.
        /// </summary>
        public ListView GraphList
        {
            get { return m_GraphList; }
            set
            {
                m_GraphList = value;
                // Tries Graph 1, Graph 2 and so on; with "Graph 1" and "Graph 3" present it
                // proposes "Graph 2", and with null it proposes "Graph 1".
                int n = 1;
                while (NameInUse("Graph " + n))
                    n++;
                m_NameTextBox.Text = "Graph " + n;
            }
        }

        /// <summary>
        /// The trimmed value is what both OK checks use, so a name of only spaces counts as empty.
        /// </summary>
        public string GraphName { get { return m_NameTextBox.Text.Trim(); } set { m_NameTextBox.Text = value; } }

        public GraphType GraphType
        {
            // Max turns the -1 of no selection into the first type.
            get { return s_GraphTypes[Math.Max(0, m_TypeCombo.SelectedIndex)]; }
            // A type missing from s_GraphTypes gives -1, which clears the selection, and the
            // getter then reports the first type.
            set { m_TypeCombo.SelectedIndex = Array.IndexOf(s_GraphTypes, value); }
        }

        /// <summary>
        /// Points each channel keeps
        /// </summary>
        public int RingBufferSize { get { return (int)m_RingBufferSizeBox.Value; } set { m_RingBufferSizeBox.Value = value; } }
        #endregion

        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region Private methods
        private bool NameInUse(string name)
        {
            if (m_GraphList != null)
            {
                foreach (ListViewItem item in m_GraphList.Items)
                {
                    // Exact, case-sensitive match, so "graph 1" does not clash with "Graph 1".
                    if (item.Text == name)
                        return true;
                }
            }
            return false;
        }

        private void m_OKButton_Click(object sender, EventArgs e)
        {
            if (GraphName.Length == 0)
            {
                m_ErrorLabel.Text = "Enter a name";
            }
            else if (NameInUse(GraphName))
            {
                m_ErrorLabel.Text = "A graph of that name exists";
            }
            else
            {
                // Setting DialogResult before Close is what ShowDialog returns to the caller.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private static Label NewLabel(string text, int y)
        {
            Label label = new Label();
            label.Text = text;
            // Moved 3 px down so the label's text lines up with the control placed at the same y.
            label.Location = new Point(10, y + 3);
            label.Size = new Size(110, 20);
            return label;
        }

        private static SimpleButton NewButton(string label, int x)
        {
            SimpleButton button = new SimpleButton();
            button.ButtonNormalBorderColour = Color.SteelBlue;
            button.ButtonPressedBorderColour = Color.FromArgb(255, 170, 0);
            button.Font = new Font("Microsoft Sans Serif", 9F);
            button.ForeColor = Color.SteelBlue;
            button.Label = label;
            button.Location = new Point(x, 118);
            // Gives m_OKButton and m_CancelButton.
            button.Name = "m_" + label + "Button";
            button.Size = new Size(80, 36);
            return button;
        }

        /// <summary>
        /// Fixed pixel positions, with AutoScaleMode None so they are not rescaled; the points box
        /// accepts 1 to 10000000, so the int cast in RingBufferSize always fits.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_NameTextBox = new TextBox();
            this.m_TypeCombo = new ComboBox();
            this.m_RingBufferSizeBox = new NumericUpDown();
            this.m_ErrorLabel = new Label();
            this.m_OKButton = NewButton("OK", 116);
            this.m_CancelButton = NewButton("Cancel", 204);
            this.SuspendLayout();

            this.m_NameTextBox.Location = new Point(124, 10);
            this.m_NameTextBox.Name = "m_NameTextBox";
            this.m_NameTextBox.Size = new Size(160, 20);

            this.m_TypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_TypeCombo.Location = new Point(124, 40);
            this.m_TypeCombo.Name = "m_TypeCombo";
            this.m_TypeCombo.Size = new Size(160, 21);

            this.m_RingBufferSizeBox.Location = new Point(124, 70);
            this.m_RingBufferSizeBox.Maximum = 10000000;
            this.m_RingBufferSizeBox.Minimum = 1;
            this.m_RingBufferSizeBox.Name = "m_RingBufferSizeBox";
            this.m_RingBufferSizeBox.Size = new Size(160, 20);
            this.m_RingBufferSizeBox.Value = 86400;

            this.m_ErrorLabel.ForeColor = Color.Red;
            this.m_ErrorLabel.Location = new Point(10, 96);
            this.m_ErrorLabel.Name = "m_ErrorLabel";
            this.m_ErrorLabel.Size = new Size(274, 18);

            this.m_OKButton.Click += new SimpleButton.SimpleButtonDelegate(this.m_OKButton_Click);
            this.m_CancelButton.Click += new SimpleButton.SimpleButtonDelegate(this.m_CancelButton_Click);

            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(296, 162);
            this.Controls.Add(NewLabel("Graph name", 10));
            this.Controls.Add(NewLabel("Graph type", 40));
            this.Controls.Add(NewLabel("Points per channel", 70));
            this.Controls.Add(this.m_NameTextBox);
            this.Controls.Add(this.m_TypeCombo);
            this.Controls.Add(this.m_RingBufferSizeBox);
            this.Controls.Add(this.m_ErrorLabel);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.ForeColor = Color.SteelBlue;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskForNewGraphDetailsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Graph";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
