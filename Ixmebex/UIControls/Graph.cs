/*
 * A user control that plots live observation values against a shared time X-axis, with each
 * observation drawn as a trace on its own vertically stacked Y-axis or on an existing one.
 * Subscribe stores the proxy that the Add methods use to subscribe; ObservationsHandler then
 * receives values, moves to the UI thread and appends each value to the channel paired with its
 * source in m_ChannelAssignment. SaveXML and LoadXML store and rebuild axes, channels, pairings
 * and toggle states; LoadXML does not subscribe, so Subscribe must follow it. Printing joins the
 * clipboard viewer chain, sends Alt+PrintScreen, and when the clipboard changes turns the captured
 * window bitmap into an inverted greyscale page for the print or preview dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Xml;
using Iocomp.Instrumentation.Plotting;
using Iocomp.Classes;
using Iocomp.Types;

using Ixmebex.Helpers;
using Ixmebex.UID;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// The UI graph control
    /// </summary>
    public partial class Graph : UserControl
    {
        #region Private fields
        /// <summary>
        /// Maximum delivery rate passed with every observation subscription, so each source sends
        /// this graph at most this many updates per second.
        /// </summary>
        private double m_dMaxObservationDataRateHertz = 50;
        private DataObjectUID m_UID = new DataObjectUID();
        private String m_Name = String.Empty;
        /// <summary>
        /// Number of points each channel keeps; pushed to all channels and observations whenever
        /// RingBufferSize is set.
        /// </summary>
        private int m_RingBufferSize = 86400;
        /// <summary>
        /// Pairs each observation with the plot channel that draws it. The keys drive
        /// subscriptions, removal and saving, and each key's channel name is what LoadXML uses to
        /// restore the pairing.
        /// </summary>
        private Dictionary<GraphObservation, PlotChannelBase> m_ChannelAssignment = new Dictionary<GraphObservation, PlotChannelBase>();
        private GraphType m_GraphType ;
        /// <summary>
        /// Set by the Pause and Zoom Selection buttons and cleared by Resume. AddXY and the toolbar
        /// handler turn X-axis tracking back on after every point or click unless this is set.
        /// </summary>
        private bool m_bExplicitlyPaused = false;
        private PrintDocument m_PrintDocument = new PrintDocument();
        /// <summary>
        /// Stays null until Subscribe; AddTimeChannelToNewStackingYAxis silently does nothing while
        /// it is null.
        /// </summary>
        private IUISubscriptionProxy m_IUISubscriptionProxy = null;
        private Font m_FntBold = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);  // Print
        private Font m_FntRegular = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);  // Print
        /// <summary>
        /// Last bitmap read from the clipboard, already converted to inverted greyscale; PrintPage
        /// draws it. The previous one is disposed before each replacement.
        /// </summary>
        private Bitmap m_UserControlBitmap = null;  // Print
        /// <summary>
        /// Marks that a print was asked for, so the next clipboard change opens a print dialog
        /// instead of only storing the image.
        /// </summary>
        private bool m_bRequestedScreenDump = false;    // Print
        /// <summary>
        /// Window that follows this one in the clipboard viewer chain; clipboard messages are
        /// forwarded to it, and Dispose hands it back when leaving the chain.
        /// </summary>
        private IntPtr nextClipboardViewer;
        /// <summary>
        /// Chooses whether a requested print opens the printer selection dialog or print preview.
        /// </summary>
        private ePrintAction m_ePrintAction = ePrintAction.SelectPrinter;   // Print
        #endregion

        #region Public fields
        /// <summary>
        /// Lower bound of the logarithmic slider mapping: slider position 0 maps to 10 seconds.
        /// </summary>
        private static double MinTimeSpan = 10; // seconds
        /// <summary>
        /// Upper bound of the slider mapping: position 1 maps to 604800 seconds, seven days.
        /// </summary>
        private static double MaxTimeSpan = TimeSpan.FromDays(7).TotalSeconds;  // seconds

        // Delegate for custom toolbar buttons
        public delegate void CustomToolBarButtonClickDelegate(string buttonName, bool bPushed);
        /// <summary>
        /// Raised after every toolbar click, including the built-in buttons, with the button name
        /// and its pushed state.
        /// </summary>
        public event CustomToolBarButtonClickDelegate CustomToolBarButtonClick;

        /// <summary>
        /// Dialog a requested print opens once the screen capture reaches the clipboard.
        /// </summary>
        public enum ePrintAction
        {
            /// <summary>
            /// Shows the printer dialog and prints only when the user confirms.
            /// </summary>
            SelectPrinter = 0,
            /// <summary>
            /// Shows a maximised preview of the page instead.
            /// </summary>
            PrintPreview,
        }
        #endregion

        #region Static fields
        /// <summary>
        /// Tick layouts for the time axis, ordered by span in seconds. Each entry holds a span, the
        /// date-time label format for that span, and major/minor gap pairs listed from the most
        /// major gaps to the fewest, always ending with one major gap. xAxis_BoundsChanged picks
        /// the entry nearest the current span and then the first pair that fits the axis width.
        /// </summary>
        private static IntervalInfo[] m_IntervalInfo = new IntervalInfo[]
        {
            new IntervalInfo(10, "HH:mm:ss.fff", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(5, 2), new MajorMinorGap(2, 5), new MajorMinorGap(1, 5) }),
            new IntervalInfo(20, "HH:mm:ss.fff", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(4, 5), new MajorMinorGap(2, 5), new MajorMinorGap(1, 4) }),
            new IntervalInfo(30, "HH:mm:ss.fff", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(6, 5), new MajorMinorGap(5, 6), new MajorMinorGap(3, 5), new MajorMinorGap(2, 3), new MajorMinorGap(1, 6) }),
            new IntervalInfo(60, "HH:mm:ss.fff", new MajorMinorGap[] { new MajorMinorGap(12, 1), new MajorMinorGap(6, 5), new MajorMinorGap(4, 3), new MajorMinorGap(3, 4), new MajorMinorGap(2, 6), new MajorMinorGap(1, 6) }),
            new IntervalInfo(120, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(12, 1), new MajorMinorGap(8, 3), new MajorMinorGap(4, 6), new MajorMinorGap(2, 4), new MajorMinorGap(1, 2) }),
            new IntervalInfo(300, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(5, 4), new MajorMinorGap(1, 5) }),
            new IntervalInfo(600, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(5, 2), new MajorMinorGap(2, 5), new MajorMinorGap(1, 5) }),
            new IntervalInfo(1200, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(4, 5), new MajorMinorGap(2, 5), new MajorMinorGap(1, 4) }),
            new IntervalInfo(1800, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(6, 5), new MajorMinorGap(5, 6), new MajorMinorGap(3, 5), new MajorMinorGap(2, 3), new MajorMinorGap(1, 6) }),
            new IntervalInfo(3600, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(12, 1), new MajorMinorGap(6, 5), new MajorMinorGap(4, 3), new MajorMinorGap(3, 4), new MajorMinorGap(2, 6), new MajorMinorGap(1, 6) }),
            new IntervalInfo(7200, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(12, 1), new MajorMinorGap(8, 3), new MajorMinorGap(4, 6), new MajorMinorGap(2, 4), new MajorMinorGap(1, 2) }),
            new IntervalInfo(18000, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(5, 4), new MajorMinorGap(1, 5) }),
            new IntervalInfo(36000, "HH:mm:ss", new MajorMinorGap[] { new MajorMinorGap(10, 1), new MajorMinorGap(5, 2), new MajorMinorGap(2, 5), new MajorMinorGap(1, 5) }),
            new IntervalInfo(86400, "dd/MM,HH:mm", new MajorMinorGap[] { new MajorMinorGap(12, 2), new MajorMinorGap(6, 4), new MajorMinorGap(4, 6), new MajorMinorGap(3, 8), new MajorMinorGap(2, 6), new MajorMinorGap(1, 4) }),
            new IntervalInfo(172800, "dd/MM,HH:mm", new MajorMinorGap[] { new MajorMinorGap(12, 4), new MajorMinorGap(8, 3), new MajorMinorGap(6, 8), new MajorMinorGap(4, 6), new MajorMinorGap(3, 4), new MajorMinorGap(2, 6), new MajorMinorGap(1, 6) }),
            new IntervalInfo(604800, "dd/MM,HH:mm", new MajorMinorGap[] { new MajorMinorGap(7, 2), new MajorMinorGap(1, 7) }),
        };


        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to create the Graph control
        /// </summary>
        public Graph()
        {
            // Must run first: it creates the plot, toolbar and buttons that every later step
            // reads.
            InitializeComponent();

            // The print document raises PrintPage when the print or preview dialog asks for a
            // page; the handler draws the stored clipboard bitmap.
            m_PrintDocument.PrintPage += new PrintPageEventHandler(m_PrintDocument_PrintPage);
            // Joining the clipboard chain here means WndProc will receive the clipboard-change
            // messages printing depends on. Any failure is only logged, and the control then works
            // without printing.
            try
            {
                // Empties the clipboard first so the next bitmap found in it comes from a capture
                // made after construction.
                System.Windows.Forms.Clipboard.Clear();
                // Reading Handle creates the window if it does not exist yet. The value returned
                // is the window that was first in the chain before this one and is kept so
                // messages can be passed on.
                nextClipboardViewer = (IntPtr)NativePrintSupport.SetClipboardViewer((int)this.Handle);
            }
            catch (Exception ex)
            {
                // Logged, not rethrown, so a clipboard failure never stops the control from being
                // built.
                WindowsEvent.Log(ex);
            }

            // Graph Fixed items
            this.Name = UID.GetHashCode().ToString();  // To ensure the generated preferences key is unique

            // Leaves the plot with no channels or Y-axes, so every axis and channel that follows
            // comes from AddStackingYAxis, CreateEmptyTimeChannel or LoadXML.
            m_Plot.Channels.Clear();
            m_Plot.YAxes.Clear();
           
            // Configure Data Cursor
            PlotDataCursorChannel dataCursorChannel = m_Plot.DataCursors[0] as PlotDataCursorChannel;
            // The designer-made cursor is assumed to be a PlotDataCursorChannel; the cast result
            // is used without a null check.
            dataCursorChannel.Style = PlotDataCursorMultipleStyle.Group;

            // Add default X-Axis
            AddXAxis();

            // Markers and grid start shown, and the helpers apply this to whatever axes and
            // channels exist now. Later channels and Y-axes copy the current state when they are
            // created.
            MarkersButton.Pushed = true;
            SetMarkersVisibility(MarkersButton.Pushed);

            GridButton.Pushed = true;
            SetGridLineVisibility(GridButton.Pushed);

            // Turn off legend initially
            LegendButton.Pushed = false;
            // Legend starts hidden, matching the unpushed Legend button.
            m_Plot.Legends[0].Visible = false;
        }

        #endregion

        #region Overridden methods
        /// <summary>
        /// For .NET remoting, a null lease means the object never expires while a remote caller
        /// holds it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // Null here means an unlimited lifetime.
            return null;
        }

        /// <summary>
        /// Get Hash code for the control
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Two graphs whose UIDs hash alike compare equal in hash-based collections; changing
            // UID afterwards changes this value.
            return UID.GetHashCode();
        }

        #endregion

        #region Events


        #endregion

        #region Public properties

        /// <summary>
        /// UID for graph
        /// </summary>
        public DataObjectUID UID { get { return m_UID; } set { m_UID = value; } }

        /// <summary>
        /// Human readble name for graph
        /// </summary>
        public String GraphName { get { return m_Name; } set { m_Name = value; } }

        /// <summary>
        /// Graph is time b ased
        /// </summary>
        public bool IsTimeSeries { get { return m_GraphType == GraphType.SideBySideTimeSeries || m_GraphType == GraphType.StackedTimeSeries; } }

        /// <summary>
        /// Graph tyep
        /// </summary>
        public GraphType GraphType { get { return m_GraphType; } }  

        /// <summary>
        /// Seconds to keep data in each channel
        /// </summary>
        public int RingBufferSize
        {
            // Seconds of data kept per channel, per the summary.
            get
            {
                return m_RingBufferSize;
            }
            // The new size applies at once to every existing channel and paired observation, not
            // only to channels made later.
            set
            {
                m_RingBufferSize = value;
                foreach (PlotChannelBase ch in m_Plot.Channels)
                {
                    ch.RingBufferCount = m_RingBufferSize;
                }
                foreach (GraphObservation go in m_ChannelAssignment.Keys)
                {
                    go.RingBufferSize = m_RingBufferSize;
                }
            }
        }

        /// <summary>
        /// The underlying plot
        /// </summary>
        public Plot Plot { get { return m_Plot; } }

        /// <summary>
        /// Channels present on graph
        /// Derived classes can use this to change the plot directly.
        /// </summary>
        public PlotChannelBaseCollection Channels { get { return m_Plot.Channels; } }

        /// <summary>
        /// X-Axes present on graph
        /// Derived classes can use this to change the plot directly.
        /// </summary>
        public PlotXAxisCollection XAxes { get { return m_Plot.XAxes; } }

        /// <summary>
        /// Y-Axes present on graph
        /// Derived classes can use this to change the plot directly.
        /// </summary>
        public PlotYAxisCollection YAxes { get { return m_Plot.YAxes; } }

        #endregion

        #region Private properties

        #endregion

        #region Public methods
        /// <summary>
        /// Linear scan for the entry whose span is closest to the given seconds. The strict
        /// less-than means a tie keeps the earlier, shorter entry: for 45 seconds both 30 and 60
        /// are 15 away, and the 30-second entry wins. Spans outside the table map to the end
        /// entries, for example 10 days maps to the 7-day entry.
        /// </summary>
        public static IntervalInfo GetNearestIntervalInfo(double currentTimeSpanSeconds)
        {
            IntervalInfo ii = null;
            double minDistance = double.MaxValue;

            for (int i = 0; i < m_IntervalInfo.Length; i++)
            {
                IntervalInfo candidate = m_IntervalInfo[i];
                double span = candidate.TimeSpanSeconds;
                double distance = Math.Abs(span - currentTimeSpanSeconds);

                if (distance < minDistance)
                {
                    // new min.
                    ii = candidate;
                    minDistance = distance;
                }
            }

            return ii;
        }

        /// <summary>
        /// Get nice string for a timespan
        /// </summary>
        /// <param name="timeSpanSeconds">Duration in seconds</param>
        /// <returns>Var text</returns>
        public static String GetTimeSpanString(double timeSpanSeconds)
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(timeSpanSeconds);
            String txt = string.Empty;

            if (timeSpan.Days > 0)
                txt += timeSpan.Days + " Days ";

            if (timeSpan.Hours > 0)
                txt += timeSpan.Hours + " Hrs ";

            if (timeSpan.Minutes > 0)
                txt += timeSpan.Minutes + " Min ";

            if (timeSpan.Seconds > 0)
                txt += timeSpan.Seconds + " Sec ";

            return txt.Trim();
        }

        /// <summary>
        /// Maps a slider position in 0..1 onto a logarithmic time scale between MinTimeSpan and
        /// MaxTimeSpan. With 10 and 604800 seconds the ratio is 60480, a works out to 10, and b is
        /// log10(60480), about 4.78. So position 0 gives 10 s, position 1 gives 604800 s, and
        /// position 0.5 gives 10 × √60480, about 2459 s. Positions outside 0..1 are not clamped
        /// here.
        /// </summary>
        public static double ConvertNormalizedSliderPositionToTimeSpanSeconds(double dSliderPos)
        {
            double y0 = 0;
            double y1 = 1;

            double maxMinRatio = MaxTimeSpan / MinTimeSpan;
            double yR = (y1 - y0);
            double a = MaxTimeSpan / Math.Pow(maxMinRatio, y1 / yR);
            double b = Math.Log10(maxMinRatio) / yR;
            return a * Math.Pow(10, (b * dSliderPos));
        }

        /// <summary>
        /// Inverse of the slider mapping, sharing its a and b. For example 2459 seconds maps back
        /// to about 0.5. Results are clamped to 0..1, so spans under 10 s give 0, spans over seven
        /// days give 1, and zero gives negative infinity, which is clamped to 0.
        /// </summary>
        public static double ConvertTimeSpanSecondsToNormalizedSliderPosition(double dTimeSpanSeconds)
        {
            double y0 = 0;
            double y1 = 1;

            double maxMinRatio = MaxTimeSpan / MinTimeSpan;
            double yR = (y1 - y0);
            double a = MaxTimeSpan / Math.Pow(maxMinRatio, y1 / yR);
            double b = Math.Log10(maxMinRatio) / yR;
            double sliderPosn = Math.Log10(dTimeSpanSeconds / a) / b;
            if (sliderPosn < 0)
            {
                sliderPosn = 0;
            }
            else if (sliderPosn > 1)
            {
                sliderPosn = 1;
            }

            return sliderPosn;
        }

        /// <summary>
        /// Subscribe to linked observation(s)
        /// </summary>
        /// <param name="iSP"></param>
        public void Subscribe(IUISubscriptionProxy iSP)
        {
            m_IUISubscriptionProxy = iSP;
            foreach (GraphObservation go in m_ChannelAssignment.Keys)
            {                
                m_IUISubscriptionProxy.SubscribeTo_Observation(new ObservationDataDelegate(ObservationsHandler), go.Source, m_dMaxObservationDataRateHertz);
            }
        }

        /// <summary>
        /// Undo subscription to linked observation(s)
        /// </summary>
        public void UnSubscribe()
        {
            RemoveAllChannels();            
        }

        /// <summary>
        /// Save configuration to XML file
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="graphElement"></param>
        public void SaveXML(ref XmlDocument doc, ref XmlElement graphElement)
        {
            if (graphElement == null)
                return;

            BaseUID.SaveUIDToXML(ref doc, ref graphElement, "UID", this.UID);
            XMLHelper.SaveAttribute(ref doc, ref graphElement, "Name", GraphName);
            XMLHelper.SaveEnumAttribute(ref doc, ref graphElement, "Type", GraphType);
            XMLHelper.SaveAttribute(ref doc, ref graphElement, "RingBufferSize", RingBufferSize);

            // Y-axes are written with their dock values, though LoadXML's restacking recomputes
            // all but the last axis.
            XmlElement yAxesEle = doc.CreateElement("YAxes");
            graphElement.AppendChild(yAxesEle);
            foreach (PlotYAxis a in m_Plot.YAxes)
            {
                XmlElement yAxisEle = doc.CreateElement("YAxis");
                yAxesEle.AppendChild(yAxisEle);
                XMLHelper.SaveAttribute(ref doc, ref yAxisEle, "Name", a.Name);
                XMLHelper.SaveAttribute(ref doc, ref yAxisEle, "Title", a.Title.Text);
                XMLHelper.SaveAttribute(ref doc, ref yAxisEle, "Min", a.Min);
                XMLHelper.SaveAttribute(ref doc, ref yAxisEle, "Span", a.Span);
                XMLHelper.SaveAttribute(ref doc, ref yAxisEle, "DockOrder", a.DockOrder);
                XMLHelper.SaveAttribute(ref doc, ref yAxisEle, "DockMargin", a.DockMargin);
                XMLHelper.SaveAttribute(ref doc, ref yAxisEle, "DockPercentStart", a.DockPercentStart);
                XMLHelper.SaveAttribute(ref doc, ref yAxisEle, "DockPercentStop", a.DockPercentStop);
            }

            XmlElement xAxesEle = doc.CreateElement("XAxes");
            graphElement.AppendChild(xAxesEle);     // Only 1 x-axis at present
            {
                XmlElement xAxisEle = doc.CreateElement("XAxis");
                    xAxesEle.AppendChild(xAxisEle);
                    {
                        PlotXAxis a = m_Plot.XAxes[0];
                        XMLHelper.SaveAttribute(ref doc, ref xAxisEle, "Name", a.Name);
                        XMLHelper.SaveAttribute(ref doc, ref xAxisEle, "Title", a.Title.Text);
                        XMLHelper.SaveAttribute(ref doc, ref xAxisEle, "Min", a.Min);
                        XMLHelper.SaveAttribute(ref doc, ref xAxisEle, "Span", a.Span);
                    }   // End of x-axis

                XmlElement channelsEle = doc.CreateElement("Channels");
                graphElement.AppendChild(channelsEle);
                {
                    foreach (PlotChannelBase c in m_Plot.Channels)
                    {
                        XmlElement channelEle = doc.CreateElement("Channel");
                        channelsEle.AppendChild(channelEle);
                        XMLHelper.SaveAttribute(ref doc, ref channelEle, "Name", c.Name);
                        XMLHelper.SaveAttribute(ref doc, ref channelEle, "AssignedYAxisName", c.YAxisName);
                        XMLHelper.SaveAttribute(ref doc, ref channelEle, "Title", c.TitleText);
                        XMLHelper.SaveColor(ref doc, ref channelEle, "Color", c.Color);
                    }
                }   // End of channels

                // Each observation records its channel's name, which is how LoadXML finds the
                // channel again after both are rebuilt.
                XmlElement gObservationsEle = doc.CreateElement("GraphObservations");
                graphElement.AppendChild(gObservationsEle);
                {
                    foreach (GraphObservation go in m_ChannelAssignment.Keys)
                    {
                        XmlElement gObservationEle = doc.CreateElement("GraphObservation");
                        gObservationsEle.AppendChild(gObservationEle);
                        XMLHelper.SaveAttribute(ref doc, ref gObservationEle, "AssignedChannelName", m_ChannelAssignment[go].Name);
                        go.SaveXML(ref doc, ref gObservationEle);
                    }
                }   // End of observations

                // Every toolbar button is saved, separators and one-shot buttons included;
                // SetButtonStates decides which ones matter on load.
                XmlElement toolbarButtonsEle = doc.CreateElement("ToolbarButtons");
                graphElement.AppendChild(toolbarButtonsEle);
                {
                    List<ButtonState> toolBarButtons = GetButtonStates();

                    foreach (ButtonState btn in toolBarButtons)
                    {
                        XmlElement buttonEle = doc.CreateElement("Button");
                        toolbarButtonsEle.AppendChild(buttonEle);
                        XMLHelper.SaveAttribute(ref doc, ref buttonEle, "Name", btn.Name);
                        XMLHelper.SaveAttribute(ref doc, ref buttonEle, "Pushed", btn.Pushed);
                    }
                }   // End of toolbar buttons
            }
        }

        /// <summary>
        /// Load configuration from XML file
        /// Must be called before control is actively used
        /// </summary>
        /// <param name="graphElement"></param>
        public void LoadXML(XmlElement graphElement)
        {
            if (graphElement == null)
                return;

            this.UID = BaseUID.LoadUIDFromXML(graphElement, "UID") as DataObjectUID;
            GraphName = XMLHelper.LoadAttribute(graphElement, "Name", string.Empty);

            // Only StackedTimeSeries changes the axis; for the other types m_GraphType is left as
            // it was, and IsTimeSeries follows from that.
            GraphType gType = XMLHelper.LoadEnumAttribute(graphElement, "Type", GraphType.StackedTimeSeries);

            switch (gType)
            {
                case GraphType.StackedTimeSeries:
                    SetXAxisTimeBased();
                    break;

                case GraphType.SideBySideTimeSeries:
                    break;

                case GraphType.TravelTime:
                    break;

                case GraphType.XYScatter:
                    break;
            }

            // The default here, 10000, differs from the field's starting value. Setting the
            // property also updates any channels already on the plot.
            RingBufferSize = XMLHelper.LoadAttribute(graphElement, "RingBufferSize", 10000);

            XmlElement xAxesEle = graphElement.SelectSingleNode("XAxes") as XmlElement;
            XmlElement xAxisEle = xAxesEle.SelectSingleNode("XAxis") as XmlElement;
            {
                // Assumes the X-axis made in the constructor exists at index 0; only its name,
                // title, min and span are restored.
                PlotXAxis a = m_Plot.XAxes[0];
                a.Name = XMLHelper.LoadAttribute(xAxisEle, "Name", string.Empty);
                a.Title.Text = XMLHelper.LoadAttribute(xAxisEle, "Title", string.Empty);
                a.Min = XMLHelper.LoadAttribute(xAxisEle, "Min", DateTime.UtcNow.ToOADate());
                a.Span = XMLHelper.LoadAttribute(xAxisEle, "Span", 0.16687737041719342);
            }

            XmlElement yAxesEle = graphElement.SelectSingleNode("YAxes") as XmlElement;
            foreach (XmlElement yAxisEle in yAxesEle.ChildNodes)
            {
                if (yAxisEle.Name == "YAxis")
                {
                    // Each created axis is added and all axes are restacked, so dock values loaded
                    // into an earlier axis are recomputed when the next axis is created; only the
                    // last axis keeps the values read here.
                    PlotYAxis a = CreateEmptyStackingYAxis();
                    a.Name = XMLHelper.LoadAttribute(yAxisEle, "Name", string.Empty);
                    a.Title.Text = XMLHelper.LoadAttribute(yAxisEle, "Title", string.Empty);
                    a.Min = XMLHelper.LoadAttribute(yAxisEle, "Min", 0d);
                    a.Span = XMLHelper.LoadAttribute(yAxisEle, "Span", 1d);
                    a.DockOrder = XMLHelper.LoadAttribute(yAxisEle, "DockOrder", 0);
                    a.DockMargin = XMLHelper.LoadAttribute(yAxisEle, "DockMargin", 0);
                    a.DockPercentStart = XMLHelper.LoadAttribute(yAxisEle, "DockPercentStart", 0d);
                    a.DockPercentStop = XMLHelper.LoadAttribute(yAxisEle, "DockPercentStop", 1d);
                }
            }

            XmlElement channelsEle = graphElement.SelectSingleNode("Channels") as XmlElement;
            foreach (XmlElement channelEle in channelsEle.ChildNodes)
            {
                if (channelEle.Name == "Channel")
                {
                    // Created channels pick up the current marker state, ring buffer size and the
                    // first X-axis name, which was loaded just before.
                    PlotChannelTrace t = CreateEmptyTimeChannel();
                    t.Name = XMLHelper.LoadAttribute(channelEle, "Name", string.Empty);
                    t.YAxisName = XMLHelper.LoadAttribute(channelEle, "AssignedYAxisName", string.Empty);
                    t.TitleText = XMLHelper.LoadAttribute(channelEle, "Title", string.Empty);
                    t.Color = XMLHelper.LoadColor(channelEle, "Color", Color.White);
                }
            }

            XmlElement goEle = graphElement.SelectSingleNode("GraphObservations") as XmlElement;
            foreach (XmlElement gObservationEle in goEle.ChildNodes)
            {
                if (gObservationEle.Name == "GraphObservation")
                {
                    GraphObservation gObservation = new GraphObservation();
                    gObservation.LoadXML(gObservationEle);

                    string channelName = XMLHelper.LoadAttribute(gObservationEle, "AssignedChannelName", string.Empty);
                    // Looks up by the saved name. The channel must have been created in the loop
                    // above for the pairing to point at a plot channel.
                    PlotChannelBase p = m_Plot.Channels[channelName];
                    m_ChannelAssignment.Add(gObservation, p);
                }
            }

            XmlElement toolbarButtonsEle = graphElement.SelectSingleNode("ToolbarButtons") as XmlElement;
            {
                List<ButtonState> buttonsStates = new List<ButtonState>();

                foreach (XmlElement buttonEle in toolbarButtonsEle.ChildNodes)
                {
                    if (buttonEle.Name == "Button")
                    {
                        ButtonState bs = new ButtonState();
                        bs.Name = XMLHelper.LoadAttribute(buttonEle, "Name", string.Empty);
                        bs.Pushed = XMLHelper.LoadAttribute(buttonEle, "Pushed", false);

                        buttonsStates.Add(bs);
                    }
                }

                // Toggle states are applied after axes and channels exist, so grid and marker
                // visibility reach them all.
                SetButtonStates(buttonsStates);
            }   // End of toolbar buttons
        }       

        /// <summary>
        /// Add a new time based channel onto the plot on a new Y-axis.
        /// Linked observation is subscribed to directly.
        /// </summary>
        /// <param name="oss"></param>
        public void AddTimeChannelToNewStackingYAxis(ObservationSubscriptionSource oss)
        {
            if (m_IUISubscriptionProxy == null)
                return;

            // Create an observation object to link with      
            GraphObservation go = new GraphObservation(oss, RingBufferSize);            
            // Descriptions come from the proxy and become the axis title and the channel title.
            go.UpdateDescriptions(m_IUISubscriptionProxy);

            // Create a y-axis object and add to plot
            String yAxisName = GetUniqueYAxisName();
            String channelName = GetUniqueChannelName();

            // Add new Y-Axis
            AddStackingYAxis(yAxisName, go.GetAxisDescription(), -100, 200);

            // Add new Y-Channel
            PlotChannelTrace c = AddTimeChannelToYAxis(yAxisName, channelName, go.GetChannelDescription(), GraphColours.GetColour());

            // Stash to dictionary
            m_ChannelAssignment.Add(go, c);
                        
            // Subscribing last means the first value can already be matched to the channel stored
            // above.
            m_IUISubscriptionProxy.SubscribeTo_Observation(new ObservationDataDelegate(ObservationsHandler), go.Source, m_dMaxObservationDataRateHertz);            
        }

        /// <summary>
        /// Add a new time based channel onto the plot using the specified Y-axis.
        /// Linked observation is subscribed to directly.
        /// </summary>
        /// <param name="oss"></param>
        /// <param name="yAxisName"></param>
        public void AddTimeChannelToExistingYAxis(ObservationSubscriptionSource oss, string yAxisName)
        {
            // Create an observation object to link with      
            GraphObservation go = new GraphObservation(oss, RingBufferSize);           
            // Uses the proxy without a null check, unlike AddTimeChannelToNewStackingYAxis.
            go.UpdateDescriptions(m_IUISubscriptionProxy);

            String channelName = GetUniqueChannelName();

            // Add new Y-Channel
            PlotChannelTrace c = AddTimeChannelToYAxis(yAxisName, channelName, go.GetChannelDescription(), GraphColours.GetColour());

            // Stash to dictionary
            m_ChannelAssignment.Add(go, c);

            m_IUISubscriptionProxy.SubscribeTo_Observation(new ObservationDataDelegate(ObservationsHandler), go.Source, m_dMaxObservationDataRateHertz);
        }

        /// <summary>
        /// Remove a channel, y-axis will get removed if last channel deleted
        /// </summary>
        /// <param name="graphObs"></param>
        /// <returns>True if Y-Axis also removed</returns>
        public bool RemoveChannel(GraphObservation graphObs)
        {
            bool yAxisRemoved = false;

            // Not interested anymore in the subscription
            m_IUISubscriptionProxy.UnSubscribeTo_Observation(new ObservationDataDelegate(ObservationsHandler), graphObs.Source);

            // Find channel
            PlotChannelBase c = m_ChannelAssignment[graphObs];
            String yAxisName = c.YAxisName;

            // Remove plot channel
            RemoveChannel(c);

            // Remove pairing
            m_ChannelAssignment.Remove(graphObs);

            // Are there any channels left on this y-axis?
            List<GraphObservation> gos = GetGraphObservationsForYAxis(yAxisName);
            // Zero means the removed channel was the last one on that axis.
            if (gos.Count == 0)
            {
                yAxisRemoved = true;
                RemoveYAxis(yAxisName);
            }

            return yAxisRemoved;
        }

        /// <summary>
        /// Collects the matching observations into a separate list first, because RemoveChannel
        /// changes the dictionary being searched.
        /// </summary>
        public void RemoveAllChannels(string yAxisName)
        {
            List<GraphObservation> gos = GetGraphObservationsForYAxis(yAxisName);
            foreach (GraphObservation go in gos)
            {
                RemoveChannel(go);
            }
        }

        /// <summary>
        /// Remove all channels from graph
        /// </summary>
        public void RemoveAllChannels()
        {
            // Keys are copied into an array because RemoveChannel removes from
            // m_ChannelAssignment, and changing it while enumerating Keys would throw.
            GraphObservation[] gos = new GraphObservation[m_ChannelAssignment.Keys.Count];
            m_ChannelAssignment.Keys.CopyTo(gos, 0);

            foreach (GraphObservation go in gos)
            {
                RemoveChannel(go);
            }
        }

        /// <summary>
        /// Get a list of GraphObservations on the specified Y-axis
        /// </summary>
        /// <param name="yAxisName"></param>
        /// <returns></returns>
        public List<GraphObservation> GetGraphObservationsForYAxis(String yAxisName)
        {
            // Matches by the channel's Y-axis name string; an unknown name gives an empty list.
            List<GraphObservation> gObservations = new List<GraphObservation>();

            foreach (GraphObservation go in m_ChannelAssignment.Keys)
            {
                PlotChannelBase c = m_ChannelAssignment[go];

                if (c.YAxisName == yAxisName)
                {
                    gObservations.Add(go);
                }
            }

            return gObservations;
        }

        /// <summary>
        /// Set the x-axis to display time data
        /// </summary>
        public void SetXAxisTimeBased()
        {
            // This is what makes IsTimeSeries true, which the observation handler and the span and
            // min setters require.
            m_GraphType = GraphType.StackedTimeSeries;  // Assume because timebased
            PlotXAxis xAxis = m_Plot.XAxes[0];
            // Puts the plot's toolbar into scroll mode, as if its scroll button were clicked.
            m_Plot.ToolBarAdapter.DoButtonClickAxesScroll();
            xAxis.ContextMenuEnabled = false;   // Can only set min/span/title
            xAxis.ControlKeyToggleEnabled = false;
            xAxis.ScaleDisplay.Margin = 0;
            xAxis.ScaleDisplay.TextFormatting.Style = TextFormatDoubleStyle.DateTime;
            xAxis.ScaleDisplay.TextFormatting.DateTimeFormat = "HH:mm:ss.fff";
            xAxis.ScaleDisplay.TextFormatting.Precision = 0;
            xAxis.ScaleDisplay.TextFormatting.PrecisionStyle = PrecisionStyle.Digits;
            xAxis.Tracking.AlignFirstStyle = PlotTrackingAlignFirstStyle.Max;
            xAxis.Tracking.Style = PlotTrackingStyle.SpanAsTimeOrPoints;
            xAxis.Tracking.RestoreValuesOnResume = false;
            xAxis.Tracking.Enabled = true;
            xAxis.ScaleDisplay.GeneratorStyle = ScaleGeneratorStyle.Fixed;
            xAxis.ScaleDisplay.GeneratorFixed.MajorCount = 5;

            // OLE Automation dates count days, so 10 minutes is 10 / 1440, about 0.006944 days.
            double tspan = 10d / (24 * 60);   // 10 minutes in days

            xAxis.Min = DateTime.Now.ToOADate();

            xAxis.Span  = tspan;
        }

        /// <summary>
        /// Set the span of the width of the x-axis
        /// </summary>
        /// <param name="timeSpanSeconds">Time-span in seconds</param>
        public void SetXAxisTimeSpanSeconds(double timeSpanSeconds)
        {
            // Only have 1 x-axis for us
            if (IsTimeSeries && m_Plot.XAxes.Count == 1)
            { 
                // OADate runs in days, so have to convert
                m_Plot.XAxes[0].ScaleRange.Span = timeSpanSeconds / (24 * 60 * 60);  
            }
        }

        /// <summary>
        /// Set the start x-point of the graph
        /// </summary>
        /// <param name="timeMinDays">Time in days</param>
        public void SetXAxisTimeMin(double timeMinDays)
        {
            // Same guard as the span setter: a time series with exactly one X-axis.
            if (IsTimeSeries && m_Plot.XAxes.Count == 1)
                m_Plot.XAxes[0].ScaleRange.Min = timeMinDays;
        }

        /// <summary>
        /// Zap all the data on the plot
        /// </summary>
        public void ClearAllData()
        {
            // Clears the plotted points only; the paired observations keep their own plotted point
            // lists.
            m_Plot.ClearAllData();
        }

        /// <summary>
        /// Create an empty Y-axis for time data, but don't add to the plot yet.
        /// </summary>
        /// <returns></returns>       
        public PlotYAxis CreateEmptyStackingYAxis()
        {
            PlotYAxis y = new PlotYAxis();
            y.DockOrder = 0;
            y.DockDataViewName = m_Plot.DataViews[0].Name;
            y.DockMargin = 0;
            y.ScaleDisplay.TextFormatting.PrecisionStyle = PrecisionStyle.Digits;
            y.ScaleDisplay.Margin = 0;
            y.ScaleDisplay.TextRotation = TextRotation.BottomToTop;
            y.Title.MarginSpacing = 0;
            y.Title.Visible = true;
            // Copying from the X-axis keeps new axes in step with the Grid button, since
            // SetGridLineVisibility sets X and Y axes together.
            y.GridLines.Visible = m_Plot.XAxes[0].GridLines.Visible;
            y.GridLines.Minor.Style = m_Plot.XAxes[0].GridLines.Minor.Style;
            y.GridLines.Mid.Style = m_Plot.XAxes[0].GridLines.Mid.Style;
            y.GridLines.Major.Style = m_Plot.XAxes[0].GridLines.Major.Style;
            y.Tracking.AlignFirstStyle = PlotTrackingAlignFirstStyle.Max;
            y.Tracking.RestoreValuesOnResume = false;
            y.Tracking.Enabled = true;
            // Y-axes follow their data by zooming to fit rather than keeping the min and span they
            // were given.
            y.Tracking.Style = PlotTrackingStyle.ZoomToFit;                   
            y.Tracking.ZoomToFitInView();
            y.UserCanEdit = false;
            y.CanFocus = false;
           
            // Do late on others do not appear outside the frame
            m_Plot.YAxes.Add(y);

            // Preserve ratio of stacked axes
            EnforceVerticalYAxisStacking();

            return y;
        }

        /// <summary>
        /// Add a new stacking Y-axis for time data
        /// </summary>
        /// <returns></returns>
        public PlotYAxis AddStackingYAxis(string yAxisName, string yAxisTitle, double yAxisMin, double yAxisSpan)
        {
            PlotYAxis y = CreateEmptyStackingYAxis();
            y.Name = yAxisName;
            y.Title.Text = yAxisTitle;
            y.Min = yAxisMin;
            y.Span = yAxisSpan;

            return y;
        }

        /// <summary>
        /// Remove Y-Axis.  Ideally no channel is using this Y-axis.
        /// </summary>
        /// <param name="yAxisName"></param>
        public void RemoveYAxis(String yAxisName)
        { 
            PlotYAxis yAxis = m_Plot.YAxes[yAxisName];
            if (yAxis != null)
            {
                m_Plot.YAxes.Remove(yAxis);

                // Preserve ratio of stacked axes
                if (m_Plot.YAxes.Count > 0)
                    EnforceVerticalYAxisStacking();
            }
        }

        /// <summary>
        /// Create an empty channel that can be used for time based X-axis
        /// </summary>
        /// <returns></returns>
        public PlotChannelTrace CreateEmptyTimeChannel()
        {
            PlotChannelTrace c = new PlotChannelTrace();
            c.ContextMenuEnabled = true;
            c.Markers.Size = 2;
            c.Markers.Style = PlotMarkerStyle.Circle;
            c.Markers.Visible = MarkersButton.Pushed;
            c.RingBufferCount = m_RingBufferSize;
            c.Visible = true;       // Channel
            c.UserCanEdit = false;       // Channel
            c.UserCanMoveDataPoints = false;       // Channel
            // Sending tracking data lets both axes follow new points, which keeps the time axis
            // scrolling and the Y-axis zoomed to fit.
            c.SendXAxisTrackingData = true;
            c.SendYAxisTrackingData = true;
            c.Trace.Style = PlotPenStyle.Solid;
            c.Trace.Visible = true;
            c.XAxisName = m_Plot.XAxes[0].Name;

            // Do late on others do not appear outside the frame
            m_Plot.Channels.Add(c);

            return c;
        }

        /// <summary>
        /// Add a new channel that displays time based data
        /// </summary>
        /// <param name="yAxisName"></param>
        /// <param name="channelName"></param>
        /// <param name="channelTitle"></param>
        /// <returns></returns>
        public PlotChannelTrace AddTimeChannelToYAxis(String yAxisName, String channelName, String channelTitle, Color colour)
        {
            PlotChannelTrace c = CreateEmptyTimeChannel();          
            c.YAxisName = yAxisName;
            c.Name = channelName;
            c.TitleText = channelTitle;
            c.Color = colour;

            return c;
        }

        /// <summary>
        /// Remove a plot channel
        /// </summary>
        /// <param name="channel"></param>
        public void RemoveChannel(PlotChannelBase channel)
        { 
            // Remove plot channel
            m_Plot.Channels.Remove(channel);
        }
        
        /// <summary>
        /// Supply this method with x- and y- points to  be plotted on the specified channel
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="utcTimeStamp"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int AddXY(PlotChannelBase channel, DateTime utcTimeStamp, double value)
        {
            int index = channel.AddXY(utcTimeStamp, value);

            // Override default behaviour and keep tracking on unless explicitly paused.
            m_Plot.XAxes[0].Tracking.Enabled = !m_bExplicitlyPaused;

            return index;
        }

        /// <summary>
        /// Returns one name and pushed-state pair per toolbar button, separators included, in
        /// toolbar order.
        /// </summary>
        public List<ButtonState> GetButtonStates()
        {
            List<ButtonState> states = new List<ButtonState>();

            foreach (ToolBarButton btn in m_StandardToolBar.Buttons)
            {
                ButtonState bs = new ButtonState(btn.Name, btn.Pushed);                
                states.Add(bs);
            }

            return states;
        }

        /// <summary>
        /// Each pass sets the Resume button and resumes all tracking before looking at the name, so
        /// applying any states leaves tracking running. The one-shot buttons are skipped. Only
        /// Cursor, Grid, Markers and Legend restore a state, and each one also applies its effect
        /// to the plot. Unknown names are ignored.
        /// </summary>
        public void SetButtonStates(List<ButtonState> value)
        {
            foreach (ButtonState bs in value)
            {
                // Repeated for every entry, so Resume ends up with the pushed value of the last
                // entry in the list.
                ResumeButton.Pushed = bs.Pushed;
                m_Plot.ToolBarAdapter.DoButtonClickTrackingResumeAll();

                switch (bs.Name)
                {
                    case "ResumeButton":
                        continue;
                    case "PauseButton":
                        continue;
                    case "ZoomOutButton":
                        continue;
                    case "ZoomInButton":
                        continue;
                    case "ZoomSelectionButton":
                        continue;
                    case "PrinterButton":
                        continue;

                    // The button's pushed state and the first data cursor's visibility are set
                    // together so they agree.
                    case "CursorButton":
                        CursorButton.Pushed = bs.Pushed;
                        m_Plot.DataCursors[0].Visible = bs.Pushed;
                        break;

                    case "GridButton":
                        GridButton.Pushed = bs.Pushed;
                        SetGridLineVisibility(bs.Pushed);
                        break;

                    case "MarkersButton":
                        MarkersButton.Pushed = bs.Pushed;
                        SetMarkersVisibility(bs.Pushed);
                        break;

                    case "LegendButton":
                        LegendButton.Pushed = bs.Pushed;
                        m_Plot.Legends[0].Visible = bs.Pushed;
                        break;
                }
            }
        }
        #endregion

        #region Event handlers

        private void m_Plot_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs whenever the X-axis is resized and picks labels and tick counts so major ticks stay
        /// at least 80 pixels apart. For example a 400-pixel axis allows 5 gaps; with a 600-second
        /// span the 600 entry is chosen, its first pair with at most 5 major gaps is (5,2), giving
        /// 6 major ticks and 1 minor tick between them.
        /// </summary>
        private void xAxis_BoundsChanged(object sender, BoundsEventArgs e)
        {
            if (m_Plot.XAxes.Count == 0)
                return;

            PlotXAxis xAxis = m_Plot.XAxes[0];

            int minPixelGap = 80;
            int pixelLength = xAxis.Bounds.Width;
            // Integer division, so an axis narrower than 80 pixels allows 0 gaps.
            int maxGaps = pixelLength / minPixelGap;

            // The span is held in days; multiplying by 86400 gives seconds for the table lookup.
            IntervalInfo ii = GetNearestIntervalInfo(xAxis.ScaleRange.Span * 24 * 60 * 60);
            xAxis.ScaleDisplay.TextFormatting.DateTimeFormat = ii.DateTimeFormat;

            MajorMinorGap minMatch = null;
            int j;

            // Pairs run from most to fewest major gaps, so the first that fits is the densest
            // allowed. If none fits, minMatch keeps the last pair, which has one major gap.
            for (j = 0; j < ii.AvailableIntervals.Length; j++)
            {
                minMatch = ii.AvailableIntervals[j];
                if (minMatch.MajorGap <= maxGaps)
                    break;
            }

            // Do we have a valid match?
            if (minMatch != null)
            {
                // N gaps need N + 1 major ticks, and M minor gaps between majors need M - 1 minor
                // ticks.
                xAxis.ScaleDisplay.GeneratorFixed.MajorCount = minMatch.MajorGap + 1;
                xAxis.ScaleDisplay.GeneratorFixed.MinorCount = minMatch.MinorGap - 1;
            }
        }

        private void Graph_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the buttons this control manages itself. Then, for every button, it raises
        /// CustomToolBarButtonClick and reapplies X-axis tracking from the pause flag. Pause and
        /// Zoom Selection both count as a pause, because zooming to a selection must not be
        /// scrolled away by new data.
        /// </summary>
        private void m_StandardToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Name == "GridButton")
            {
                SetGridLineVisibility(e.Button.Pushed);
            }
            else if (e.Button.Name == "MarkersButton")
            {
                SetMarkersVisibility(e.Button.Pushed);
            }
            else if (e.Button.Name == "ZoomToFitButton")
            {
                SetZoomToFit();
            }
            else if (e.Button.Name == "LegendButton")
            {
                m_Plot.Legends[0].Visible = e.Button.Pushed;
            }
            else if (e.Button.Name == "PrinterButton")
            {
                // Only sets the flag here; the capture finishes asynchronously and WndProc prints
                // once the clipboard change arrives.
                m_bRequestedScreenDump = true;  // Picked up by ClipbordChanged
                CaptureAndSave();
            }
            else if (e.Button.Name == "PauseButton")
            {
                // Too be informed if the user pauses tracking
                m_bExplicitlyPaused = true;
            }
            else if (e.Button.Name == "ZoomSelectionButton")
            {
                // Have to treat zoomSelection as pausing too
                m_bExplicitlyPaused = true;
            }
            else if (e.Button.Name == "ResumeButton")
            {
                // Too be informed if the user re-enables tracking
                m_bExplicitlyPaused = false;
            }

            // Pass event on to touched toolbar button
            if (CustomToolBarButtonClick != null)
                CustomToolBarButtonClick(e.Button.Name, e.Button.Pushed);

            // Override default behaviour and keep tracking on if channel allocated
            m_Plot.XAxes[0].Tracking.Enabled = !m_bExplicitlyPaused;
                
        }

        /// <summary>
        /// Event generated when an observation object has updated data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        public void ObservationsHandler(Object sender, ObservationDataEventArgs ea)
        {
            if (InvokeRequired)
            {
                ObservationDataDelegate e = new ObservationDataDelegate(ObservationsHandler);
                BeginInvoke(e, new object[] { sender, ea });
                return;
            }

            GraphObservation go = null;

            try
            {
                // Determine which observation generated the event                
                foreach (GraphObservation g in m_ChannelAssignment.Keys)
                {
                    // Assigned before the source test, so in the catch block go is the observation
                    // being examined when the exception was thrown.
                    go = g;
                    if (ea.Source == g.Source && IsTimeSeries)  // Because other time is StackingY
                    {
                        PlotChannelTrace c = m_ChannelAssignment[g] as PlotChannelTrace;

                        // Only the first value in the event is plotted.
                        TimePlotPoint tp = new TimePlotPoint(ea.TimeStamp, ea.Values[0]);
                        PTPDateTime plotDT = tp.DateTime;

                        PTPDateTime lastDT = (go.PlottedPoints.Count > 0) ? go.PlottedPoints[go.PlottedPoints.Count - 1].DateTime
                            : PTPDateTime.MinValue;
                        Int64 deltaTicks = plotDT.Ticks - lastDT.Ticks;

                        // Kept on the observation as well as on the channel, so its recent points
                        // can be written to the log on error.
                        g.AddPoint(tp);

                        c.AddXY(ea.TimeStamp.DateTime, ea.Values[0]);
                    }
                }
            }
            catch (Exception e)
            {
                string requestDescription = go.GetChannelDescription() + "\n";

                int nPoints = go.PlottedPoints.Count;
                // Logs at most the last three points: with 10 points, indices 7 to 9; with 2
                // points, the start is clamped to 0.
                int firstIndex = nPoints - 3;
                if (firstIndex < 0)
                {
                    firstIndex = 0;
                }
                for (int index = firstIndex; index < nPoints; index++)
                {
                    PlotPoint plotPoint = go.PlottedPoints[index];
                    requestDescription += plotPoint.ToString() + "\n";
                }

                WindowsEvent.Log(e, requestDescription);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates the only X-axis, with dotted grid lines, and hooks BoundsChanged so tick spacing
        /// is worked out again whenever the axis changes size.
        /// </summary>
        private void AddXAxis()
        {
            PlotXAxis xAxis = new PlotXAxis();
            xAxis.CanFocus = false;
            xAxis.ContextMenuEnabled = true;
            xAxis.ControlKeyToggleEnabled = true;           
            xAxis.UserCanEdit = false;
            xAxis.DockOrder = 0;
            xAxis.GridLines.Minor.Style = PlotPenStyle.Dot;     // Thinner than solid
            xAxis.GridLines.Mid.Style = PlotPenStyle.Dot;
            xAxis.GridLines.Major.Style = PlotPenStyle.Dot;
            xAxis.Name = "X-Axis 1";
            xAxis.Title.Text = xAxis.Name;
            m_Plot.XAxes.Add(xAxis);

            xAxis.BoundsChanged += new Iocomp.Delegates.BoundsChangeEventHandler(xAxis_BoundsChanged);
        }

        /// <summary>
        /// Each Y-axis fits its current data; loading and Y-axis creation also apply this.
        /// </summary>
        private void SetZoomToFit()
        {
            // The y-span value gets modified at runtime, so can't store it
            for (int i = 0; i < m_Plot.YAxes.Count; i++)
            {
                m_Plot.YAxes[i].Tracking.ZoomToFitInView();
            }
        }

        /// <summary>
        /// Only trace and XY-trace channels have markers set; other channel types are left
        /// unchanged.
        /// </summary>
        private void SetMarkersVisibility(bool value)
        {         
            for (int i = 0; i < m_Plot.Channels.Count; i++)
            {
                if (m_Plot.Channels[i] is PlotChannelTraceXY)
                    m_Plot.Channels.TraceXY[i].Markers.Visible = value;
                else if (m_Plot.Channels[i] is PlotChannelTrace)
                    m_Plot.Channels.Trace[i].Markers.Visible = value;
            }
        }

        /// <summary>
        /// Switches grid lines on all X and Y axes, and the data views' inside fill and its
        /// outline, together, so the Grid button controls the whole background.
        /// </summary>
        private void SetGridLineVisibility(bool value)
        {
            for (int i = 0; i < m_Plot.XAxes.Count; i++)
            {
                m_Plot.XAxes[i].GridLines.Visible = value;
            }
            for (int i = 0; i < m_Plot.YAxes.Count; i++)
            {
                m_Plot.YAxes[i].GridLines.Visible = value;
            }
            for (int i = 0; i < m_Plot.DataViews.Count; i++)
            {
                m_Plot.DataViews[i].FillInside.Visible = value;
                m_Plot.DataViews[i].FillInside.Pen.Visible = value;
            }
        }

        /// <summary>
        /// Splits the plot height equally among all Y-axes, the first at the top. With three axes
        /// the step is 1/3: axis 0 gets 0.667 to 1, axis 1 gets 0.333 to 0.667, and axis 2 gets 0
        /// to 0.333. The last start is set to exactly 0 so rounding in the repeated subtraction
        /// cannot leave a gap at the bottom.
        /// </summary>
        private void EnforceVerticalYAxisStacking()
        {
            if (m_Plot.YAxes.Count == 0)
                return;

            // A single axis takes the full height.
            if (m_Plot.YAxes.Count == 1)
            {
                m_Plot.YAxes[0].DockOrder = 0;
                m_Plot.YAxes[0].DockMargin = 0;
                m_Plot.YAxes[0].DockPercentStart = 0;
                m_Plot.YAxes[0].DockPercentStop = 1;

                return;
            }

            double increment = 1d / m_Plot.YAxes.Count;
            double previousStop = 1D;

            for (int i = 0; i < m_Plot.YAxes.Count; i++)
            {
                m_Plot.YAxes[i].DockOrder = 0;
                m_Plot.YAxes[i].DockMargin = 0;

                m_Plot.YAxes[i].DockPercentStop = previousStop;
                previousStop -= increment;

                if (i < m_Plot.YAxes.Count - 1)
                {
                    m_Plot.YAxes[i].DockPercentStart = previousStop;
                }
                else
                {
                    m_Plot.YAxes[i].DockPercentStart = 0;
                }
            }
        }

        /// <summary>
        /// Wraps a random 64-bit value in base64. The name is not checked against existing axes, so
        /// uniqueness rests on the random value alone.
        /// </summary>
        private String GetUniqueYAxisName()
        {
            string s64 = RandomNumberSingleton.ToBase64(RandomNumberSingleton.NewInt64);
            return @"YAxis<" + s64 + ">";
        }

        /// <summary>
        /// Same scheme as GetUniqueYAxisName, but for channel names.
        /// </summary>
        private String GetUniqueChannelName()
        {
            string s64 = RandomNumberSingleton.ToBase64(RandomNumberSingleton.NewInt64);
            return @"Channel<" + s64 + ">";
        }

        /// <summary>
        /// Read when the capture reaches the clipboard, so changing it before that point still
        /// affects the pending print.
        /// </summary>
        public ePrintAction PrintButtonAction { get { return m_ePrintAction; } set { m_ePrintAction = value; } }
        
        /// <summary>
        /// Same path as the toolbar Printer button: set the flag, send the capture keys, and let
        /// WndProc print when the clipboard changes.
        /// </summary>
        public void Print()
        {
            m_bRequestedScreenDump = true;  // Picked up by ClipbordChanged
            CaptureAndSave();
        }

        /// <summary>
        /// Raised by m_PrintDocument for each page; the drawing is delegated to the overridable
        /// PrintPage.
        /// </summary>
        void m_PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrintPage(e);
        }

        /// <summary>
        /// Built-in plot printing doesn't work very well.
        /// This method gets event when a screen dump occurs and pops up the system print dialog or print preview
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Handles clipboard-chain messages and a hot key, and passes every other message to
            // the base control. The clipboard cases are not passed to the base control.
            switch (m.Msg)
            {
                // Forwarding comes first so later viewers in the chain still see every change. The
                // clipboard image is refreshed on any change, but a dialog opens only when this
                // control asked for the capture. The flag is then cleared so later changes from
                // other programs do not print.
                case 0x308:                 // DrawClipboard (clipboard changed)
                    // Pass the message on to the next Clipboard Chain
                    NativePrintSupport.SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);

                    if (GetImageFromClipboard())
                    {
                        // If toolbar invoked print, then action
                        if (m_bRequestedScreenDump)
                        {
                            // The wait cursor stays for the whole modal dialog, which returns only
                            // after printing or preview is closed.
                            Cursor = Cursors.WaitCursor;      

                            if (m_ePrintAction == ePrintAction.SelectPrinter)
                                DoPrinterSelect();
                            else if (m_ePrintAction == ePrintAction.PrintPreview)
                                DoPrintPreview();

                            Cursor = Cursors.Default;      
                            m_bRequestedScreenDump = false;
                        }
                    }
                    break;

                // When the window being removed is our next viewer, its own successor in LParam
                // becomes our next; otherwise the notice goes on down the chain.
                case 0x30D:                 // ChangeClipboardChain
                    if (m.WParam == nextClipboardViewer)
                    {
                        // Is the next window is closing, then keep current handle
                        nextClipboardViewer = m.LParam;
                    }
                    else
                    {
                        // Pass the message to the next viewer.                    
                        NativePrintSupport.SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);
                    }
                    break;

                // A hot key sends the capture keys without setting the print flag, so the
                // resulting clipboard change only stores the image unless a print was already
                // pending.
                case 0x312:                 // Hot key (screen dump)
                    CaptureAndSave();
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Returns true only when the clipboard holds a bitmap. That bitmap replaces the stored
        /// one, after the old one is disposed, and is converted in place. Any exception is logged
        /// and gives false, leaving no dialog to open.
        /// </summary>
        private bool GetImageFromClipboard()
        {
            try
            {                
                IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();

                // Image is in Bitmap format
                if (data.GetDataPresent(System.Windows.Forms.DataFormats.Bitmap))
                {
                    if (m_UserControlBitmap != null)
                        m_UserControlBitmap.Dispose();
                    m_UserControlBitmap = data.GetData(System.Windows.Forms.DataFormats.Bitmap) as Bitmap;
                    ConvertToGreyScaleAndInvert();

                    // Has image
                    return true;
                }
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }

            return false;
        }

        /// <summary>
        /// User setup characters with black on transparent background.
        /// When printed should be White letters black background
        /// </summary>
        private void ConvertToGreyScaleAndInvert()
        {
            // Each output channel is 1 minus the luminance 0.3R + 0.59G + 0.11B, and alpha passes
            // unchanged. White (1,1,1) gives 1 - 1 = 0, black; black gives 1, white; mid grey 0.5
            // stays 0.5.
            float[][] colorMatrixElements = { 
                        new float[] {-0.3F,-0.3F,-0.3F, 0.0F, 0.0F},
                        new float[] {-0.59F,-0.59F,-0.59F, 0.0F, 0.0F},
                        new float[] {-0.11F,-0.11F,-0.11F, 0.0F, 0.0F},
                        new float[] {0.0F, 0.0F, 0.0F, 1.0F, 0.0F},
                        new float[] {1.0F,1.0F, 1.0F, 0.0F, 1.0F}
            };

            ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);

            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(colorMatrix);

            // Draws the bitmap onto itself through the color matrix, so the stored image is
            // changed in place and no copy is kept.
            Graphics graphics = Graphics.FromImage(m_UserControlBitmap);
            Rectangle area = new Rectangle(0, 0, m_UserControlBitmap.Width, m_UserControlBitmap.Height);
            graphics.DrawImage(m_UserControlBitmap, area, 0, 0, m_UserControlBitmap.Width, m_UserControlBitmap.Height, GraphicsUnit.Pixel, attributes);
            graphics.Dispose();
            attributes.Dispose();
        }

        /// <summary>
        /// Perform a screen dump on the Marksman Screen (GraphWindow)
        /// </summary>
        private void CaptureAndSave()
        {
            // Desktop Snapshot
            NativePrintSupport.INPUT inputAltKey = new NativePrintSupport.INPUT();
            // Type 1 tells SendInput the struct holds keyboard input. The one struct is reused for
            // all four events, so only the key code and flags change.
            inputAltKey.type = 1; // INPUT_KEYBOARD
            inputAltKey.ki.wScan = 0;
            inputAltKey.ki.time = 0;
            inputAltKey.ki.dwFlags = 0;
            inputAltKey.ki.dwExtraInfo = IntPtr.Zero;

            //  Send Alt Key down 
            inputAltKey.ki.wVk = (ushort)NativePrintSupport.VK.MENU;
            // One input per call, with the struct's marshalled size as cbSize.
            NativePrintSupport.SendInput(1, ref inputAltKey, System.Runtime.InteropServices.Marshal.SizeOf(inputAltKey));
            //  Send PrntScrn key down 
            inputAltKey.ki.wVk = (ushort)NativePrintSupport.VK.SNAPSHOT;
            NativePrintSupport.SendInput(1, ref inputAltKey, System.Runtime.InteropServices.Marshal.SizeOf(inputAltKey));

            //  Send PrntScrn key up 
            inputAltKey.ki.dwFlags = NativePrintSupport.KEYEVENTF_KEYUP;
            inputAltKey.ki.wVk = (ushort)NativePrintSupport.VK.SNAPSHOT;
            NativePrintSupport.SendInput(1, ref inputAltKey, System.Runtime.InteropServices.Marshal.SizeOf(inputAltKey));

            //  Send Alt Key up 
            inputAltKey.ki.dwFlags = NativePrintSupport.KEYEVENTF_KEYUP;
            inputAltKey.ki.wVk = (ushort)NativePrintSupport.VK.MENU;
            NativePrintSupport.SendInput(1, ref inputAltKey, System.Runtime.InteropServices.Marshal.SizeOf(inputAltKey));
        }

        /// <summary>
        /// Method called by the PrintDocument to effect the printing.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void PrintPage(PrintPageEventArgs e)
        {
            // Draw a title header
            Point headerPoint = new Point(e.MarginBounds.Left, e.MarginBounds.Top);
            float fHeight = headerPoint.Y;

            e.Graphics.DrawString("Source: ", m_FntBold, Brushes.DarkBlue, new PointF(headerPoint.X, fHeight));
            SizeF layout = e.Graphics.MeasureString("Source: ", m_FntBold);

            // The source line shows a fixed prefix and the parent form's title; without a parent
            // form, only the label is drawn.
            if (ParentForm != null)
                e.Graphics.DrawString("Marksman " + ParentForm.Text, m_FntRegular, Brushes.DarkBlue, new PointF(headerPoint.X + 120, fHeight));
            fHeight += layout.Height;

            e.Graphics.DrawString("Date / Time: ", m_FntBold, Brushes.DarkBlue, new PointF(headerPoint.X, fHeight));
            e.Graphics.DrawString(DateTime.Now.ToLongDateString() + " @ " + DateTime.Now.ToLongTimeString(), m_FntRegular, Brushes.DarkBlue, new PointF(headerPoint.X + 120, fHeight));
            fHeight += layout.Height + 2;

            e.Graphics.DrawLine(Pens.DarkBlue, headerPoint.X, fHeight, headerPoint.X + e.MarginBounds.Width, fHeight);

            // Leaves a gap of one text line plus 10 units below the rule before the image.
            fHeight += layout.Height + 10;
            Bitmap resizedImage = ResizeImageToFitOnPage(fHeight, e);   // Has to be re-drawn for printout purposes
            e.Graphics.DrawImage(resizedImage, headerPoint.X, fHeight, resizedImage.Width, resizedImage.Height);

            // The scaled copy is made per page and disposed at once; the stored bitmap is kept for
            // further pages or previews.
            resizedImage.Dispose();
        }

        /// <summary>
        /// Scales down with the aspect ratio kept, first to the margin width, then to the height
        /// left under the header; it never enlarges. For example a 1200×800 bitmap with a 700-wide
        /// area and 900 height left becomes 700×466, which already fits the height.
        /// </summary>
        private Bitmap ResizeImageToFitOnPage(float headerHeight, PrintPageEventArgs e)
        {
            double imageRatio = (double)m_UserControlBitmap.Height / (double)m_UserControlBitmap.Width;
            int areaWidth = e.MarginBounds.Width;
            // Truncated to whole pixels, like both scaled sizes below.
            int areaHeight = (int)(e.MarginBounds.Height - headerHeight);
            int newWidth = m_UserControlBitmap.Width;
            int newHeight = m_UserControlBitmap.Height;

            if (newWidth > areaWidth)
            {
                newWidth = areaWidth;
                newHeight = (int)(areaWidth * imageRatio);
            }

            if (newHeight > areaHeight)
            {
                newHeight = areaHeight;
                newWidth = (int)(newHeight / imageRatio);
            }

            Bitmap resizedImage = new Bitmap(newWidth, newHeight);
            using (Graphics graphics = Graphics.FromImage(resizedImage))
            {
                // Bicubic interpolation keeps thin trace lines and text readable when the image is
                // shrunk.
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(m_UserControlBitmap, 0, 0, newWidth, newHeight);
            }

            return resizedImage;
        }

        /// <summary>
        /// Pops up print preview dialog
        /// </summary>
        private void DoPrintPreview()
        {
            // The preview draws pages by raising PrintPage on the shared m_PrintDocument.
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            dlg.Document = m_PrintDocument;
            dlg.WindowState = FormWindowState.Maximized;
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Pops up printer selection dialog
        /// </summary>
        private void DoPrinterSelect()
        {
            // Prints only when the user confirms; the chosen printer settings are copied onto the
            // shared document first.
            PrintDialog dlg = new PrintDialog();
            if (DialogResult.OK == dlg.ShowDialog())
            {
                m_PrintDocument.PrinterSettings = dlg.PrinterSettings;
                m_PrintDocument.Print();
            }
        }

      


        #endregion       
       
    }
}
