/*
 * Shows one numeric distance box with a fixed metre label beside it. Distance, DecimalPlaces,
 * Valid, ReadOnly and the highlight properties read and write the inner box directly, and Box
 * hands out the box itself. Change events from the box are re-raised with this control as sender.
 * A mouse click in the box raises DistanceBoxFocusEvent, and each validity change rewrites the
 * unit label.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Ixmebex.UIControls {
	/// <summary>
	/// Distance entry in metres: one numeric box with a fixed unit label, passing change events up
	/// as its own.
	/// </summary>
	public class SimpleDistanceBox : UserControl, IUnitAwareControl {

		/// <summary>
		/// Preset by the designer to two decimal places, a range of plus or minus 10,000,000, Value
		/// NaN and Valid false.
		/// </summary>
		private NumericBox m_NumericBoxDistance;
		private Label m_UnitDistance;

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// The box is anchored left and right so it widens with the control, while the label stays
		/// pinned to the right edge.
		/// </summary>
		private void InitializeComponent() {
			this.m_NumericBoxDistance = new Ixmebex.UIControls.NumericBox();
			this.m_UnitDistance = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_NumericBoxDistance
			// 
			this.m_NumericBoxDistance.AllowNegative = true;
			this.m_NumericBoxDistance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_NumericBoxDistance.BackColor = System.Drawing.Color.Black;
			this.m_NumericBoxDistance.DecimalPlaces = ((uint)(2u));
			this.m_NumericBoxDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_NumericBoxDistance.ForeColor = System.Drawing.Color.LightBlue;
			this.m_NumericBoxDistance.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
			this.m_NumericBoxDistance.HighlightForeColor = System.Drawing.Color.Black;
			this.m_NumericBoxDistance.HighlightOnUserModify = true;
			this.m_NumericBoxDistance.InvalidValue = "";
			this.m_NumericBoxDistance.Location = new System.Drawing.Point(0, 0);
			this.m_NumericBoxDistance.Margin = new System.Windows.Forms.Padding(0);
			this.m_NumericBoxDistance.MaxValue = 10000000;
			this.m_NumericBoxDistance.MinValue = -10000000;
			this.m_NumericBoxDistance.Name = "m_NumericBoxDistance";
			this.m_NumericBoxDistance.Size = new System.Drawing.Size(130, 26);
			this.m_NumericBoxDistance.TabIndex = 5;
			this.m_NumericBoxDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_NumericBoxDistance.UserModified = false;
			this.m_NumericBoxDistance.Valid = false;
			this.m_NumericBoxDistance.Value = Double.NaN;
			this.m_NumericBoxDistance.WordWrap = false;
			// 
			// m_UnitDistance
			// 
			this.m_UnitDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_UnitDistance.AutoSize = true;
			this.m_UnitDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_UnitDistance.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_UnitDistance.Location = new System.Drawing.Point(132, 6);
			this.m_UnitDistance.Margin = new System.Windows.Forms.Padding(0);
			this.m_UnitDistance.Name = "m_UnitDistance";
			this.m_UnitDistance.Size = new System.Drawing.Size(18, 15);
			this.m_UnitDistance.TabIndex = 7;
			this.m_UnitDistance.Text = "m";
			this.m_UnitDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SimpleDistanceBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_NumericBoxDistance);
			this.Controls.Add(this.m_UnitDistance);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "SimpleDistanceBox";
			this.Size = new System.Drawing.Size(150, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

		#endregion



		/// <summary>
		/// Raised from the box's MouseClick handler only, so gaining focus by keyboard does not
		/// raise it.
		/// </summary>
		public event DistanceFocusDelegate DistanceBoxFocusEvent;

		public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent;


		/// <summary>
		/// Nested in the class, so subscribers name it as SimpleDistanceBox.DistanceFocusDelegate.
		/// </summary>
		public delegate void DistanceFocusDelegate(object sender, EventArgs ea);



		#region Data

		[Category("Values")]
		public double Distance
		{
			get
			{
				// Returns whatever the inner box's GetValue yields, with no unit conversion since
				// the label is fixed to metres.
				return m_NumericBoxDistance.GetValue();
			}
			set
			{
				// Range and rounding are left to the inner box, which is limited to plus or minus
				// 10,000,000 with 2 decimal places by default.
				m_NumericBoxDistance.SetValue(value);
			}
		}

		[Category("Controls")]
		public NumericBox Box
		{
			// Exposes the inner box so callers can reach settings such as MinValue and MaxValue
			// that have no wrapper here.
			get
			{
				return m_NumericBoxDistance;
			}
			// Replacing the box does not move event subscriptions or the child control, so the new
			// box is neither shown nor forwarded.
			set
			{
				m_NumericBoxDistance = value;
			}
		}


		[Category("Behavior")]
		public uint DecimalPlaces
		{
			get
			{
				return m_NumericBoxDistance.DecimalPlaces;
			}
			set
			{
				// Forwarded unchanged; this control keeps no copy of the precision.
				m_NumericBoxDistance.DecimalPlaces = value;
			}
		}

		[Category("Behavior")]
		public Boolean Valid
		{
			get
			{
				return m_NumericBoxDistance.Valid;
			}
			set
			{
				m_NumericBoxDistance.Valid = value;
			}
		}

		[Category("Behavior")]
		public Boolean ReadOnly
		{
			get
			{
				return m_NumericBoxDistance.ReadOnly;
			}
			set
			{
				m_NumericBoxDistance.ReadOnly = value;
			}
		}

		#endregion

		/// <summary>
		/// Handlers are attached after InitializeComponent, which creates the box they hook.
		/// </summary>
		public SimpleDistanceBox()
		{
			InitializeComponent();

			m_NumericBoxDistance.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxDistance_UnitAwareControlChangeEvent);
			// On every validity change the unit label is rewritten, always with "m".
			m_NumericBoxDistance.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxDistance_NumericValidityChangedEvent);
			m_NumericBoxDistance.MouseClick += new MouseEventHandler(m_NumericBoxDistance_MouseClick);
		}

		/// <summary>
		/// A null lease means remoting never expires this object.
		/// </summary>
		public override Object InitializeLifetimeService() {return null;}

		void m_NumericBoxDistance_NumericValidityChangedEvent(object sender, EventArgs ea)
		{
			SetDisplayedUnitsString();
		}

		void m_NumericBoxDistance_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
		{
			// Arguments pass through unchanged; only the sender becomes this control.
			if (UnitAwareControlChangeEvent != null) UnitAwareControlChangeEvent(this, value);
		}


		private void m_NumericBoxDistance_MouseClick(object sender, MouseEventArgs e)
		{
			// Passes null as the event arguments; handlers must not dereference them.
			if (DistanceBoxFocusEvent != null) DistanceBoxFocusEvent(this, null);
		}


		/// <summary>
		/// Writes the same fixed text on every call, so repeated validity changes leave the label
		/// as it was.
		/// </summary>
		private void SetDisplayedUnitsString()
		{
		   m_UnitDistance.Text = "m";
		}


		#region IUnitAwareControl implementation
		public void FakeQuietUserTextEntry(string value)
		{
		}
	
		public bool UserModified
		{
			// Only the numeric box is consulted; the unit label holds no modified state.
			get { return m_NumericBoxDistance.UserModified; }
			set 
			{ 
				// Set on all children through the helper rather than on the box directly.
				Helpers.Set_UserModified_ForChildren(this.Controls, value);
			}
		}
		
		public bool HighlightOnUserModify
		{
			get { return m_NumericBoxDistance.HighlightOnUserModify; }
			// Highlight settings reach only the numeric box; the unit label keeps its SteelBlue
			// colour.
			set { m_NumericBoxDistance.HighlightOnUserModify = value; }
		}

		public Color HighlightForeColor
		{
			get { return m_NumericBoxDistance.HighlightForeColor; }
			set { m_NumericBoxDistance.HighlightForeColor = value; }
		}

		public Color HighlightBackColor
		{
			get { return m_NumericBoxDistance.HighlightBackColor; }
			set { m_NumericBoxDistance.HighlightBackColor = value; }
		}

		public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
		{
			// Lets callers raise the change event as this control without any edit in the box.
			if(UnitAwareControlChangeEvent != null) UnitAwareControlChangeEvent(this, value);
		}

		public void UndoModification()
		{
			// Undo is left to the helper for every child control.
			Helpers.UndoModification_ForChildren(this.Controls);
		}		

		#endregion
	}
}
