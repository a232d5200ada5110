/*
 * Edits a single double in a text box, filtering keystrokes and pastes so the text always matches
 * a culture-aware regex, and committing the parsed number on Enter or validation. Keys go through
 * PreProcessMessage and then OnKeyPress, which splices the character into the current selection,
 * normalizes it and checks it against FormatString; WndProc applies the same check to pastes.
 * OnValidated parses the text and reformats it with clamping and rounding.
 * SetColorsAndFireNotification then compares the result with m_dLastGoodValue and either restores
 * the normal colours or highlights and raises UnitAwareControlChangeEvent. SetValue and
 * UserModified move that accepted baseline, and UndoModification returns to it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace Ixmebex.UIControls
{
    public class NumericBox : TextBox, IUnitAwareControl
    {
        // this class represents a textbox that holds one number, 
        //  handling display formatting of that number
        public delegate void ValidityChangedDelegate(object sender, EventArgs ea);
        public event ValidityChangedDelegate NumericValidityChangedEvent;
        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent;
        /// <summary>
        /// True while the committed number differs from the accepted baseline; UndoModification
        /// acts only while it is set.
        /// </summary>
        private bool m_bModified = false;

        // back color stuff
        private Color m_BackColorBeforeEdit = Color.DarkBlue;
        /// <summary>
        /// Baseline colours, recorded by the ForeColor and BackColor overrides and restored when an
        /// edit is accepted or undone; highlight code writes to base so these stay intact.
        /// </summary>
        private Color m_ForeColorBeforeEdit = Color.Aqua;

        /// <summary>
        /// m_dValue is the committed number, NaN when there is none; m_dLastGoodValue is the
        /// baseline that undo and the colour check compare against, and m_dValueBeforeSet lets
        /// UserModified = true roll that baseline back past the latest SetValue.
        /// </summary>
        private double m_dValue = Double.NaN;
        private double m_dValueBeforeSet = Double.NaN; // this is the value before a valid set was applied.
        private double m_dLastGoodValue = Double.NaN;
        /// <summary>
        /// Range used for display clamping and by the MinValue and MaxValue setters; the defaults
        /// span every finite double.
        /// </summary>
        private double m_dMinValue = Double.MinValue;
        private double m_dMaxValue = Double.MaxValue;
        private UInt32 m_DecimalPlaces = 0;
        private bool m_bAllowNegative = true;
        /// <summary>
        /// Placeholder text shown when there is no number; Valid, the Text setter and
        /// FormatAndSetAsBaseText all rely on it.
        /// </summary>
        private String m_InvalidValue = "";
        private const int WM_KEYDOWN = 0x100;
        private const int WM_PASTE = 0x302;

        private bool m_bHighlightOnChange = true;
        private Color m_HighlightForeColor = Color.Black;
        private Color m_HighlightBackColor = Color.FromArgb(255, 255, 164, 0);

        /// <summary>
        /// Colours go through the overrides, so they also become the baseline colours restored
        /// after edits.
        /// </summary>
        public NumericBox()
        {
            base.Text = m_InvalidValue;
            m_dLastGoodValue = m_dValue = m_dValueBeforeSet = Double.NaN;
            m_DecimalPlaces = 0;

            TextAlign = HorizontalAlignment.Right;

            DoubleBuffered = true;

            WordWrap = false;


            BackColor = Color.Black;
            ForeColor = Color.LightBlue;


            Margin = new Padding(5, 5, 5, 5);
            Font = new Font("Arial", 12.0f, FontStyle.Regular, GraphicsUnit.Point);

        }

        /// <summary>
        /// Filters WM_KEYDOWN before the text box sees it: returning true consumes the key so no
        /// character reaches OnKeyPress, returning false lets normal processing continue. Digits,
        /// editing, navigation, clipboard shortcuts, Enter and Escape pass; a separator key passes
        /// only when DecimalPlaces is nonzero, a minus key only when AllowNegative is set, Tab goes
        /// to the base handling, and every other key is dropped.
        /// </summary>
        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            if (msg.Msg == WM_KEYDOWN)
            {
                int msgKeyCode = (int)msg.WParam;
                Keys wParamKey = (Keys)msgKeyCode;
                // Digits count only when the modifiers are not exactly Shift, so Shift+2 is
                // blocked while Ctrl+2 still passes this test.
                bool IsNumber = ((Keys.Shift != Control.ModifierKeys) && ((wParamKey >= Keys.D0 && wParamKey <= Keys.D9)
                     || (wParamKey >= Keys.NumPad0 && wParamKey <= Keys.NumPad9)));

                // Comma, period and the keypad decimal all count whatever the culture; OnKeyPress
                // later suppresses the character unless it equals the culture separator.
                bool IsDecimalPoint =
                    (Keys.Shift != Control.ModifierKeys &&
                    (wParamKey == Keys.Decimal ||
                    wParamKey == Keys.Oemcomma ||
                    wParamKey == Keys.OemPeriod)) ? true : false;

                // Keypad minus passes even with Shift held; the other minus key needs Shift not to
                // be the sole modifier.
                bool IsNegativeSign = ((Keys.Shift != Control.ModifierKeys &&
                    wParamKey == Keys.OemMinus) || wParamKey == Keys.Subtract) ? true : false;

                bool IsHome = wParamKey == Keys.Home;
                bool IsEnd = wParamKey == Keys.End;

                // Each Ctrl shortcut requires Control alone, so Ctrl+Shift+Z does not match.
                bool IsCtrlZ = (wParamKey == Keys.Z && Control.ModifierKeys == Keys.Control) ? true : false;
                bool IsCtrlX = (wParamKey == Keys.X && Control.ModifierKeys == Keys.Control) ? true : false;
                bool IsCtrlC = (wParamKey == Keys.C && Control.ModifierKeys == Keys.Control) ? true : false;
                bool IsCtrlV = (wParamKey == Keys.V && Control.ModifierKeys == Keys.Control) ? true : false;

                bool IsEscape = (wParamKey == Keys.Escape) ? true : false;
                bool IsDelete = (wParamKey == Keys.Delete) ? true : false;
                bool IsBack = (wParamKey == Keys.Back) ? true : false;
                bool IsTab = (wParamKey == Keys.Tab) ? true : false;

                bool IsArrowKeys = (wParamKey == Keys.Up || wParamKey == Keys.Down ||
                wParamKey == Keys.Left || wParamKey == Keys.Right) ? true : false;

                // Enter is let through so OnKeyPress can commit the value.
                bool IsReturnKey = (wParamKey == Keys.Return) ? true : false;
                if (IsNumber | IsDelete | IsBack | IsArrowKeys | IsHome | IsEnd |
                    IsCtrlC | IsCtrlX | IsCtrlV | IsCtrlZ | IsReturnKey | IsEscape)
                {

                    return false;
                }
                else if (IsDecimalPoint)
                {
                    return (this.DecimalPlaces == 0) ? true : false;
                }
                else if (IsNegativeSign)
                {


                    return (AllowNegative) ? false : true;

                }
                else if (IsTab)
                {
                    return base.PreProcessMessage(ref msg);
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return base.PreProcessMessage(ref msg);
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // A paste is checked as a whole: the clipboard text replaces the current selection in
            // a candidate string, and if that fails FormatString the method returns before
            // base.WndProc, so the paste never happens. On success the event carries the candidate
            // text before the base control inserts it.
            if (m.Msg == WM_PASTE)
            {
                IDataObject iData = Clipboard.GetDataObject();
                string strPasted = (string)iData.GetData(DataFormats.Text.GetType());
                string s = GetPossibleText(strPasted);
                if (!IsValidFormat(s))
                {
                    m.Result = IntPtr.Zero;
                    return;
                }

                m_bModified = true;
                if (HighlightOnUserModify)
                {
                    base.ForeColor = m_HighlightForeColor;
                    base.BackColor = m_HighlightBackColor;
                }

                // raise the event if there is one.
                if (UnitAwareControlChangeEvent != null)
                {
                    UnitAwareControlChangeEvent.Invoke(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, this.Name, s));
                }



            }
            base.WndProc(ref m);

        }

        /// <summary>
        /// Adds a leading zero before a bare separator, or drops one zero from a leading pair. With
        /// "-" and ".", "-.5" becomes "-0.5", ".5" becomes "0.5" and "007" becomes "07"; only the
        /// first matching rule applies, once.
        /// </summary>
        private string Normalize(string input)
        {
            string Result = input;
            if (input.StartsWith(GetNegativeSign() + GetDecimalSeparator()))
            {
                Result = GetNegativeSign() + "0" + input.Substring(1);
            }
            else
               if (input.StartsWith(GetDecimalSeparator()))
            {
                Result = "0" + input;
            }
            else
                if (input.StartsWith("00"))
            {
                Result = input.Substring(1);
            }
            return Result;

        }

        /// <summary>
        /// Decides per character: digits, the culture separator and the culture negative sign are
        /// tried against the would-be text; editing and clipboard control characters go to the base
        /// box; Escape undoes; Enter commits through OnValidated; anything else is suppressed by
        /// setting Handled.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            bool bIsValidFormat = false;

            string sInput = e.KeyChar.ToString();
            if (Char.IsDigit(e.KeyChar) || sInput.Equals(GetDecimalSeparator()) || sInput.Equals(GetNegativeSign()))
            {
                if (!this.ReadOnly)
                {
                    // When the box shows the InvalidValue placeholder it is emptied first, so the
                    // first keystroke replaces the placeholder rather than being spliced into it.
                    if (!Valid)
                    {
                        base.Text = String.Empty;
                    }

                    // Example: Text "12", caret at the end, key '.', gives the candidate "12.",
                    // which matches when DecimalPlaces is nonzero; the number of decimals typed is
                    // not limited here, rounding happens on commit.
                    string s = GetPossibleText(sInput);
                    string sNormalized = Normalize(s);

                    bIsValidFormat = IsValidFormat(sNormalized);
                    if (bIsValidFormat)
                    {
                        m_bModified = true;
                        if (HighlightOnUserModify)
                        {
                            base.ForeColor = m_HighlightForeColor;
                            base.BackColor = m_HighlightBackColor;
                        }

                        // raise the event if there is one.
                        if (UnitAwareControlChangeEvent != null)
                        {
                            UnitAwareControlChangeEvent.Invoke(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, this.Name, sNormalized));
                        }

                    }

                    // Handled = true discards the character, leaving the text unchanged; a valid
                    // character is inserted by the base class after the change event has already
                    // fired with the normalized candidate.
                    e.Handled = !bIsValidFormat;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (
                   (e.KeyChar == (char)Keys.Back)
                   || (e.KeyChar == (char)Keys.Tab)
                   || (sInput.Equals(Keys.Delete.ToString()))
                   || sInput.Equals(Keys.Home.ToString()) || sInput.Equals(Keys.End.ToString())
                 )
                {
                    // left to the base text box
                }
                else if ((e.KeyChar == (char)26) ||
                    (e.KeyChar == (char)24) ||
                    (e.KeyChar == (char)3) ||
                    (e.KeyChar == (char)22))
                {
                    // ctrl-Z, ctrl-X, ctrl-C and ctrl-V are left to the base text box
                }
                else if (e.KeyChar == (char)Keys.Escape)
                {
                    UndoModification();
                }
                else if (e.KeyChar == (char)Keys.Enter)
                {
                    // Enter commits at once by running the same path as validation, without
                    // waiting for focus to leave.
                    OnValidated(EventArgs.Empty);
                }
                else
                {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Commits the typed text: a successful parse under the current culture stores the number
        /// and redisplays it clamped and rounded; a failed parse, such as a lone "-", falls back to
        /// UndoModification. The colour and event step runs in both cases.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            double dParsed = 0;
            string input = Normalize(Text);

            Boolean bParsed = Double.TryParse(input, out dParsed);
            if (bParsed)
            {
                // m_dValue takes the parsed number as is; the clamping and rounding in
                // FormatAndSetAsBaseText change only the text.
                m_dValue = dParsed;
                FormatAndSetAsBaseText(dParsed);
            }
            else
            {
                UndoModification();
            }
            SetColorsAndFireNotification();
            base.OnValidated(e);
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }
 


        [Browsable(true)]
        public double Value
        {
            get { return GetValue(); }
            set { SetValue(value); }
        }

        [Browsable(true)]
        public string InvalidValue
        {
            get { return m_InvalidValue; }
            // Outside the designer only the stored string changes; the text currently shown is
            // left as it is.
            set
            {
                if (DesignMode)
                {
                    base.Text = value;
                }
                m_InvalidValue = value;
            }
        }

        [Browsable(true)]
        public double MinValue
        {
            get { return m_dMinValue; }
            // Lowering the allowed range below the committed value clamps m_dValue itself, not
            // just the text; with no committed value (NaN) nothing is redisplayed. The baseline
            // value is not touched.
            set
            {
                m_dMinValue = value;
                if (!Double.IsNaN(m_dValue))
                {
                    if (m_dValue < m_dMinValue)
                        m_dValue = m_dMinValue;
                    FormatAndSetAsBaseText(m_dValue);
                }
            }
        }

        [Browsable(true)]
        public double MaxValue
        {
            get { return m_dMaxValue; }
            set
            {
                m_dMaxValue = value;
                if (!Double.IsNaN(m_dValue))
                {
                    if (m_dValue > m_dMaxValue)
                        m_dValue = m_dMaxValue;
                    FormatAndSetAsBaseText(m_dValue);
                }
            }
        }

        [Browsable(true)]
        public bool Valid
        {
            // Validity is read from the text: anything other than the placeholder counts as valid.
            // Setting false while valid shows the placeholder and raises
            // NumericValidityChangedEvent with null arguments; setting true, or false when already
            // invalid, does nothing, and m_dValue is never changed here.
            get { return Text != m_InvalidValue; }
            set
            {
                if (Text != m_InvalidValue)
                {
                    if (!value)
                    {
                        base.Text = m_InvalidValue;
                        if (NumericValidityChangedEvent != null)
                            NumericValidityChangedEvent.Invoke(this, null);
                    }
                }
            }
        }

        [Browsable(true)]
        public bool AllowNegative
        {
            get { return m_bAllowNegative; }
            set { m_bAllowNegative = value; }
        }

        [Browsable(true)]
        [DefaultValue(0)]
        [TypeConverter(typeof(DecimalPlacesProvider))]
        public UInt32 DecimalPlaces
        {
            get { return m_DecimalPlaces; }
            // Reformats the committed number at once, so going from 2 to 0 turns 3.14 into "3";
            // the same value decides whether separator keys pass PreProcessMessage and whether
            // FormatString accepts a separator.
            set
            {
                m_DecimalPlaces = value;
                FormatAndSetAsBaseText(m_dValue);
            }
        }

        [Browsable(true)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            // Setting either colour from outside also records it as the baseline.
            set { base.ForeColor = value; m_ForeColorBeforeEdit = value; }
        }

        [Browsable(true)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; m_BackColorBeforeEdit = value; }
        }




        #region DesignerHidden
        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            // Any assignment shows the InvalidValue placeholder whatever value is passed; numbers
            // are set through Value or SetValue.
            set { base.Text = m_InvalidValue; }
        }

        // depending on the negative permission and decimal places
        // this differs to make sure we don't have user errors
        [Browsable(false)]
        public string FormatString
        {
            // Built from the current culture on each call. With AllowNegative, nonzero
            // DecimalPlaces, "-" and ".", it is ^(\-?)(\d*)(\.?)(\d*)$, which accepts partial
            // input such as "-" or "12." so typing is not blocked midway; with DecimalPlaces 0 the
            // separator groups are left out.
            get
            {
                string strFormat = String.Empty;
                strFormat = @"^";
                strFormat += AllowNegative ? (@"(\" + GetNegativeSign() + "?)") : ("");//Sign
                strFormat += @"(\d*)";//Integer Part
                if (DecimalPlaces != 0)
                {
                    strFormat += @"(\" + GetDecimalSeparator() + "?)";//Decimal Separator
                    strFormat += @"(\d*)";//Decimal Part
                }
                strFormat += @"$";
                return strFormat;
            }
        }
        #endregion

        #region Functions

        public double GetValue()
        {
            return m_dValue;
        }

        public double GetValueDisplayed()
        {
            // Parses the visible text rather than m_dValue, so it reflects uncommitted typing;
            // returns NaN when the text does not parse.
            double newValue = 0.0;
            if (Double.TryParse(Text, out newValue) != true)
            {
                newValue = Double.NaN;
            }
            return newValue;
        }

        public void SetValue(double dValue)
        {
            // Programmatic set: remembers the previous value and shows the new one, then
            // UserModified = false makes it the baseline and restores the normal colours; no event
            // is raised. Setting UserModified = true afterwards turns it into a user change whose
            // undo returns to the previous value.
            m_dValueBeforeSet = m_dValue;
            m_dValue = dValue;
            FormatAndSetAsBaseText(m_dValue);
            UserModified = false;
        }

        private string GetDecimalSeparator()
        {
            return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        private string GetNegativeSign()
        {
            return CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
        }

        private string GetPossibleText(string text)
        {
            // Example: Text "12.5", SelectionStart 1, SelectionLength 2 and input "9" give "1" +
            // "9" + "5" = "195".
            string s = Text.Substring(0, this.SelectionStart);
            s += text;
            s += Text.Substring(this.SelectionStart + this.SelectionLength);
            return s;
        }

        private bool IsValidFormat(string text)
        {
            return Regex.IsMatch(text, FormatString);
        }

        private void FormatAndSetAsBaseText(double dNumber)
        {
            // NaN shows the placeholder. Otherwise the local copy is clamped to
            // MinValue..MaxValue, rounded to DecimalPlaces and written in fixed-point form under
            // the current culture, the same culture the regex uses; with DecimalPlaces 2, 3.14159
            // becomes "3.14".
            if (Double.IsNaN(dNumber))
            {
                base.Text = m_InvalidValue;
            }
            else
            {

                if (dNumber > m_dMaxValue)
                {
                    dNumber = m_dMaxValue;
                }
                else
                    if (dNumber < m_dMinValue)
                {
                    dNumber = m_dMinValue;
                }

                dNumber = Math.Round(dNumber, (int)DecimalPlaces);

                // Doubled braces become literal ones, so DecimalPlaces 2 yields the format
                // "{0:F2}".
                string strFormat = String.Format(@"{{0:F{0}}}", DecimalPlaces);
                string strDecimal = String.Format(strFormat, dNumber);

                base.Text = strDecimal;
            }
        }

        private void SetColorsAndFireNotification()
        {
            // Compares the committed value with the baseline, testing NaN separately because NaN
            // never equals itself. Equal means the edit ended where it started: normal colours
            // return and the text is redrawn from the baseline. Otherwise the edit stands:
            // highlight if enabled, mark modified and raise NewValue with the formatted text.
            if (((Double.IsNaN(m_dValue)) && (Double.IsNaN(m_dLastGoodValue))) || (m_dValue == m_dLastGoodValue))
            {
                // let's change back
                base.ForeColor = m_ForeColorBeforeEdit;
                base.BackColor = m_BackColorBeforeEdit;

                // I'm going to convert this back to a string, even though it's a bit slower.
                // I'm doing it this way because the setcolorsandfire is called from multiple
                // places (just this one right now, but I wanted to accomodate the future).
                //  I don't care if the string version is always there in the textbox, but if 
                // it's got an invalid message in there, and the last good message is valid, 
                // I want that to be the presented one.

                FormatAndSetAsBaseText(m_dLastGoodValue);
            }
            else
            {
                if (HighlightOnUserModify)
                {
                    base.ForeColor = m_HighlightForeColor;
                    base.BackColor = m_HighlightBackColor;
                }
                m_bModified = true;

                // raise the event if there is one.
                if (UnitAwareControlChangeEvent != null)
                {
                    UnitAwareControlChangeEvent.Invoke(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, this.Name, this.Text));
                }

            }


        }

        public bool UserModified
        {
            // Writing it moves the baseline without raising an event: true makes the value before
            // the last SetValue the accepted one and highlights regardless of
            // HighlightOnUserModify; false accepts the current value and restores the baseline
            // colours.
            get { return m_bModified; }

            set
            {
                if (value == true)
                {
                    m_bModified = true;
                    m_dLastGoodValue = m_dValueBeforeSet;
                    base.ForeColor = m_HighlightForeColor;
                    base.BackColor = m_HighlightBackColor;
                }
                else
                {
                    m_bModified = false;
                    m_dLastGoodValue = m_dValue;
                    base.ForeColor = m_ForeColorBeforeEdit;
                    base.BackColor = m_BackColorBeforeEdit;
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
            // Invalidate only repaints; the new colour shows the next time highlighting is
            // applied.
            set { m_HighlightForeColor = value; this.Invalidate(); }
        }

        public Color HighlightBackColor
        {
            get { return m_HighlightBackColor; }
            set { m_HighlightBackColor = value; this.Invalidate(); }
        }
        public void ForceInitialValueSetState()
        {
        }

        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            // Raises the change event on this control's behalf with caller-supplied arguments.
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent.Invoke(this, value);
            }
        }

        public void UndoModification()
        {
            // Does nothing unless modified. Restores m_dValue, the text and the colours from the
            // baseline, then raises a Reset event carrying the restored text, which is the
            // placeholder when the baseline is NaN.
            if (UserModified)
            {
                m_dValue = m_dLastGoodValue;
                base.ForeColor = m_ForeColorBeforeEdit;
                base.BackColor = m_BackColorBeforeEdit;
                FormatAndSetAsBaseText(m_dLastGoodValue);

                m_bModified = false;

                if (UnitAwareControlChangeEvent != null)
                    UnitAwareControlChangeEvent.Invoke(this, new UnitAwareControlChangeEventArgs(ChangeType.Reset, this.Name, this.Text));

            }
        }

        #endregion 

    }
}
