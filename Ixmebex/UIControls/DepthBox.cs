/*
 * Wraps one NumericBox, a caption label and a metre label into a user control that implements
 * IUnitAwareControl. The constructor builds the children first and then hooks the box's change and
 * validity events. Change events are re-raised through the private callback with this control as
 * sender, and validity changes rewrite the unit text. Most properties pass straight through to the
 * inner box, while UserModified's setter and UndoModification go through Helpers over every child
 * in Controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixmebex.UIControls;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Single depth entry in metres; forwards its NumericBox's events so listeners register on this
    /// control.
    /// </summary>
    public class DepthBox : System.Windows.Forms.UserControl, IUnitAwareControl
    {
        /// <summary>
        /// Holds the value. The Depth, Valid, ReadOnly, DecimalPlaces and highlight properties and
        /// the UserModified getter all read this box, so it must be non-null once construction
        /// ends.
        /// </summary>
        private NumericBox m_NumericBoxDepth;
        private System.Windows.Forms.Label m_LabelDepth;
        private System.Windows.Forms.Label m_UnitDepth;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            // Control.Dispose also disposes the child controls added to Controls, so the box and
            // both labels go with this control.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the three children and adds them to Controls. It must run before the constructor
        /// subscribes to the box's events, because the box field is null until here. The box starts
        /// with Value NaN and Valid false, so a new DepthBox holds no depth until one is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_LabelDepth = new System.Windows.Forms.Label();
            this.m_UnitDepth = new System.Windows.Forms.Label();
            this.m_NumericBoxDepth = new Ixmebex.UIControls.NumericBox();
            this.SuspendLayout();
            // 
            // m_LabelDepth
            // 
            this.m_LabelDepth.AutoSize = true;
            this.m_LabelDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelDepth.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelDepth.Location = new System.Drawing.Point( 10, 6 );
            this.m_LabelDepth.Margin = new System.Windows.Forms.Padding( 3 );
            this.m_LabelDepth.Name = "m_LabelDepth";
            this.m_LabelDepth.Size = new System.Drawing.Size( 40, 15 );
            this.m_LabelDepth.TabIndex = 6;
            this.m_LabelDepth.Text = "Depth";
            this.m_LabelDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_UnitDepth
            // 
            this.m_UnitDepth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UnitDepth.AutoSize = true;
            this.m_UnitDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitDepth.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_UnitDepth.Location = new System.Drawing.Point( 161, 6 );
            this.m_UnitDepth.Margin = new System.Windows.Forms.Padding( 3 );
            this.m_UnitDepth.Name = "m_UnitDepth";
            this.m_UnitDepth.Size = new System.Drawing.Size( 18, 15 );
            this.m_UnitDepth.TabIndex = 7;
            this.m_UnitDepth.Text = "m";
            this.m_UnitDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_NumericBoxDepth
            // 
            this.m_NumericBoxDepth.AllowNegative = true;
            this.m_NumericBoxDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxDepth.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxDepth.DecimalPlaces = ((uint)(1u));
            this.m_NumericBoxDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxDepth.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxDepth.HighlightBackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))) );
            this.m_NumericBoxDepth.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxDepth.HighlightOnUserModify = true;
            this.m_NumericBoxDepth.InvalidValue = "";
            this.m_NumericBoxDepth.Location = new System.Drawing.Point( 58, 0 );
            this.m_NumericBoxDepth.Margin = new System.Windows.Forms.Padding( 5, 0, 5, 0 );
            this.m_NumericBoxDepth.MaxValue = 1000000000000000000;
            this.m_NumericBoxDepth.MinValue = -1000000000000000000;
            this.m_NumericBoxDepth.Name = "m_NumericBoxDepth";
            this.m_NumericBoxDepth.Size = new System.Drawing.Size( 100, 26 );
            this.m_NumericBoxDepth.TabIndex = 5;
            this.m_NumericBoxDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxDepth.UserModified = false;
            this.m_NumericBoxDepth.Value = Double.NaN;
            this.m_NumericBoxDepth.Valid = false;
            this.m_NumericBoxDepth.WordWrap = false;
            // 
            // DepthBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 9F, 20F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add( this.m_NumericBoxDepth );
            this.Controls.Add( this.m_LabelDepth );
            this.Controls.Add( this.m_UnitDepth );
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding( 5 );
            this.Name = "DepthBox";
            this.Size = new System.Drawing.Size(196, 26);
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Multicast target behind the custom event accessors. It stays null until someone
        /// subscribes, which is why each raise tests it first.
        /// </summary>
        private UnitAwareControlChangeDelegate UnitAwareControlChangeCallback = null;

        #region IUnitAwareControl Members

        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent
        {
            add
            {
                UnitAwareControlChangeCallback += value;
            }
            remove
            {
                UnitAwareControlChangeCallback -= value;
            }
        }

        #endregion

        // Constructor
        public DepthBox()
        {
            InitializeComponent();

            // Wire up our callback functions
            m_NumericBoxDepth.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxDepth_UnitAwareControlChangeEvent);
            // Both subscriptions attach to the box created above; a box later assigned through Box
            // is not hooked.
            m_NumericBoxDepth.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxDepth_NumericValidityChangedEvent);
        }


        /// <summary>
        /// A null lease keeps a remoted instance alive for the process lifetime.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Validity changes only re-stamp the fixed "m" unit; the number itself is untouched.
        /// </summary>
        void m_NumericBoxDepth_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            SetDisplayedUnitsString();
        }

        /// <summary>
        /// Set the units label
        /// </summary>
        private void SetDisplayedUnitsString()
        {
            // Always writes the same text, so repeated calls leave the label unchanged.
            m_UnitDepth.Text = "m";
        }

        /// <summary>
        /// Have to capture this event, because external (ie. Service) consumers will have 
        /// registered their Delegates to us, and not to NumericBox
        /// </summary>
        void m_NumericBoxDepth_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            // Passes the child's args object on unchanged, so any name it carries is the inner
            // box's, while the sender seen by listeners is this control.
            if (UnitAwareControlChangeCallback != null)
                UnitAwareControlChangeCallback(this, value);
        }

        #region public methods

        /// <summary>
        /// Intentionally empty; typing goes to the inner NumericBox.
        /// </summary>
        public void FakeQuietUserTextEntry(string value)
        {
        }

        public bool UserModified
        {
            get { return m_NumericBoxDepth.UserModified; }
            // Reads the one box but writes through Helpers to all children, labels included.
            set { Helpers.Set_UserModified_ForChildren(Controls, value); }
        }

        public bool HighlightOnUserModify
        {
            get { return m_NumericBoxDepth.HighlightOnUserModify; }
            set { m_NumericBoxDepth.HighlightOnUserModify = value; }
        }

        public Color HighlightForeColor
        {
            get { return m_NumericBoxDepth.HighlightForeColor; }
            set { m_NumericBoxDepth.HighlightForeColor = value; }
        }

        public Color HighlightBackColor
        {
            get { return m_NumericBoxDepth.HighlightBackColor; }
            set { m_NumericBoxDepth.HighlightBackColor = value; }
        }
        /// <summary>
        /// Lets outside code raise the event as if it came from this control; with no subscribers
        /// it does nothing.
        /// </summary>
        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            if (UnitAwareControlChangeCallback != null)
                UnitAwareControlChangeCallback(this, value);
        }
        public void UndoModification()
        {
            // Undo is delegated per child, so only the NumericBox's own undo rules apply.
            Helpers.UndoModification_ForChildren(Controls);
        }
        #endregion

        #region Public Properties

         [Category("Values")]
        public Double Depth
        {
            // Goes through the box's GetValue and SetValue methods rather than its Value property.
            get { return m_NumericBoxDepth.GetValue(); }
            set { m_NumericBoxDepth.SetValue(value); }
        }

        [Category("Controls")]
        public NumericBox Box
        {
            // Exposes the live inner box, so callers can reach settings this control does not
            // surface.
            get { return m_NumericBoxDepth; }
            // Swapping the box does not add it to Controls or move event subscriptions to it.
            set { m_NumericBoxDepth = value; }
        }

        [Category("Behavior")]
        public UInt32 DecimalPlaces
        {
            get { return m_NumericBoxDepth.DecimalPlaces; }
            set { m_NumericBoxDepth.DecimalPlaces = value; }
        }

        [Category("Behavior")]
        public Boolean Valid
        {
            get { return m_NumericBoxDepth.Valid; }
            set { m_NumericBoxDepth.Valid = value; }
        }
        [Category("Behavior")]
        public Boolean ReadOnly
        {
            get { return m_NumericBoxDepth.ReadOnly; }
            set { m_NumericBoxDepth.ReadOnly = value; }
        }
        [Category("Behavior")]
        public String DepthLabel
        {
            // Changes only the caption; the unit label stays fixed at metres.
            get { return m_LabelDepth.Text; }
            set { m_LabelDepth.Text = value; }
        }
        #endregion

    }
}
