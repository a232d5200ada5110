/*
 * Joins a caption label, a numeric entry box and a units label into one control.
 * InitializeComponent builds and lays out the three children, then the constructor subscribes to
 * the numeric box: its change events are re-raised by this control, its clicks become
 * RangeBoxFocusEvent, and its validity changes rewrite the units label. Value, format and
 * highlight properties read and write the numeric box directly. UserModified and UndoModification
 * are instead applied across every child control through Helpers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.CompilerServices;



namespace Ixmebex.UIControls
{
    /// <summary>
    /// Composite control made of a caption label, a numeric entry box and a units label. It
    /// forwards the numeric box's change events as its own, with this control as the sender.
    /// </summary>
    public class RangeBox : UserControl, IUnitAwareControl
    {
        /// <summary>
        /// Signature of RangeBoxFocusEvent, which is raised only from a mouse click on the numeric
        /// box.
        /// </summary>
        public delegate void RangeFocusDelegate(object sender, EventArgs ea);

        private NumericBox m_NumericBoxRange;
        private System.Windows.Forms.Label m_LabelRange;
        private System.Windows.Forms.Label m_UnitRange;

        public RangeBox()
        {
            // This must run first because it creates m_NumericBoxRange; subscribing before it
            // would dereference null.
            InitializeComponent();

            // Change events from the inner box are re-raised, so listeners only need to subscribe
            // to the RangeBox.
            m_NumericBoxRange.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxRange_UnitAwareControlChangeEvent);
            m_NumericBoxRange.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxRange_NumericValidityChangedEvent);
            // Only clicks on the numeric box count, so clicks on either label or the control's own
            // surface raise no focus event.
            m_NumericBoxRange.MouseClick += new MouseEventHandler(m_NumericBoxRange_MouseClick);
        }

        /// <summary>
        /// Returning null gives this object an unlimited lease if it is used across remoting,
        /// instead of the default lifetime.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void m_NumericBoxRange_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            // The units label is rewritten whenever the inner value's validity changes. It always
            // shows metres.
            SetDisplayedUnitsString();
        }

        private void m_NumericBoxRange_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            if (m_ChangeHandlers != null)
            {
                // The inner box's event args are passed on unchanged, so the Name inside them is
                // the inner box's name, not this control's.
                m_ChangeHandlers(this, value);
            }
        }

        private void m_NumericBoxRange_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_FocusHandlers != null)
            {
                // Focus listeners get null event args.
                m_FocusHandlers(this, null);
            }
        }

        #region Properties
        /// <summary>
        /// Reads and writes the numeric box's value. InitializeComponent gives that box MinValue 0,
        /// MaxValue 10000, one decimal place and a starting Value of NaN.
        /// </summary>
        [Category("Values")]
        public double Range
        {
            get
            {
                return m_NumericBoxRange.GetValue();
            }
            set
            {
                m_NumericBoxRange.SetValue(value);
            }
        }

        [Category("Controls")]
        public NumericBox Box
        {
            get
            {
                return m_NumericBoxRange;
            }
            // Swapping the box does not move the change and validity subscriptions made in the
            // constructor, and it does not add the new box to Controls.
            set
            {
                m_NumericBoxRange = value;
            }
        }

        /// <summary>
        /// Passes straight through to the numeric box, which starts at one decimal place.
        /// </summary>
        [Category("Behavior")]
        public UInt32 DecimalPlaces
        {
            get
            {
                return m_NumericBoxRange.DecimalPlaces;
            }
            set
            {
                m_NumericBoxRange.DecimalPlaces = value;
            }
        }

        /// <summary>
        /// Passes straight through to the numeric box, which starts as not valid.
        /// </summary>
        [Category("Behavior")]
        public bool Valid
        {
            get
            {
                return m_NumericBoxRange.Valid;
            }
            set
            {
                m_NumericBoxRange.Valid = value;
            }
        }

        /// <summary>
        /// Only the numeric box becomes read-only; the labels take no input anyway.
        /// </summary>
        [Category("Behavior")]
        public bool ReadOnly
        {
            get
            {
                return m_NumericBoxRange.ReadOnly;
            }
            set
            {
                m_NumericBoxRange.ReadOnly = value;
            }
        }

        /// <summary>
        /// Caption shown to the left of the numeric box; InitializeComponent sets it to "Range".
        /// </summary>
        [Category("Behavior")]
        public string RangeLabel
        {
            get
            {
                return m_LabelRange.Text;
            }
            set
            {
                m_LabelRange.Text = value;
            }
        }
        #endregion

        #region ByUnit Helpers
        /// <summary>
        /// Takes no input and writes the same "m" that InitializeComponent already set, so the
        /// label text never changes.
        /// </summary>
        private void SetDisplayedUnitsString()
        {
            m_UnitRange.Text = "m";
        }
        #endregion

        /// <summary>
        /// The class itself never assigns components, so it stays null and the child controls are
        /// disposed through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the children are configured and added, then applied once. The
        /// units label sits at x 161, just right of the numeric box, which starts at x 58 and is
        /// 100 wide.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_NumericBoxRange = new NumericBox();
            this.m_LabelRange = new System.Windows.Forms.Label();
            this.m_UnitRange = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_NumericBoxRange
            // 
            this.m_NumericBoxRange.AllowNegative = true;
            this.m_NumericBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumericBoxRange.BackColor = System.Drawing.Color.Black;
            this.m_NumericBoxRange.DecimalPlaces = ((uint)(1u));
            this.m_NumericBoxRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_NumericBoxRange.ForeColor = System.Drawing.Color.LightBlue;
            this.m_NumericBoxRange.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_NumericBoxRange.HighlightForeColor = System.Drawing.Color.Black;
            this.m_NumericBoxRange.HighlightOnUserModify = true;
            this.m_NumericBoxRange.InvalidValue = "";
            this.m_NumericBoxRange.Location = new System.Drawing.Point(58, 0);
            this.m_NumericBoxRange.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.m_NumericBoxRange.MaxValue = 10000;
            this.m_NumericBoxRange.MinValue = 0;
            this.m_NumericBoxRange.Name = "m_NumericBoxRange";
            this.m_NumericBoxRange.Size = new System.Drawing.Size(100, 26);
            this.m_NumericBoxRange.TabIndex = 5;
            this.m_NumericBoxRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_NumericBoxRange.UserModified = false;
            this.m_NumericBoxRange.Value = double.NaN;
            this.m_NumericBoxRange.Valid = false;
            this.m_NumericBoxRange.WordWrap = false;
            // 
            // m_LabelRange
            // 
            this.m_LabelRange.AutoSize = true;
            this.m_LabelRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelRange.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelRange.Location = new System.Drawing.Point(7, 6);
            this.m_LabelRange.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelRange.Name = "m_LabelRange";
            this.m_LabelRange.Size = new System.Drawing.Size(44, 15);
            this.m_LabelRange.TabIndex = 6;
            this.m_LabelRange.Text = "Range";
            this.m_LabelRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_UnitRange
            // 
            this.m_UnitRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UnitRange.AutoSize = true;
            this.m_UnitRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitRange.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_UnitRange.Location = new System.Drawing.Point(161, 6);
            this.m_UnitRange.Margin = new System.Windows.Forms.Padding(3);
            this.m_UnitRange.Name = "m_UnitRange";
            this.m_UnitRange.Size = new System.Drawing.Size(18, 15);
            this.m_UnitRange.TabIndex = 7;
            this.m_UnitRange.Text = "m";
            this.m_UnitRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RangeBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_NumericBoxRange);
            this.Controls.Add(this.m_LabelRange);
            this.Controls.Add(this.m_UnitRange);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "RangeBox";
            this.Size = new System.Drawing.Size(196, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stays null until a handler subscribes, so each raise checks it first.
        /// </summary>
        private RangeFocusDelegate m_FocusHandlers = null;
        private UnitAwareControlChangeDelegate m_ChangeHandlers = null;

        #region IUnitAwareControl Members
        /// <summary>
        /// The accessors lock on the instance, as the change event's accessors do, so subscribing
        /// to either event waits on the other.
        /// </summary>
        public event RangeFocusDelegate RangeBoxFocusEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_FocusHandlers += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_FocusHandlers -= value;
            }
        }

        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ChangeHandlers += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ChangeHandlers -= value;
            }
        }
        
        /// <summary>
        /// Does nothing, and the call is not passed on to the numeric box.
        /// </summary>
        public void FakeQuietUserTextEntry(string value)
        {
        }

        /// <summary>
        /// The getter reports only the numeric box, so setting true through this property is
        /// reported back only as far as the numeric box accepts it.
        /// </summary>
        public bool UserModified
        {
            get
            {
                return m_NumericBoxRange.UserModified;
            }

            set
            {
                // The flag is applied to every child control, not just the numeric box. The getter
                // reports only the numeric box.
                Helpers.Set_UserModified_ForChildren(this.Controls, value);
            }
        }

        /// <summary>
        /// Only the numeric box highlights; the labels are not recoloured.
        /// </summary>
        public bool HighlightOnUserModify
        {
            get
            {
                return m_NumericBoxRange.HighlightOnUserModify;
            }
            set
            {
                m_NumericBoxRange.HighlightOnUserModify = value;
            }
        }

        public Color HighlightForeColor
        {
            get
            {
                return m_NumericBoxRange.HighlightForeColor;
            }
            set
            {
                m_NumericBoxRange.HighlightForeColor = value;
            }
        }

        public Color HighlightBackColor
        {
            get
            {
                return m_NumericBoxRange.HighlightBackColor;
            }
            set
            {
                m_NumericBoxRange.HighlightBackColor = value;
            }
        }


        /// <summary>
        /// Raises the given args with this control as sender, straight to listeners; the numeric
        /// box is not involved.
        /// </summary>
        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            if (m_ChangeHandlers != null)
            {
                m_ChangeHandlers(this, value);
            }
        }

        public void UndoModification()
        {
            // Undo is handed to every child control, and each child raises its own Reset, which
            // reaches listeners through the forwarding handler.
            Helpers.UndoModification_ForChildren(this.Controls);
        }
        #endregion
    }
}
