using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;
using System.Drawing;
using System.Diagnostics;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Combo box that highlights user edits, accepts only text matching a list item (case ignored)
    /// and restores the last good item otherwise, raising NewValue or Reset to listeners.
    /// </summary>
    public class ValidatingComboBox : ComboBox, IUnitAwareControl
    {
        UnitAwareControlChangeDelegate m_ChangeHandlers = null;
        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent
        {
            add { m_ChangeHandlers += value; }
            remove { m_ChangeHandlers -= value; }
        }
        bool m_bUserChangedSomething = false;
        bool m_bModified = false;
        object m_ValueBeforeSet = "";
        object m_LastGoodItem = "";     // Represents last item selected from ComboBox dropdown list (if any)
        Color m_BackColorBeforeEdit = Color.DarkBlue;
        Color m_ForeColorBeforeEdit = Color.Aqua;
        bool m_bHighlightOnChange = true;
        Color m_HighlightForeColor = Color.Black;
        Color m_HighlightBackColor = Color.FromArgb(255, 164, 0);
        /// <summary>
        /// A programmatic set stores the prior text for undo and clears the modified state, while a
        /// set caused by the user leaves the highlight on; the flag is then cleared so only one set
        /// counts as user driven.
        /// </summary>
        public override string Text                 // Implements "FakeQuietUserTextEntry"
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (!m_bUserChangedSomething)       // If we want to set the value, remember
                    m_ValueBeforeSet = base.Text;    //  the value in the textbox before setting
                base.Text = value;                  // Do the value set
                if (!m_bUserChangedSomething)       // If not setting because of a user change,
                    UserModified = false;           //  un-highlight and store as Good
                // Cleared on every set, so the next programmatic set after a user change is
                // treated as quiet again.
                m_bUserChangedSomething = false;    // Ignore any subsequent set to quiet after a Set
            }
        }
        /// <summary>
        /// Setting the colour also records it as the un-highlighted colour; highlighting writes the
        /// base colours directly so this record survives.
        /// </summary>
        public override Color ForeColor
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
        public override Color BackColor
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
        /// <summary>
        /// Fore and back colours go through the overrides here, so the remembered un-highlighted
        /// colours start as LightBlue on Black.
        /// </summary>
        public ValidatingComboBox()
        {
            System.Diagnostics.Debug.AutoFlush = true;
            AutoCompleteSource = AutoCompleteSource.ListItems;
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            FlatStyle = FlatStyle.Flat;
            BackColor = Color.Black;
            ForeColor = Color.LightBlue;
            m_BackColorBeforeEdit = BackColor;
            m_ForeColorBeforeEdit = ForeColor;
            Margin = new Padding(5, 5, 5, 5);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            SetBounds(0, 0, 126, Height, BoundsSpecified.Size);
        }
        /// <summary>
        /// Escape only undoes and is not passed to the base class; any other key marks the box
        /// modified and notifies listeners before the text has changed.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                UndoModification();
            else
            {
                m_bUserChangedSomething = true;
                SetUserModifiedState(true);
                if (m_ChangeHandlers != null)
                    m_ChangeHandlers(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, Name, Text)); // Notify the client we have a new value
                // Return validates at once rather than waiting for focus to leave.
                if (e.KeyCode == Keys.Return)                           // Validate the new value on each new Return key                
                    ValidateTextBoxAgainstListItems();
                base.OnKeyDown(e);
            }
        }
        protected override void OnLeave(EventArgs e)
        {
            ValidateTextBoxAgainstListItems();                      // Validate the new value on control loss of focus (leave)
            base.OnLeave(e);
        }
        /// <summary>
        /// Marks the coming text set from the drop-down as user driven, so the Text setter keeps
        /// the highlight instead of treating it as a quiet set.
        /// </summary>
        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            m_bUserChangedSomething = true;                         // When we select from dropdown value will be set, so mark this as user activity
            base.OnSelectionChangeCommitted(e);
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            ValidateTextBoxAgainstListItems();                      // Validate the new value on selection change
            base.OnSelectedIndexChanged(e);
        }
        /// <summary>
        /// Case-insensitive match against each item's ToString; null or empty text never matches.
        /// </summary>
        bool ItemListContains(string queryString)
        {
            bool bResult = false;
            if (String.IsNullOrEmpty(queryString))
                bResult = false;
            else
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    string itemText = Items[i].ToString();
                    if (String.Compare(queryString, itemText, true) == 0)     //String strings are equal disregarding case
                    {
                        bResult = true;
                        break;
                    }
                }         
            }
            return bResult;
        }
        /// <summary>
        /// A match differing from the last good item (case ignored) highlights and raises NewValue;
        /// a match equal to it changes nothing. No match un-highlights, puts back the last good
        /// item (empty if none) and raises Reset. Validated is raised in every case.
        /// </summary>
        void ValidateTextBoxAgainstListItems()
        {
            bool bItemListContainsTextBoxString = ItemListContains(Text);       // See what the drop-down item list has got to say about things
            if (bItemListContainsTextBoxString)                                 // It's a winner !
            {
                if (m_LastGoodItem != null)                                             // OK, we have a reasonable value
                {
                    if (String.Compare(Text, m_LastGoodItem.ToString(), true) != 0)     // Have we modified it from last time to something else (??)
                    {
                        SetUserModifiedState(true);                                     // Only regard this as a changed value if there is a real difference
                        if (m_ChangeHandlers != null)
                            m_ChangeHandlers(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, Name, Text));
                    }
                }
                else  // Last good value was null
                {
                    SetUserModifiedState(true);
                    if (m_ChangeHandlers != null)
                        m_ChangeHandlers(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, Name, Text));
                }
            }
            else    // Nope, not in the list
            {
                SetUserModifiedState(false);                    // Revert to non-highlight behavior and rescue old data

                if (m_LastGoodItem != null)
                    base.Text = m_LastGoodItem.ToString();          // Undo what you just ordered
                else
                    base.Text = "";                                  // Last was null, fake it
                if (m_ChangeHandlers != null)
                    m_ChangeHandlers(this, new UnitAwareControlChangeEventArgs(ChangeType.Reset, Name, Text));
            }
            OnValidated(new EventArgs());
        }
        /// <summary>
        /// Highlight colours are applied only when HighlightOnUserModify is on; clearing always
        /// restores the remembered colours.
        /// </summary>
        void SetUserModifiedState(bool value)     // This is private, and is the same as the UserModified for other controls (unit aware)
        {
            m_bModified = value;
            if (m_bModified)
            {
                if (HighlightOnUserModify)
                {
                    base.ForeColor = m_HighlightForeColor;      // Set base colours directly so the remembered colours are kept
                    base.BackColor = m_HighlightBackColor;
                }
            }
            else
            {
                 base.ForeColor = m_ForeColorBeforeEdit;    // If you've highlighted with fore, back, etc colours, make sure you revert them
                base.BackColor = m_BackColorBeforeEdit;
            }
        }
        #region Value and state getters and setters

        /// <summary>
        /// Goes through the Text setter, so it records the previous value and clears the modified
        /// state without raising any event.
        /// </summary>
        public void FakeQuietUserTextEntry(string value)
        {
            m_bUserChangedSomething = false;    // A key pressed earlier does not make this set a user one
            Text = value;
        }
        /// <summary>
        /// Turning it on makes the value before the last programmatic set the undo target; turning
        /// it off makes the current SelectedItem the last good item, which is null when nothing is
        /// selected.
        /// </summary>
        public bool UserModified
        {
            get { return m_bModified; }
            set
            {
                SetUserModifiedState(value);    // User modified is done like this for consistency across the various UAC's
                if (value)
                {
                    m_LastGoodItem = m_ValueBeforeSet;      // If we are turning on user modification, trash the last value set
                }
                else
                {
                    m_LastGoodItem = SelectedItem;       // Our new, good value is the last to be selected from the drop down items
                }
            }
        }
        public bool HighlightOnUserModify
        {
            get { return m_bHighlightOnChange; }
            set { m_bHighlightOnChange = value; }
        }

        public Color HighlightForeColor
        {
            get { return m_HighlightForeColor; }
            set { m_HighlightForeColor = value; Invalidate(); }
        }
        public Color HighlightBackColor
        {
            get { return m_HighlightBackColor; }
            set { m_HighlightBackColor = value; Invalidate(); }
        }
        #endregion
        #region Functional setters and getters

        public void ForceInitialValueSetState()
        {
        }

        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            if (m_ChangeHandlers != null)
            {
                value.ControlName = Name;
                value.ControlValue = Text;
                m_ChangeHandlers(this, value);
            }
        }

        /// <summary>
        /// Does nothing unless modified; otherwise restores the last good item, or empty when it is
        /// null, and raises Reset.
        /// </summary>
        public void UndoModification()
        {
            if (UserModified)
            {
                SetUserModifiedState(false);
                // Bypasses the Text override so undoing is not itself recorded as a set.
                base.Text = (m_LastGoodItem != null ? m_LastGoodItem.ToString() : "");
                if (m_ChangeHandlers != null)
                    m_ChangeHandlers(this, new UnitAwareControlChangeEventArgs(ChangeType.Reset, Name, Text));
            }
        }
        #endregion
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            base.Dispose(disposing);
        }
        #endregion
    }
}
