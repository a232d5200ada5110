namespace Ixmebex.UIControls
{
    partial class AnimatedPanelControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected ExpandCollapseBarControl expandCollapseBarControl;
        private System.Windows.Forms.Timer timerAnimate;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.expandCollapseBarControl = new ExpandCollapseBarControl();
            this.timerAnimate = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // expandCollapseBarControl
            // 
            this.expandCollapseBarControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.expandCollapseBarControl.IsExpanded = true;
            this.expandCollapseBarControl.Location = new System.Drawing.Point(0, 0);
            this.expandCollapseBarControl.Name = "expandCollapseBarControl";
            this.expandCollapseBarControl.RightAligned = false;
            this.expandCollapseBarControl.Size = new System.Drawing.Size(30, 510);
            this.expandCollapseBarControl.TabIndex = 0;
            this.expandCollapseBarControl.ExpandedChange += new ExpandCollapseBarControl.BooleanDelegateHandler(this.expandCollapseBarControl_ExpandedChange);
            // 
            // timerAnimate
            // 
            this.timerAnimate.Tick += new System.EventHandler(this.timerAnimate_Tick);
            // 
            // AnimatedPanelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.expandCollapseBarControl);
            this.Name = "AnimatedPanelControl";
            this.Size = new System.Drawing.Size(220, 510);
            this.ResumeLayout(false);
        }
    }
}
