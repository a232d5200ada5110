/*
 * A one-letter box for the hemisphere of a coordinate: N or S for latitude, E or W for longitude,
 * where S and W make the sign negative. The key handler filters keys, writes an accepted letter
 * straight into base.Text, highlights it and reports it through the change event. Setting
 * UserModified to false stores the current letter as the baseline. Escape or UndoModification
 * restores that baseline, and ValidateTextBox (on leave or Enter) clears the highlight when the
 * letter matches it again. Colours given through ForeColor and BackColor become the baseline
 * colours, while highlighting writes the base properties so that baseline survives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.CompilerServices;



namespace Ixmebex.UIControls
{
    public class NSEW : TextBox, IUnitAwareControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Backing delegate for UnitAwareControlChangeEvent; it is null while no handler is
        /// attached, so every place that raises it checks for null first.
        /// </summary>
        private UnitAwareControlChangeDelegate m_ChangeHandlers = null;

        private bool m_bModified = false;
        /// <summary>
        /// Baseline colours restored when an edit is undone or matches the baseline again; the
        /// constructor's ForeColor and BackColor assignments replace these starting values with
        /// black and light blue.
        /// </summary>
        private Color m_BackColorBeforeEdit = Color.DarkBlue;
        private Color m_ForeColorBeforeEdit = Color.Aqua;
        private string m_InitialLatitudeString = "N";
        private string m_InitialLongitudeString = "E";
        /// <summary>
        /// Baseline letter that ValidateTextBox compares against and UndoModification restores; it
        /// starts as "E" to match the default longitude text and is refreshed whenever UserModified
        /// is set to false.
        /// </summary>
        private string m_LastGoodItem = "E";

        /// <summary>
        /// Kept in step with the shown letter by OnTextChanged, and changed by the Sign setter.
        /// </summary>
        private LatLongSign m_LatLongSign = LatLongSign.Positive;
        private LatLongDirection m_LatLongDirection = LatLongDirection.Longitude;

        private bool m_bHighlightOnChange = true;
        private Color m_HighlightForeColor = Color.Black;
        private Color m_HighlightBackColor = Color.FromArgb(0xFF, 0xFF, 0xA4, 0x00);

        public NSEW()
        {
            BackColor = Color.Black;
            ForeColor = Color.LightBlue;

            // The Text setter ignores the value and writes the initial letter for the current
            // direction, which is still Longitude here, so the box starts showing "E".
            Text = m_InitialLongitudeString;

            this.Validating += new CancelEventHandler(NSEW_Validating);
            this.Validated += new EventHandler(NSEW_Validated);
            this.KeyDown += new KeyEventHandler(NSEW_KeyDown);

            TextAlign = HorizontalAlignment.Right;
            DoubleBuffered = true;
            WordWrap = false;
            SizeChanged += new EventHandler(NSEW_SizeChanged);

            // Limit to one character.
            MaxLength = 1;

            BackColor = Color.Black;
            ForeColor = Color.LightBlue;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 12F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {

        }

        private void NSEW_SizeChanged(object sender, EventArgs e)
        {

        }

        private void NSEW_KeyDown(object sender, KeyEventArgs e)
        {

            // A read-only box gets no filtering, highlight or change events; the TextBox handles
            // the key as usual.
            if (ReadOnly) return;

            if (e.KeyCode == Keys.Escape)
            {
                UndoModification();
            }
            else
            {
                // Suppressed keys never reach the TextBox. For longitude only E, W, X and the
                // editing keys Back, Home, Left, Right and Delete pass; Enter is suppressed in
                // every direction.
                e.SuppressKeyPress = IsInvalidCharacter(e.KeyCode, false);

                if (!e.SuppressKeyPress)
                {
                    m_bModified = true;

                    if (HighlightOnUserModify)
                    {
                        base.ForeColor = m_HighlightForeColor;
                        base.BackColor = m_HighlightBackColor;
                    }

                    // The letter comes from the key code, so it is upper case whether or not Shift
                    // is held.
                    switch (e.KeyCode)
                    {
                        case Keys.N: base.Text = "N"; break;
                        case Keys.S: base.Text = "S"; break;
                        case Keys.E: base.Text = "E"; break;
                        case Keys.W: base.Text = "W"; break;
                    }

                    this.Parent.Focus();

                    // The text was already set by hand above, so the accepted key is suppressed to
                    // keep the TextBox from also processing the character.
                    e.SuppressKeyPress = true;

                    if (m_ChangeHandlers != null)
                    {
                        m_ChangeHandlers(this,
                            new UnitAwareControlChangeEventArgs(ChangeType.NewValue, this.Name, Text));
                    }
                }

                // Check for Enter key.
                if (e.KeyCode == Keys.Return)
                {
                    // Enter was suppressed above, so here it upper-cases the text, moves focus to
                    // the parent and then compares with the baseline, which may clear the
                    // highlight or raise a second NewValue event.
                    NSEW_Validated(null, null);
                    ValidateTextBox();
                }
            }
        }

        private void NSEW_Validated(object sender, EventArgs e)
        {
            // Upper-casing keeps the text comparable with the letters written by the key handler
            // and the Sign setter.
            base.Text = base.Text.ToUpper();
            this.Parent.Focus();
        }

        private void NSEW_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling keeps focus in the box while the text is not exactly one character long,
            // for example when it is empty.
            e.Cancel = !IsValidString(Text, false);
        }

        protected override void OnLeave(EventArgs e)
        {
            // The baseline comparison runs before the base Leave handling, so Leave subscribers
            // see the updated colours and modified state.
            ValidateTextBox();
            base.OnLeave(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // The letter shown carries the sign, so a key press or an undo that changes it also
            // changes Sign: S and W are negative, N and E positive.
            m_LatLongSign = (base.Text == "S" || base.Text == "W") ? LatLongSign.Negative : LatLongSign.Positive;
            base.OnTextChanged(e);
        }

        [Browsable(true),
        Category("Behavior")]
        public LatLongDirection Direction
        {
            get
            {
                return m_LatLongDirection;
            }
            set
            {
                // Changing direction resets the letter to N or E, and OnTextChanged then turns the
                // sign Positive, so a caller must set Direction before Sign. The new letter
                // becomes the baseline.
                if (m_LatLongDirection != value)
                {
                    m_LatLongDirection = value;

                    if (m_LatLongDirection == LatLongDirection.Longitude)
                    {
                        Text = m_InitialLongitudeString;
                    }
                    else
                    {
                        Text = m_InitialLatitudeString;
                    }

                    UserModified = false;
                }
            }
        }

        [Browsable(true),
        Category("Behavior")]
        public LatLongSign Sign
        {
            get
            {
                return m_LatLongSign;
            }
            set
            {
                // Writing base.Text raises OnTextChanged, which computes the same sign again, so
                // the field and the letter agree. Example: in Latitude, setting Sign to Negative
                // shows "S", which then becomes the baseline through UserModified = false.
                if (m_LatLongSign != value)
                {
                    m_LatLongSign = value;

                    if (m_LatLongSign == LatLongSign.Positive)
                    {
                        if (m_LatLongDirection == LatLongDirection.Longitude)
                        {
                            base.Text = "E";
                        }
                        else
                        {
                            base.Text = "N";
                        }
                    }
                    else
                    {
                        if (m_LatLongDirection == LatLongDirection.Longitude)
                        {
                            base.Text = "W";
                        }
                        else
                        {
                            base.Text = "S";
                        }
                    }

                    UserModified = false;
                }
            }
        }

        [Browsable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }

            // Any assignment, the designer's included, resets the box to N or E for the current
            // direction; other letters are reached only through Sign or the keyboard.
            set
            {
                if (m_LatLongDirection == LatLongDirection.Longitude)
                {
                    base.Text = m_InitialLongitudeString;
                }
                else
                {
                    base.Text = m_InitialLatitudeString;
                }
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                // Save for restore when focus is lost.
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
                // As with ForeColor, the assigned colour also becomes the baseline, which is why
                // the highlight code writes base.BackColor directly.
                base.BackColor = value;
                m_BackColorBeforeEdit = value;
            }
        }
        // End of base class functions.

        public virtual bool IsValidString(String s, bool bThrowException)
        {
            bool bRet = false;

            // Only the length is checked, so any single character passes whatever the letter.
            if (s.Length == 1)
            {
                bRet = true;
            }
            else
            {
                if (bThrowException)
                {
                    bRet = false;
                    string msg = string.Format("NSEW format ({0}) is incorrect", s);
                    throw new Exception(msg);
                }
            }

            return bRet;
        }

        public virtual bool IsInvalidCharacter(Keys keyCode, bool bThrowException)
        {
            // Keys start out invalid. The editing keys are accepted first, and any other key is
            // accepted only if it is a letter for the current direction. Example: in longitude, N
            // is neither an editing key nor E, W or X, so it stays invalid and is suppressed.
            bool bRet = true;

            if (keyCode == Keys.Return)
            {
                bRet = true;
            }
            else if (keyCode == Keys.Back)
            {
                bRet = false;
            }
            else if (keyCode == Keys.Home)
            {
                bRet = false;
            }
            else if (keyCode == Keys.Left)
            {
                bRet = false;
            }
            else if (keyCode == Keys.Right)
            {
                bRet = false;
            }
            else if (keyCode == Keys.Delete)
            {
                bRet = false;
            }

            if (bRet)
            {
                if (m_LatLongDirection == LatLongDirection.Latitude)
                {
                    if (keyCode != Keys.N && keyCode != Keys.S && keyCode != Keys.Y)
                    {
                        bRet = true;
                    }
                    else
                    {
                        bRet = false;
                    }
                }
                else
                {
                    if (keyCode != Keys.E && keyCode != Keys.W && keyCode != Keys.X)
                    {
                        bRet = true;
                    }
                    else
                    {
                        bRet = false;
                    }
                }
            }

            if (bRet && bThrowException)
            {
                string msg = string.Format("Invalid character ({0}) entered in NSEW box",
                    (char)keyCode);
                throw new Exception(msg);
            }

            return bRet;
        }

        private void ValidateTextBox()
        {
            if (m_LastGoodItem != null)
            {
                // The comparison ignores case. A match restores the baseline colours and its exact
                // casing, so returning to the original letter drops the highlight and the modified
                // state.
                if (string.Compare(Text, m_LastGoodItem.ToString(), true) == 0)
                {
                    m_bModified = false;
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

                    // A letter that differs from the baseline raises NewValue again, even when the
                    // key handler has already reported the same value.
                    if (m_ChangeHandlers != null)
                    {
                        m_ChangeHandlers(this,
                            new UnitAwareControlChangeEventArgs(ChangeType.NewValue, this.Name, Text));

                    }
                }
            }
        }

        #region IUnitAwareControl Members
        /// <summary>
        /// The synchronized accessors lock on this instance, so concurrent subscribe and
        /// unsubscribe calls each update the combined delegate without losing handlers.
        /// </summary>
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

        public void FakeQuietUserTextEntry(string value)
        {
            // Don't need to fake this since we are a simple textbox.
        }

        public bool UserModified
        {
            get
            {
                return m_bModified;
            }

            set
            {
                // Setting true highlights even when HighlightOnUserModify is off. Setting false
                // accepts the current letter: it becomes m_LastGoodItem and the baseline colours
                // return.
                if (value)
                {
                    m_bModified = true;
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

        public Color HighlightForeColor
        {
            get
            {
                return m_HighlightForeColor;
            }
            set
            {
                m_HighlightForeColor = value;
                // This only repaints; the new colour appears the next time a highlight is applied
                // through base.ForeColor.
                Invalidate();
            }
        }

        public Color HighlightBackColor
        {
            get
            {
                return m_HighlightBackColor;
            }
            set
            {
                m_HighlightBackColor = value;
                Invalidate();
            }
        }

        // Put the box in a state like it was right after initialization where it
        // is marked as loaded from file with no user modification.
        public void ForceInitialValueSetState()
        {
            // Don't need to do anything -- initial values are taken care
            // of when the Sign and Direction are set and will always be valid.
        }

        /// <summary>
        /// Raises the change event with arguments built by the caller; nothing happens when no
        /// handler is attached.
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

            // Nothing happens unless the box is modified, so Escape on an untouched box raises no
            // Reset event. Example: the baseline is "N" and the user typed S; Escape shows "N",
            // OnTextChanged turns Sign back to Positive, and a Reset event carries "N".
            if (UserModified)
            {
                base.ForeColor = m_ForeColorBeforeEdit;
                base.BackColor = m_BackColorBeforeEdit;
                base.Text = m_LastGoodItem.ToString();

                m_bModified = false;

                if (m_ChangeHandlers != null)
                {
                    m_ChangeHandlers(this,
                        new UnitAwareControlChangeEventArgs(
                            ChangeType.Reset,
                            this.Name,
                            Text));
                }

            }
        }
        #endregion
    }
}
