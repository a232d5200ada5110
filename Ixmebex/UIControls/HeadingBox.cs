/*
 * Combines a caption label, a NumericBox and a degree-sign label into one heading field,
 * forwarding most properties straight to the box. Value changes reach outside listeners through
 * the box's change event, which is re-raised with this control as sender, while validity changes
 * only reset the unit text. The IUnitAwareControl members read highlight and modification state
 * from the box but pass UserModified writes and undo to Helpers over every child control. The box
 * starts holding NaN and marked not valid, so the heading is not valid until a value is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Labelled heading entry built around a NumericBox limited to 0 to just under 360 with three
    /// decimals, passing the inner box's change events on as its own.
    /// </summary>
    public class HeadingBox : UserControl, IUnitAwareControl
    {
        #region Private Member Definitions:


        // Field
        private NumericBox m_NumericBoxHeading;

        // Label
        private Label m_LabelHeading;
        /// <summary>
        /// Anchored top-right so it stays beside the box when the control widens.
        /// </summary>
        private Label m_UnitHeading;
        #endregion






        #region Simple Event Handlers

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
            // base.Dispose also disposes the child controls held in Controls.
            base.Dispose(disposing);
        }

        #region VS Designer Created Code

        /// <summary>
        /// MaxValue sits just below 360, so 360 itself is out of range and headings stay in the
        /// range 0 to under 360.
        /// </summary>
        private void InitializeComponent()
        {
            m_NumericBoxHeading = new NumericBox();
            m_LabelHeading = new Label();
            m_UnitHeading = new Label();
            SuspendLayout();
            // 
            // m_NumericBoxHeading
            // 
            m_NumericBoxHeading.AllowNegative = true;
            m_NumericBoxHeading.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            m_NumericBoxHeading.BackColor = Color.Black;
            m_NumericBoxHeading.DecimalPlaces = 3U;
            m_NumericBoxHeading.Font = new Font("Microsoft Sans Serif", 12F);
            m_NumericBoxHeading.ForeColor = Color.LightBlue;
            m_NumericBoxHeading.HighlightBackColor = Color.FromArgb(255, 164, 0);
            m_NumericBoxHeading.HighlightForeColor = Color.Black;
            m_NumericBoxHeading.HighlightOnUserModify = true;
            m_NumericBoxHeading.InvalidValue = "";
            m_NumericBoxHeading.Location = new Point(58, 0);
            m_NumericBoxHeading.Margin = new Padding(5, 0, 5, 0);
            m_NumericBoxHeading.MaxValue = 359.9999999999;
            m_NumericBoxHeading.MinValue = 0D;
            m_NumericBoxHeading.Name = "m_NumericBoxHeading";
            m_NumericBoxHeading.Size = new Size(100, 26);
            m_NumericBoxHeading.TabIndex = 5;
            m_NumericBoxHeading.TextAlign = HorizontalAlignment.Right;
            m_NumericBoxHeading.UserModified = false;
            m_NumericBoxHeading.Value = double.NaN;
            m_NumericBoxHeading.Valid = false;
            m_NumericBoxHeading.WordWrap = false;
            // 
            // m_LabelHeading
            // 
            m_LabelHeading.AutoSize = true;
            m_LabelHeading.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_LabelHeading.ForeColor = Color.SteelBlue;
            m_LabelHeading.Location = new Point(2, 6);
            m_LabelHeading.Margin = new Padding(4, 0, 4, 0);
            m_LabelHeading.Name = "m_LabelHeading";
            m_LabelHeading.Size = new Size(54, 15);
            m_LabelHeading.TabIndex = 6;
            m_LabelHeading.Text = "Heading";
            m_LabelHeading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_UnitHeading
            // 
            m_UnitHeading.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            m_UnitHeading.AutoSize = true;
            m_UnitHeading.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_UnitHeading.ForeColor = Color.SteelBlue;
            m_UnitHeading.Location = new Point(161, 6);
            m_UnitHeading.Margin = new Padding(4, 0, 4, 0);
            m_UnitHeading.Name = "m_UnitHeading";
            m_UnitHeading.Size = new Size(14, 17);
            m_UnitHeading.TabIndex = 7;
            m_UnitHeading.Text = "°";
            m_UnitHeading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // HeadingBox
            // 
            AutoScaleDimensions = new SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.Black;
            Controls.Add(m_NumericBoxHeading);
            Controls.Add(m_LabelHeading);
            Controls.Add(m_UnitHeading);
            Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Margin = new Padding(4, 5, 4, 5);
            Name = "HeadingBox";
            Size = new Size(196, 26);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion VS Designer Created Code

        /// <summary>
        /// Backing delegate for the custom event; both the relay from the box and
        /// FireUACChangeEvent invoke it with this as sender.
        /// </summary>
        UnitAwareControlChangeDelegate m_ChangeHandlers = null;
        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent
        {
            add { m_ChangeHandlers += value; }
            remove { m_ChangeHandlers -= value; }
        }

        #endregion Simple Event Handlers




        #region Value and State Getters and Setters
        [Category("Values")]
        public
        double Heading
        {
            get
            {
                return m_NumericBoxHeading.GetValue();
            }
            set
            {
                m_NumericBoxHeading.SetValue(value);
            }
        }

        /// <summary>
        /// Replacing the box does not move the event handlers or the control in Controls; those
        /// stay on the box made in InitializeComponent.
        /// </summary>
        [Category("Controls")]
        public
        NumericBox Box
        {
            get
            {
                return m_NumericBoxHeading;
            }
            set
            {
                m_NumericBoxHeading = value;
            }
        }

        [Category("Behavior"), Browsable(true)]
        public double MinValue
        {
            // These setters change the box's range from its starting 0 and just under 360.
            get { return m_NumericBoxHeading.MinValue; }
            set { m_NumericBoxHeading.MinValue = value; }
        }
        [Category("Behavior"), Browsable(true)]
        public double MaxValue
        {
            get { return m_NumericBoxHeading.MaxValue; }
            set { m_NumericBoxHeading.MaxValue = value; }
        }
        [Category("Behavior")]
        public uint DecimalPlaces
        {
            // Starts at 3.
            get { return m_NumericBoxHeading.DecimalPlaces; }
            set { m_NumericBoxHeading.DecimalPlaces = value; }
        }
        public bool Valid
        {
            get { return m_NumericBoxHeading.Valid; }
            set { m_NumericBoxHeading.Valid = value; }
        }
        [Category("Behavior")]
        public bool ReadOnly
        {
            get
            { return m_NumericBoxHeading.ReadOnly; }
            set { m_NumericBoxHeading.ReadOnly = value; }
        }

        [Category("Behavior")]
        public string HeadingLabel
        {
            get { return m_LabelHeading.Text; }
            set { m_LabelHeading.Text = value; }
        }
        #endregion

        #region Private functionality
        private void SetDisplayedUnitsString()
        {
            // The degree sign is set whatever the new validity is.
            m_UnitHeading.Text = "°";
        }
        /// <summary>
        /// Nothing is added to this container, so it stays null and Dispose skips it.
        /// </summary>
        IContainer components = null;

        #endregion
        public HeadingBox()
        {
            InitializeComponent();

            // Delegates set up
            m_NumericBoxHeading.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxHeading_UnitAwareControlChangeEvent);
            m_NumericBoxHeading.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxHeading_NumericValidityChangedEvent);
        }

        /// <summary>
        /// Returning null gives this object an unlimited remoting lifetime lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// Any validity change resets the unit label to degrees.
        /// </summary>
        private void m_NumericBoxHeading_NumericValidityChangedEvent(object sender, EventArgs ea)
        {
            SetDisplayedUnitsString();
        }                                  // Set Viewed unit string

        /// <summary>
        /// Sender is replaced with this control so listeners see the HeadingBox, not the inner box.
        /// </summary>
        private void m_NumericBoxHeading_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            // With no subscribers the change is dropped.
            if (m_ChangeHandlers != null)
                m_ChangeHandlers(this, value);
        }        // Transparent event subscriber


#region IUnitAwareControl Interface Functionality
/// <summary>
/// Does nothing here; entries go through Heading or the inner Box.
/// </summary>
public void FakeQuietUserTextEntry(string value)
{
}

/// <summary>
/// Reading uses only the inner box, while writing applies to all child controls.
/// </summary>
public bool UserModified
{
    get
    {
        return m_NumericBoxHeading.UserModified;
    }
    set
    {
        Helpers.Set_UserModified_ForChildren(this.Controls, value);
    }
}
public bool HighlightOnUserModify
{
    // These highlight settings live only on the box, which starts with highlighting turned on.
    get { return m_NumericBoxHeading.HighlightOnUserModify; }
    set { m_NumericBoxHeading.HighlightOnUserModify = value; }
}
public Color HighlightForeColor
{
    get { return m_NumericBoxHeading.HighlightForeColor; }
    set { m_NumericBoxHeading.HighlightForeColor = value; }
}
public Color HighlightBackColor
{
    get { return m_NumericBoxHeading.HighlightBackColor; }
    set { m_NumericBoxHeading.HighlightBackColor = value; }
}

public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
{
    // Lets outside code raise the change event with the same sender as relayed box events.
    if (m_ChangeHandlers != null)
        m_ChangeHandlers(this, value);
}

public void UndoModification()
{
    // All child controls, labels included, are passed to the helper.
    Helpers.UndoModification_ForChildren(this.Controls);
}

#endregion

    }
}
