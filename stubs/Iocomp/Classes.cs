// Stand-in for the plot objects of the Iocomp plotting component (a commercial library no registry
// serves): axes, channels, data cursor, data view, legend, toolbar button and their collections.
// Only the members that 004's Graph.cs, Graph.Designer.cs and TimeSeriesButtonPanel.cs use. The
// objects hold the state; Iocomp.Instrumentation.Plotting.Plot draws it through ZedGraph.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Iocomp.Instrumentation.Plotting;
using Iocomp.Types;
using ZedGraph;

namespace Iocomp.Classes
{
    /// <summary>
    /// What every object of a plot has: a name to find it by, a title and its flags.
    /// </summary>
    public class PlotObject
    {
        public string Name { get; set; } = string.Empty;
        public string TitleText { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public bool UserCanEdit { get; set; } = true;
        public bool CanFocus { get; set; } = true;
        public bool ContextMenuEnabled { get; set; } = true;

        /// <summary>
        /// The plot this object was added to; null until then.
        /// </summary>
        internal Plot Plot { get; set; }
    }

    public class PlotPen
    {
        public Color Color { get; set; } = Color.White;
        public PlotPenStyle Style { get; set; } = PlotPenStyle.Solid;
        public double Thickness { get; set; } = 1;
        public bool Visible { get; set; } = true;
    }

    public class PlotFill
    {
        public PlotPen Pen { get; } = new PlotPen();
        public bool Visible { get; set; } = true;
    }

    public class PlotBorder
    {
        public int Margin { get; set; }
        public BorderStyleControl Style { get; set; }
    }

    public class PlotHint
    {
        public PlotFill Fill { get; } = new PlotFill();
    }

    public class PlotMarkers
    {
        public int Size { get; set; } = 3;
        public PlotMarkerStyle Style { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class PlotAxisTitle
    {
        public string Text { get; set; } = string.Empty;
        public int MarginSpacing { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class PlotGridLines
    {
        public bool Visible { get; set; } = true;
        public PlotPen Major { get; } = new PlotPen();
        public PlotPen Mid { get; } = new PlotPen();
        public PlotPen Minor { get; } = new PlotPen();
    }

    public class PlotTextFormatting
    {
        public TextFormatDoubleStyle Style { get; set; }
        public string DateTimeFormat { get; set; } = "HH:mm:ss";
        public int Precision { get; set; }
        public PrecisionStyle PrecisionStyle { get; set; }
    }

    public class PlotScaleGeneratorFixed
    {
        public int MajorCount { get; set; } = 5;
        public int MinorCount { get; set; } = 1;
    }

    public class PlotScaleDisplay
    {
        public int Margin { get; set; }
        public PlotTextFormatting TextFormatting { get; } = new PlotTextFormatting();
        public TextRotation TextRotation { get; set; }
        public ScaleGeneratorStyle GeneratorStyle { get; set; }
        public PlotScaleGeneratorFixed GeneratorFixed { get; } = new PlotScaleGeneratorFixed();
    }

    /// <summary>
    /// The visible range of an axis: from Min over Span.
    /// </summary>
    public class PlotScaleRange
    {
        public double Min { get; set; }
        public double Span { get; set; } = 10;
    }

    /// <summary>
    /// How an axis follows its data while Enabled. Turning it on or off tells the plot, whose
    /// toolbar enables Pause and Resume to match.
    /// </summary>
    public class PlotAxisTracking
    {
        private readonly PlotAxis m_Axis;
        private bool m_bEnabled = true;

        internal PlotAxisTracking(PlotAxis axis)
        {
            m_Axis = axis;
        }

        public PlotTrackingAlignFirstStyle AlignFirstStyle { get; set; }
        public PlotTrackingStyle Style { get; set; }
        public bool RestoreValuesOnResume { get; set; }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set
            {
                bool changed = m_bEnabled != value;
                m_bEnabled = value;
                if (changed && m_Axis.Plot != null)
                    m_Axis.Plot.OnTrackingChanged();
            }
        }

        /// <summary>
        /// Fits the axis once to the data of its channels inside the X view. Does nothing before the
        /// axis is in a plot or while its channels hold no point in view.
        /// </summary>
        public void ZoomToFitInView()
        {
            if (m_Axis.Plot != null)
                m_Axis.Plot.ZoomToFit(m_Axis);
        }
    }

    public class BoundsEventArgs : EventArgs
    {
    }

    /// <summary>
    /// An axis of the plot. A Y axis takes the band from DockPercentStart to DockPercentStop of the
    /// plot's height (0 bottom, 1 top); every X axis spans the full width.
    /// </summary>
    public class PlotAxis : PlotObject
    {
        public PlotAxis()
        {
            Tracking = new PlotAxisTracking(this);
        }

        public int DockOrder { get; set; }
        public int DockMargin { get; set; }
        public double DockPercentStart { get; set; } = 0;
        public double DockPercentStop { get; set; } = 1;
        public bool ControlKeyToggleEnabled { get; set; }
        public PlotAxisTitle Title { get; } = new PlotAxisTitle();
        public PlotGridLines GridLines { get; } = new PlotGridLines();
        public PlotScaleDisplay ScaleDisplay { get; } = new PlotScaleDisplay();
        public PlotScaleRange ScaleRange { get; } = new PlotScaleRange();
        public PlotAxisTracking Tracking { get; }

        public double Min { get { return ScaleRange.Min; } set { ScaleRange.Min = value; } }
        public double Span { get { return ScaleRange.Span; } set { ScaleRange.Span = value; } }

        /// <summary>
        /// Where the axis was last drawn, in pixels of the plot.
        /// </summary>
        public Rectangle Bounds { get; private set; }

        /// <summary>
        /// Raised when a drawing finds the axis at another place or size than before.
        /// </summary>
        public event Iocomp.Delegates.BoundsChangeEventHandler BoundsChanged;

        internal void SetBounds(Rectangle bounds)
        {
            if (bounds == Bounds)
                return;
            Bounds = bounds;
            BoundsChanged?.Invoke(this, new BoundsEventArgs());
        }
    }

    public class PlotXAxis : PlotAxis
    {
    }

    public class PlotYAxis : PlotAxis
    {
        public string DockDataViewName { get; set; } = string.Empty;
    }

    /// <summary>
    /// A channel keeps its points in a ring buffer of RingBufferCount points: once full, each new
    /// point drops the oldest. X values of time points are OLE automation dates (days).
    /// </summary>
    public class PlotChannelBase : PlotObject
    {
        private RollingPointPairList m_Points = new RollingPointPairList(10000);

        public Color Color { get; set; } = Color.White;
        public string XAxisName { get; set; } = string.Empty;
        public string YAxisName { get; set; } = string.Empty;
        public bool SendXAxisTrackingData { get; set; } = true;
        public bool SendYAxisTrackingData { get; set; } = true;
        public bool UserCanMoveDataPoints { get; set; }

        /// <summary>
        /// Size of the ring buffer. A new size keeps the newest points that fit.
        /// </summary>
        public int RingBufferCount
        {
            get { return m_Points.Capacity; }
            set
            {
                RollingPointPairList points = new RollingPointPairList(Math.Max(1, value));
                for (int i = Math.Max(0, m_Points.Count - points.Capacity); i < m_Points.Count; i++)
                    points.Add(m_Points[i]);
                m_Points = points;
            }
        }

        /// <summary>
        /// Points held, oldest first.
        /// </summary>
        internal IPointList Points { get { return m_Points; } }

        /// <summary>
        /// Adds a point at the given time and returns its index in the buffer. The X axis follows
        /// it when this channel sends tracking data.
        /// </summary>
        public int AddXY(DateTime x, double y)
        {
            double dX = x.ToOADate();
            m_Points.Add(dX, y);
            if (Plot != null && SendXAxisTrackingData)
                Plot.TrackNewX(this, dX);
            return m_Points.Count - 1;
        }

        internal void Clear()
        {
            m_Points.Clear();
        }
    }

    public class PlotChannelTrace : PlotChannelBase
    {
        public PlotMarkers Markers { get; } = new PlotMarkers();
        public PlotPen Trace { get; } = new PlotPen();
    }

    public class PlotChannelTraceXY : PlotChannelTrace
    {
    }

    public class PlotDataCursorChannel : PlotObject
    {
        public PlotDataCursorChannel()
        {
            // A cursor shows only once toggled on.
            Visible = false;
        }

        public PlotHint Hint { get; } = new PlotHint();
        public PlotPen Line { get; } = new PlotPen();
        /// <summary>
        /// Where the cursor stands across the X view, 0 left to 1 right.
        /// </summary>
        public double Pointer1Position { get; set; } = 0.5;
        public double Pointer2Position { get; set; } = 0.5;
        public PlotDataCursorMultipleStyle Style { get; set; }
    }

    public class PlotDataView : PlotObject
    {
        public PlotFill FillInside { get; } = new PlotFill();
    }

    public class PlotLegendBasic : PlotObject
    {
        public int DockOrder { get; set; }
        public int DockMargin { get; set; }
        public Font Font { get; set; } = Control.DefaultFont;
    }

    /// <summary>
    /// A list of plot objects that knows its plot; objects are found by index or by Name (null when
    /// no object has that name).
    /// </summary>
    public class PlotObjectCollection<T> : Collection<T> where T : PlotObject
    {
        private readonly Plot m_Plot;

        internal PlotObjectCollection(Plot plot)
        {
            m_Plot = plot;
        }

        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                {
                    if (item.Name == name)
                        return item;
                }
                return null;
            }
        }

        protected override void InsertItem(int index, T item)
        {
            item.Plot = m_Plot;
            base.InsertItem(index, item);
            m_Plot.OnTrackingChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Plot = null;
            base.RemoveItem(index);
            m_Plot.OnTrackingChanged();
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
                item.Plot = null;
            base.ClearItems();
            m_Plot.OnTrackingChanged();
        }
    }

    public class PlotXAxisCollection : PlotObjectCollection<PlotXAxis>
    {
        internal PlotXAxisCollection(Plot plot) : base(plot) { }
    }

    public class PlotYAxisCollection : PlotObjectCollection<PlotYAxis>
    {
        internal PlotYAxisCollection(Plot plot) : base(plot) { }
    }

    public class PlotDataCursorCollection : PlotObjectCollection<PlotDataCursorChannel>
    {
        internal PlotDataCursorCollection(Plot plot) : base(plot) { }
    }

    public class PlotDataViewCollection : PlotObjectCollection<PlotDataView>
    {
        internal PlotDataViewCollection(Plot plot) : base(plot) { }
    }

    public class PlotLegendCollection : PlotObjectCollection<PlotLegendBasic>
    {
        internal PlotLegendCollection(Plot plot) : base(plot) { }
    }

    /// <summary>
    /// The channels of a plot, also seen through typed views: Trace[i] and TraceXY[i] give the
    /// channel at index i as that type.
    /// </summary>
    public class PlotChannelBaseCollection : PlotObjectCollection<PlotChannelBase>
    {
        internal PlotChannelBaseCollection(Plot plot) : base(plot)
        {
            Trace = new TypedView<PlotChannelTrace>(this);
            TraceXY = new TypedView<PlotChannelTraceXY>(this);
        }

        public TypedView<PlotChannelTrace> Trace { get; }
        public TypedView<PlotChannelTraceXY> TraceXY { get; }

        public class TypedView<TChannel> where TChannel : PlotChannelBase
        {
            private readonly PlotChannelBaseCollection m_Channels;

            internal TypedView(PlotChannelBaseCollection channels)
            {
                m_Channels = channels;
            }

            public TChannel this[int index] { get { return (TChannel)m_Channels[index]; } }
        }
    }

    /// <summary>
    /// A toolbar button that carries out a plot command when clicked on a PlotToolBarStandard.
    /// </summary>
    public class PlotToolBarButton : ToolBarButton
    {
        public PlotToolBarCommandStyle Command { get; set; }

        public void LoadingBegin() { }

        public void LoadingEnd() { }
    }
}
