/*
 * Pairs two NumericBoxes, each with a caption and a metre label, into one user control
 * implementing IUnitAwareControl for a width and a height. After InitializeComponent builds and
 * adds the six children, the constructor hooks both boxes' change and validity events. Change
 * events from either box are re-raised through one private callback with this control as sender,
 * and a validity change in either box rewrites both unit labels. Combined properties read from X
 * alone or from both boxes and write to both, while UserModified's setter and UndoModification are
 * handed to Helpers for every child in Controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixmebex.UIControls;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Width/height pair in metres built from two NumericBoxes. Child events are forwarded with
    /// this control as sender, so listeners subscribe here, not to the children.
    /// </summary>
    public class XYSizeBox : System.Windows.Forms.UserControl, IUnitAwareControl
    {
        /// <summary>
        /// Width box. The combined getters for DecimalPlaces, ReadOnly and the highlight settings
        /// read this box alone as if it spoke for both.
        /// </summary>
        private Ixmebex.UIControls.NumericBox m_NumericBoxX;
        /// <summary>
        /// Height box, laid out below the width box.
        /// </summary>
        private Ixmebex.UIControls.NumericBox m_NumericBoxY;
        private System.Windows.Forms.Label m_LabelX;
        private System.Windows.Forms.Label m_LabelY;
        /// <summary>
        /// Unit labels only ever show metres; SetDisplayedUnitsString rewrites both together.
        /// </summary>
        private System.Windows.Forms.Label m_UnitX;
        private System.Windows.Forms.Label m_UnitY;

        /// <summary>
        /// One callback serves both boxes, and both forward with this control as sender, so only
        /// the args can tell listeners which box changed.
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

 
        #region Public Properties

        /// <summary>
        /// Reads and writes the width box through its GetValue and SetValue methods rather than its
        /// Value property; Y does the same for the height box.
        /// </summary>
        [System.ComponentModel.Category("Values")]
        public double X
        {
            get { return m_NumericBoxX.GetValue(); }
            set { m_NumericBoxX.SetValue(value); }
        }
        [System.ComponentModel.Category("Values")]
        public double Y
        {
            get { return m_NumericBoxY.GetValue(); }
            set { m_NumericBoxY.SetValue(value); }
        }

        [System.ComponentModel.Category("Controls")]
        public NumericBox XBox
        {
            get { return m_NumericBoxX; }
            // Replacing a box after construction leaves the old one in Controls and the event
            // wiring on it; the new box is neither added nor hooked.
            set { m_NumericBoxX = value; }
        }

        [System.ComponentModel.Category("Controls")]
        public NumericBox YBox
        {
            // Same caveat as XBox: a replacement is neither added to Controls nor hooked to the
            // forwarding handlers.
            get { return m_NumericBoxY; }
            set { m_NumericBoxY = value; }
        }

        [System.ComponentModel.Category("Behavior")]
        public uint DecimalPlaces
        {
            // Reports X's count only. If a caller changes one box directly through XBox or YBox,
            // the two can differ and this getter will not show it.
            get { return m_NumericBoxX.DecimalPlaces; }
            set 
            {
                m_NumericBoxX.DecimalPlaces = value;
                m_NumericBoxY.DecimalPlaces = value;
            }
        }

        [System.ComponentModel.Category("Behavior")]
        public bool Valid
        {
            // Valid only when both boxes are valid; setting it applies the same value to both.
            get { return (XValid && YValid); }
            set 
            {
                // Example: with X valid and Y not, Valid reads false; assigning true here writes
                // true to both boxes.
                XValid = value;
                YValid = value;
            }
        }
        [System.ComponentModel.Category("Behavior")]
        public bool ReadOnly
        {
            // Reports only X's state, though setting writes both.
            get { return XReadOnly; }
            set 
            {
                // Example: if only YReadOnly was set to true, ReadOnly still reads false, because
                // only X is consulted.
                XReadOnly = value;
                YReadOnly = value;
            }
        }
        /// <summary>
        /// These per-box properties let each box be set on its own; the combined Valid and ReadOnly
        /// above summarise or overwrite both.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public bool XValid
        {
            get { return m_NumericBoxX.Valid; }
            set { m_NumericBoxX.Valid = value; }
        }
        [System.ComponentModel.Category("Behavior")]
        public bool YValid
        {
            get { return m_NumericBoxY.Valid; }
            set { m_NumericBoxY.Valid = value; }
        }
        [System.ComponentModel.Category("Behavior")]
        public bool XReadOnly
        {
            get { return m_NumericBoxX.ReadOnly; }
            set { m_NumericBoxX.ReadOnly = value; }
        }
        [System.ComponentModel.Category("Behavior")]
        public bool YReadOnly
        {
            get { return m_NumericBoxY.ReadOnly; }
            set { m_NumericBoxY.ReadOnly = value; }
        }
        [System.ComponentModel.Category("Behavior")]
        public string XLabel
        {
            // Changes only the caption; the unit labels stay fixed at metres.
            get { return m_LabelX.Text; }
            set { m_LabelX.Text = value; }
        }
        [System.ComponentModel.Category("Behavior")]
        public string YLabel
        {
            get { return m_LabelY.Text; }
            set { m_LabelY.Text = value; }
        }



        #endregion


        public XYSizeBox()
        {
            // Must come first, because both box fields are null until InitializeComponent creates
            // them.
            InitializeComponent();

            m_NumericBoxX.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxX_UnitAwareControlChangeEvent);
            m_NumericBoxY.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxY_UnitAwareControlChangeEvent);

            // Both validity handlers lead to the same refresh of both unit labels.
            m_NumericBoxX.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxX_NumericValidityChangedEvent);
            m_NumericBoxY.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxY_NumericValidityChangedEvent);
        }


        /// <summary>
        /// A null lease keeps a remoted instance alive for the process lifetime rather than
        /// expiring.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }


        /// <summary>
        /// Rewrites both unit labels, not only Y's, on any validity change in the height box.
        /// </summary>
        void m_NumericBoxY_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            SetDisplayedUnitsString();
        }

        /// <summary>
        /// The unit is always metres; reapplied whenever either box's validity changes.
        /// </summary>
        private void SetDisplayedUnitsString()
        {
            m_UnitX.Text = "m";
            m_UnitY.Text = "m";
        }

        void m_NumericBoxX_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            SetDisplayedUnitsString();
        }

        /// <summary>
        /// Re-raises with this as sender but the child's args untouched, so the name in the args is
        /// the child's.
        /// </summary>
        void m_NumericBoxX_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            if (UnitAwareControlChangeCallback != null)
                UnitAwareControlChangeCallback(this, value);
        }

        /// <summary>
        /// Mirror of the X forwarder, so both children's changes share the one callback.
        /// </summary>
        void m_NumericBoxY_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            if (UnitAwareControlChangeCallback != null)
                UnitAwareControlChangeCallback(this, value);
        }
        #region public methods

        /// <summary>
        /// Intentionally empty; text entry belongs to the child boxes.
        /// </summary>
        public void FakeQuietUserTextEntry(string value)
        {
        }

        public bool UserModified
        {
            // Modified if either box is.
            get 
            {
                // Example: X modified and Y untouched gives true, so one edited box marks the
                // whole control as modified.
                return (m_NumericBoxX.UserModified || 
                        m_NumericBoxY.UserModified);
            }
            // Applies to every child in Controls, labels included; behaviour on non-NumericBox
            // children is set by Helpers.
            set { Helpers.Set_UserModified_ForChildren(Controls, value); }
        }

        public bool HighlightOnUserModify
        {
            // Getters for the shared settings read X only; setters keep both boxes in step.
            get { return m_NumericBoxX.HighlightOnUserModify; }
            set 
            {
                m_NumericBoxX.HighlightOnUserModify = value;
                m_NumericBoxY.HighlightOnUserModify = value;
            }
        }

        public Color HighlightForeColor
        {
            get { return m_NumericBoxX.HighlightForeColor; }
            set
            {
                m_NumericBoxX.HighlightForeColor = value;
                m_NumericBoxY.HighlightForeColor = value;
            }
        }

        public Color HighlightBackColor
        {
            get { return m_NumericBoxX.HighlightBackColor; }
            set
            {
                m_NumericBoxX.HighlightBackColor = value;
                m_NumericBoxY.HighlightBackColor = value;
            }
        }
        /// <summary>
        /// Lets outside code raise the event as if it came from this control; with no subscribers
        /// nothing happens.
        /// </summary>
        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            if (UnitAwareControlChangeCallback != null)
                UnitAwareControlChangeCallback(this, value);
        }
        public void UndoModification()
        {
            // Restoring is left to Helpers, which receives all six children, labels included.
            Helpers.UndoModification_ForChildren(Controls);
        }
        #endregion
        
        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Control.Dispose also disposes the six children held in Controls.
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Both boxes start with Value NaN, Valid false and two decimal places, so X, Y and Valid
        /// report no size until values are set. They are added to Controls before the labels, in
        /// the order the Helpers calls later walk.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_NumericBoxX = new Ixmebex.UIControls.NumericBox();
            this.m_NumericBoxY = new Ixmebex.UIControls.NumericBox();
            this.m_LabelX = new System.Windows.Forms.Label();
            this.m_LabelY = new System.Windows.Forms.Label();
            this.m_UnitX = new System.Windows.Forms.Label();
            this.m_UnitY = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_NumericBoxX
            // 
            this.m_NumericBoxX.AllowNegative = true;
            this.m_NumericBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxX.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxX.DecimalPlaces = ((uint)(2u));
            this.m_NumericBoxX.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxX.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxX.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_NumericBoxX.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxX.HighlightOnUserModify = true;
            this.m_NumericBoxX.InvalidValue = "";
            this.m_NumericBoxX.Location = new System.Drawing.Point(58, 0);
            this.m_NumericBoxX.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.m_NumericBoxX.MaxValue = 9999999999;
            this.m_NumericBoxX.MinValue = -9999999999;
            this.m_NumericBoxX.Name = "m_NumericBoxX";
            this.m_NumericBoxX.Size = new System.Drawing.Size(100, 26);
            this.m_NumericBoxX.TabIndex = 5;
            this.m_NumericBoxX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxX.UserModified = false;
            this.m_NumericBoxX.Value = double.NaN;
            this.m_NumericBoxX.Valid = false;
            this.m_NumericBoxX.WordWrap = false;
            // 
            // m_NumericBoxY
            // 
            this.m_NumericBoxY.AllowNegative = true;
            this.m_NumericBoxY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxY.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxY.DecimalPlaces = ((uint)(2u));
            this.m_NumericBoxY.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxY.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxY.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_NumericBoxY.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxY.HighlightOnUserModify = true;
            this.m_NumericBoxY.InvalidValue = "";
            this.m_NumericBoxY.Location = new System.Drawing.Point(58, 36);
            this.m_NumericBoxY.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.m_NumericBoxY.MaxValue = 9999999999;
            this.m_NumericBoxY.MinValue = -9999999999;
            this.m_NumericBoxY.Name = "m_NumericBoxY";
            this.m_NumericBoxY.Size = new System.Drawing.Size(100, 26);
            this.m_NumericBoxY.TabIndex = 6;
            this.m_NumericBoxY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxY.UserModified = false;
            this.m_NumericBoxY.Value = double.NaN;
            this.m_NumericBoxY.Valid = false;
            this.m_NumericBoxY.WordWrap = false;
            // 
            // m_LabelX
            // 
            this.m_LabelX.AutoSize = true;
            this.m_LabelX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelX.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelX.Location = new System.Drawing.Point(12, 6);
            this.m_LabelX.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelX.Name = "m_LabelX";
            this.m_LabelX.Size = new System.Drawing.Size(38, 15);
            this.m_LabelX.TabIndex = 8;
            this.m_LabelX.Text = "Width";
            this.m_LabelX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LabelY
            // 
            this.m_LabelY.AutoSize = true;
            this.m_LabelY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelY.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelY.Location = new System.Drawing.Point(7, 42);
            this.m_LabelY.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelY.Name = "m_LabelY";
            this.m_LabelY.Size = new System.Drawing.Size(43, 15);
            this.m_LabelY.TabIndex = 7;
            this.m_LabelY.Text = "Height";
            this.m_LabelY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_UnitX
            // 
            this.m_UnitX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UnitX.AutoSize = true;
            this.m_UnitX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitX.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_UnitX.Location = new System.Drawing.Point(160, 6);
            this.m_UnitX.Margin = new System.Windows.Forms.Padding(3);
            this.m_UnitX.Name = "m_UnitX";
            this.m_UnitX.Size = new System.Drawing.Size(18, 15);
            this.m_UnitX.TabIndex = 10;
            this.m_UnitX.Text = "m";
            this.m_UnitX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_UnitY
            // 
            this.m_UnitY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UnitY.AutoSize = true;
            this.m_UnitY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitY.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_UnitY.Location = new System.Drawing.Point(160, 42);
            this.m_UnitY.Margin = new System.Windows.Forms.Padding(3);
            this.m_UnitY.Name = "m_UnitY";
            this.m_UnitY.Size = new System.Drawing.Size(18, 15);
            this.m_UnitY.TabIndex = 9;
            this.m_UnitY.Text = "m";
            this.m_UnitY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // XYSizeBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_NumericBoxX);
            this.Controls.Add(this.m_NumericBoxY);
            this.Controls.Add(this.m_LabelX);
            this.Controls.Add(this.m_LabelY);
            this.Controls.Add(this.m_UnitX);
            this.Controls.Add(this.m_UnitY);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "XYSizeBox";
            this.Size = new System.Drawing.Size(196, 62);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
