/*
 * A radio button that tracks whether the user has changed its checked state from a saved baseline,
 * highlighting itself and raising UnitAwareControlChangeEvent while the two differ. A click marks
 * the CheckedChanged it causes as user-made, so that change is validated. Changes made in code
 * instead take the new state as the baseline. Leaving the control validates again, and Escape
 * restores the baseline and raises a Reset event.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
	public class StandardRadioButton : RadioButton, IUnitAwareControl
	{
		private IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region IUnitAwareControl
		private bool m_bUserChangedSomething = false;
		public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent;
		#endregion
		
		public override Color ForeColor
		{
			get	{ return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				// Public colour changes also update the colours restored after highlighting, so
				// the highlight code writes base.ForeColor and base.BackColor directly to keep
				// these saved values.
				m_ForeColorBeforeEdit = value;
			}
		}

		public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                m_BackColorBeforeEdit = value;
            }
        }

		protected override void OnClick(System.EventArgs e)
		{
			// Marks the CheckedChanged that base.OnClick raises as user-caused; a click on a checked
			// button raises none, so the mark is cleared afterwards.
			m_bUserChangedSomething = true;
			base.OnClick(e);
			m_bUserChangedSomething = false;
		}

		protected override void OnCheckedChanged(System.EventArgs e)
		{
			// A change made in code, such as setting Checked, is accepted as the new baseline
			// through UserModified = false, with no highlight and no event.
			if (m_bUserChangedSomething)
				ValidateCheckBox();
			else
				UserModified = false;

			m_bUserChangedSomething = false;
			base.OnCheckedChanged(e);
		}		
		
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Escape is handled here and never reaches the base key handler.
			if (e.KeyCode == Keys.Escape)
				UndoModification();
			else
				base.OnKeyDown(e);
		}

        protected override void OnLeave(System.EventArgs e)
        {
            ValidateCheckBox();
            base.OnLeave(e);
        }

		
		#region class methods
		private bool	m_bModified = false;
		/// <summary>
		/// The checked state that counts as unmodified; ValidateCheckBox compares Checked against
		/// it.
		/// </summary>
		private bool m_LastGoodItem = false;
		private Color m_BackColorBeforeEdit = Color.DarkBlue;
		private Color m_ForeColorBeforeEdit = Color.Aqua;
		private bool	m_bHighlightOnChange	= true;
		private Color	m_HighlightForeColor   = Color.Black;    
		private Color	m_HighlightBackColor   = Color.FromArgb(255, 164, 00);


		public StandardRadioButton()
		{
			BackColor = Color.Black;
			ForeColor = Color.LightBlue;

			m_BackColorBeforeEdit = this.BackColor;
			m_ForeColorBeforeEdit = this.ForeColor;

			Margin = new Padding(5);
            Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point);
		}

		private void ValidateCheckBox()
		{
			// Example: the baseline is false and a click checks the button, so Checked is true and
			// differs, which highlights it, sets m_bModified and raises NewValue. If it matches,
			// the saved colours come back but m_bModified is left as it was.
			if (Checked == m_LastGoodItem)
			{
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

				if (UnitAwareControlChangeEvent != null)
					UnitAwareControlChangeEvent(this, new UnitAwareControlChangeEventArgs(  ChangeType.NewValue ));
			}
		}

		public void FakeQuietUserTextEntry(string value)
		{
		}

		public bool UserModified
		{
			get
			{
				return m_bModified;
			}
			set
			{
				if (value)
				{
					m_bModified = true;
                    // Always false here, so forcing the modified flag makes unchecked the
                    // baseline, whatever the current state.
                    m_LastGoodItem = !value;
                    base.ForeColor = m_HighlightForeColor;
                    base.BackColor = m_HighlightBackColor;
                }
                else
                {
                    m_bModified = false;
                    // Takes the current state as the new baseline and restores the normal colours.
                    m_LastGoodItem = Checked;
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
			   // Only repaints; the colours now shown change at the next validation or
			   // UserModified set.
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

        public void ForceInitialValueSetState() { }

		public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
		{
			if(UnitAwareControlChangeEvent != null) UnitAwareControlChangeEvent(this, value);
		}

		public void UndoModification()
		{
			if (UserModified)
			{
				base.ForeColor = m_ForeColorBeforeEdit;
				base.BackColor = m_BackColorBeforeEdit;
				// If this changes Checked, OnCheckedChanged runs with no user mark and sets
				// UserModified to false, which resets the baseline to this same value.
				Checked = m_LastGoodItem;
				m_bModified = false;

				if (UnitAwareControlChangeEvent != null)
					UnitAwareControlChangeEvent(this, new UnitAwareControlChangeEventArgs(  ChangeType.Reset ));
			}
		}
		#endregion
	}
}
