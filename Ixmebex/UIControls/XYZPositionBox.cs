using System;
using System.ComponentModel;
using System.Drawing;

namespace Ixmebex.UIControls
{
	public class XYZPositionBox : System.Windows.Forms.UserControl, IUnitAwareControl
	{
		private NumericBox m_NumericBoxX;
		private NumericBox m_NumericBoxY;
		private NumericBox m_NumericBoxZ;
		private System.Windows.Forms.Label m_LabelX;
		private System.Windows.Forms.Label m_LabelY;
		private System.Windows.Forms.Label m_LabelZ;
		private System.Windows.Forms.Label m_UnitX;
		private System.Windows.Forms.Label m_UnitY;
		private System.Windows.Forms.Label m_UnitZ;

		private Ixmebex.Generic.DataTypes.Primitives.IPositionXYZ m_IPositionXYZ = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Event listeners can be registered with the XYZPositionBox to be notified when a user has 
		/// changed the value in an editable box. Only exposing the stuff I need for now.
		/// </summary>
		public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent;

		[Category("Values")]
		public Ixmebex.Generic.DataTypes.Primitives.IPositionXYZ PositionXYZ
		{
			get { return m_IPositionXYZ; }
			set
			{
				// The reference is kept, not copied, so later edits in the boxes are written
				// straight into the caller's object.
				m_IPositionXYZ = value;
				// Assigning null clears the binding but leaves the boxes showing whatever they
				// last held.
				if (value != null)
				{
					// Note that this will cause a redraw
					XValid = value.XValid;
					YValid = value.YValid;
					ZValid = value.ZValid;

					// Won't show if the value is invalid
					if (value.XValid)
						X = value.X;

					if (value.YValid)
						Y = value.Y;

					if (value.ZValid)
						Z = value.Z;
				}
			}
		}


		/// <summary>
		/// The starboard value to go in the 'starboard' box.
		/// </summary>
		[Category("Values")]
		public double X
		{
			get { return m_NumericBoxX.GetValue(); }
			set { m_NumericBoxX.SetValue(value); }
		}


		/// <summary>
		/// The forward value to go in the 'forward' box.
		/// </summary>
		[Category("Values")]
		public double Y
		{
			get { return m_NumericBoxY.GetValue(); }
			set { m_NumericBoxY.SetValue(value); }
		}
		

		/// <summary>
		/// The vertical value to go in the 'vertical' box.
		/// </summary>
		[Category("Values")]
		public double Z
		{
			get { return m_NumericBoxZ.GetValue(); }
			set { m_NumericBoxZ.SetValue(value); }
		}
		

		/// <summary>
		/// Accessor for the numeric edit control used for starboard. For example, you may want to change
		/// the formatting of the text of this control directly. Be wary of this however as is may be unportable.
		/// </summary>
		[Category("Controls")]
		public NumericBox XBox
		{
			// Replacing a box here does not move the event handlers wired in the constructor, nor
			// does it add the new box to Controls.
			get { return m_NumericBoxX; }
			set { m_NumericBoxX = value; }
		}


		/// <summary>
		/// Accessor for the numeric edit control used for forward. For example, you may want to change
		/// the formatting of the text of this control directly. Be wary of this however as is may be unportable.
		/// </summary>
		[Category("Controls")]
		public NumericBox YBox
		{
			get { return m_NumericBoxY; }
			set { m_NumericBoxY = value; }
		}
		

		/// <summary>
		/// Accessor for the numeric edit control used for vertical. For example, you may want to change
		/// the formatting of the text of this control directly. Be wary of this however as is may be unportable.
		/// </summary>
		[Category("Controls")]
		public NumericBox ZBox
		{
			get { return m_NumericBoxZ; }
			set { m_NumericBoxZ = value; }
		}


		/// <summary>
		/// The DP of the numeric controls.
		/// </summary>
		[Category("Behavior")]
		public uint DecimalPlaces
		{
			// Read from the starboard box alone, on the assumption the setter has kept all three
			// the same.
			get { return m_NumericBoxX.DecimalPlaces; }
			set
			{
				m_NumericBoxX.DecimalPlaces = value;
				m_NumericBoxY.DecimalPlaces = value;
				m_NumericBoxZ.DecimalPlaces = value;
			}
		}


		/// <summary>
		/// It doesn't make much sense to have the individual 'Set all values as valid' semantics. Nevertheless, that's
		/// what wees if the class has valid X, Y and Z set valid. The problem with this is you get two repaints of the
		/// control.
		/// </summary>
		[Category("Behavior")]
		public bool Valid
		{
			// True only when all three boxes are valid; the setter applies one flag to all three.
			get { return XValid && YValid && ZValid; }
			set
			{
				XValid = value;
				YValid = value;
				ZValid = value;
			}
		}
		

		/// <summary>
		/// Sets the read only state of numeric edit box.  If true, the edit box becomes grey.
		/// </summary>
		[Category("Behavior")]
		public bool ReadOnly
		{
			// Reports only the starboard box; after XReadOnly, YReadOnly or ZReadOnly are set
			// separately this may not match the other two.
			get { return XReadOnly; }
			set
			{
				XReadOnly = value;
				YReadOnly = value;
				ZReadOnly = value;
			}
		}


		/// <summary>
		/// A property to determine if the numeric value in the 'starboard' box is considered valid.
		/// </summary>
		[Category("Behavior")]
		public bool XValid
		{
			get { return m_NumericBoxX.Valid; }
			set { m_NumericBoxX.Valid = value; }
		}


		/// <summary>
		/// A property to determine if the numeric value in the 'forward' box is considered valid.
		/// </summary>
		[Category("Behavior")]
		public bool YValid
		{
			get { return m_NumericBoxY.Valid; }
			set { m_NumericBoxY.Valid = value; }
		}
		

		/// <summary>
		/// A property to determine if the numeric value in the 'vertical' box is considered valid.
		/// </summary>
		[Category("Behavior")]
		public bool ZValid
		{
			get { return m_NumericBoxZ.Valid; }
			set { m_NumericBoxZ.Valid = value; }
		}
		

		/// <summary>
		/// Sets the read only state of 'starboard' editbox. If true, the edit box becomes grey.
		/// </summary>
		[Category("Behavior")]
		public bool XReadOnly
		{
			get { return m_NumericBoxX.ReadOnly; }
			set { m_NumericBoxX.ReadOnly = value; }
		}


		/// <summary>
		/// Sets the read only state of 'forward' editbox. If true, the edit box becomes grey.
		/// </summary>
		[Category("Behavior")]
		public bool YReadOnly
		{
			get { return m_NumericBoxY.ReadOnly; }
			set { m_NumericBoxY.ReadOnly = value; }
		}
		

		/// <summary>
		///  Sets the read only state of 'vertical' editbox. If true, the edit box becomes grey.
		/// </summary>
		[Category("Behavior")]
		public bool ZReadOnly
		{
			get { return m_NumericBoxZ.ReadOnly; }
			set { m_NumericBoxZ.ReadOnly = value; }
		}
		


		/// <summary>
		/// Default ctor.
		/// </summary>
		public XYZPositionBox()
		{
			// The boxes must exist before the handlers below can be attached, so
			// InitializeComponent has to run first.
			InitializeComponent();
			
			// Register a listener for change events on the constituent numeric boxes
			m_NumericBoxX.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxX_UnitAwareControlChangeEvent);
			m_NumericBoxY.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxY_UnitAwareControlChangeEvent);
			m_NumericBoxZ.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_NumericBoxZ_UnitAwareControlChangeEvent);

			// Listenr for validity changes on the Num Boxes
			m_NumericBoxX.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxX_NumericValidityChangedEvent);
			m_NumericBoxY.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxY_NumericValidityChangedEvent);
			m_NumericBoxZ.NumericValidityChangedEvent += new NumericBox.ValidityChangedDelegate(m_NumericBoxZ_NumericValidityChangedEvent);
		}
		

		/// <summary>
		/// Returning null gives this object an unlimited lease when it is passed across a remoting
		/// boundary.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
		

		/// <summary>
		/// A change in any box's validity resets all three unit labels.
		/// </summary>
		private void m_NumericBoxZ_NumericValidityChangedEvent(object sender, EventArgs ea)
		{
			SetDisplayedUnitsString();
		}


		private void m_NumericBoxY_NumericValidityChangedEvent(object sender, EventArgs ea)
		{
			SetDisplayedUnitsString();
		}
	

		private void m_NumericBoxX_NumericValidityChangedEvent(object sender, EventArgs ea)
		{
			SetDisplayedUnitsString();
		}
		

		/// <summary>
		/// Handles a user edit in the starboard box: writes the value into the bound position, if
		/// one is bound, marks X valid and re-raises the event from this control. If ControlValue
		/// won't convert to a double, the exception is logged and the event is not passed on.
		/// </summary>
		private void m_NumericBoxX_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
		{
			try
			{
				// The position object is updated before listeners hear of the change, so a handler
				// reading PositionXYZ sees the new value.
				if (m_IPositionXYZ != null)
				{
					m_IPositionXYZ.X = System.Convert.ToDouble(value.ControlValue);
					m_IPositionXYZ.XValid = true;
				}
				// Copy this event out.
				if (UnitAwareControlChangeEvent != null)
					UnitAwareControlChangeEvent(this, value);
			}
			catch (Exception ex)
			{
				Ixmebex.Helpers.WindowsEvent.Log(ex);
			}
		}		
		

		/// <summary>
		/// Same as the starboard handler, for the forward box and the Y component.
		/// </summary>
		private void m_NumericBoxY_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
		{
			try
			{
				if (m_IPositionXYZ != null)
				{
					m_IPositionXYZ.Y = System.Convert.ToDouble(value.ControlValue);
					m_IPositionXYZ.YValid = true;
				}
				// Copy this event out.
				if (UnitAwareControlChangeEvent != null)
					UnitAwareControlChangeEvent(this, value);
			}
			catch (Exception ex)
			{
				Ixmebex.Helpers.WindowsEvent.Log(ex);
			}
		}
		

		/// <summary>
		/// Same as the starboard handler, for the vertical box and the Z component.
		/// </summary>
		private void m_NumericBoxZ_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
		{
			try
			{
				if (m_IPositionXYZ != null)
				{
					m_IPositionXYZ.Z = System.Convert.ToDouble(value.ControlValue);
					m_IPositionXYZ.ZValid = true;
				}
				// Copy this event out.
				if (UnitAwareControlChangeEvent != null)
					UnitAwareControlChangeEvent(this, value);
			}
			catch (Exception ex)
			{
				Ixmebex.Helpers.WindowsEvent.Log(ex);
			}
		}
		

		/// <summary>
		/// Simply puts a holder string in the unit sections of this control.
		/// </summary>
		private void SetDisplayedUnitsString()
		{
			// The unit is always metres; nothing here converts the values.
			m_UnitX.Text = "m";
			m_UnitY.Text = "m";
			m_UnitZ.Text = "m";
		}
		

		#region IUnitAwareControl Members

		/// <summary>
		/// Fiddles the thinks which have a convention of requiring user text entry to fire
		/// some event, maths, ect. Home control grid sorts, for example.
		/// </summary>
		public void FakeQuietUserTextEntry(string value)
		{
			// Not implemented.
		}


		/// <summary>
		/// True if the user modified the control.
		/// </summary>
		public bool UserModified
		{
			// True if any one of the three boxes has been edited.
			get { return m_NumericBoxX.UserModified || m_NumericBoxY.UserModified || m_NumericBoxZ.UserModified; }
			set
			{
				// Applies to every child control, labels included, not only the three boxes.
				Helpers.Set_UserModified_ForChildren(this.Controls, value);
			}
		}


		/// <summary>
		/// Whether the highlight colours are shown when the user modifies the control.
		/// </summary>
		public bool HighlightOnUserModify
		{
			get
			{
				// Taken from the starboard box; the setter keeps all three in step.
				return m_NumericBoxX.HighlightOnUserModify;
			}
			set
			{
				m_NumericBoxX.HighlightOnUserModify = value;
				m_NumericBoxY.HighlightOnUserModify = value;
				m_NumericBoxZ.HighlightOnUserModify = value;
			}
		}


		/// <summary>
		/// The foreground highlight colour.
		/// </summary>
		public System.Drawing.Color HighlightForeColor
		{
			get
			{
				return m_NumericBoxX.HighlightForeColor;
			}
			set
			{
				m_NumericBoxX.HighlightForeColor = value;
				m_NumericBoxY.HighlightForeColor = value;
				m_NumericBoxZ.HighlightForeColor = value;
			}
		}


		/// <summary>
		/// The background highlight colour.
		/// </summary>
		public System.Drawing.Color HighlightBackColor
		{
			get
			{
				return m_NumericBoxX.HighlightBackColor;
			}
			set
			{
				m_NumericBoxX.HighlightBackColor = value;
				m_NumericBoxY.HighlightBackColor = value;
				m_NumericBoxZ.HighlightBackColor = value;
			}
		}
		

		/// <summary>
		/// Fires a unit aware control change event.
		/// </summary>
		public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
		{
			// Copy this event out.
			if (UnitAwareControlChangeEvent != null)
			{
				// Raises the event with this control as sender; the bound position is not updated
				// here.
				UnitAwareControlChangeEvent(this, value);
			}
		}


		/// <summary>
		/// Undoes the user modifications of the child controls.
		/// </summary>
		public void UndoModification()
		{
			// Acts on all child controls; the bound PositionXYZ is not reverted by this call.
			Helpers.UndoModification_ForChildren(this.Controls);
		}


		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is only non-null if the designer added components to it; the child
			// controls are released by base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_LabelX = new System.Windows.Forms.Label();
			this.m_LabelY = new System.Windows.Forms.Label();
			this.m_LabelZ = new System.Windows.Forms.Label();
			this.m_UnitX = new System.Windows.Forms.Label();
			this.m_UnitY = new System.Windows.Forms.Label();
			this.m_UnitZ = new System.Windows.Forms.Label();
			this.m_NumericBoxX = new NumericBox();
			this.m_NumericBoxY = new NumericBox();
			this.m_NumericBoxZ = new NumericBox();
			this.SuspendLayout();
			// 
			// m_LabelX
			// 
			this.m_LabelX.AutoSize = true;
			this.m_LabelX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_LabelX.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_LabelX.Location = new System.Drawing.Point(3, 6);
			this.m_LabelX.Margin = new System.Windows.Forms.Padding(3);
			this.m_LabelX.Name = "m_LabelX";
			this.m_LabelX.Size = new System.Drawing.Size(61, 15);
			this.m_LabelX.TabIndex = 10;
			this.m_LabelX.Text = "Starboard";
			this.m_LabelX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_LabelY
			// 
			this.m_LabelY.AutoSize = true;
			this.m_LabelY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_LabelY.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_LabelY.Location = new System.Drawing.Point(12, 42);
			this.m_LabelY.Margin = new System.Windows.Forms.Padding(3);
			this.m_LabelY.Name = "m_LabelY";
			this.m_LabelY.Size = new System.Drawing.Size(52, 15);
			this.m_LabelY.TabIndex = 9;
			this.m_LabelY.Text = "Forward";
			this.m_LabelY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_LabelZ
			// 
			this.m_LabelZ.AutoSize = true;
			this.m_LabelZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_LabelZ.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_LabelZ.Location = new System.Drawing.Point(41, 78);
			this.m_LabelZ.Margin = new System.Windows.Forms.Padding(3);
			this.m_LabelZ.Name = "m_LabelZ";
			this.m_LabelZ.Size = new System.Drawing.Size(23, 15);
			this.m_LabelZ.TabIndex = 8;
			this.m_LabelZ.Text = "Up";
			this.m_LabelZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_UnitX
			// 
			this.m_UnitX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_UnitX.AutoSize = true;
			this.m_UnitX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_UnitX.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_UnitX.Location = new System.Drawing.Point(160, 6);
			this.m_UnitX.Margin = new System.Windows.Forms.Padding(3);
			this.m_UnitX.Name = "m_UnitX";
			this.m_UnitX.Size = new System.Drawing.Size(18, 15);
			this.m_UnitX.TabIndex = 13;
			this.m_UnitX.Text = "m";
			this.m_UnitX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_UnitY
			// 
			this.m_UnitY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_UnitY.AutoSize = true;
			this.m_UnitY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_UnitY.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_UnitY.Location = new System.Drawing.Point(160, 42);
			this.m_UnitY.Margin = new System.Windows.Forms.Padding(3);
			this.m_UnitY.Name = "m_UnitY";
			this.m_UnitY.Size = new System.Drawing.Size(18, 15);
			this.m_UnitY.TabIndex = 12;
			this.m_UnitY.Text = "m";
			this.m_UnitY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_UnitZ
			// 
			this.m_UnitZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_UnitZ.AutoSize = true;
			this.m_UnitZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_UnitZ.ForeColor = System.Drawing.Color.SteelBlue;
			this.m_UnitZ.Location = new System.Drawing.Point(160, 78);
			this.m_UnitZ.Margin = new System.Windows.Forms.Padding(3);
			this.m_UnitZ.Name = "m_UnitZ";
			this.m_UnitZ.Size = new System.Drawing.Size(18, 15);
			this.m_UnitZ.TabIndex = 11;
			this.m_UnitZ.Text = "m";
			this.m_UnitZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_NumericBoxX
			// 
			this.m_NumericBoxX.AllowNegative = true;
			this.m_NumericBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_NumericBoxX.BackColor = System.Drawing.Color.Black;
			this.m_NumericBoxX.DecimalPlaces = ((uint)(2u));
			this.m_NumericBoxX.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_NumericBoxX.ForeColor = System.Drawing.Color.LightBlue;
			this.m_NumericBoxX.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
			this.m_NumericBoxX.HighlightForeColor = System.Drawing.Color.Black;
			this.m_NumericBoxX.HighlightOnUserModify = true;
			this.m_NumericBoxX.InvalidValue = "";
			this.m_NumericBoxX.Location = new System.Drawing.Point(72, 0);
			this.m_NumericBoxX.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
			this.m_NumericBoxX.MaxValue = 1E+18;
			this.m_NumericBoxX.MinValue = -1E+18;
			this.m_NumericBoxX.Name = "m_NumericBoxX";
			this.m_NumericBoxX.Size = new System.Drawing.Size(86, 26);
			this.m_NumericBoxX.TabIndex = 5;
			this.m_NumericBoxX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_NumericBoxX.UserModified = false;
			this.m_NumericBoxX.Value = double.NaN;
			this.m_NumericBoxX.Valid = false;
			this.m_NumericBoxX.WordWrap = false;
			// 
			// m_NumericBoxY
			// 
			this.m_NumericBoxY.AllowNegative = true;
			this.m_NumericBoxY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_NumericBoxY.BackColor = System.Drawing.Color.Black;
			this.m_NumericBoxY.DecimalPlaces = ((uint)(2u));
			this.m_NumericBoxY.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_NumericBoxY.ForeColor = System.Drawing.Color.LightBlue;
			this.m_NumericBoxY.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
			this.m_NumericBoxY.HighlightForeColor = System.Drawing.Color.Black;
			this.m_NumericBoxY.HighlightOnUserModify = true;
			this.m_NumericBoxY.InvalidValue = "";
			this.m_NumericBoxY.Location = new System.Drawing.Point(72, 36);
			this.m_NumericBoxY.Margin = new System.Windows.Forms.Padding(5);
			this.m_NumericBoxY.MaxValue = 1E+18;
			this.m_NumericBoxY.MinValue = -1E+18;
			this.m_NumericBoxY.Name = "m_NumericBoxY";
			this.m_NumericBoxY.Size = new System.Drawing.Size(86, 26);
			this.m_NumericBoxY.TabIndex = 6;
			this.m_NumericBoxY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_NumericBoxY.UserModified = false;
			this.m_NumericBoxY.Value = double.NaN;
			this.m_NumericBoxY.Valid = false;
			this.m_NumericBoxY.WordWrap = false;
			// 
			// m_NumericBoxZ
			// 
			this.m_NumericBoxZ.AllowNegative = true;
			this.m_NumericBoxZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_NumericBoxZ.BackColor = System.Drawing.Color.Black;
			this.m_NumericBoxZ.DecimalPlaces = ((uint)(2u));
			this.m_NumericBoxZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.m_NumericBoxZ.ForeColor = System.Drawing.Color.LightBlue;
			this.m_NumericBoxZ.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
			this.m_NumericBoxZ.HighlightForeColor = System.Drawing.Color.Black;
			this.m_NumericBoxZ.HighlightOnUserModify = true;
			this.m_NumericBoxZ.InvalidValue = "";
			this.m_NumericBoxZ.Location = new System.Drawing.Point(72, 72);
			this.m_NumericBoxZ.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
			this.m_NumericBoxZ.MaxValue = 1E+18;
			this.m_NumericBoxZ.MinValue = -1E+18;
			this.m_NumericBoxZ.Name = "m_NumericBoxZ";
			this.m_NumericBoxZ.Size = new System.Drawing.Size(86, 26);
			this.m_NumericBoxZ.TabIndex = 7;
			this.m_NumericBoxZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_NumericBoxZ.UserModified = false;
			this.m_NumericBoxZ.Value = double.NaN;
			this.m_NumericBoxZ.Valid = false;
			this.m_NumericBoxZ.WordWrap = false;
			// 
			// XYZPositionBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_NumericBoxX);
			this.Controls.Add(this.m_NumericBoxY);
			this.Controls.Add(this.m_NumericBoxZ);
			this.Controls.Add(this.m_LabelX);
			this.Controls.Add(this.m_LabelY);
			this.Controls.Add(this.m_LabelZ);
			this.Controls.Add(this.m_UnitX);
			this.Controls.Add(this.m_UnitY);
			this.Controls.Add(this.m_UnitZ);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "XYZPositionBox";
			this.Size = new System.Drawing.Size(196, 98);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
} // End of Ixmebex.UIControls
