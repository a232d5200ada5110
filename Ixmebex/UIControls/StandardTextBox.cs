/*
 * Wraps a WinForms text box so that user edits are tracked against a last accepted value. Edits
 * are shown by switching to highlight colours, reported through a change event, and undone with
 * Escape. Programmatic writes through Text set that accepted baseline and clear the modified
 * state, while modifying keystrokes mark the box dirty. Navigation keys, Return and losing focus
 * run ValidateTextBox, which compares the text with the baseline. Setting ForeColor or BackColor
 * saves the normal colours, and highlighting writes the base properties directly so the saved pair
 * survives to be restored. UnitAwareControlChangeEventArgs carries the change kind, control name
 * and text to subscribers.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Ixmebex.UIControls
{
    public class StandardTextBox : System.Windows.Forms.TextBox, IUnitAwareControl
    {        
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Backing delegate for UnitAwareControlChangeEvent; each raise site checks it for null
        /// first, so the event is skipped when nobody has subscribed.
        /// </summary>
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// When false, Return in a multiline box is swallowed instead of inserting a line break.
        /// </summary>
        bool m_bMultilineSupportsEnter = false;
        /// <summary>
        /// Dirty flag read by UserModified and UndoModification; set by modifying keystrokes and by
        /// validation that finds the text differs from the baseline.
        /// </summary>
        bool m_bModified = false;
        /// <summary>
        /// Text as it was before the latest programmatic Text assignment; it becomes the baseline
        /// if UserModified is later set to true.
        /// </summary>
        string m_ValueBeforeSet = "";
        /// <summary>
        /// Accepted baseline: ValidateTextBox compares against it and UndoModification restores it.
        /// </summary>
        string m_LastGoodItem = "";
        /// <summary>
        /// Saved normal colours, restored when an edit is validated back to the baseline or undone;
        /// the constructor's colour assignments overwrite these initial values.
        /// </summary>
        System.Drawing.Color m_BackColorBeforeEdit = System.Drawing.Color.DarkBlue;
        System.Drawing.Color m_ForeColorBeforeEdit = System.Drawing.Color.Pink;
        bool m_bHighlightOnChange = true;
        Color m_HighlightForeColor = System.Drawing.Color.Black;
        Color m_HighlightBackColor = System.Drawing.Color.FromArgb(255, 255, 164, 0);

        public StandardTextBox()
        {
            // Autocomplete mode without a source
            this.AutoCompleteSource = AutoCompleteSource.None;
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            // Default colour scheme
            this.BackColor = Color.Black;
            this.ForeColor = Color.LightBlue;
            m_BackColorBeforeEdit = this.BackColor;
            m_ForeColorBeforeEdit = this.ForeColor;

            // Defaults
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point);

            // Wire keydown
            this.KeyDown += new KeyEventHandler(StandardTextBox_KeyDown);
        }

        /// <summary>
        /// Each programmatic assignment records the old text, then clears UserModified, which makes
        /// the new text the baseline and restores normal colours. Example: setting "5" and then
        /// typing "7" gives "57"; Escape returns to "5".
        /// </summary>
        public override string Text
        {
	        get 
	        { 
		        return base.Text;
	        }
	        set 
	        {
                m_ValueBeforeSet = base.Text;
                base.Text = value;
                this.UserModified = false;
	        }
        }

        /// <summary>
        /// Setting the colour from outside also records it as the normal colour; internal
        /// highlighting writes base.ForeColor so that record is kept.
        /// </summary>
        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                m_ForeColorBeforeEdit = value;
            }
        }

        /// <summary>
        /// Same pairing as ForeColor: the value becomes the colour restored after an edit.
        /// </summary>
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                m_BackColorBeforeEdit = value;
            }
        }


        public bool MultilineSupportsEnter
        {
            get
            {
                return m_bMultilineSupportsEnter;
            }
            set
            {
                m_bMultilineSupportsEnter = value;
            }
        }

        /// <summary>
        /// Losing focus validates, so a pending edit is highlighted and reported, or matched to the
        /// baseline, before focus moves on.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            ValidateTextBox();
            base.OnLeave(e);
        }

        private void StandardTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Read-only boxes ignore every key, Escape included.
            if (ReadOnly) return;

            if (e.KeyCode == Keys.Escape)
            {
                UndoModification();
            }
            else
            {
                // Any key not listed below counts as an edit, including modifier and Delete keys;
                // only Return, Home, End and the four arrows are treated as navigation.
                bool bModifyingKey = true;
                switch (e.KeyCode)
                {
                    // Arrows / return
                    case Keys.Return:
                    case Keys.End:
                    case Keys.Home:
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                        {
                            bModifyingKey = false;
                            break;
                        }
                }

                if (bModifyingKey)
                {
                    // Flag as dirty
                    m_bModified = true;
                    if (HighlightOnUserModify)
                    {
                        base.ForeColor = m_HighlightForeColor;
                        base.BackColor = m_HighlightBackColor;
                    }

                    // The text sent is read during KeyDown, before this key's character has been
                    // applied to the box.
                    if (m_UnitAwareControlChangeHandlers != null)
                    {
                        m_UnitAwareControlChangeHandlers(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, this.Name, this.Text));
                    }
                }
                else
                {
                    // Navigation keys trigger validation instead of marking the box dirty.
                    ValidateTextBox();
                }


                // SuppressKeyPress stops the Return character from reaching the box, so no line
                // break is inserted; single-line boxes are left alone.
                if (e.KeyCode == Keys.Return && !MultilineSupportsEnter && this.Multiline)
                {
                    e.SuppressKeyPress = true;
                }
            }
        }


        /// <summary>
        /// Compares case-sensitively with the baseline: a match restores normal colours and
        /// rewrites the same text through base.Text, leaving the baseline untouched; a mismatch
        /// highlights if enabled, marks the box dirty and raises NewValue.
        /// </summary>
        void ValidateTextBox()
        {
            if (0 == string.Compare(Text, m_LastGoodItem, false))
            {
                base.ForeColor = m_ForeColorBeforeEdit;
                base.BackColor = m_BackColorBeforeEdit;
                base.Text = m_LastGoodItem.ToString();
            }
            else
            {
                if (HighlightOnUserModify)
                {
                    base.ForeColor = m_HighlightForeColor;
                    base.BackColor = m_HighlightBackColor;
                }
                m_bModified = true;

                if (m_UnitAwareControlChangeHandlers != null)
                {
                    m_UnitAwareControlChangeHandlers(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, this.Name, this.Text));
                }
            }
        }

        #region IUnitAwareControl Members

        /// <summary>
        /// Goes through the Text override, so the value becomes the new baseline without
        /// highlighting or raising any event.
        /// </summary>
        public void FakeQuietUserTextEntry( string value )
        {
            this.Text = value;
        }

        public bool UserModified
        {
            get 
            {
                return m_bModified;
            }
            set
            {
                // True makes the pre-set text the baseline and highlights even when
                // HighlightOnUserModify is false; false makes the current text the baseline and
                // restores normal colours.
                if (value == true)
                {
                    m_bModified = true;
                    m_LastGoodItem = m_ValueBeforeSet;
                    base.ForeColor = m_HighlightForeColor;
                    base.BackColor = m_HighlightBackColor;
                }
                else
                {
                    m_bModified = false;
                    m_LastGoodItem = Text;
                    base.ForeColor = m_ForeColorBeforeEdit;
                    base.BackColor = m_BackColorBeforeEdit;
                }
            }
        }

        public bool HighlightOnUserModify
        {
            get 
            {
                return m_bHighlightOnChange;
            }
            set
            {
                m_bHighlightOnChange = value; 
            }
        }

        public System.Drawing.Color HighlightForeColor
        {
            get 
            { 
                return m_HighlightForeColor;
            }
            set
            { 
                // Changing a highlight colour only repaints; a box already highlighted keeps the
                // old colour until it is highlighted again.
                m_HighlightForeColor = value;
                this.Invalidate();
            }
        }

        public System.Drawing.Color HighlightBackColor
        {
            get
            {
                return m_HighlightBackColor; 
            }
            set
            { 
                m_HighlightBackColor = value;
                this.Invalidate();
            }
        }

        public void ForceInitialValueSetState()
        {
        }

        /// <summary>
        /// Lets outside code raise this box's change event with this box as sender and
        /// caller-supplied arguments.
        /// </summary>
        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            if (m_UnitAwareControlChangeHandlers != null)
            {
                m_UnitAwareControlChangeHandlers(this, value);
            }
        }

        /// <summary>
        /// Acts only when dirty: restores colours, writes the baseline through base.Text so the
        /// baseline and m_ValueBeforeSet stay as they are, clears the flag and raises Reset
        /// carrying the restored text.
        /// </summary>
        public void UndoModification()
        {
            if (true == this.UserModified)
            {
                base.ForeColor = m_ForeColorBeforeEdit;
                base.BackColor = m_BackColorBeforeEdit;
                base.Text = m_LastGoodItem;
                m_bModified = false;

                if(m_UnitAwareControlChangeHandlers != null)
                {
                    m_UnitAwareControlChangeHandlers(this, new UnitAwareControlChangeEventArgs(ChangeType.Reset, this.Name, this.Text));
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Payload for change events; the one-argument constructor leaves ControlName and ControlValue
    /// as empty strings.
    /// </summary>
    public class UnitAwareControlChangeEventArgs : EventArgs
    {
        public ChangeType ChangeType = ChangeType.None;
        public string ControlName = string.Empty;
        public string ControlValue = string.Empty;

        public UnitAwareControlChangeEventArgs( ChangeType ct )
        {
                this.ChangeType = ct;
        }

        public UnitAwareControlChangeEventArgs(ChangeType ct, string name, string value)
        {
            this.ChangeType = ct;
            this.ControlName = name;
            this.ControlValue = value;
        }
    }
}
