namespace Ixmebex.UIControls
{
    partial class RemoveChannelForm
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveChannelForm));
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Item");
            this.m_OKButton = new SimpleButton();
            this.m_ChannelList = new System.Windows.Forms.ListView();
            this.m_GraphNameColumn = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_OKButton
            // 
            this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OKButton.BackColor = System.Drawing.Color.Transparent;
            this.m_OKButton.BorderWidth = 2;
            this.m_OKButton.ButtonNormalBorderColour = System.Drawing.Color.SteelBlue;
            this.m_OKButton.ButtonPressedBorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(170)))), ((int)(((byte)(0)))));
            this.m_OKButton.Checked = false;
            this.m_OKButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_OKButton.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_OKButton.HideImageWhenDisabled = true;
            this.m_OKButton.HorizontalImageOverlapWithText = 1;
            this.m_OKButton.Image = ((System.Drawing.Image)(resources.GetObject("m_OKButton.Image")));
            this.m_OKButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_OKButton.InsideBorderMargin = 2;
            this.m_OKButton.Label = "";
            this.m_OKButton.Location = new System.Drawing.Point(111, 163);
            this.m_OKButton.Margin = new System.Windows.Forms.Padding(1);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.PressShift = 2;
            this.m_OKButton.Size = new System.Drawing.Size(55, 40);
            this.m_OKButton.TabIndex = 77;
            this.m_OKButton.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_OKButton.Toggle = false;
            this.m_OKButton.UseButtonPressedBorderColour = true;
            this.m_OKButton.VerticalTextShift = 0;
            this.m_OKButton.Click += new SimpleButton.SimpleButtonDelegate(this.m_OKButton_Click);
            // 
            // m_ChannelList
            // 
            this.m_ChannelList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ChannelList.BackColor = System.Drawing.Color.Black;
            this.m_ChannelList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_ChannelList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_GraphNameColumn});
            this.m_ChannelList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_ChannelList.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_ChannelList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_ChannelList.HideSelection = false;
            this.m_ChannelList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem3});
            this.m_ChannelList.LabelEdit = true;
            this.m_ChannelList.Location = new System.Drawing.Point(6, 17);
            this.m_ChannelList.MultiSelect = false;
            this.m_ChannelList.Name = "m_ChannelList";
            this.m_ChannelList.Size = new System.Drawing.Size(158, 138);
            this.m_ChannelList.TabIndex = 79;
            this.m_ChannelList.UseCompatibleStateImageBehavior = false;
            this.m_ChannelList.View = System.Windows.Forms.View.Details;
            // 
            // m_GraphNameColumn
            // 
            this.m_GraphNameColumn.Width = 136;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_ChannelList);
            this.groupBox1.Controls.Add(this.m_OKButton);
            this.groupBox1.Location = new System.Drawing.Point(1, -5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(170, 203);
            this.groupBox1.TabIndex = 80;
            this.groupBox1.TabStop = false;
            // 
            // RemoveChannelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(172, 199);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveChannelForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "RemoveChannel";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected SimpleButton m_OKButton;
        private System.Windows.Forms.ListView m_ChannelList;
        private System.Windows.Forms.ColumnHeader m_GraphNameColumn;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
