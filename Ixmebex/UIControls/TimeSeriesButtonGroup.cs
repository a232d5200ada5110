/*
 * Makes a black 125 by 44 control holding Add and Remove buttons with steel-blue borders and tool
 * tips; InitializeComponent builds them through NewButton, the constructor then tags them with the
 * group, and read-only properties hand them to the owner to hook their clicks.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// The Add and Remove buttons of one Y axis on the TimeSeriesButtonPanel. Both buttons carry
    /// this group in their Tag, so a click handler finds the axis through YAxisName.
    /// </summary>
    public class TimeSeriesButtonGroup : UserControl
    {
        private SimpleButton m_AddChannelButton;
        private SimpleButton m_RemoveChannelButton;

        public TimeSeriesButtonGroup()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates both buttons.
            m_AddChannelButton.Tag = this;
            m_RemoveChannelButton.Tag = this;
        }

        /// <summary>
        /// Name of the Y axis the buttons act on
        /// </summary>
        public string YAxisName { get; set; } = string.Empty;

        public SimpleButton AddChannelButton { get { return m_AddChannelButton; } }

        public SimpleButton RemoveChannelButton { get { return m_RemoveChannelButton; } }

        /// <summary>
        /// A null lease keeps this remoting object from expiring when idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Add spans x 2 to 62 and Remove 64 to 124, inside the 125-pixel width.
        /// </summary>
        private void InitializeComponent()
        {
            m_AddChannelButton = NewButton("Add", "Add Channel to this YAxis", new Point(2, 2));
            m_RemoveChannelButton = NewButton("Remove", "Remove Channel(s) from this YAxis", new Point(64, 2));
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.Controls.Add(m_AddChannelButton);
            this.Controls.Add(m_RemoveChannelButton);
            this.Margin = new Padding(0);
            this.Name = "TimeSeriesButtonGroup";
            this.Size = new Size(125, 44);
        }

        private SimpleButton NewButton(string label, string toolTip, Point location)
        {
            SimpleButton button = new SimpleButton();
            button.ButtonNormalBorderColour = Color.SteelBlue;
            button.ButtonPressedBorderColour = Color.FromArgb(255, 170, 0);
            button.Font = new Font("Microsoft Sans Serif", 9F);
            button.ForeColor = Color.SteelBlue;
            button.Label = label;
            button.Location = location;
            button.Name = label;
            button.Size = new Size(60, 40);
            new ToolTip().SetToolTip(button, toolTip);
            return button;
        }
    }
}
