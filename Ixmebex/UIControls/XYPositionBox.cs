/*
 * Combines two numeric boxes, their labels and unit labels into one X/Y entry control that
 * presents itself as a single unit-aware control. Change events from either box are re-raised with
 * this control as sender and the child's arguments unchanged, and a validity change in either box
 * reapplies both unit labels. Combined getters such as ReadOnly, DecimalPlaces and the highlight
 * settings read the X box, while their setters write both boxes. Valid requires both boxes and
 * UserModified needs either. InitializeComponent must run before the constructor wires events,
 * since it creates the boxes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Ixmebex.UIControls
{
    public class XYPositionBox : UserControl, IUnitAwareControl
    {
        private System.ComponentModel.IContainer components = null;
        private NumericBox m_NumericBoxX;
        private NumericBox m_NumericBoxY;
        private System.Windows.Forms.Label m_LabelX;
        private System.Windows.Forms.Label m_LabelY;
        private Label m_UnitX;
        private Label m_UnitY;

        private UnitAwareControlChangeDelegate m_UnitAwareControlChangeHandlers = null;
        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent
        {
            add
            {
                m_UnitAwareControlChangeHandlers += value;
            }
            remove
            {
                m_UnitAwareControlChangeHandlers -= value;
            }
        }

        /// <summary>
        /// Reads and writes go straight to the X box's GetValue and SetValue; nothing is cached
        /// here.
        /// </summary>
        [Category("Values")]
        public double X
        {
            get
            {
                return m_NumericBoxX.GetValue();
            }
            set
            {
                m_NumericBoxX.SetValue(value);
            }
        }

        [Category("Values")]
        public double Y
        {
            get
            {
                return m_NumericBoxY.GetValue();
            }

            set
            {
                m_NumericBoxY.SetValue(value);
            }
        }
       
        [Category("Controls")]
        public NumericBox XBox
        {
            get
            {
                return m_NumericBoxX;
            }

            set
            {
                m_NumericBoxX = value;
            }
        }

        [Category("Controls")]
        public NumericBox YBox
        {
            get
            {
                return m_NumericBoxY;
            }

            set
            {
                m_NumericBoxY = value;
            }
        }


        /// <summary>
        /// The getter reports only the X box; after setting, both boxes hold the same value.
        /// </summary>
        [Category("Behavior")]
        public uint DecimalPlaces
        {
            get
            {
                return m_NumericBoxX.DecimalPlaces;
            }

            set
            {
                m_NumericBoxX.DecimalPlaces = value;
                m_NumericBoxY.DecimalPlaces = value;
            }
        }

        /// <summary>
        /// The getter is true only when both boxes are valid; the setter forces both to the same
        /// state.
        /// </summary>
        [Category("Behavior")]
        public bool Valid
        {
            get
            {
                return XValid && YValid;
            }

            set
            {
                XValid = value;
                YValid = value;
            }
        }

        /// <summary>
        /// Reads only XReadOnly, so if XReadOnly and YReadOnly are set differently this reports the
        /// X box alone.
        /// </summary>
        [Category("Behavior")]
        public bool ReadOnly
        {
            get
            {
                return XReadOnly;
            }

            set
            {
                XReadOnly = value;
                YReadOnly = value;
            }
        }


        [Category("Behavior")]
        public bool XValid
        {
            get
            {
                return m_NumericBoxX.Valid;
            }

            set
            {
                m_NumericBoxX.Valid = value;
            }
        }

        [Category("Behavior")]
        public bool YValid
        {
            get
            {
                return m_NumericBoxY.Valid;
            }

            set
            {
                m_NumericBoxY.Valid = value;
            }
        }

        [Category("Behavior")]
        public bool XReadOnly
        {
            get
            {
                return m_NumericBoxX.ReadOnly;
            }

            set
            {
                m_NumericBoxX.ReadOnly = value;
            }
        }

        [Category("Behavior")]
        public bool YReadOnly
        {
            get
            {
                return m_NumericBoxY.ReadOnly;
            }

            set
            {
                m_NumericBoxY.ReadOnly = value;
            }
        }

        [Category("Behavior")]
        public string XLabel
        {
            get
            {
                return m_LabelX.Text;
            }

            set
            {
                m_LabelX.Text = value;
            }
        }

        [Category("Behavior")]
        public string YLabel
        {
            get
            {
                return m_LabelY.Text;
            }

            set
            {
                m_LabelY.Text = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent must run first because it creates the numeric boxes subscribed to
        /// below.
        /// </summary>
        public XYPositionBox()
        {
            InitializeComponent();

            // Wire up the events to allow the named UI controls to talk to the effective numeric box
            m_NumericBoxX.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxX_UnitAwareControlChangeEvent);
            m_NumericBoxY.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxY_UnitAwareControlChangeEvent);

            // As well as being able to pass an event through to the named UI controls
            m_NumericBoxX.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxX_NumericValidityChangedEvent);
            m_NumericBoxY.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxY_NumericValidityChangedEvent);
        }

        /// <summary>
        /// Returning null from InitializeLifetimeService gives a remoted instance an infinite lease
        /// instead of the default timed one.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }


        /// <summary>
        /// A validity change in either box reapplies the unit labels.
        /// </summary>
        void m_NumericBoxY_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            SetDisplayedUnitsString();
        }

        void m_NumericBoxX_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            SetDisplayedUnitsString();
        }

        /// <summary>
        /// Re-raised with this control as sender; the arguments, including ControlName, still
        /// belong to the child box, so subscribers can tell X from Y by name.
        /// </summary>
        void m_NumericBoxX_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            if (m_UnitAwareControlChangeHandlers != null)
            {
                m_UnitAwareControlChangeHandlers(this, value);
            }
        }

        void m_NumericBoxY_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            if (m_UnitAwareControlChangeHandlers != null)
            {
                m_UnitAwareControlChangeHandlers(this, value);
            }
        }

        /// <summary>
        /// Writes the same unit text to both labels whatever the current validity.
        /// </summary>
        void SetDisplayedUnitsString()
        {
            m_UnitX.Text = "m";
            m_UnitY.Text = "m";
        }

#region IUnitAwareControl Members

        public void FakeQuietUserTextEntry(string value)
        {
        }
        
        /// <summary>
        /// True when either box is dirty; the setter hands the whole Controls collection, labels
        /// included, to the shared helper.
        /// </summary>
        public bool UserModified
        {
            get
            {
                return m_NumericBoxX.UserModified || m_NumericBoxY.UserModified;
            }
            set
            {
                Helpers.Set_UserModified_ForChildren(this.Controls, value);
            }
        }

        /// <summary>
        /// The getter reports the X box's setting; the setter keeps both boxes in step.
        /// </summary>
        public bool HighlightOnUserModify
        {
            get
            {
                return m_NumericBoxX.HighlightOnUserModify;
            }
            set
            {
                m_NumericBoxX.HighlightOnUserModify = value;
                m_NumericBoxY.HighlightOnUserModify = value;
            }
        }

        /// <summary>
        /// Same pattern as HighlightOnUserModify: read from X, written to both.
        /// </summary>
        public System.Drawing.Color HighlightForeColor
        {
            get
            {
                return m_NumericBoxX.HighlightForeColor;
            }
            set
            {
                m_NumericBoxX.HighlightForeColor = value;
                m_NumericBoxY.HighlightForeColor = value;
            }
        }

        public System.Drawing.Color HighlightBackColor
        {
            get
            {
                return m_NumericBoxX.HighlightBackColor;
            }
            set
            {
                m_NumericBoxX.HighlightBackColor = value;
                m_NumericBoxY.HighlightBackColor = value;
            }
        }

        /// <summary>
        /// Lets outside code raise the combined event directly, with this control as sender.
        /// </summary>
        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            if(m_UnitAwareControlChangeHandlers != null)
            {
                m_UnitAwareControlChangeHandlers(this, value);
            }
        }

        /// <summary>
        /// Undo is delegated to the shared helper, which receives every child control rather than
        /// just the two boxes.
        /// </summary>
        public void UndoModification()
        {
            Helpers.UndoModification_ForChildren(this.Controls);
        }
#endregion

#region Component Designer generated code
        /// <summary>
        /// Designer layout: the X box sits at top 0 and the Y box at top 36, each 100 pixels wide.
        /// Both start with Value NaN, Valid false, two decimal places and a range of -9999999999 to
        /// 9999999999, and the unit labels start as "m". Anchors let the boxes widen with the
        /// control while the unit labels stay at its right edge.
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
            this.m_NumericBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxX.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxX.DecimalPlaces = ((uint)(2u));
            this.m_NumericBoxX.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxX.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxX.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_NumericBoxX.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxX.HighlightOnUserModify = true;
            this.m_NumericBoxX.InvalidValue = "";
            this.m_NumericBoxX.Location = new System.Drawing.Point(58, 0);
            this.m_NumericBoxX.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.m_NumericBoxX.MaxValue = 9999999999;
            this.m_NumericBoxX.MinValue = -9999999999;
            this.m_NumericBoxX.Name = "m_NumericBoxX";
            this.m_NumericBoxX.Size = new System.Drawing.Size(100, 26);
            this.m_NumericBoxX.TabIndex = 5;
            this.m_NumericBoxX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxX.UserModified = false;
            this.m_NumericBoxX.Value = System.Double.NaN;
            this.m_NumericBoxX.Valid = false;
            this.m_NumericBoxX.WordWrap = false;
            // 
            // m_NumericBoxY
            // 
            this.m_NumericBoxY.AllowNegative = true;
            this.m_NumericBoxY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxY.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxY.DecimalPlaces = ((uint)(2u));
            this.m_NumericBoxY.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxY.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxY.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_NumericBoxY.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxY.HighlightOnUserModify = true;
            this.m_NumericBoxY.InvalidValue = "";
            this.m_NumericBoxY.Location = new System.Drawing.Point(58, 36);
            this.m_NumericBoxY.Margin = new System.Windows.Forms.Padding(0);
            this.m_NumericBoxY.MaxValue = 9999999999;
            this.m_NumericBoxY.MinValue = -9999999999;
            this.m_NumericBoxY.Name = "m_NumericBoxY";
            this.m_NumericBoxY.Size = new System.Drawing.Size(100, 26);
            this.m_NumericBoxY.TabIndex = 6;
            this.m_NumericBoxY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxY.UserModified = false;
            this.m_NumericBoxY.Value = System.Double.NaN;
            this.m_NumericBoxY.Valid = false;
            this.m_NumericBoxY.WordWrap = false;
            // 
            // m_LabelX
            // 
            this.m_LabelX.AutoSize = true;
            this.m_LabelX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelX.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelX.Location = new System.Drawing.Point(35, 6);
            this.m_LabelX.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelX.Name = "m_LabelX";
            this.m_LabelX.Size = new System.Drawing.Size(15, 15);
            this.m_LabelX.TabIndex = 8;
            this.m_LabelX.Text = "X";
            this.m_LabelX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LabelY
            // 
            this.m_LabelY.AutoSize = true;
            this.m_LabelY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelY.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelY.Location = new System.Drawing.Point(35, 42);
            this.m_LabelY.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelY.Name = "m_LabelY";
            this.m_LabelY.Size = new System.Drawing.Size(14, 15);
            this.m_LabelY.TabIndex = 7;
            this.m_LabelY.Text = "Y";
            this.m_LabelY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_UnitX
            // 
            this.m_UnitX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UnitX.AutoSize = true;
            this.m_UnitX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitX.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_UnitX.Location = new System.Drawing.Point(161, 6);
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
            this.m_UnitY.Location = new System.Drawing.Point(161, 42);
            this.m_UnitY.Margin = new System.Windows.Forms.Padding(3);
            this.m_UnitY.Name = "m_UnitY";
            this.m_UnitY.Size = new System.Drawing.Size(18, 15);
            this.m_UnitY.TabIndex = 9;
            this.m_UnitY.Text = "m";
            this.m_UnitY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // XYPositionBox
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
            this.Name = "XYPositionBox";
            this.Size = new System.Drawing.Size(196, 62);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion
    }
}
