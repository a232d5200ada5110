namespace Ixmebex.UIControls
{
    partial class ChannelControlPanel_GraphContainerWithSlider
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_GraphContainerWithSlider = new Ixmebex.UIControls.GraphContainerWithSlider();
            this.m_ChannelControlPanel = new Ixmebex.UIControls.ChannelControlPanel();
            this.SuspendLayout();
            // 
            // m_GraphContainerWithSlider
            // 
            this.m_GraphContainerWithSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GraphContainerWithSlider.BackColor = System.Drawing.Color.Black;
            this.m_GraphContainerWithSlider.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_GraphContainerWithSlider.Location = new System.Drawing.Point(443, 0);
            this.m_GraphContainerWithSlider.Margin = new System.Windows.Forms.Padding(0);
            this.m_GraphContainerWithSlider.Name = "m_GraphContainerWithSlider";
            this.m_GraphContainerWithSlider.Size = new System.Drawing.Size(464, 596);
            this.m_GraphContainerWithSlider.TabIndex = 1;
            // 
            // m_ChannelControlPanel
            // 
            this.m_ChannelControlPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_ChannelControlPanel.BackColor = System.Drawing.Color.Black;
            this.m_ChannelControlPanel.Description = "Add / Remove Channels";
            this.m_ChannelControlPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_ChannelControlPanel.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_ChannelControlPanel.IsControlBarRightAligned = true;
            this.m_ChannelControlPanel.Location = new System.Drawing.Point(0, 0);
            this.m_ChannelControlPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_ChannelControlPanel.Name = "m_ChannelControlPanel";
            this.m_ChannelControlPanel.Size = new System.Drawing.Size(443, 596);
            this.m_ChannelControlPanel.TabIndex = 0;
            this.m_ChannelControlPanel.ExpandCollapsePanelEvent += new Ixmebex.UIControls.ExpandCollapsePanelEx.ExpandCollapsePanelDelegate(this.m_ChannelControlPanel_ExpandCollapsePanelEvent);
            // 
            // ChannelControlPanel_GraphContainerWithSlider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_GraphContainerWithSlider);
            this.Controls.Add(this.m_ChannelControlPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ForeColor = System.Drawing.Color.SteelBlue;
            this.Name = "ChannelControlPanel_GraphContainerWithSlider";
            this.Size = new System.Drawing.Size(907, 596);
            this.ResumeLayout(false);

        }

        #endregion

        private Ixmebex.UIControls.GraphContainerWithSlider m_GraphContainerWithSlider;
        private Ixmebex.UIControls.ChannelControlPanel m_ChannelControlPanel;
    }
}
