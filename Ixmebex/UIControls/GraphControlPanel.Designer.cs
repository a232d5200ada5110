namespace Ixmebex.UIControls
{
   partial class GraphControlPanel
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      private StandardGroupBox standardGroupBox1;
      private SimpleButton m_CreateGraphButton;
      private System.Windows.Forms.ListView m_GraphList;
      private System.Windows.Forms.ColumnHeader m_GraphNameColumn;
      private SimpleButton m_RemoveGraphButton;
      private System.Windows.Forms.Panel m_ControlsPanel;
      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose( bool disposing )
      {
         if ( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem( "Item" );
         this.standardGroupBox1 = new StandardGroupBox();
         this.m_GraphList = new System.Windows.Forms.ListView();
         this.m_GraphNameColumn = new System.Windows.Forms.ColumnHeader();
         this.m_CreateGraphButton = new SimpleButton();
         this.m_RemoveGraphButton = new SimpleButton();
         this.m_ControlsPanel = new System.Windows.Forms.Panel();
         this.standardGroupBox1.SuspendLayout();
         this.m_ControlsPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // standardGroupBox1
         // 
         this.standardGroupBox1.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
         this.standardGroupBox1.BackColor = System.Drawing.Color.Black;
         this.standardGroupBox1.Controls.Add( this.m_GraphList );
         this.standardGroupBox1.Font = new System.Drawing.Font( "Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
         this.standardGroupBox1.ForeColor = System.Drawing.Color.SteelBlue;
         this.standardGroupBox1.Location = new System.Drawing.Point( 3, 47 );
         this.standardGroupBox1.Name = "standardGroupBox1";
         this.standardGroupBox1.Size = new System.Drawing.Size( 243, 517 );
         this.standardGroupBox1.TabIndex = 1;
         this.standardGroupBox1.TabStop = false;
         this.standardGroupBox1.Text = "Select to Activate ►";
         // 
         // m_GraphList
         // 
         this.m_GraphList.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
         this.m_GraphList.BackColor = System.Drawing.Color.Black;
         this.m_GraphList.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.m_GraphList.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.m_GraphNameColumn} );
         this.m_GraphList.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11F );
         this.m_GraphList.ForeColor = System.Drawing.Color.SteelBlue;
         this.m_GraphList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
         this.m_GraphList.HideSelection = false;
         this.m_GraphList.Items.AddRange( new System.Windows.Forms.ListViewItem[] {
            listViewItem1} );
         this.m_GraphList.LabelEdit = true;
         this.m_GraphList.Location = new System.Drawing.Point( 9, 20 );
         this.m_GraphList.MultiSelect = false;
         this.m_GraphList.Name = "m_GraphList";
         this.m_GraphList.Size = new System.Drawing.Size( 228, 491 );
         this.m_GraphList.TabIndex = 0;
         this.m_GraphList.UseCompatibleStateImageBehavior = false;
         this.m_GraphList.View = System.Windows.Forms.View.Details;
         this.m_GraphList.SelectedIndexChanged += new System.EventHandler( this.m_GraphList_SelectedIndexChanged );
         // 
         // m_CreateGraphButton
         // 
         this.m_CreateGraphButton.BackColor = System.Drawing.Color.Transparent;
         this.m_CreateGraphButton.BorderWidth = ( ( uint ) ( 2u ) );
         this.m_CreateGraphButton.ButtonNormalBorderColour = System.Drawing.Color.SteelBlue;
         this.m_CreateGraphButton.ButtonPressedBorderColour = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 255 ) ) ) ), ( ( int ) ( ( ( byte ) ( 170 ) ) ) ), ( ( int ) ( ( ( byte ) ( 0 ) ) ) ) );
         this.m_CreateGraphButton.Checked = false;
         this.m_CreateGraphButton.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F );
         this.m_CreateGraphButton.ForeColor = System.Drawing.Color.SteelBlue;
         this.m_CreateGraphButton.HideImageWhenDisabled = false;
         this.m_CreateGraphButton.HorizontalImageOverlapWithText = 0;
         this.m_CreateGraphButton.Image = null;
         this.m_CreateGraphButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
         this.m_CreateGraphButton.InsideBorderMargin = ( ( uint ) ( 2u ) );
         this.m_CreateGraphButton.Label = "Create New Graph";
         this.m_CreateGraphButton.Location = new System.Drawing.Point( 3, 1 );
         this.m_CreateGraphButton.Margin = new System.Windows.Forms.Padding( 1 );
         this.m_CreateGraphButton.Name = "m_CreateGraphButton";
         this.m_CreateGraphButton.PressShift = ( ( uint ) ( 2u ) );
         this.m_CreateGraphButton.Size = new System.Drawing.Size( 117, 42 );
         this.m_CreateGraphButton.TabIndex = 2;
         this.m_CreateGraphButton.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
         this.m_CreateGraphButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.m_CreateGraphButton.Toggle = false;
         this.m_CreateGraphButton.UseButtonPressedBorderColour = true;
         this.m_CreateGraphButton.VerticalTextShift = 0;
         this.m_CreateGraphButton.Click += new SimpleButton.SimpleButtonDelegate( this.m_CreateGraphButton_Click );
         // 
         // m_RemoveGraphButton
         // 
         this.m_RemoveGraphButton.BackColor = System.Drawing.Color.Transparent;
         this.m_RemoveGraphButton.BorderWidth = ( ( uint ) ( 2u ) );
         this.m_RemoveGraphButton.ButtonNormalBorderColour = System.Drawing.Color.SteelBlue;
         this.m_RemoveGraphButton.ButtonPressedBorderColour = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 255 ) ) ) ), ( ( int ) ( ( ( byte ) ( 170 ) ) ) ), ( ( int ) ( ( ( byte ) ( 0 ) ) ) ) );
         this.m_RemoveGraphButton.Checked = false;
         this.m_RemoveGraphButton.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F );
         this.m_RemoveGraphButton.ForeColor = System.Drawing.Color.SteelBlue;
         this.m_RemoveGraphButton.HideImageWhenDisabled = false;
         this.m_RemoveGraphButton.HorizontalImageOverlapWithText = 0;
         this.m_RemoveGraphButton.Image = null;
         this.m_RemoveGraphButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
         this.m_RemoveGraphButton.InsideBorderMargin = ( ( uint ) ( 2u ) );
         this.m_RemoveGraphButton.Label = "Remove Graph";
         this.m_RemoveGraphButton.Location = new System.Drawing.Point( 129, 1 );
         this.m_RemoveGraphButton.Margin = new System.Windows.Forms.Padding( 1 );
         this.m_RemoveGraphButton.Name = "m_RemoveGraphButton";
         this.m_RemoveGraphButton.PressShift = ( ( uint ) ( 2u ) );
         this.m_RemoveGraphButton.Size = new System.Drawing.Size( 117, 42 );
         this.m_RemoveGraphButton.TabIndex = 2;
         this.m_RemoveGraphButton.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
         this.m_RemoveGraphButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.m_RemoveGraphButton.Toggle = false;
         this.m_RemoveGraphButton.UseButtonPressedBorderColour = true;
         this.m_RemoveGraphButton.VerticalTextShift = 0;
         this.m_RemoveGraphButton.Click += new SimpleButton.SimpleButtonDelegate( this.m_RemoveGraphButton_Click );
         // 
         // m_ControlsPanel
         // 
         this.m_ControlsPanel.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
         this.m_ControlsPanel.Controls.Add( this.standardGroupBox1 );
         this.m_ControlsPanel.Controls.Add( this.m_RemoveGraphButton );
         this.m_ControlsPanel.Controls.Add( this.m_CreateGraphButton );
         this.m_ControlsPanel.Location = new System.Drawing.Point( 0, 0 );
         this.m_ControlsPanel.Margin = new System.Windows.Forms.Padding( 0 );
         this.m_ControlsPanel.Name = "m_ControlsPanel";
         this.m_ControlsPanel.Size = new System.Drawing.Size( 249, 567 );
         this.m_ControlsPanel.TabIndex = 6;
         // 
         // GraphControlPanel
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.BackColor = System.Drawing.Color.Black;
         this.Controls.Add( this.m_ControlsPanel );
         this.Description = "Graph Chooser";
         this.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
         this.Name = "GraphControlPanel";
         this.Size = new System.Drawing.Size( 272, 567 );
         this.Controls.SetChildIndex( this.m_ControlsPanel, 0 );
         this.standardGroupBox1.ResumeLayout( false );
         this.m_ControlsPanel.ResumeLayout( false );
         this.ResumeLayout( false );

      }

      #endregion

   }
}
