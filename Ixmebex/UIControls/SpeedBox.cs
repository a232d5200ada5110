using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// A UserControl containing a single text box that allows viewing and editing of
    /// the current Speed in Meter per Second.
    /// </summary>
    public class SpeedBox : UserControl, IUnitAwareControl
    {
        /// <summary>
        /// Delegate to indicate focus event in the control
        /// </summary>
        /// <param name="sender">Reference to control that fired event</param>
        /// <param name="ea">EventArgs</param>
        public delegate void SpeedFocusDelegate(object sender, EventArgs ea);

        /// <summary>
        /// The speed focus event
        /// </summary>
        public event SpeedFocusDelegate SpeedBoxFocusEvent = null;

        /// <summary>
        /// NumericBox storing the current Speed, in Meter per Second.
        /// </summary>
        private NumericBox m_NumericBoxSpeed;

        /// <summary>
        /// Label containing the word Speed
        /// </summary>
        private System.Windows.Forms.Label m_LabelSpeed;

        /// <summary>
        /// Label containing the displayed Units, in this instance just 'Meter per sec'
        /// </summary>
        private System.Windows.Forms.Label m_UnitSpeed;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Allows the user, the parent container, to set/get the speed seen by this control.
        /// Double Value in Meter per Second.
        /// </summary>
        [Category("Values")]
        public double Speed
        {
            // Reads through the inner box, so the result is only meaningful when Valid is true.
            // The box starts as NaN and invalid.
            get { return m_NumericBoxSpeed.GetValue(); }
            // The box applies its own formatting and its 0 to 1600 range from InitializeComponent,
            // so this setter does no checks of its own.
            set { m_NumericBoxSpeed.SetValue(value); }
        }

        /// <summary>
        /// Indirect access to the 'Box' holding the primary published variable. Allows the client
        /// to access properties such as 'FocusEvent' and 'FocusEventArgs' for example
        /// </summary>
        [Category("Controls")]
        public NumericBox Box
        {
            // Replacing the box does not move the event handlers attached in the constructor, and
            // it does not swap the instance held in Controls.
            get { return m_NumericBoxSpeed; }
            set { m_NumericBoxSpeed = value; }
        }

        #region VariousPassThroughProperties
        /// <summary>
        /// Number of digits after the decimal place to accept/display, forwarded to the
        /// underlying control.
        /// </summary>
        [Category("Behavior")]
        public uint DecimalPlaces
        {
            // The box is created with 1 decimal place, so 12.34 is shown as 12.3 until this is
            // changed.
            get { return m_NumericBoxSpeed.DecimalPlaces; }
            set { m_NumericBoxSpeed.DecimalPlaces = value; }
        }
        
        /// <summary>
        /// Can the current value be converted to a Double.
        /// If true then it is safe to call GetValue to retrieve
        /// the value, else null, or zero, or something else could be
        /// returned
        /// </summary>
        [Category("Behavior")]
        public bool Valid
        {
            // Writing this changes only the flag on the box. The held value is left as it is.
            get { return m_NumericBoxSpeed.Valid; }
            set { m_NumericBoxSpeed.Valid = value; }
        }

        /// <summary>
        /// Sets/Gets (state of) the ReadOnly property of the underlying text box,
        /// this prevents manual updates by the user.
        /// </summary>
        [Category("Behavior")]
        public bool ReadOnly
        {
            get { return m_NumericBoxSpeed.ReadOnly; }
            set { m_NumericBoxSpeed.ReadOnly = value; }
        }

        /// <summary>
        /// Sets the column title for the speed. May be relevant if for example more than one
        /// speed entity is to be displayed in the same fashion.
        /// </summary>
        [Category("Behavior")]
        public String SpeedLabel
        {
            // Changes only the caption. Units stay as "m/s".
            get { return m_LabelSpeed.Text; }
            set { m_LabelSpeed.Text = value; }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public SpeedBox()
        {
            // The box must exist before the handlers below can be attached, so this call has to
            // come first.
            InitializeComponent();

            // Forwards the box's unit change event with this control as the sender, so subscribers
            // walking the form see the SpeedBox and not its inner box.
            m_NumericBoxSpeed.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxSpeed_UnitAwareControlChangeEvent);
            // Any validity change resets the unit label to "m/s", which keeps it in sync after a
            // change.
            m_NumericBoxSpeed.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxSpeed_NumericValidityChangedEvent);
            // A click in the box is passed on as SpeedBoxFocusEvent.
            m_NumericBoxSpeed.MouseClick += new MouseEventHandler(m_NumericBoxSpeed_MouseClick);
        }

        /// <summary>
        /// Returning null gives this MarshalByRefObject an unlimited remoting lease, so a remote
        /// reference does not expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;// exists to prevent .InifinityTimeout error
        }

        /// <summary>
        /// Handler for the 'numericBoxVal changed event'
        /// </summary>
        void m_NumericBoxSpeed_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            // The units are fixed, so every validity change writes the same text.
            SetDisplayedUnitsString();
        }

        private void m_NumericBoxSpeed_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            // The null check avoids invoking the event when nobody has subscribed.
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent(this, value);
            }
        }

        /// <summary>
        /// Handles left mouse button clicks, and fires a SpeedBox specific mouse click
        /// event to facilate any clients interested in that. If need be MouseEventArgs
        /// can be pushed up via this route also.
        /// </summary>
        /// <param name="sender">The control that has raised the mouse click event</param>
        /// <param name="e">Event arguments for left/right events</param>
        private void m_NumericBoxSpeed_MouseClick(object sender, MouseEventArgs e)
        {
            // The event is raised with null EventArgs, so handlers must not dereference the args.
            if (this.SpeedBoxFocusEvent != null)
            {
                SpeedBoxFocusEvent(this, null);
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
            // Reads only the inner box, which is the sole unit aware child.
            get { return m_NumericBoxSpeed.UserModified; }
            set 
            { 
                // Writes go through the helper so that every unit aware descendant gets the state,
                // not just the known box.
                Helpers.Set_UserModified_ForChildren(controls: this.Controls, bState: value);
            }
        }

        public bool HighlightOnUserModify
        {
            get { return m_NumericBoxSpeed.HighlightOnUserModify; }
            set
            {
                // Set to true by the designer, so user edits are highlighted by default.
                m_NumericBoxSpeed.HighlightOnUserModify = value;
            }
        }

        public Color HighlightForeColor
        {
            // Defaults to black text on an orange background, as set in InitializeComponent.
            get { return m_NumericBoxSpeed.HighlightForeColor; }
            set { m_NumericBoxSpeed.HighlightForeColor = value; }
        }

        public Color HighlightBackColor
        {
            get { return m_NumericBoxSpeed.HighlightBackColor; }
            set { m_NumericBoxSpeed.HighlightBackColor = value; }
        }

        /// <summary>
        /// Fire the unit aware control change event, instigated by the parent container,
        /// which calls this, sometimes for individual control to ask it to detect it's units
        /// change and so fire the event upstream until it reaches its parent window.
        /// </summary>
        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            // Lets a parent raise the event on this control's behalf. The sender is this control,
            // not the caller.
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent(this, value);
            }
        }

        /// <summary>
        /// Raised both from forwarded child events and from FireUACChangeEvent.
        /// </summary>
        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent = null;

        /// <summary>
        /// Sets the 'modified' flag to unmodified - the final steps towards cancelling any
        /// user change of state
        /// </summary>
        public void UndoModification()
        {
            // Undo is delegated to each unit aware child. When a parent also recurses into these
            // Controls through the same helper, the children are undone a second time.
            Helpers.UndoModification_ForChildren(this.Controls);
        }

        /// <summary>
        /// Set the display units string
        /// </summary>
        private void SetDisplayedUnitsString()
        {
            // The same text is set in InitializeComponent, so this only restores it.
            m_UnitSpeed.Text = "m/s";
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
            this.m_NumericBoxSpeed = new NumericBox();
            this.m_LabelSpeed = new System.Windows.Forms.Label();
            this.m_UnitSpeed = new System.Windows.Forms.Label();
            this.SuspendLayout();

            //m_NumericBoxSpeed
            this.m_NumericBoxSpeed.AllowNegative = true;
            this.m_NumericBoxSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxSpeed.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxSpeed.DecimalPlaces = ((uint)(1u));
            this.m_NumericBoxSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxSpeed.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxSpeed.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_NumericBoxSpeed.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxSpeed.HighlightOnUserModify = true;
            this.m_NumericBoxSpeed.InvalidValue = "";
            this.m_NumericBoxSpeed.Location = new System.Drawing.Point(58, 0);
            this.m_NumericBoxSpeed.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.m_NumericBoxSpeed.MaxValue = 1600;
            this.m_NumericBoxSpeed.MinValue = 0;
            this.m_NumericBoxSpeed.Name = "m_NumericBoxSpeed";
            this.m_NumericBoxSpeed.Size = new System.Drawing.Size(100, 26);
            this.m_NumericBoxSpeed.TabIndex = 5;
            this.m_NumericBoxSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxSpeed.UserModified = false;
            this.m_NumericBoxSpeed.Value = double.NaN;
            this.m_NumericBoxSpeed.Valid = false;
            this.m_NumericBoxSpeed.WordWrap = false;

            // m_LabelSpeed
            this.m_LabelSpeed.AutoSize = true;
            this.m_LabelSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelSpeed.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelSpeed.Location = new System.Drawing.Point(7, 6);
            this.m_LabelSpeed.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelSpeed.Name = "m_LabelSpeed";
            this.m_LabelSpeed.Size = new System.Drawing.Size(43, 15);
            this.m_LabelSpeed.TabIndex = 6;
            this.m_LabelSpeed.Text = "Speed";
            this.m_LabelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // m_UnitSpeed
            this.m_UnitSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UnitSpeed.AutoSize = true;
            this.m_UnitSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitSpeed.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_UnitSpeed.Location = new System.Drawing.Point(160, 6);
            this.m_UnitSpeed.Margin = new System.Windows.Forms.Padding(3);
            this.m_UnitSpeed.Name = "m_UnitSpeed";
            this.m_UnitSpeed.Size = new System.Drawing.Size(27, 15);
            this.m_UnitSpeed.TabIndex = 7;
            this.m_UnitSpeed.Text = "m/s";
            this.m_UnitSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // SpeedBox
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_NumericBoxSpeed);
            this.Controls.Add(this.m_LabelSpeed);
            this.Controls.Add(this.m_UnitSpeed);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "SpeedBox";
            this.Size = new System.Drawing.Size(196, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion ComponentDesignerGeneratedCode
    }
}
