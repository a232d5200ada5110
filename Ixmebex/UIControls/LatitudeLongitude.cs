/*
 * Combines a latitude and a longitude DegreesMinutesSeconds child, each with a label, into one
 * control whose size is held at its laid-out size. Value properties forward to one child each.
 * Shared settings are written to both children but read from only one. Child change events and
 * FireUACChangeEvent are raised with this control as sender, and UserModified and undo reach the
 * children through Helpers over the Controls collection. The constructor must call
 * InitializeComponent before reading PreferredSize or subscribing to the children, because the
 * children are created there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace Ixmebex.UIControls
{
    /// <summary>
    /// Latitude and longitude pair. Highlight and undo state are delegated to the two
    /// DegreesMinutesSeconds children, and their change events are raised again with this control
    /// as sender.
    /// </summary>
    public class LatitudeLongitude : UserControl, IUnitAwareControl
    {
        /// <summary>
        /// The child's event args are passed on as received, but the child sender is replaced by
        /// this control.
        /// </summary>
        public event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;

        private Label m_LabelLongitude;
        private Label m_LabelLatitude;
        private DegreesMinutesSeconds m_Longitude;
        private DegreesMinutesSeconds m_Latitude;

        /// <summary>
        /// Both children start with DecimalDegrees NaN, Valid false and UserModified false. All
        /// four controls end up in Controls, which is the collection later handed to Helpers.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_LabelLongitude = new System.Windows.Forms.Label();
            this.m_LabelLatitude = new System.Windows.Forms.Label();
            this.m_Longitude = new Ixmebex.UIControls.DegreesMinutesSeconds();
            this.m_Latitude = new Ixmebex.UIControls.DegreesMinutesSeconds();
            this.SuspendLayout();
            // 
            // m_LabelLongitude
            // 
            this.m_LabelLongitude.AutoSize = true;
            this.m_LabelLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelLongitude.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelLongitude.Location = new System.Drawing.Point(-1, 41);
            this.m_LabelLongitude.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelLongitude.Name = "m_LabelLongitude";
            this.m_LabelLongitude.Size = new System.Drawing.Size(62, 15);
            this.m_LabelLongitude.TabIndex = 3;
            this.m_LabelLongitude.Text = "Longitude";
            this.m_LabelLongitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LabelLatitude
            // 
            this.m_LabelLatitude.AutoSize = true;
            this.m_LabelLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelLatitude.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_LabelLatitude.Location = new System.Drawing.Point(10, 6);
            this.m_LabelLatitude.Margin = new System.Windows.Forms.Padding(3);
            this.m_LabelLatitude.Name = "m_LabelLatitude";
            this.m_LabelLatitude.Size = new System.Drawing.Size(51, 15);
            this.m_LabelLatitude.TabIndex = 4;
            this.m_LabelLatitude.Text = "Latitude";
            this.m_LabelLatitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_Longitude
            // 
            this.m_Longitude.AutoSize = true;
            this.m_Longitude.BackColor = System.Drawing.Color.Black;
            this.m_Longitude.DecimalDegrees = double.NaN;
            this.m_Longitude.Direction = Ixmebex.UIControls.LatLongDirection.Longitude;
            this.m_Longitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Longitude.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_Longitude.HighlightForeColor = System.Drawing.Color.Black;
            this.m_Longitude.HighlightOnUserModify = true;
            this.m_Longitude.Location = new System.Drawing.Point(65, 36);
            this.m_Longitude.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_Longitude.Name = "m_Longitude";
            this.m_Longitude.ReadOnly = false;
            this.m_Longitude.Size = new System.Drawing.Size(213, 26);
            this.m_Longitude.TabIndex = 5;
            this.m_Longitude.UserModified = false;
            this.m_Longitude.Valid = false;
            // 
            // m_Latitude
            // 
            this.m_Latitude.AutoSize = true;
            this.m_Latitude.BackColor = System.Drawing.Color.Black;
            this.m_Latitude.DecimalDegrees = double.NaN;
            this.m_Latitude.Direction = Ixmebex.UIControls.LatLongDirection.Latitude;
            this.m_Latitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Latitude.HighlightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.m_Latitude.HighlightForeColor = System.Drawing.Color.Black;
            this.m_Latitude.HighlightOnUserModify = true;
            this.m_Latitude.Location = new System.Drawing.Point(65, 0);
            this.m_Latitude.Margin = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.m_Latitude.Name = "m_Latitude";
            this.m_Latitude.ReadOnly = false;
            this.m_Latitude.Size = new System.Drawing.Size(213, 26);
            this.m_Latitude.TabIndex = 6;
            this.m_Latitude.UserModified = false;
            this.m_Latitude.Valid = false;
            // 
            // LatitudeLongitude
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_Longitude);
            this.Controls.Add(this.m_Latitude);
            this.Controls.Add(this.m_LabelLongitude);
            this.Controls.Add(this.m_LabelLatitude);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.LightBlue;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "LatitudeLongitude";
            this.Size = new System.Drawing.Size(278, 62);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The size is fixed at the laid-out size taken in the constructor. Each resize is undone in
        /// LatitudeLongitude_SizeChanged.
        /// </summary>
        private Size m_InitialSize = new Size();
        public LatitudeLongitude()
        {
            InitializeComponent();
            // Read after layout so the size reflects the laid-out children rather than the
            // designer Size.
            m_InitialSize = PreferredSize;

            DoubleBuffered = true;

            // Subscribed only after m_InitialSize is taken, because before that it is 0 by 0 and
            // any SizeChanged would shrink the control to nothing.
            SizeChanged += new EventHandler(LatitudeLongitude_SizeChanged);

            // The child fields are null until InitializeComponent runs, so subscribing earlier
            // would throw.
            m_Latitude.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_Latitude_UnitAwareControlChangeEvent);
            m_Longitude.UnitAwareControlChangeEvent += new UnitAwareControlChangeDelegate(m_Longitude_UnitAwareControlChangeEvent);
        }

        /// <summary>
        /// Identical to the latitude handler, so listeners receive the same event whichever
        /// coordinate changed.
        /// </summary>
        void m_Longitude_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {
            // raise the event if there is one.
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent.Invoke(this, value);
            }
        }

        void m_Latitude_UnitAwareControlChangeEvent(object sender, UnitAwareControlChangeEventArgs value)
        {

            // raise the event if there is one.
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent.Invoke(this, value);
            }
        }

    

        // this gives the control an infinite lifetime under remoting
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// With BoundsSpecified.Size only width and height are applied, and the 0, 0 location is
        /// ignored.
        /// </summary>
        void LatitudeLongitude_SizeChanged(object sender, EventArgs e)
        {
            // SetBounds raises SizeChanged again, but the second call sets the same size, so it
            // stops there.
            SetBounds(0, 0, m_InitialSize.Width, m_InitialSize.Height, BoundsSpecified.Size);
        }

        /// <summary>
        /// Forwards straight to the longitude child, where NaN is the initial "no value" state.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public double DecimalLongitude
        {
            get
            {
                return m_Longitude.DecimalDegrees;
            }
            set
            {
                m_Longitude.DecimalDegrees = value;
            }
        }

        [Browsable(true)]
        [Category("Behavior")]
        public double DecimalLatitude
        {
            get
            {
                return m_Latitude.DecimalDegrees;
            }
            set
            {
                m_Latitude.DecimalDegrees = value;
            }
        }

        [Browsable(true)]
        [Category("Behavior")]
        public bool ReadOnly
        {
            get
            {
                // Reports only the longitude child. The setter keeps both children equal.
                return m_Longitude.ReadOnly;

            }
            set
            {
                m_Longitude.ReadOnly = value;
                m_Latitude.ReadOnly = value;
            }
        }

        /// <summary>
        /// True only when both coordinates are valid, so one invalid child makes the pair invalid.
        /// </summary>
        public bool Valid
        {
            get { return m_Longitude.Valid && m_Latitude.Valid; }
            set
            {
                // This passes on the child's Valid setter rules, so it may not make a child valid.
                m_Longitude.Valid = value;
                m_Latitude.Valid = value;

            }
        }
        public void FakeQuietUserTextEntry(string value)
        {

        }
        public bool UserModified
        {
            // Reports true if either child was edited. The setter hands the whole Controls
            // collection to Helpers, which also holds the two labels.
            get { return m_Latitude.UserModified || m_Longitude.UserModified; }
            set { Helpers.Set_UserModified_ForChildren(this.Controls, value); }
        }
        public bool HighlightOnUserModify
        {
            get
            {
                // The getters read the latitude child. The setters keep both children the same.
                return m_Latitude.HighlightOnUserModify;
            }
            set
            {
                m_Latitude.HighlightOnUserModify = value;
                m_Longitude.HighlightOnUserModify = value;
            }
        }

        public Color HighlightForeColor
        {
            get
            {
                return m_Latitude.HighlightForeColor;
            }
            set
            {
                m_Latitude.HighlightForeColor = value;
                m_Longitude.HighlightForeColor = value;
            }
        }

        public Color HighlightBackColor
        {
            get
            {
                return m_Latitude.HighlightBackColor;
            }
            set
            {
                m_Latitude.HighlightBackColor = value;
                m_Longitude.HighlightBackColor = value;
            }
        }
        /// <summary>
        /// Raises the event directly with this control as sender, without involving either child.
        /// </summary>
        public void FireUACChangeEvent(UnitAwareControlChangeEventArgs value)
        {
            if (UnitAwareControlChangeEvent != null)
            {
                UnitAwareControlChangeEvent.Invoke(this, value);
            }
        }
        /// <summary>
        /// Undo is applied to each child through Helpers, so each child restores its own last
        /// accepted value.
        /// </summary>
        public void UndoModification()
        {
            Helpers.UndoModification_ForChildren(this.Controls);
        }
    }
}
