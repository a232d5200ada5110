using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// A user control containing two text boxes, one for the Pitch, one for the Roll, and it allows
    /// viewing and editing of the current angles in Decimal Degrees.
    /// </summary>
    public class PitchRollBox : UserControl, IUnitAwareControl
    {
        /// <summary>
        /// NumericBox storing the current Pitch, in Decimal Degrees.
        /// </summary>
        private NumericBox m_NumericBoxPitch;

        /// <summary>
        /// NumericBox storing the current Roll, in Decimal Degrees.
        /// </summary>
        private NumericBox m_NumericBoxRoll;

        /// <summary>
        /// Label beside the Pitch box, containing the word Pitch
        /// </summary>
        private System.Windows.Forms.Label m_LabelPitch;

        /// <summary>
        /// Label beside the Roll box, containing the word Roll
        /// </summary>
        private System.Windows.Forms.Label m_LabelRoll;

        /// <summary>
        /// Label containing the displayed Units, in this instance just '°', for the Pitch
        /// </summary>
        private System.Windows.Forms.Label m_UnitPitch;

        /// <summary>
        /// Label containing the displayed Units, in this instance just '°', for the Roll
        /// </summary>
        private System.Windows.Forms.Label m_UnitRoll;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Allows the user, the parent container, to set/get the Pitch angle seen by this control.
        /// Double Value in Decimal Degrees
        /// </summary>
        [Category("Values")]
        public double Pitch
        {
            // Only meaningful when PitchValid is true. The box starts as NaN and invalid, with a
            // range of -45 to 45.
            get { return m_NumericBoxPitch.GetValue(); }
            // Range limits and decimal rounding are left to the box, which is set to 3 places, so
            // 1.23456 is shown as 1.235.
            set { m_NumericBoxPitch.SetValue(value); }
        }

        /// <summary>
        /// Allows the user, the parent container, to set/get the Roll angle seen by this control.
        /// Double Value in Decimal Degrees
        /// </summary>
        [Category("Values")]
        public double Roll
        {
            // Only meaningful when RollValid is true, and Roll uses the same -45 to 45 range as
            // Pitch.
            get { return m_NumericBoxRoll.GetValue(); }
            // The value is passed to the roll box unchanged.
            set { m_NumericBoxRoll.SetValue(value); }
        }

        /// <summary>
        /// Indirect access to the 'Box' holding the primary published variable. Allows the client
        /// to access properties such as 'FocusEvent' and 'FocusEventArgs' for example
        /// </summary>
        [Category("Controls")]
        public NumericBox PitchBox
        {
            // Replacing the box does not move the handlers attached in the constructor, and it
            // does not swap the instance held in Controls.
            get { return m_NumericBoxPitch; }
            set { m_NumericBoxPitch = value; }
        }

        /// <summary>
        /// Indirect access to the 'Box' holding the primary published variable. Allows the client
        /// to access properties such as 'FocusEvent' and 'FocusEventArgs' for example
        /// </summary>
        [Category("Controls")]
        public NumericBox RollBox
        {
            // The same rule as PitchBox applies: the handlers and the Controls entry remain on the
            // old instance.
            get { return m_NumericBoxRoll; }
            set { m_NumericBoxRoll = value; }
        }

        #region VariousPassThroughProperties

        /// <summary>
        /// Minimum value allowed during user editing, forwarded to the
        /// underlying control.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public double MinValue
        {
            // Reads pitch; the setter gives both boxes the same limit.
            get { return m_NumericBoxPitch.MinValue; }
            set { m_NumericBoxPitch.MinValue = value; m_NumericBoxRoll.MinValue = value; }
        }

        /// <summary>
        /// Maximum value allowed during user editing, forwarded to the
        /// underlying control.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public double MaxValue
        {
            // Reads pitch; the setter gives both boxes the same limit.
            get { return m_NumericBoxPitch.MaxValue; }
            set { m_NumericBoxPitch.MaxValue = value; m_NumericBoxRoll.MaxValue = value; }
        }

        /// <summary>
        /// Number of digits after the decimal place to accept/display, forwarded to the
        /// underlying controls.
        /// </summary>
        [Category("Behavior")]
        public uint DecimalPlaces
        {
            // The getter reads pitch and the setter writes both boxes, so both report the same
            // count after any set.
            get { return m_NumericBoxPitch.DecimalPlaces; }
            set { m_NumericBoxPitch.DecimalPlaces = value; m_NumericBoxRoll.DecimalPlaces = value; }
        }

        /// <summary>
        /// Are both values clean and suitable for GetValue (from a general point of
        /// view). Neither will be NaN if this is so. If true then it is safe to call
        /// either GetValue to retrieve a value. Will be false if either is bad
        /// </summary>
        public bool Valid
        {
            // Returns true only when both boxes are valid. One invalid box makes the whole control
            // invalid.
            get {return ( (PitchValid) && (RollValid) ); }
            // Writing sets the same flag on both boxes. The held values are left as they are.
            set { PitchValid = value; RollValid = value; }
        }

        /// <summary>
        /// Sets/Gets (state of) the ReadOnly property of both underlying text boxes,
        /// this prevents manual updates by the user.
        /// </summary>
        [Category("Behavior")]
        public bool ReadOnly
        {
            // Reports pitch only, but the setter keeps both boxes equal unless PitchReadOnly or
            // RollReadOnly is set on its own.
            get { return PitchReadOnly; }
            set { PitchReadOnly = value; RollReadOnly = value; }
        }

        /// <summary>
        /// Can the current value be converted to a Double.
        /// If true then it is safe to call GetValue to retrieve
        /// the value, else null, or zero, or something else could be
        /// returned
        /// </summary>
        [Category("Behavior")]
        public bool PitchValid
        {
            get { return m_NumericBoxPitch.Valid; }
            set { m_NumericBoxPitch.Valid = value; }
        }

        /// <summary>
        /// Can the current value be converted to a Double.
        /// If true then it is safe to call GetValue to retrieve
        /// the value, else null, or zero, or something else could be
        /// returned
        /// </summary>
        [Category("Behavior")]
        public bool RollValid
        {
            get { return m_NumericBoxRoll.Valid; }
            set { m_NumericBoxRoll.Valid = value; }
        }

        /// <summary>
        /// Sets Gets (state of) the ReadOnly property of the underlying pitch text box,
        /// this prevents manual updates by the user.
        /// </summary>
        [Category("Behavior")]
        public bool PitchReadOnly
        {
            get { return m_NumericBoxPitch.ReadOnly; }
            set { m_NumericBoxPitch.ReadOnly = value; }
        }

        /// <summary>
        /// Sets/Gets (state of) the ReadOnly property of the underlying roll text box,
        /// this prevents manual updates by the user.
        /// </summary>
        [Category("Behavior")]
        public bool RollReadOnly
        {
            get { return m_NumericBoxRoll.ReadOnly; }
            set { m_NumericBoxRoll.ReadOnly = value; }
        }

        /// <summary>
        /// Sets the column title for the roll. May be relevant if for example more than one
        /// roll entity is to be displayed in the same fashion.
        /// </summary>
        [Category("Behavior")]
        public String RollLabel
        {
            // Reads m_LabelRoll, which is the label placed beside the roll box and whose designer
            // text is "Roll".
            get { return m_LabelRoll.Text; }
            set { m_LabelRoll.Text = value; }
        }

        /// <summary>
        /// Sets the column title for the pitch. May be relevant if for example more than one
        /// pitch entity is to be displayed in the same fashion.
        /// </summary>
        [Category("Behavior")]
        public String PitchLabel
        {
            // Reads m_LabelPitch, which is the label placed beside the pitch box and whose designer
            // text is "Pitch".
            get { return m_LabelPitch.Text; }
            set { m_LabelPitch.Text = value; }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PitchRollBox()
        {
            // Both boxes must exist before the handlers are attached, so this call comes first.
            InitializeComponent();

            // Both boxes forward to the same public event with this control as the sender, so
            // subscribers cannot tell which box changed.
            m_NumericBoxPitch.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxPitch_UnitAwareControlChangeEvent);
            m_NumericBoxRoll.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxRoll_UnitAwareControlChangeEvent);

            // A validity change in either box rewrites both unit labels.
            m_NumericBoxPitch.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxPitch_NumericValidityChangedEvent);
            m_NumericBoxRoll.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxRoll_NumericValidityChangedEvent);
        }

        /// <summary>
        /// Returning null gives an unlimited remoting lease, so a remote reference does not expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null; // exists to prevent .InifinityTimeout error
        }

        /// <summary>
        /// Handler for the 'numericBoxVal changed event'
        /// </summary>
        void m_NumericBoxRoll_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            // Sets both labels, even though only the roll box changed.
            SetDisplayedUnitsString();
        }

        /// <summary>
        /// Handler for the 'numericBoxVal changed event'
        /// </summary>
        void m_NumericBoxPitch_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            // Sets both labels, even though only the pitch box changed.
            SetDisplayedUnitsString();
        }

        private void m_NumericBoxPitch_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            // The null check skips the call when there are no subscribers.
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent(this, value);
            }
        }

        private void m_NumericBoxRoll_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            // Same forwarding as for pitch, with this control as the sender.
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent(this, value);
            }
        }

        public void FakeQuietUserTextEntry(string value)
        {
        }

        /// <summary>
        /// Get/Set the state that indicates if the colour of this unit aware control
        /// has been altered by user interference. Set by people making a change.
        /// </summary>
        public bool UserModified
        {
            get {
                // Returns true if either box has been edited by the user.
                return ((m_NumericBoxPitch.UserModified) || (m_NumericBoxRoll.UserModified));
            }
            set {
                // Applies the state to every unit aware descendant, which here means both boxes.
                Helpers.Set_UserModified_ForChildren(controls: this.Controls, bState: value);
            }
        }

        public bool HighlightOnUserModify
        {
            // Reads roll only, while the setter keeps both boxes equal.
            get { return m_NumericBoxRoll.HighlightOnUserModify; }
            set
            {
                // Both boxes are set so that an edit in either one highlights the same way.
                m_NumericBoxRoll.HighlightOnUserModify = value;
                m_NumericBoxPitch.HighlightOnUserModify = value;
            }
        }

        public Color HighlightForeColor
        {
            // Reads roll only. The setter writes both boxes.
            get { return m_NumericBoxRoll.HighlightForeColor; }
            set { m_NumericBoxPitch.HighlightForeColor = value;
                  m_NumericBoxRoll.HighlightForeColor = value; }
        }

        public Color HighlightBackColor
        {
            get 
            { 
                // The designer sets both boxes to the same orange, so reading roll matches pitch
                // unless a box is changed directly.
                return m_NumericBoxRoll.HighlightBackColor; 
            }
            set 
            {
                m_NumericBoxPitch.HighlightBackColor = value;
                m_NumericBoxRoll.HighlightBackColor = value; 
            }
        }

        /// <summary>
        /// Fire the unit aware control change event, instigated by the parent container,
        /// which calls this, sometimes for individual control to ask it to detect it's units
        /// change and so fire the event upstream until it reaches its parent window.
        /// </summary>
        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            // Lets a parent raise the event on this control's behalf, with this control as the
            // sender.
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent(this, value);
            }
        }

        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent = null;

        /// <summary>
        /// Sets the 'modified' flag to unmodified - the final steps towards cancelling any
        /// user change of state
        /// </summary>
        public void UndoModification()
        {
            // Each box undoes its own edit. When a parent also recurses into these Controls
            // through the same helper, the boxes are undone a second time.
            Helpers.UndoModification_ForChildren(this.Controls);
        }

        /// <summary>
        /// Set the display units string
        /// </summary>
        private void SetDisplayedUnitsString()
        {
            // The degree sign is the only unit. It matches the text set in InitializeComponent.
            m_UnitPitch.Text = "°";
            m_UnitRoll.Text = "°";
        }

        #region ComponentDesignerGeneratedCode
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components stays null unless the designer adds components. The child controls are
            // disposed by base.Dispose.
            if( disposing && (components != null) )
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
            this.m_LabelPitch = new System.Windows.Forms.Label();
            this.m_LabelRoll = new System.Windows.Forms.Label();
            this.m_UnitPitch = new System.Windows.Forms.Label();
            this.m_UnitRoll = new System.Windows.Forms.Label();
            this.m_NumericBoxPitch = new NumericBox();
            this.m_NumericBoxRoll = new NumericBox();
            this.SuspendLayout();

            // m_LabelPitch
            this.m_LabelPitch.AutoSize = true;
            this.m_LabelPitch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelPitch.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelPitch.Location = new System.Drawing.Point(16, 6);
            this.m_LabelPitch.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelPitch.Name = "m_LabelPitch";
            this.m_LabelPitch.Size = new System.Drawing.Size(34, 15);
            this.m_LabelPitch.TabIndex = 8;
            this.m_LabelPitch.Text = "Pitch";
            this.m_LabelPitch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // m_LabelRoll
            this.m_LabelRoll.AutoSize = true;
            this.m_LabelRoll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelRoll.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelRoll.Location = new System.Drawing.Point(21, 42);
            this.m_LabelRoll.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelRoll.Name = "m_LabelRoll";
            this.m_LabelRoll.Size = new System.Drawing.Size(29, 15);
            this.m_LabelRoll.TabIndex = 7;
            this.m_LabelRoll.Text = "Roll";
            this.m_LabelRoll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // m_UnitPitch
            this.m_UnitPitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UnitPitch.AutoSize = true;
            this.m_UnitPitch.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitPitch.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_UnitPitch.Location = new System.Drawing.Point(161, 6);
            this.m_UnitPitch.Margin = new System.Windows.Forms.Padding(3);
            this.m_UnitPitch.Name = "m_UnitPitch";
            this.m_UnitPitch.Size = new System.Drawing.Size(14, 17);
            this.m_UnitPitch.TabIndex = 10;
            this.m_UnitPitch.Text = "°";
            this.m_UnitPitch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // m_UnitRoll
            this.m_UnitRoll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UnitRoll.AutoSize = true;
            this.m_UnitRoll.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitRoll.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_UnitRoll.Location = new System.Drawing.Point(161, 42);
            this.m_UnitRoll.Margin = new System.Windows.Forms.Padding(3);
            this.m_UnitRoll.Name = "m_UnitRoll";
            this.m_UnitRoll.Size = new System.Drawing.Size(14, 17);
            this.m_UnitRoll.TabIndex = 9;
            this.m_UnitRoll.Text = "°";
            this.m_UnitRoll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // m_NumericBoxPitch
            this.m_NumericBoxPitch.AllowNegative = true;
            this.m_NumericBoxPitch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxPitch.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxPitch.DecimalPlaces = ((uint)(3u));
            this.m_NumericBoxPitch.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxPitch.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxPitch.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_NumericBoxPitch.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxPitch.HighlightOnUserModify = true;
            this.m_NumericBoxPitch.InvalidValue = "";
            this.m_NumericBoxPitch.Location = new System.Drawing.Point(58, 0);
            this.m_NumericBoxPitch.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.m_NumericBoxPitch.MaxValue = 45D;
            this.m_NumericBoxPitch.MinValue = -45D;
            this.m_NumericBoxPitch.Name = "m_NumericBoxPitch";
            this.m_NumericBoxPitch.Size = new System.Drawing.Size(100, 26);
            this.m_NumericBoxPitch.TabIndex = 5;
            this.m_NumericBoxPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxPitch.UserModified = false;
            this.m_NumericBoxPitch.Value = double.NaN;
            this.m_NumericBoxPitch.Valid = false;
            this.m_NumericBoxPitch.WordWrap = false;

            // m_NumericBoxRoll
            this.m_NumericBoxRoll.AllowNegative = true;
            this.m_NumericBoxRoll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxRoll.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxRoll.DecimalPlaces = ((uint)(3u));
            this.m_NumericBoxRoll.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxRoll.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxRoll.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_NumericBoxRoll.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxRoll.HighlightOnUserModify = true;
            this.m_NumericBoxRoll.InvalidValue = "";
            this.m_NumericBoxRoll.Location = new System.Drawing.Point(58, 36);
            this.m_NumericBoxRoll.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.m_NumericBoxRoll.MaxValue = 45D;
            this.m_NumericBoxRoll.MinValue = -45D;
            this.m_NumericBoxRoll.Name = "m_NumericBoxRoll";
            this.m_NumericBoxRoll.Size = new System.Drawing.Size(100, 26);
            this.m_NumericBoxRoll.TabIndex = 6;
            this.m_NumericBoxRoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxRoll.UserModified = false;
            this.m_NumericBoxRoll.Value = double.NaN;
            this.m_NumericBoxRoll.Valid = false;
            this.m_NumericBoxRoll.WordWrap = false;

            // PitchRollBox
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_NumericBoxPitch);
            this.Controls.Add(this.m_NumericBoxRoll);
            this.Controls.Add(this.m_LabelPitch);
            this.Controls.Add(this.m_LabelRoll);
            this.Controls.Add(this.m_UnitPitch);
            this.Controls.Add(this.m_UnitRoll);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "PitchRollBox";
            this.Size = new System.Drawing.Size(196, 62);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion ComponentDesignerGeneratedCode
    }
}
