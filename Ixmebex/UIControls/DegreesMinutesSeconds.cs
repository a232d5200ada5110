/*
 * Edits a latitude or longitude as degree, minute and second boxes plus a hemisphere box, and
 * converts between those and one signed decimal-degree value. The DecimalDegrees getter sums the
 * three magnitudes and applies the hemisphere sign. Its setter splits an absolute value back into
 * whole degrees, whole minutes and fractional seconds, then sets the sign. Change events from all
 * four children are re-raised with this control as sender. Shared settings fan out to the
 * children, while ReadOnly and the highlight getters read only the degree box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls {
	/// <summary>
	/// Composite latitude or longitude editor: degree, minute and second boxes plus a hemisphere
	/// box whose sign is applied to the whole value.
	/// </summary>
	public class DegreesMinutesSeconds : UserControl, IUnitAwareControl {

		/// <summary>
		/// Whole degrees, limited by the designer to 0 to 179 and three characters; its value is a
		/// magnitude, as the hemisphere box carries the sign.
		/// </summary>
		private NumericBox m_Degrees;
		private Label m_DegreeSymbol;
		private NumericBox m_Minutes;
		/// <summary>
		/// Seconds box shows four decimal places, with a designer range of 0 to 59.99.
		/// </summary>
		private NumericBox m_Seconds;
		private Label m_MinuteSymbol;
		private Label m_SecondSymbol;
		/// <summary>
		/// Hemisphere box, set up as Latitude with a Positive sign and text N; it is the only place
		/// the sign of DecimalDegrees is kept.
		/// </summary>
		private NSEW m_NSEW;

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// All three numeric boxes start with Value NaN and Valid false, and tab order runs
        /// degrees, minutes, seconds, then hemisphere.
        /// </summary>
        private void InitializeComponent() {
			this.m_DegreeSymbol = new System.Windows.Forms.Label();
			this.m_MinuteSymbol = new System.Windows.Forms.Label();
			this.m_SecondSymbol = new System.Windows.Forms.Label();
			this.m_NSEW = new Ixmebex.UIControls.NSEW();
			this.m_Seconds = new Ixmebex.UIControls.NumericBox();
			this.m_Minutes = new Ixmebex.UIControls.NumericBox();
			this.m_Degrees = new Ixmebex.UIControls.NumericBox();
			this.SuspendLayout();
			// 
			// m_DegreeSymbol
			// 
			this.m_DegreeSymbol.AutoSize = true;
			this.m_DegreeSymbol.Font = new System.Drawing.Font("Symbol", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_DegreeSymbol.ForeColor = System.Drawing.Color.LightBlue;
			this.m_DegreeSymbol.Location = new System.Drawing.Point(36, -3);
			this.m_DegreeSymbol.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_DegreeSymbol.Name = "m_DegreeSymbol";
			this.m_DegreeSymbol.Size = new System.Drawing.Size(16, 20);
			this.m_DegreeSymbol.TabIndex = 1;
			this.m_DegreeSymbol.Text = "°";
			// 
			// m_MinuteSymbol
			// 
			this.m_MinuteSymbol.AutoSize = true;
			this.m_MinuteSymbol.Font = new System.Drawing.Font("Symbol", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_MinuteSymbol.ForeColor = System.Drawing.Color.LightBlue;
			this.m_MinuteSymbol.Location = new System.Drawing.Point(84, -3);
			this.m_MinuteSymbol.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_MinuteSymbol.Name = "m_MinuteSymbol";
			this.m_MinuteSymbol.Size = new System.Drawing.Size(13, 20);
			this.m_MinuteSymbol.TabIndex = 1;
			this.m_MinuteSymbol.Text = "¢";
			// 
			// m_SecondSymbol
			// 
			this.m_SecondSymbol.AutoSize = true;
			this.m_SecondSymbol.Font = new System.Drawing.Font("Symbol", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SecondSymbol.ForeColor = System.Drawing.Color.LightBlue;
			this.m_SecondSymbol.Location = new System.Drawing.Point(172, -3);
			this.m_SecondSymbol.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_SecondSymbol.Name = "m_SecondSymbol";
			this.m_SecondSymbol.Size = new System.Drawing.Size(16, 20);
			this.m_SecondSymbol.TabIndex = 1;
			this.m_SecondSymbol.Text = "²";
			// 
			// m_NSEW
			// 
			this.m_NSEW.BackColor = System.Drawing.Color.Black;
			this.m_NSEW.Direction = Ixmebex.UIControls.LatLongDirection.Latitude;
			this.m_NSEW.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_NSEW.ForeColor = System.Drawing.Color.LightBlue;
			this.m_NSEW.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
			this.m_NSEW.HighlightForeColor = System.Drawing.Color.Black;
			this.m_NSEW.HighlightOnUserModify = true;
			this.m_NSEW.Location = new System.Drawing.Point(192, 0);
			this.m_NSEW.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.m_NSEW.MaxLength = 1;
			this.m_NSEW.Name = "m_NSEW";
			this.m_NSEW.Sign = Ixmebex.UIControls.LatLongSign.Positive;
			this.m_NSEW.Size = new System.Drawing.Size(21, 26);
			this.m_NSEW.TabIndex = 3;
			this.m_NSEW.Text = "N";
			this.m_NSEW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_NSEW.UserModified = false;
			this.m_NSEW.WordWrap = false;
			// 
			// m_Seconds
			// 
			this.m_Seconds.AllowNegative = true;
			this.m_Seconds.BackColor = System.Drawing.Color.Black;
			this.m_Seconds.DecimalPlaces = ((uint)(4u));
			this.m_Seconds.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_Seconds.ForeColor = System.Drawing.Color.LightBlue;
			this.m_Seconds.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
			this.m_Seconds.HighlightForeColor = System.Drawing.Color.Black;
			this.m_Seconds.HighlightOnUserModify = true;
			this.m_Seconds.InvalidValue = "";
			this.m_Seconds.Location = new System.Drawing.Point(104, 0);
			this.m_Seconds.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.m_Seconds.MaxLength = 10;
			this.m_Seconds.MaxValue = 59.99;
			this.m_Seconds.MinValue = 0;
			this.m_Seconds.Name = "m_Seconds";
			this.m_Seconds.Size = new System.Drawing.Size(68, 26);
			this.m_Seconds.TabIndex = 2;
			this.m_Seconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_Seconds.UserModified = false;
			this.m_Seconds.Value = Double.NaN;
			this.m_Seconds.Valid = false;
			this.m_Seconds.WordWrap = false;
			// 
			// m_Minutes
			// 
			this.m_Minutes.AllowNegative = true;
			this.m_Minutes.BackColor = System.Drawing.Color.Black;
			this.m_Minutes.DecimalPlaces = ((uint)(0u));
			this.m_Minutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_Minutes.ForeColor = System.Drawing.Color.LightBlue;
			this.m_Minutes.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
			this.m_Minutes.HighlightForeColor = System.Drawing.Color.Black;
			this.m_Minutes.HighlightOnUserModify = true;
			this.m_Minutes.InvalidValue = "";
			this.m_Minutes.Location = new System.Drawing.Point(56, 0);
			this.m_Minutes.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.m_Minutes.MaxLength = 2;
			this.m_Minutes.MaxValue = 59;
			this.m_Minutes.MinValue = 0;
			this.m_Minutes.Name = "m_Minutes";
			this.m_Minutes.Size = new System.Drawing.Size(28, 26);
			this.m_Minutes.TabIndex = 1;
			this.m_Minutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_Minutes.UserModified = false;
			this.m_Minutes.Value = Double.NaN;
			this.m_Minutes.Valid = false;
			this.m_Minutes.WordWrap = false;
			// 
			// m_Degrees
			// 
			this.m_Degrees.AllowNegative = true;
			this.m_Degrees.BackColor = System.Drawing.Color.Black;
			this.m_Degrees.DecimalPlaces = ((uint)(0u));
			this.m_Degrees.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_Degrees.ForeColor = System.Drawing.Color.LightBlue;
			this.m_Degrees.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
			this.m_Degrees.HighlightForeColor = System.Drawing.Color.Black;
			this.m_Degrees.HighlightOnUserModify = true;
			this.m_Degrees.InvalidValue = "";
			this.m_Degrees.Location = new System.Drawing.Point(0, 0);
			this.m_Degrees.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
			this.m_Degrees.MaxLength = 3;
			this.m_Degrees.MaxValue = 179;
			this.m_Degrees.MinValue = 0;
			this.m_Degrees.Name = "m_Degrees";
			this.m_Degrees.Size = new System.Drawing.Size(36, 26);
			this.m_Degrees.TabIndex = 0;
			this.m_Degrees.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_Degrees.UserModified = false;
			this.m_Degrees.Value = Double.NaN;
			this.m_Degrees.Valid = false;
			this.m_Degrees.WordWrap = false;
			// 
			// DegreesMinutesSeconds
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_NSEW);
			this.Controls.Add(this.m_Seconds);
			this.Controls.Add(this.m_Minutes);
			this.Controls.Add(this.m_Degrees);
			this.Controls.Add(this.m_SecondSymbol);
			this.Controls.Add(this.m_MinuteSymbol);
			this.Controls.Add(this.m_DegreeSymbol);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "DegreesMinutesSeconds";
			this.Size = new System.Drawing.Size(213, 26);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent;

		public bool ReadOnly
		{
			get{ return m_Degrees.ReadOnly; }
			// Unlike the Valid and highlight setters, this one also sets the hemisphere box.
			set
			{
				m_Degrees.ReadOnly = value;
				m_Minutes.ReadOnly = value;
				m_Seconds.ReadOnly = value;
                m_NSEW.ReadOnly = value;
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		public LatLongDirection Direction
		{
			get { return m_NSEW.Direction; }
			// Stored only on the hemisphere box; the numeric box ranges do not change with it.
			set { m_NSEW.Direction = value; }
		}

		#region Data
		[Browsable(true)]
		[Category("Behavior")]
		public Double DecimalDegrees
		{
			get
			{
				// Only the hemisphere box carries the sign; the three numeric fields are treated
				// as magnitudes.
				Double sign = m_NSEW.Sign == LatLongSign.Negative ? -1 : +1;
				Double sum = 0.0;
				// Example: 10, 30 and 36 with a Negative hemisphere give 10 + 0.5 + 0.01 = 10.51,
				// then -10.51.
				sum += m_Degrees.GetValue();
				sum += m_Minutes.GetValue() / 60.0;
				sum += m_Seconds.GetValue() / 3600.0;
				sum *= sign;
				// Rounded to 8 places so float error from the /60 and /3600 divisions does not
				// leak out, e.g. 10°30'0" gives 10.5 rather than 10.50000000001.
				return Math.Round(sum, 8);
			}
			set
			{
				// Splits the magnitude, e.g. -12.5125 gives 12, m=30.75, 30, s=45.0, with the
				// Negative sign set afterwards. Minutes are rounded to 8 places first, so float error
				// such as 51.3 giving m=17.99999999999983 does not floor them a minute too low.
				Double val = Math.Abs(value);
				// Math.Abs makes val non-negative, so Floor here simply drops the fraction.
				int d = (int)Math.Floor(val);
				Double m = Math.Round((val - d) * 60, 8);
				int mm = (int)Math.Floor(m);
				Double s = (m - mm) * 60;

				// Seconds keep their fraction and are left to the box's own DecimalPlaces for
				// display.
				m_Degrees.SetValue(d);
				m_Minutes.SetValue(mm);
				m_Seconds.SetValue(s);

				// Zero counts as Positive, so 0.0 always shows the positive hemisphere.
				if (value < 0)
					m_NSEW.Sign = LatLongSign.Negative;
				else
					m_NSEW.Sign = LatLongSign.Positive;
			}
		}
	
		public Boolean Valid
		{
			get
			{
				// The hemisphere box takes no part in validity; only the three numeric fields are
				// checked.
				return m_Degrees.Valid && m_Minutes.Valid && m_Seconds.Valid;
			}
			set 
			{
				m_Degrees.Valid = value;
				m_Minutes.Valid = value;
				m_Seconds.Valid = value;
			}
		}

		#endregion

		#region IUnitAwareControl implementation
		
		/// <summary>
		/// Captures the designer size once, right after InitializeComponent in the constructor.
		/// </summary>
		Size m_InitialSize = new Size();

		/// <summary>
		/// Subscriptions follow InitializeComponent because the child boxes do not exist before it
		/// runs.
		/// </summary>
		public DegreesMinutesSeconds()
		{
			InitializeComponent();
			m_InitialSize = Size;
			DoubleBuffered = true;

			// Each child change is re-raised with this control as sender, so listeners see one
			// control rather than four.
			m_Degrees.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_Degrees_UnitAwareControlChangeEvent);
			m_Minutes.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_Minutes_UnitAwareControlChangeEvent);
			m_Seconds.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_Seconds_UnitAwareControlChangeEvent);
			m_NSEW.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NSEW_UnitAwareControlChangeEvent);
		}

		/// <summary>
		/// Returning null gives remoting an infinite lease, so the object is not released when a
		/// lease would expire.
		/// </summary>
		public override Object InitializeLifetimeService() { return null; }

		/// <summary>
		/// This handler and the three below pass the arguments through unchanged and swap only the
		/// sender.
		/// </summary>
		void m_NSEW_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
		{
			if (UnitAwareControlChangeEvent != null) UnitAwareControlChangeEvent(this, value);
		}

		void m_Seconds_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
		{
			if (UnitAwareControlChangeEvent != null) UnitAwareControlChangeEvent(this, value);
		}

		void m_Minutes_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
		{
			if (UnitAwareControlChangeEvent != null) UnitAwareControlChangeEvent(this, value);
		}

		void m_Degrees_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
		{
			if (UnitAwareControlChangeEvent != null) UnitAwareControlChangeEvent(this, value);
		}

		public void FakeQuietUserTextEntry(string value)
		{
		}
	
		public bool UserModified
		{
			// A hemisphere change alone does not report the control as modified.
			get { return m_Degrees.UserModified || m_Minutes.UserModified || m_Seconds.UserModified; }
			set 
			{ 
				// The whole Controls collection is passed, so the helper is handed the labels and
				// hemisphere box as well as the numeric boxes.
				Helpers.Set_UserModified_ForChildren(this.Controls, value);
			}
		}
		
		public bool HighlightOnUserModify
		{
			// Reads the degree box only; the setter keeps the three numeric boxes in step.
			get { return m_Degrees.HighlightOnUserModify; }
			set
			{
				// Highlight settings go to the numeric boxes only; the hemisphere box keeps its
				// own.
				m_Degrees.HighlightOnUserModify = value;
				m_Minutes.HighlightOnUserModify = value;
				m_Seconds.HighlightOnUserModify = value;
			}
		}

		public Color HighlightForeColor
		{
			get { return m_Degrees.HighlightForeColor; }
			set
			{
				m_Degrees.HighlightForeColor = value;
				m_Minutes.HighlightForeColor = value;
				m_Seconds.HighlightForeColor = value;
			}
		}

		public Color HighlightBackColor
		{
			get { return m_Degrees.HighlightBackColor; }
			set
			{
				m_Degrees.HighlightBackColor = value;
				m_Minutes.HighlightBackColor = value;
				m_Seconds.HighlightBackColor = value;
			}
		}

		/// <summary>
		/// Raises the event as this control without any child having changed.
		/// </summary>
		public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
		{
			if(UnitAwareControlChangeEvent != null) UnitAwareControlChangeEvent(this, value);
		}

		public void UndoModification()
		{
			// Undo is left to the helper across every child, including the hemisphere box.
			Helpers.UndoModification_ForChildren(this.Controls);
		}		

		#endregion
	}
}
