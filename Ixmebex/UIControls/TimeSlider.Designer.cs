namespace Ixmebex.UIControls
{
    partial class TimeSlider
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

        #region Windows Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TimeSlider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "TimeSlider";
            this.Size = new System.Drawing.Size(492, 32);
            this.Load += new System.EventHandler(this.TimeSlider_Load);
            this.DoubleClick += new System.EventHandler(this.TimeSlider_DoubleClick);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TimeSlider_MouseWheel);
            this.MouseLeave += new System.EventHandler(this.TimeSlider_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TimeSlider_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TimeSlider_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TimeSlider_MouseDown);
            this.Resize += new System.EventHandler(this.TimeSlider_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TimeSlider_MouseUp);
            this.MouseEnter += new System.EventHandler(this.TimeSlider_MouseEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TimeSlider_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
