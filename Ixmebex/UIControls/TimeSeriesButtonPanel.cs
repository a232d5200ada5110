/*
 * Provides the button column beside a time series graph, plus IntervalInfo and MajorMinorGap,
 * which pair a time span and date format with the marker gaps allowed for it.
 * TimeSeriesButtonPanel holds a frame-of-reference combo, an Add New Y Axis button, and a
 * DistributePanel that PopulateButtons refills with one TimeSeriesButtonGroup per Y axis of the
 * active graph. CanAddTimeSeriesChannel is the single test behind both enabling the add buttons
 * and acting on them. Removal goes through a RemoveChannelForm popup whose close event does the
 * work.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Iocomp.Classes;
using Ixmebex.UID;
using Ixmebex.UIControls;
using Ixmebex.IntelligentCombos;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Stores info about the range of the timespan and the set of possible intervals to use for markers
    /// Use by the graph control to dynamically change gap markers based on current timespan
    /// </summary>
    public class IntervalInfo
    {
        /// <summary>
        /// Stores the timespan, the date/time format and the intervals available for it
        /// </summary>
        /// <param name="spanSecs"></param>
        /// <param name="dateTimeFormat"></param>
        /// <param name="intervals"></param>
        public IntervalInfo(int spanSecs, string dateTimeFormat, MajorMinorGap[] intervals)
        {
            // For example, TimeSpanSeconds 60 with a MajorMinorGap(10000, 1000) entry gives a major marker
            // every 10 s and a minor marker every 1 s.
            TimeSpanSeconds = spanSecs;
            DateTimeFormat = dateTimeFormat;
            AvailableIntervals = intervals;
        }

        public int TimeSpanSeconds { get; set; }

        public string DateTimeFormat { get; set; }

        public MajorMinorGap[] AvailableIntervals { get; set; }
    }

    /// <summary>
    /// The constructor takes major then minor, so MajorMinorGap(60000, 10000) means a major marker
    /// every minute and a minor one every 10 s.
    /// </summary>
    public class MajorMinorGap
    {
        /// <summary>
        /// Stores the major and minor gap (in milliseconds) between adjacent markers
        /// </summary>
        /// <param name="majorGap"></param>
        /// <param name="minorGap"></param>
        public MajorMinorGap(int majorGap, int minorGap)
        {
            MajorGap = majorGap;
            MinorGap = minorGap;
        }

        public int MajorGap { get; set; }

        public int MinorGap { get; set; }
    }

    /// <summary>
    /// Panel of buttons used to add and remove channels on the Y axes of a time series graph
    /// </summary>
    public class TimeSeriesButtonPanel : UserControl
    {
        #region Private Member Variables

        private const int ButtonWidth = 80;
        private const int ButtonHeight = 42;

        private IContainer components;
        private SimpleButton m_AddToNewYAxisButton;
        private FrameOfReferenceCombo m_FrameOfReferenceCombo;
        private ToolTip m_ToolTip;
        private DistributePanel m_DistributePanel;
        /// <summary>
        /// Stored by Subscribe and passed on to the combo.
        /// </summary>
        private IUISubscriptionProxy m_IUISubscriptionProxy;
        /// <summary>
        /// Shows RemoveChannelForm next to a remove button; its PopupClosed event applies the
        /// choice.
        /// </summary>
        private PopupWindowHelper m_PopupHelper;

        #endregion Private Member Variables

        #region Public Properties

        /// <summary>
        /// Must be set before the Load event for node selection to be tracked. It must also be set
        /// before any graph callback or add click, since those read it without a null check.
        /// </summary>
        [Browsable(false)]
        public JobTreeView JobTree { get; set; }

        /// <summary>
        /// Source of ActiveGraph, read on every rebuild and click without a null check, so it must
        /// be set first.
        /// </summary>
        [Browsable(false)]
        public GraphContainerWithSlider GraphContainerWithSlider { get; set; }

        [Browsable(false)]
        public FrameOfReferenceCombo FrameOfReferenceCombo
        {
            get { return m_FrameOfReferenceCombo; }
        }

        #endregion Public Properties

        #region Class Constructors and Destructors

        /// <summary>
        /// Standard constructor
        /// </summary>
        public TimeSeriesButtonPanel()
        {
            InitializeComponent();

            // Stays disabled until a node selection, combo click or graph callback finds that
            // CanAddTimeSeriesChannel passes.
            m_AddToNewYAxisButton.Enabled = false;

            m_PopupHelper = new PopupWindowHelper();
            m_PopupHelper.PopupClosed += new PopupClosedEventHandler(m_PopupHelper_PopupClosed);
            m_PopupHelper.PopupCancel += new PopupCancelEventHandler(m_PopupHelper_PopupCancel);

            // A combo click can set or clear the selected frame, which decides whether Position
            // and Velocity nodes may be added, so the add buttons are rechecked.
            m_FrameOfReferenceCombo.Click += new MenuCombo.FrameOfReferenceChangedDelegate(m_FrameOfReferenceCombo_Click);
        }

        /// <summary>
        /// Clean up resources in use
        /// </summary>
        /// <param name="disposing">True to dispose of manage resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Class Constructors and Destructors

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSeriesButtonPanel));
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_AddToNewYAxisButton = new SimpleButton();
            this.m_FrameOfReferenceCombo = new FrameOfReferenceCombo();
            this.m_DistributePanel = new DistributePanel();
            this.SuspendLayout();
            // 
            // m_ToolTip
            // 
            this.m_ToolTip.AutomaticDelay = 100;
            this.m_ToolTip.AutoPopDelay = 3000;
            this.m_ToolTip.InitialDelay = 100;
            this.m_ToolTip.ReshowDelay = 20;
            this.m_ToolTip.ShowAlways = true;
            // 
            // m_AddToNewYAxisButton
            // 
            this.m_AddToNewYAxisButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AddToNewYAxisButton.BackColor = System.Drawing.Color.Transparent;
            this.m_AddToNewYAxisButton.BorderWidth = 2;
            this.m_AddToNewYAxisButton.ButtonNormalBorderColour = System.Drawing.Color.SteelBlue;
            this.m_AddToNewYAxisButton.ButtonPressedBorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(170)))), ((int)(((byte)(0)))));
            this.m_AddToNewYAxisButton.Checked = false;
            this.m_AddToNewYAxisButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_AddToNewYAxisButton.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_AddToNewYAxisButton.HideImageWhenDisabled = false;
            this.m_AddToNewYAxisButton.HorizontalImageOverlapWithText = 1;
            this.m_AddToNewYAxisButton.Image = ((System.Drawing.Image)(resources.GetObject("m_AddToNewYAxisButton.Image")));
            this.m_AddToNewYAxisButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_AddToNewYAxisButton.InsideBorderMargin = 2;
            this.m_AddToNewYAxisButton.Label = "Add New Y Axis";
            this.m_AddToNewYAxisButton.Location = new System.Drawing.Point(3, 309);
            this.m_AddToNewYAxisButton.Margin = new System.Windows.Forms.Padding(1);
            this.m_AddToNewYAxisButton.Name = "m_AddToNewYAxisButton";
            this.m_AddToNewYAxisButton.PressShift = 2;
            this.m_AddToNewYAxisButton.Size = new System.Drawing.Size(124, 40);
            this.m_AddToNewYAxisButton.TabIndex = 0;
            this.m_AddToNewYAxisButton.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_AddToNewYAxisButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_AddToNewYAxisButton.Toggle = false;
            this.m_ToolTip.SetToolTip(this.m_AddToNewYAxisButton, "Add Channel to New YAxis");
            this.m_AddToNewYAxisButton.UseButtonPressedBorderColour = true;
            this.m_AddToNewYAxisButton.VerticalTextShift = 0;
            this.m_AddToNewYAxisButton.Click += new SimpleButton.SimpleButtonDelegate(this.AddToNewYAxisButton_Click);
            // 
            // m_FrameOfReferenceCombo
            // 
            this.m_FrameOfReferenceCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_FrameOfReferenceCombo.BackColor = System.Drawing.Color.Black;
            this.m_FrameOfReferenceCombo.BorderWidth = 2;
            this.m_FrameOfReferenceCombo.ButtonNormalBorderColour = System.Drawing.Color.SteelBlue;
            this.m_FrameOfReferenceCombo.ComboSize = ComboSize.Small;
            this.m_FrameOfReferenceCombo.Location = new System.Drawing.Point(3, 5);
            this.m_FrameOfReferenceCombo.Name = "m_FrameOfReferenceCombo";
            this.m_FrameOfReferenceCombo.SelectedItemUID = null;
            this.m_FrameOfReferenceCombo.Size = new System.Drawing.Size(121, 29);
            this.m_FrameOfReferenceCombo.TabIndex = 3;
            this.m_ToolTip.SetToolTip(this.m_FrameOfReferenceCombo, "Frame of reference");
            // 
            // m_DistributePanel
            // 
            this.m_DistributePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DistributePanel.FlowDirection = System.Windows.Forms.FlowDirection.BottomUp;
            this.m_DistributePanel.Location = new System.Drawing.Point(0, 41);
            this.m_DistributePanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.m_DistributePanel.Name = "m_DistributePanel";
            this.m_DistributePanel.Size = new System.Drawing.Size(127, 264);
            this.m_DistributePanel.TabIndex = 4;
            // 
            // TimeSeriesButtonPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_DistributePanel);
            this.Controls.Add(this.m_FrameOfReferenceCombo);
            this.Controls.Add(this.m_AddToNewYAxisButton);
            this.Name = "TimeSeriesButtonPanel";
            this.Size = new System.Drawing.Size(127, 350);
            this.Load += new System.EventHandler(this.TimeSeriesButtonPanel_Load);
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code

        /// <summary>
        /// Lifetime of control must be infinite over remoting channel
        /// This is called by the remoting service when a new remoted
        /// object is created
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region Component Callback Event Handlers

        /// <summary>
        /// The combo then loads and tracks the positioning tree itself.
        /// </summary>
        public void Subscribe(IUISubscriptionProxy iSP)
        {
            m_IUISubscriptionProxy = iSP;
            m_FrameOfReferenceCombo.Subscribe(m_IUISubscriptionProxy);
        }

        public void UnSubscribe()
        {
            m_FrameOfReferenceCombo.UnSubscribe();
        }

        /// <summary>
        /// Rebuilds the axis buttons first and only then reapplies the enabled state, so the newly
        /// created groups receive it. The graph UID is not used.
        /// </summary>
        public void OnGraphAdded(DataObjectUID graphUID)
        {
            PopulateButtons();
            JobTreeNode selectedNode = JobTree.SelectedJobTreeNode;
            JobTree_NodeSelectedEventHandler(selectedNode);
        }

        /// <summary>
        /// Same rebuild and refresh as OnGraphAdded.
        /// </summary>
        public void OnGraphRemoved(DataObjectUID graphUID)
        {
            PopulateButtons();
            JobTreeNode selectedNode = JobTree.SelectedJobTreeNode;
            JobTree_NodeSelectedEventHandler(selectedNode);
        }

        public void OnGraphSelected(DataObjectUID graphUID)
        {
            PopulateButtons();
            JobTreeNode selectedNode = JobTree.SelectedJobTreeNode;
            JobTree_NodeSelectedEventHandler(selectedNode);
        }

        public void SaveXML(ref System.Xml.XmlDocument doc, ref System.Xml.XmlElement formElement)
        {

        }

        /// <summary>
        /// The element's content is not read; any non-null element just triggers a rebuild.
        /// </summary>
        public void LoadXML(System.Xml.XmlElement formElement)
        {
            if (formElement == null)
            {
                return;
            }

            PopulateButtons();
        }

        #endregion Component Callback Event Handlers

        #region Private Event Handlers

        /// <summary>
        /// Wiring happens only here, so a JobTree assigned after Load is never listened to.
        /// </summary>
        private void TimeSeriesButtonPanel_Load(object sender, EventArgs e)
        {
            if (JobTree != null)
            {
                JobTree.NodeSelectedEvent += new JobTreeView.NodeChangedHandler(JobTree_NodeSelectedEventHandler);
            }
        }

        /// <summary>
        /// The node argument is not used; CanAddTimeSeriesChannel reads the selection from JobTree.
        /// </summary>
        private void JobTree_NodeSelectedEventHandler(JobTreeNode node)
        {
            Graph activeGraph;
            ObservationUIDNode obsUIDNode;

            if (CanAddTimeSeriesChannel(out activeGraph, out obsUIDNode))
            {
                SetAddToButtonStates(true);
            }
            else
            {
                SetAddToButtonStates(false);
            }
        }

        private void m_FrameOfReferenceCombo_Click(ReferenceFrameUID uid)
        {
            Graph activeGraph;
            ObservationUIDNode obsUIDNode;

            if (CanAddTimeSeriesChannel(out activeGraph, out obsUIDNode))
            {
                SetAddToButtonStates(true);
            }
            else
            {
                SetAddToButtonStates(false);
            }
        }

        /// <summary>
        /// Only Position and Velocity observations carry the combo's frame; other types are sent
        /// with a null frame. The buttons are rebuilt afterwards because the graph now has an extra
        /// axis that needs its own group.
        /// </summary>
        private void AddToNewYAxisButton_Click(object sender, EventArgs e)
        {
            Graph activeGraph;
            ObservationUIDNode obsUIDNode;

            if (CanAddTimeSeriesChannel(out activeGraph, out obsUIDNode))
            {
                ReferenceFrameUID rfUID = null;

                if (obsUIDNode.ObservationType == EObservationType.Position || obsUIDNode.ObservationType == EObservationType.Velocity)
                {
                    rfUID = m_FrameOfReferenceCombo.SelectedItemUID;
                }

                ObservationSubscriptionSource source = new ObservationSubscriptionSource(obsUIDNode.SourceUID, obsUIDNode.ObservationType, obsUIDNode.ObservationSubType, rfUID);
                activeGraph.AddTimeChannelToNewStackingYAxis(source);

                PopulateButtons();
            }
        }

        /// <summary>
        /// Builds the source the same way as the new-axis button but adds to the clicked group's
        /// axis. The sender's Tag must hold its TimeSeriesButtonGroup. No rebuild follows, since no
        /// axis is added.
        /// </summary>
        private void AddChannelButton_Click(object sender, EventArgs e)
        {
            Graph activeGraph;
            ObservationUIDNode obsUIDNode;

            if (CanAddTimeSeriesChannel(out activeGraph, out obsUIDNode))
            {
                ReferenceFrameUID rfUID = null;

                if (obsUIDNode.ObservationType == EObservationType.Position || obsUIDNode.ObservationType == EObservationType.Velocity)
                {
                    rfUID = m_FrameOfReferenceCombo.SelectedItemUID;
                }

                ObservationSubscriptionSource source = new ObservationSubscriptionSource(obsUIDNode.SourceUID, obsUIDNode.ObservationType, obsUIDNode.ObservationSubType, rfUID);

                SimpleButton button = sender as SimpleButton;
                TimeSeriesButtonGroup buttonGroup = button.Tag as TimeSeriesButtonGroup;
                activeGraph.AddTimeChannelToExistingYAxis(source, buttonGroup.YAxisName);
            }
        }

        /// <summary>
        /// Opens the popup for the clicked group's axis with that axis's observations; PopupClosed
        /// does the removal.
        /// </summary>
        private void RemoveChannelButton_Click(object sender, EventArgs e)
        {
            Graph activeGraph = this.GraphContainerWithSlider.ActiveGraph;
            if (activeGraph == null)
            {
                return;
            }

            SimpleButton button = sender as SimpleButton;
            TimeSeriesButtonGroup buttonGroup = button.Tag as TimeSeriesButtonGroup;

            RemoveChannelForm removeForm = new RemoveChannelForm();
            Size formSize = removeForm.ClientSize;

            Point location = buttonGroup.RemoveChannelButton.PointToScreen(new Point(0, 0));
            location.Y += buttonGroup.RemoveChannelButton.Height;

            // Only the first screen containing the popup's default top-left point is checked; if
            // none does, the position is kept.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Bounds.Contains(location))
                {
                    // show the popup above the button if it would run off the bottom of the screen
                    int popupBottom = location.Y + formSize.Height + 10;
                    // For example, a button 40 high with its top at 960 gives Y = 1000. A 200-high
                    // form would reach 1000 + 200 + 10 = 1210, past a working area ending at 1080,
                    // so Y becomes 1000 - 40 - 200 = 760 and the form ends at the button's top.
                    if (popupBottom > screen.WorkingArea.Bottom)
                    {
                        location.Y -= buttonGroup.RemoveChannelButton.Height;
                        location.Y -= formSize.Height;
                    }
                    break;
                }
            }

            removeForm.YAxisName = buttonGroup.YAxisName;
            removeForm.GraphObservationsForThisYAxis = activeGraph.GetGraphObservationsForYAxis(buttonGroup.YAxisName);

            m_PopupHelper.ShowPopup(this, removeForm, location);
        }

        /// <summary>
        /// A GraphObservation is removed on its own, with a rebuild only if RemoveChannel returns
        /// true. A string is passed to RemoveAllChannels and always causes a rebuild, and no
        /// selection does nothing.
        /// </summary>
        private void m_PopupHelper_PopupClosed(object sender, PopupClosedEventArgs e)
        {
            Graph activeGraph = this.GraphContainerWithSlider.ActiveGraph;
            if (activeGraph == null)
            {
                return;
            }

            RemoveChannelForm removeForm = e.Popup as RemoveChannelForm;

            if (removeForm.SelectedItem != null)
            {
                if (removeForm.SelectedItem is GraphObservation)
                {
                    if (activeGraph.RemoveChannel(removeForm.SelectedItem as GraphObservation))
                    {
                        PopulateButtons();
                    }
                }
                else if (removeForm.SelectedItem is string)
                {
                    activeGraph.RemoveAllChannels(removeForm.SelectedItem as string);
                    PopulateButtons();
                }
            }
        }

        private void m_PopupHelper_PopupCancel(object sender, PopupCancelEventArgs e)
        {

        }

        #endregion Private Event Handlers

        #region Private Helper Methods

        /// <summary>
        /// The loop casts each child of m_DistributePanel to TimeSeriesButtonGroup, so the panel
        /// must hold only groups added by PopulateButtons.
        /// </summary>
        private void SetAddToButtonStates(bool state)
        {
            m_AddToNewYAxisButton.Enabled = state;

            foreach (TimeSeriesButtonGroup buttonGroup in m_DistributePanel.Controls)
            {
                buttonGroup.AddChannelButton.Enabled = state;
            }
        }

        /// <summary>
        /// Checks in order for an active graph, a time series graph, a selected node, a node whose
        /// BaseUIDNode is an ObservationUIDNode and, for Position or Velocity, a selected frame.
        /// activeGraph can be set even when false is returned, so callers use the out values only
        /// after true.
        /// </summary>
        private bool CanAddTimeSeriesChannel(out Graph activeGraph, out ObservationUIDNode obsUIDNode)
        {
            activeGraph = null;
            obsUIDNode = null;

            activeGraph = this.GraphContainerWithSlider.ActiveGraph;
            if (activeGraph == null)
            {
                return false;
            }

            if (!activeGraph.IsTimeSeries)
            {
                return false;
            }

            JobTreeNode selectedNode = JobTree.SelectedJobTreeNode;
            if (selectedNode == null)
            {
                return false;
            }

            obsUIDNode = selectedNode.BaseUIDNode as ObservationUIDNode;
            if (obsUIDNode == null)
            {
                return false;
            }

            // these observation types need a frame of reference
            if (obsUIDNode.ObservationType == EObservationType.Velocity || obsUIDNode.ObservationType == EObservationType.Position)
            {
                if (m_FrameOfReferenceCombo.SelectedItemUID == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// One group per entry of the active graph's YAxes, each with its add and remove handlers
        /// wired. With no active graph the panel is left empty.
        /// </summary>
        private void PopulateButtons()
        {
            // Copied out and cleared before disposal, since disposing a control removes it from
            // its parent's Controls collection and would change the collection while it is being
            // looped over.
            Control[] oldGroups = new Control[m_DistributePanel.Controls.Count];
            m_DistributePanel.Controls.CopyTo(oldGroups, 0);
            m_DistributePanel.Controls.Clear();
            foreach (Control oldGroup in oldGroups)
            {
                oldGroup.Dispose();
            }

            Graph activeGraph = this.GraphContainerWithSlider.ActiveGraph;
            if (activeGraph != null)
            {
                foreach (PlotYAxis yAxis in activeGraph.YAxes)
                {
                    TimeSeriesButtonGroup buttonGroup = new TimeSeriesButtonGroup();
                    buttonGroup.YAxisName = yAxis.Name;
                    buttonGroup.AddChannelButton.Click += new SimpleButton.SimpleButtonDelegate(AddChannelButton_Click);
                    buttonGroup.RemoveChannelButton.Click += new SimpleButton.SimpleButtonDelegate(RemoveChannelButton_Click);
                    m_DistributePanel.Controls.Add(buttonGroup);
                }
            }
        }

        #endregion Private Helper Methods
    }
}
