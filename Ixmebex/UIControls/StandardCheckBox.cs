/*
 * Check box that highlights itself while its state differs from an accepted baseline and raises
 * change events for user edits. OnClick sets a flag that OnCheckedChanged reads to tell user
 * toggles from programmatic ones. A user toggle goes through ValidateCheckBox, which compares
 * Checked with m_LastGoodItem, while a programmatic change makes the new state the baseline.
 * Escape restores the baseline through UndoModification, and leaving the control runs the
 * comparison again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    public class StandardCheckBox : CheckBox, IUnitAwareControl
    {
        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private IContainer components = null;

        /// <summary>
        /// Set by OnClick and cleared after every CheckedChanged, so only the change that follows a
        /// click is treated as a user edit.
        /// </summary>
        private bool m_bUserChangedSomething = false;
        private bool m_bModified = false;
        /// <summary>
        /// Accepted checked state that undo returns to and ValidateCheckBox compares against.
        /// </summary>
        private bool m_LastGoodItem = false;
        private Color m_BackColorBeforeEdit = Color.DarkBlue;
        private Color m_ForeColorBeforeEdit = Color.Aqua;
        private bool m_bHighlightOnChange = true;
        private Color m_HighlightForeColor = Color.Black;
        private Color m_HighlightBackColor = Color.FromArgb(255, 255, 164, 0);

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; m_ForeColorBeforeEdit = value; }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; m_BackColorBeforeEdit = value; }
        }

        /// <summary>
        /// Colours are set through the overrides, which already record them as the baseline.
        /// </summary>
        public StandardCheckBox()
        {
            BackColor = Color.Black;
            ForeColor = Color.LightBlue;
            m_BackColorBeforeEdit = BackColor;
            m_ForeColorBeforeEdit = ForeColor;

            Margin = new Padding(5, 5, 5, 5);

            Font = new Font("Microsoft Sans Serif", 9.0f, FontStyle.Regular, GraphicsUnit.Point);
        }

        protected override void OnClick(EventArgs e)
        {
            m_bUserChangedSomething = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // A change without a preceding click, such as setting Checked in code, becomes the new
            // baseline and clears the highlight.
            if (m_bUserChangedSomething)
            {
                ValidateCheckBox();
            }
            else
            {
                UserModified = false;
            }

            // Cleared before the base call, so a CheckedChanged handler that sets Checked again is
            // treated as a programmatic change.
            m_bUserChangedSomething = false;
            base.OnCheckedChanged(e);
        }

        private void ValidateCheckBox()
        {
            // Toggling back to the accepted state restores colors and clears m_bModified. It
            // raises no event.
            if (Checked == m_LastGoodItem)
            {
                m_bModified = false;
                base.ForeColor = m_ForeColorBeforeEdit;
                base.BackColor = m_BackColorBeforeEdit;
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
                    UnitAwareControlChangeEvent.Invoke(this, new UnitAwareControlChangeEventArgs(ChangeType.NewValue));
                }

            }
        }

        public void FakeQuietUserTextEntry(string value)
        {
            //don't actually do anything, this is just so I don't break the interface
        }

        /// <summary>
        /// Writing it sets the baseline without raising an event: false accepts the current state;
        /// true highlights regardless of HighlightOnUserModify.
        /// </summary>
        public bool UserModified
        {
            get { return m_bModified; }

            set
            {
                if (value == true)
                {
                    m_bModified = true;
                    // The accepted state becomes the other state, so undo toggles the box back.
                    m_LastGoodItem = !Checked;
                    base.ForeColor = m_HighlightForeColor;
                    base.BackColor = m_HighlightBackColor;
                }
                else
                {
                    m_bModified = false;
                    m_LastGoodItem = Checked;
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
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent.Invoke(this, value);
            }
        }

        public void UndoModification()
        {
            // When the state changes, setting Checked re-enters OnCheckedChanged with the click
            // flag clear, so UserModified = false runs and sets m_LastGoodItem to the restored
            // state. The Reset event fires after that.
            if (UserModified)
            {
                base.ForeColor = m_ForeColorBeforeEdit;
                base.BackColor = m_BackColorBeforeEdit;
                Checked = m_LastGoodItem;
                m_bModified = false;

                if (UnitAwareControlChangeEvent != null)
                    UnitAwareControlChangeEvent.Invoke(this, new UnitAwareControlChangeEventArgs(ChangeType.Reset));

            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                UndoModification();
            }
            else
            {

                base.OnKeyDown(e);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // Runs the comparison again on focus loss; if the state still differs from the
            // baseline, the NewValue event is raised again even when the click already raised it.
            ValidateCheckBox();
            base.OnLeave(e);
        }
    }
}
