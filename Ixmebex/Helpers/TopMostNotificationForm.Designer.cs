namespace Ixmebex.Helpers
{
    partial class TopMostNotificationForm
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
            this.m_ButtonClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_Label = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_ButtonClose
            // 
            this.m_ButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ButtonClose.BackColor = System.Drawing.Color.Black;
            this.m_ButtonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ButtonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_ButtonClose.ForeColor = System.Drawing.Color.OrangeRed;
            this.m_ButtonClose.Location = new System.Drawing.Point(764, 686);
            this.m_ButtonClose.Name = "m_ButtonClose";
            this.m_ButtonClose.Size = new System.Drawing.Size(89, 61);
            this.m_ButtonClose.TabIndex = 1;
            this.m_ButtonClose.Text = "Close";
            this.m_ButtonClose.UseVisualStyleBackColor = false;
            this.m_ButtonClose.Click += new System.EventHandler(this.m_ButtonClose_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.ForeColor = System.Drawing.Color.Yellow;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(841, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "... This is a warning that should be forwarded to developers...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_Label
            // 
            this.m_Label.BackColor = System.Drawing.Color.Black;
            this.m_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Label.ForeColor = System.Drawing.Color.Red;
            this.m_Label.Location = new System.Drawing.Point(4, 35);
            this.m_Label.Multiline = true;
            this.m_Label.Name = "m_Label";
            this.m_Label.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_Label.Size = new System.Drawing.Size(861, 645);
            this.m_Label.TabIndex = 3;
            this.m_Label.Text = "Hello World\r\nThis is Text";
            this.m_Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_Label.TextChanged += new System.EventHandler(this.m_Label_TextChanged);
            // 
            // TopMostNotificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(865, 759);
            this.Controls.Add(this.m_Label);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_ButtonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TopMostNotificationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please notify Alex or Sam or Chris or Robin or Jordan or Pat";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TopMostNotificationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button m_ButtonClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_Label;
    }
}
