/*
 * A date-time picker that tracks whether its text differs from a recorded baseline, highlights
 * itself while changed, and reports changes through UnitAwareControlChangeEvent. Setting
 * UserModified to false records the current Text as the baseline and restores normal colours. Edit
 * keys, or validation on leaving or navigating, mark it modified and raise NewValue. Escape or
 * UndoModification restores the baseline text and raises Reset, while Enter, Leave and CloseUp
 * maintain a separate focus flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    public class StandardDateTimePicker : DateTimePicker, IUnitAwareControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Backing delegate for the custom event accessors, kept as a field so the class can
        /// null-check and invoke it directly.
        /// </summary>
        private UnitAwareControlChangeDelegate UnitAwareControlChangeCallback = null;

        #region IUnitAwareControl Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
        /// <summary>
        /// Set by edit keys and by validation when the text differs; cleared only by UserModified =
        /// false and UndoModification.
        /// </summary>
        private bool m_bModified = false;
        /// <summary>
        /// The text last accepted by UserModified = false, before any later set from code; setting
        /// UserModified to true copies it into m_LastGoodItem as the undo target.
        /// </summary>
        private string m_ValueBeforeSet = "";
        /// <summary>
        /// Baseline that ValidateTextBox compares against and UndoModification restores; only the
        /// UserModified setter changes it.
        /// </summary>
        private string m_LastGoodItem = "";
        /// <summary>
        /// Colours restored when an edit is cleared or undone; the constructor records its own.
        /// </summary>
        private Color m_BackColorBeforeEdit = System.Drawing.Color.DarkBlue;
        private Color m_ForeColorBeforeEdit = Color.Pink;
        
        private bool m_bHighlightOnChange = true;
        private Color m_HighlightForeColor = Color.Black;
        private Color m_HighlightBackColor = Color.FromArgb(255, 255, 164, 0);

        private bool m_bIsActiveControl = false;

        //Constructors
        public StandardDateTimePicker()
        {
            BackColor = Color.Black;
            ForeColor = System.Drawing.Color.LightBlue;
            CalendarForeColor = System.Drawing.Color.LightBlue;
            CalendarTitleForeColor = Color.LightBlue;
            CalendarMonthBackground = Color.Black;
            CalendarTitleBackColor = Color.SteelBlue;
            
            Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            CustomFormat = "dd MMM yyyy, HH:mm:ss";
            CalendarFont = new Font("Microsoft Sans Serif", 12.0F, FontStyle.Regular, GraphicsUnit.Point);
            Font = new Font("Microsoft Sans Serif", 12.0F, FontStyle.Regular, GraphicsUnit.Point);
            // Recorded after the constructor's own colours are set, so clearing or undoing returns
            // to black and light blue rather than the field initialisers.
            m_BackColorBeforeEdit = BackColor;
            m_ForeColorBeforeEdit = ForeColor;

            InitializeComponent();
            this.KeyDown += new KeyEventHandler(StandardDateTimePicker_KeyDown);
        }
        /// <summary>
        /// Assigns Text directly without touching the modified flag, the colours or the event; the
        /// text counts as modified only once a later validation finds it differs from the baseline.
        /// </summary>
        public void FakeQuietUserTextEntry(string value)
        {
            Text = value;
        }


        protected override void OnLeave(EventArgs e)
        {
            // Validation runs before base.OnLeave raises Leave, so colours and notifications are
            // settled before the active flag is cleared.
            ValidateTextBox();
            base.OnLeave(e);
        }


        private void StandardDateTimePicker_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                UndoModification();
            }
            else
            {
                // Any key not listed below counts as an edit; the listed keys only move or
                // confirm, so they trigger validation instead.
                bool bIsModifying = true;
                switch (e.KeyCode)
                {
                    case Keys.Return:
                    case Keys.End:
                    case Keys.Home:
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                        bIsModifying = false;
                        break;
                    default:
                        break;
                }

                if (bIsModifying)
                {
                    m_bModified = true;
                    if (HighlightOnUserModify)
                    {
                        ForeColor = m_HighlightForeColor;
                        BackColor = m_HighlightBackColor;
                    }

                    // Raised on every edit key press, so one change can produce several NewValue
                    // notifications.
                    if (UnitAwareControlChangeCallback != null)
                        UnitAwareControlChangeCallback(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, Name, Text));
                }
                else
                {
                    ValidateTextBox();
                }
            }
        }

        private void ValidateTextBox()
        {
            // Case-sensitive comparison. Equal text restores normal colours but leaves m_bModified
            // unchanged; different text highlights, sets the flag and raises NewValue on every
            // call.
            if(String.Compare(Text, m_LastGoodItem, false) == 0)
            {
                ForeColor = m_ForeColorBeforeEdit;
                BackColor = m_BackColorBeforeEdit;
                Text = m_LastGoodItem.ToString();
            }
            else
            {
                if (HighlightOnUserModify)
                {
                    ForeColor = m_HighlightForeColor;
                    BackColor = m_HighlightBackColor;
                }
                m_bModified = true;
                if (UnitAwareControlChangeCallback != null)
                    UnitAwareControlChangeCallback(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue, Name, Text));
            }
        }

        // Handle external callers
        #region public properties

        public bool UserModified
        {
            get { return m_bModified; }
            set 
            {
                // True makes the stored baseline the undo target and highlights regardless of
                // HighlightOnUserModify; false adopts the current Text as the new baseline and
                // restores normal colours.
                if (value == true)
                {
                    m_bModified = true;
                    m_LastGoodItem = m_ValueBeforeSet;

                    ForeColor = m_HighlightForeColor;
                    BackColor = m_HighlightBackColor;
                }
                else
                {
                    m_bModified = false;
                    m_ValueBeforeSet = m_LastGoodItem = Text;

                    ForeColor = m_ForeColorBeforeEdit;
                    BackColor = m_BackColorBeforeEdit;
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
            set 
            {
                m_HighlightForeColor = value;
                // Repaints only; ForeColor takes the new value at the next highlight.
                Invalidate();
            }
        }
        public Color HighlightBackColor
        {
            get { return m_HighlightBackColor; }
            set 
            { 
                m_HighlightBackColor = value;
                Invalidate();
            }
        }

        public void ForceInitialValueSetState()
        {
        }

        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            if (UnitAwareControlChangeCallback != null)
                UnitAwareControlChangeCallback(this, value);
        }

        public void UndoModification()
        {
            // An unmodified control raises no Reset notification.
            if (UserModified)
            {
                ForeColor = m_ForeColorBeforeEdit;
                BackColor = m_BackColorBeforeEdit;
                Text = m_LastGoodItem;
                m_bModified = false;
                if (UnitAwareControlChangeCallback != null)
                    UnitAwareControlChangeCallback(this, new UnitAwareControlChangeEventArgs(ChangeType.Reset, Name, Text));
            }
        }

        #endregion



        /// <summary>
        /// Hooks Enter, Leave and CloseUp to keep ActiveControl current.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StandardDateTimePicker
            // 
            this.Leave += new System.EventHandler(this.StandardDateTimePicker_Leave);
            this.CloseUp += new System.EventHandler(this.StandardDateTimePicker_CloseUp);
            this.Enter += new System.EventHandler(this.StandardDateTimePicker_Enter);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// True between Enter and the next Leave or calendar CloseUp; closing the calendar clears
        /// it even if focus stays here.
        /// </summary>
        public bool ActiveControl
        {
            get { return m_bIsActiveControl; }
        }

        private void StandardDateTimePicker_Enter(object sender, EventArgs e)
        {
            m_bIsActiveControl = true;
        }

        private void StandardDateTimePicker_Leave(object sender, EventArgs e)
        {
            m_bIsActiveControl = false;
        }

        private void StandardDateTimePicker_CloseUp(object sender, EventArgs e)
        {
            m_bIsActiveControl = false;
        }

    }
}
