// Stand-in for the plot control and standard toolbar of the Iocomp plotting component (a commercial
// library no registry serves). Only the members that 004's Graph.cs and Graph.Designer.cs use.
// Drawing is handed to ZedGraph: one ZedGraph pane per Y axis, stacked in the band each Y axis
// docks to, all sharing the plot's X axis.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Iocomp.Classes;
using Iocomp.Types;
using ZedGraph;

namespace Iocomp.Instrumentation.Plotting
{
    /// <summary>
    /// A plot of channels against X and Y axes. X axes track the newest point over their span and
    /// Y axes fit their data in view while tracking is enabled; a mouse drag scrolls the axes (or
    /// zooms to the dragged rectangle in zoom-selection mode, or moves a shown data cursor), which
    /// pauses tracking.
    /// </summary>
    public class Plot : Control
    {
        private readonly ZedGraphControl m_Zed = new ZedGraphControl();
        private readonly Timer m_RedrawTimer = new Timer();
        private readonly Dictionary<PlotYAxis, GraphPane> m_Panes = new Dictionary<PlotYAxis, GraphPane>();
        private readonly GraphPane m_EmptyPane = new GraphPane();
        private bool m_bZoomSelection = false;
        private bool m_bMouseDown = false;
        private bool m_bDraggingCursor = false;
        // A zoom selection being dragged: the chart it started in, its start, and its frame.
        private GraphPane m_SelectionPane = null;
        private PointF m_SelectionStart;
        private readonly BoxObj m_SelectionBox = new BoxObj(0, 0, 0, 0, Color.White, Color.Empty);

        /// <summary>
        /// Raised when an axis starts or stops tracking, or axes come and go.
        /// </summary>
        internal event EventHandler TrackingChanged;

        public Plot()
        {
            Border = new PlotBorder();
            DataCursors = new PlotDataCursorCollection(this);
            DataViews = new PlotDataViewCollection(this);
            Legends = new PlotLegendCollection(this);
            Channels = new PlotChannelBaseCollection(this);
            XAxes = new PlotXAxisCollection(this);
            YAxes = new PlotYAxisCollection(this);
            ToolBarAdapter = new PlotToolBarAdapter(this);

            m_Zed.Dock = DockStyle.Fill;
            m_Zed.IsShowContextMenu = false;
            m_Zed.IsEnableWheelZoom = false;
            m_Zed.IsSynchronizeXAxes = true;
            m_Zed.ZoomEvent += new ZedGraphControl.ZoomEventHandler(m_Zed_ZoomEvent);
            m_Zed.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(m_Zed_MouseDownEvent);
            m_Zed.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(m_Zed_MouseMoveEvent);
            m_Zed.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(m_Zed_MouseUpEvent);
            m_Zed.MasterPane.PaneList.Clear();
            m_Zed.MasterPane.Border.IsVisible = false;
            m_Zed.MasterPane.Fill = new Fill(Color.Black);
            SetZoomSelection(false);
            Controls.Add(m_Zed);
            m_SelectionBox.Location.CoordinateFrame = CoordType.ChartFraction;
            m_SelectionBox.Fill.IsVisible = false;

            m_RedrawTimer.Interval = 200;
            m_RedrawTimer.Tick += delegate { Redraw(); };
        }

        public PlotBorder Border { get; }
        public PlotDataCursorCollection DataCursors { get; }
        public PlotDataViewCollection DataViews { get; }
        public PlotLegendCollection Legends { get; }
        public PlotChannelBaseCollection Channels { get; }
        public PlotXAxisCollection XAxes { get; }
        public PlotYAxisCollection YAxes { get; }
        public PlotToolBarAdapter ToolBarAdapter { get; }
        public Color DefaultGridLineColor { get; set; } = Color.DimGray;

        public void LoadingBegin() { }

        public void LoadingEnd() { }

        /// <summary>
        /// Empties every channel's buffer; channels and axes stay.
        /// </summary>
        public void ClearAllData()
        {
            foreach (PlotChannelBase c in Channels)
                c.Clear();
            Redraw();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            m_RedrawTimer.Start();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Redraw();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_RedrawTimer.Dispose();
            base.Dispose(disposing);
        }

        #region Axes and tracking

        internal void OnTrackingChanged()
        {
            TrackingChanged?.Invoke(this, EventArgs.Empty);
        }

        internal IEnumerable<PlotAxis> AllAxes()
        {
            foreach (PlotXAxis x in XAxes)
                yield return x;
            foreach (PlotYAxis y in YAxes)
                yield return y;
        }

        internal void SetTrackingAll(bool enabled)
        {
            foreach (PlotAxis a in AllAxes())
                a.Tracking.Enabled = enabled;
        }

        /// <summary>
        /// Multiplies every axis span by the factor about its centre and pauses tracking.
        /// </summary>
        internal void ZoomAll(double factor)
        {
            foreach (PlotAxis a in AllAxes())
            {
                double centre = a.Min + a.Span / 2;
                a.Span *= factor;
                a.Min = centre - a.Span / 2;
            }
            SetTrackingAll(false);
        }

        internal void SetZoomSelection(bool zoomSelection)
        {
            m_bZoomSelection = zoomSelection;
            m_Zed.IsEnableHPan = m_Zed.IsEnableVPan = true;
            m_Zed.IsEnableHZoom = m_Zed.IsEnableVZoom = true;
            // ZedGraph's own drag zoom draws its frame through gdi32, which Mono lacks: the
            // plot's mouse handlers draw and apply a zoom selection themselves.
            m_Zed.ZoomButtons = MouseButtons.None;
            m_Zed.ZoomModifierKeys = Keys.None;
            m_Zed.ZoomButtons2 = MouseButtons.None;
            m_Zed.PanButtons = zoomSelection ? MouseButtons.None : MouseButtons.Left;
            m_Zed.PanModifierKeys = Keys.None;
            m_Zed.PanButtons2 = MouseButtons.None;
        }

        private PlotXAxis XAxisOf(PlotChannelBase c)
        {
            return XAxes[c.XAxisName] ?? (XAxes.Count > 0 ? XAxes[0] : null);
        }

        /// <summary>
        /// Called by a channel for each new point: a tracking X axis puts its newest point at max.
        /// </summary>
        internal void TrackNewX(PlotChannelBase channel, double x)
        {
            PlotXAxis xAxis = XAxisOf(channel);
            if (xAxis != null)
                TrackX(xAxis);
        }

        private void TrackX(PlotXAxis xAxis)
        {
            if (!xAxis.Tracking.Enabled || xAxis.Tracking.Style != PlotTrackingStyle.SpanAsTimeOrPoints)
                return;

            double newest = double.NaN;
            foreach (PlotChannelBase c in Channels)
            {
                if (c.SendXAxisTrackingData && c.Points.Count > 0 && XAxisOf(c) == xAxis)
                {
                    double x = c.Points[c.Points.Count - 1].X;
                    if (double.IsNaN(newest) || x > newest)
                        newest = x;
                }
            }
            if (!double.IsNaN(newest))
                xAxis.Min = newest - xAxis.Span;
        }

        /// <summary>
        /// Fits a Y axis to the points of its channels that lie in their X view, with a 5% margin.
        /// </summary>
        internal void ZoomToFit(PlotAxis yAxis)
        {
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (PlotChannelBase c in Channels)
            {
                if (c.YAxisName != yAxis.Name)
                    continue;
                PlotXAxis xAxis = XAxisOf(c);
                for (int i = 0; i < c.Points.Count; i++)
                {
                    PointPair p = c.Points[i];
                    if (xAxis != null && (p.X < xAxis.Min || p.X > xAxis.Min + xAxis.Span))
                        continue;
                    lo = Math.Min(lo, p.Y);
                    hi = Math.Max(hi, p.Y);
                }
            }
            if (lo > hi)
                return;

            double margin = (hi - lo) * 0.05;
            if (margin == 0)
                margin = Math.Max(Math.Abs(hi) * 0.1, 0.5);
            yAxis.Min = lo - margin;
            yAxis.Span = hi - lo + 2 * margin;
        }

        private void ApplyTracking()
        {
            foreach (PlotXAxis x in XAxes)
                TrackX(x);
            foreach (PlotYAxis y in YAxes)
            {
                if (y.Tracking.Enabled && y.Tracking.Style == PlotTrackingStyle.ZoomToFit)
                    ZoomToFit(y);
            }
        }

        #endregion

        #region Drawing through ZedGraph

        /// <summary>
        /// Applies tracking, lays out one pane per Y axis in its band and redraws. Runs on a timer
        /// while the plot is shown, and after each change the toolbar makes.
        /// </summary>
        internal void Redraw()
        {
            if (m_bMouseDown)
                return;

            ApplyTracking();

            Rectangle area = m_Zed.ClientRectangle;
            m_Zed.MasterPane.Rect = area;
            m_Zed.MasterPane.PaneList.Clear();

            List<PlotYAxis> gone = new List<PlotYAxis>();
            foreach (PlotYAxis y in m_Panes.Keys)
            {
                if (!YAxes.Contains(y))
                    gone.Add(y);
            }
            foreach (PlotYAxis y in gone)
                m_Panes.Remove(y);

            GraphPane bottomPane = m_EmptyPane;
            if (YAxes.Count == 0)
            {
                LayoutPane(m_EmptyPane, null, area, true);
                m_Zed.MasterPane.PaneList.Add(m_EmptyPane);
            }
            else
            {
                double lowest = double.MaxValue;
                foreach (PlotYAxis y in YAxes)
                    lowest = Math.Min(lowest, y.DockPercentStart);

                foreach (PlotYAxis y in YAxes)
                {
                    GraphPane pane;
                    if (!m_Panes.TryGetValue(y, out pane))
                    {
                        pane = new GraphPane();
                        m_Panes.Add(y, pane);
                    }
                    int top = area.Top + (int)((1 - y.DockPercentStop) * area.Height);
                    int bottom = area.Top + (int)((1 - y.DockPercentStart) * area.Height);
                    bool isBottom = y.DockPercentStart == lowest;
                    LayoutPane(pane, y, new Rectangle(area.Left, top, area.Width, Math.Max(1, bottom - top)), isBottom);
                    m_Zed.MasterPane.PaneList.Add(pane);
                    if (isBottom)
                        bottomPane = pane;
                }
            }

            if (m_Zed.IsHandleCreated && area.Width > 0 && area.Height > 0)
                m_Zed.AxisChange();

            RectangleF chart = bottomPane.Chart.Rect;
            foreach (PlotXAxis x in XAxes)
                x.SetBounds(new Rectangle((int)chart.Left, (int)chart.Bottom, (int)chart.Width, 40));
            foreach (KeyValuePair<PlotYAxis, GraphPane> kv in m_Panes)
            {
                RectangleF r = kv.Value.Chart.Rect;
                kv.Key.SetBounds(new Rectangle((int)r.Left - 70, (int)r.Top, 70, (int)r.Height));
            }

            m_Zed.Invalidate();
        }

        private static DashStyle DashOf(PlotPenStyle style)
        {
            return style == PlotPenStyle.Dot ? DashStyle.Dot : DashStyle.Solid;
        }

        private void SetAxisLook(Axis axis, PlotAxis plotAxis)
        {
            axis.Color = Color.Silver;
            axis.Scale.MagAuto = false;
            axis.Scale.Mag = 0;
            axis.Scale.FontSpec.FontColor = Color.Silver;
            axis.Scale.FontSpec.Size = 8;
            axis.Title.FontSpec.FontColor = Color.Silver;
            axis.Title.FontSpec.Size = 9;
            axis.Title.FontSpec.IsBold = false;
            axis.MajorGrid.Color = DefaultGridLineColor;
            axis.MinorGrid.Color = DefaultGridLineColor;
            axis.MajorGrid.IsVisible = plotAxis != null && plotAxis.GridLines.Visible;
            axis.MinorGrid.IsVisible = plotAxis != null && plotAxis.GridLines.Visible;
            if (plotAxis != null)
            {
                axis.MajorGrid.DashOff = plotAxis.GridLines.Major.Style == PlotPenStyle.Dot ? 2 : 0;
                axis.MinorGrid.DashOff = plotAxis.GridLines.Minor.Style == PlotPenStyle.Dot ? 2 : 0;
                axis.MajorGrid.DashOn = axis.MinorGrid.DashOn = 1;
                axis.Scale.Min = plotAxis.Min;
                axis.Scale.Max = plotAxis.Min + plotAxis.Span;
                axis.Title.Text = plotAxis.Title.Text;
                axis.Title.IsVisible = plotAxis.Title.Visible;
            }
        }

        private void LayoutPane(GraphPane pane, PlotYAxis yAxis, Rectangle band, bool isBottom)
        {
            PlotXAxis xAxis = XAxes.Count > 0 ? XAxes[0] : null;
            PlotDataView view = DataViews.Count > 0 ? DataViews[0] : null;

            pane.Rect = band;
            pane.IsFontsScaled = false;
            pane.Title.IsVisible = false;
            pane.Border.IsVisible = false;
            pane.Fill = new Fill(Color.Black);
            pane.Chart.Fill = new Fill(view != null && view.FillInside.Visible ? Color.FromArgb(20, 20, 20) : Color.Black);
            pane.Chart.Border.IsVisible = view != null && view.FillInside.Pen.Visible;
            pane.Chart.Border.Color = DefaultGridLineColor;
            int bottomMargin = isBottom ? 42 : 4;
            pane.Chart.Rect = new RectangleF(band.Left + 70, band.Top + 4, Math.Max(1, band.Width - 80), Math.Max(1, band.Height - 4 - bottomMargin));
            pane.Chart.IsRectAuto = false;

            // X axis: shared by every pane, its scale and title shown on the bottom pane only.
            SetAxisLook(pane.XAxis, xAxis);
            pane.XAxis.Scale.IsVisible = isBottom;
            pane.XAxis.Title.IsVisible = isBottom && xAxis != null && xAxis.Title.Visible;
            pane.XAxis.ScaleFormatEvent -= new Axis.ScaleFormatHandler(FormatXScale);
            pane.XAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(FormatXScale);
            if (xAxis != null && xAxis.ScaleDisplay.GeneratorStyle == ScaleGeneratorStyle.Fixed && xAxis.ScaleDisplay.GeneratorFixed.MajorCount > 1)
            {
                pane.XAxis.Scale.MajorStep = xAxis.Span / (xAxis.ScaleDisplay.GeneratorFixed.MajorCount - 1);
                pane.XAxis.Scale.MinorStep = pane.XAxis.Scale.MajorStep / (Math.Max(0, xAxis.ScaleDisplay.GeneratorFixed.MinorCount) + 1);
                pane.XAxis.Scale.BaseTic = xAxis.Min;
            }
            else
            {
                pane.XAxis.Scale.MajorStepAuto = true;
                pane.XAxis.Scale.MinorStepAuto = true;
                pane.XAxis.Scale.BaseTic = PointPairBase.Missing;
            }

            // Y axis of this band.
            SetAxisLook(pane.YAxis, yAxis);
            pane.YAxis.IsVisible = yAxis != null;
            pane.YAxis.Scale.MajorStepAuto = true;
            pane.YAxis.Scale.MinorStepAuto = true;
            pane.YAxis.Scale.FontSpec.Angle = yAxis != null && yAxis.ScaleDisplay.TextRotation == TextRotation.BottomToTop ? 90 : 0;

            pane.Legend.IsVisible = Legends.Count > 0 && Legends[0].Visible;
            pane.Legend.Position = LegendPos.InsideTopLeft;
            pane.Legend.Fill = new Fill(Color.Black);
            pane.Legend.Border.Color = DefaultGridLineColor;
            pane.Legend.FontSpec.FontColor = Color.Silver;
            pane.Legend.FontSpec.Size = 8;
            if (Legends.Count > 0)
                pane.Legend.FontSpec.Family = Legends[0].Font.FontFamily.Name;

            pane.CurveList.Clear();
            foreach (PlotChannelBase c in Channels)
            {
                if (yAxis == null || YAxes[c.YAxisName] != yAxis)
                    continue;
                LineItem line = new LineItem(c.TitleText, c.Points, c.Color, SymbolType.Circle);
                line.IsVisible = c.Visible;
                line.Line.IsOptimizedDraw = true;
                line.Symbol.Fill = new Fill(c.Color);
                PlotChannelTrace trace = c as PlotChannelTrace;
                if (trace != null)
                {
                    line.Line.IsVisible = trace.Trace.Visible;
                    line.Line.Style = DashOf(trace.Trace.Style);
                    line.Symbol.Size = trace.Markers.Size * 2;
                    line.Symbol.IsVisible = trace.Markers.Visible;
                }
                pane.CurveList.Add(line);
            }

            pane.GraphObjList.Clear();
            if (xAxis != null)
            {
                foreach (PlotDataCursorChannel cursor in DataCursors)
                {
                    if (cursor.Visible)
                        AddDataCursor(pane, cursor, xAxis.Min + xAxis.Span * cursor.Pointer1Position);
                }
            }
        }

        /// <summary>
        /// Draws a data cursor as a vertical line at x with a hint listing each channel's value at
        /// the point nearest to it.
        /// </summary>
        private void AddDataCursor(GraphPane pane, PlotDataCursorChannel cursor, double x)
        {
            LineObj line = new LineObj(cursor.Line.Color, x, 0, x, 1);
            line.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
            line.Line.Width = (float)cursor.Line.Thickness;
            line.Line.Style = DashOf(cursor.Line.Style);
            line.IsClippedToChartRect = true;
            pane.GraphObjList.Add(line);

            string hint = string.Empty;
            foreach (CurveItem curve in pane.CurveList)
            {
                int nearest = -1;
                for (int i = 0; i < curve.Points.Count; i++)
                {
                    if (nearest < 0 || Math.Abs(curve.Points[i].X - x) < Math.Abs(curve.Points[nearest].X - x))
                        nearest = i;
                }
                if (nearest >= 0)
                    hint += curve.Label.Text + ": " + curve.Points[nearest].Y.ToString("G6") + "\n";
            }
            if (hint.Length == 0)
                return;

            TextObj text = new TextObj(hint.TrimEnd('\n'), x, 0, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Top);
            text.FontSpec.Size = 8;
            text.FontSpec.FontColor = Color.Silver;
            text.FontSpec.Fill = new Fill(Color.Black);
            text.FontSpec.Border.Color = cursor.Hint.Fill.Pen.Color;
            text.IsClippedToChartRect = true;
            pane.GraphObjList.Add(text);
        }

        /// <summary>
        /// X labels: a date and time in the axis format when it formats DateTime (X values are OLE
        /// automation dates), else the number.
        /// </summary>
        private string FormatXScale(GraphPane pane, Axis axis, double val, int index)
        {
            PlotXAxis xAxis = XAxes.Count > 0 ? XAxes[0] : null;
            if (xAxis != null && xAxis.ScaleDisplay.TextFormatting.Style == TextFormatDoubleStyle.DateTime
                && val > -657435 && val < 2958466)
                return DateTime.FromOADate(val).ToString(xAxis.ScaleDisplay.TextFormatting.DateTimeFormat);
            return val.ToString("G6");
        }

        #endregion

        #region Mouse

        /// <summary>
        /// After a drag has scrolled or zoomed the panes, their ranges become the axes' ranges and
        /// tracking pauses. A zoom selection is done once it has zoomed.
        /// </summary>
        private void m_Zed_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            GraphPane any = null;
            foreach (KeyValuePair<PlotYAxis, GraphPane> kv in m_Panes)
            {
                kv.Key.Min = kv.Value.YAxis.Scale.Min;
                kv.Key.Span = kv.Value.YAxis.Scale.Max - kv.Value.YAxis.Scale.Min;
                any = kv.Value;
            }
            if (any == null)
                any = m_EmptyPane;
            if (XAxes.Count > 0)
            {
                XAxes[0].Min = any.XAxis.Scale.Min;
                XAxes[0].Span = any.XAxis.Scale.Max - any.XAxis.Scale.Min;
            }
            SetTrackingAll(false);
            SetZoomSelection(false);
        }

        private PlotDataCursorChannel ShownCursor()
        {
            foreach (PlotDataCursorChannel cursor in DataCursors)
            {
                if (cursor.Visible)
                    return cursor;
            }
            return null;
        }

        private void MoveCursor(int pixelX)
        {
            RectangleF chart = (m_Zed.MasterPane.PaneList.Count > 0 ? m_Zed.MasterPane.PaneList[0] as GraphPane : m_EmptyPane).Chart.Rect;
            double position = chart.Width > 0 ? (pixelX - chart.Left) / chart.Width : 0.5;
            position = Math.Max(0, Math.Min(1, position));
            foreach (PlotDataCursorChannel cursor in DataCursors)
                cursor.Pointer1Position = position;
        }

        /// <summary>
        /// The selection from its start to the point, kept inside the chart it started in.
        /// </summary>
        private RectangleF SelectionRect(Point point)
        {
            RectangleF chart = m_SelectionPane.Chart.Rect;
            float x = Math.Max(chart.Left, Math.Min(chart.Right, point.X));
            float y = Math.Max(chart.Top, Math.Min(chart.Bottom, point.Y));
            return RectangleF.FromLTRB(Math.Min(x, m_SelectionStart.X), Math.Min(y, m_SelectionStart.Y),
                Math.Max(x, m_SelectionStart.X), Math.Max(y, m_SelectionStart.Y));
        }

        /// <summary>
        /// Zooms the X axis, and the Y axis of the chart the selection was made in, to the selection.
        /// </summary>
        private void ZoomToSelection(GraphPane pane, RectangleF selection)
        {
            double xMin, yMin, xMax, yMax;
            pane.ReverseTransform(new PointF(selection.Left, selection.Bottom), out xMin, out yMin);
            pane.ReverseTransform(new PointF(selection.Right, selection.Top), out xMax, out yMax);
            foreach (GraphPane p in m_Zed.MasterPane.PaneList)
            {
                p.XAxis.Scale.Min = xMin;
                p.XAxis.Scale.Max = xMax;
            }
            pane.YAxis.Scale.Min = yMin;
            pane.YAxis.Scale.Max = yMax;
            m_Zed_ZoomEvent(m_Zed, null, null);
            Redraw();
        }

        private bool m_Zed_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            m_bMouseDown = true;
            if (m_bZoomSelection && e.Button == MouseButtons.Left)
            {
                m_SelectionPane = m_Zed.MasterPane.FindChartRect(e.Location);
                m_SelectionStart = e.Location;
                if (m_SelectionPane != null)
                    m_SelectionPane.GraphObjList.Add(m_SelectionBox);
                return true;
            }
            // A shown data cursor takes the left-button drag unless a zoom selection is pending.
            m_bDraggingCursor = e.Button == MouseButtons.Left && !m_bZoomSelection && ShownCursor() != null;
            if (m_bDraggingCursor)
                MoveCursor(e.X);
            return m_bDraggingCursor;
        }

        private bool m_Zed_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (m_SelectionPane != null)
            {
                RectangleF r = SelectionRect(e.Location), chart = m_SelectionPane.Chart.Rect;
                m_SelectionBox.Location.X = (r.Left - chart.Left) / chart.Width;
                m_SelectionBox.Location.Y = (r.Top - chart.Top) / chart.Height;
                m_SelectionBox.Location.Width = r.Width / chart.Width;
                m_SelectionBox.Location.Height = r.Height / chart.Height;
                m_Zed.Invalidate();
                return true;
            }
            if (!m_bDraggingCursor)
                return false;
            MoveCursor(e.X);
            m_bMouseDown = false;
            Redraw();
            m_bMouseDown = true;
            return true;
        }

        private bool m_Zed_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            bool handled = m_bDraggingCursor;
            m_bMouseDown = false;
            m_bDraggingCursor = false;
            if (m_SelectionPane != null)
            {
                GraphPane pane = m_SelectionPane;
                RectangleF r = SelectionRect(e.Location);
                pane.GraphObjList.Remove(m_SelectionBox);
                m_SelectionPane = null;
                if (r.Width > 1 && r.Height > 1)
                    ZoomToSelection(pane, r);
                m_Zed.Invalidate();
                handled = true;
            }
            return handled;
        }

        #endregion

        /// <summary>
        /// Opens a property grid on the plot.
        /// </summary>
        internal void ShowProperties()
        {
            Form form = new Form();
            form.Text = Name + " Properties";
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = this;
            form.Controls.Add(grid);
            form.Show(FindForm());
        }
    }

    /// <summary>
    /// The commands the toolbar buttons carry out on a plot.
    /// </summary>
    public class PlotToolBarAdapter
    {
        private readonly Plot m_Plot;

        internal PlotToolBarAdapter(Plot plot)
        {
            m_Plot = plot;
        }

        /// <summary>
        /// A mouse drag on the plot scrolls the axes (the mode a zoom selection leaves).
        /// </summary>
        public void DoButtonClickAxesScroll()
        {
            m_Plot.SetZoomSelection(false);
        }

        public void DoButtonClickTrackingResumeAll()
        {
            m_Plot.SetTrackingAll(true);
            m_Plot.Redraw();
        }

        internal void DoCommand(PlotToolBarButton button)
        {
            switch (button.Command)
            {
                case PlotToolBarCommandStyle.TrackingResume:
                    m_Plot.SetTrackingAll(true);
                    break;
                case PlotToolBarCommandStyle.TrackingPause:
                    m_Plot.SetTrackingAll(false);
                    break;
                case PlotToolBarCommandStyle.ZoomAxesIn:
                    m_Plot.ZoomAll(0.5);
                    break;
                case PlotToolBarCommandStyle.ZoomAxesOut:
                    m_Plot.ZoomAll(2);
                    break;
                case PlotToolBarCommandStyle.ZoomSelection:
                    m_Plot.SetTrackingAll(false);
                    m_Plot.SetZoomSelection(true);
                    break;
                case PlotToolBarCommandStyle.ToggleDataCursor:
                    bool shown = false;
                    foreach (PlotDataCursorChannel cursor in m_Plot.DataCursors)
                    {
                        cursor.Visible = !cursor.Visible;
                        shown |= cursor.Visible;
                    }
                    button.Pushed = shown;
                    break;
                case PlotToolBarCommandStyle.Properties:
                    m_Plot.ShowProperties();
                    break;
            }
            m_Plot.Redraw();
        }
    }

    /// <summary>
    /// Toolbar whose PlotToolBarButtons carry out their command on Plot before ButtonClick is
    /// raised. Pause is enabled while an axis tracks, Resume while an axis is paused.
    /// </summary>
    public class PlotToolBarStandard : ToolBar
    {
        private Plot m_Plot;

        public Plot Plot
        {
            get { return m_Plot; }
            set
            {
                if (m_Plot != null)
                    m_Plot.TrackingChanged -= new EventHandler(m_Plot_TrackingChanged);
                m_Plot = value;
                // Pause and Resume follow the plot's next tracking change; until then they keep
                // the Enabled state they were given.
                if (m_Plot != null)
                    m_Plot.TrackingChanged += new EventHandler(m_Plot_TrackingChanged);
            }
        }

        public void LoadingBegin() { }

        public void LoadingEnd() { }

        protected override void OnButtonClick(ToolBarButtonClickEventArgs e)
        {
            PlotToolBarButton button = e.Button as PlotToolBarButton;
            if (m_Plot != null && button != null)
                m_Plot.ToolBarAdapter.DoCommand(button);
            base.OnButtonClick(e);
        }

        private void m_Plot_TrackingChanged(object sender, EventArgs e)
        {
            UpdateTrackingButtons();
        }

        private void UpdateTrackingButtons()
        {
            bool anyTracking = false, anyPaused = false;
            if (m_Plot != null)
            {
                foreach (PlotAxis a in m_Plot.AllAxes())
                {
                    anyTracking |= a.Tracking.Enabled;
                    anyPaused |= !a.Tracking.Enabled;
                }
            }
            foreach (ToolBarButton b in Buttons)
            {
                PlotToolBarButton pb = b as PlotToolBarButton;
                if (pb != null && pb.Command == PlotToolBarCommandStyle.TrackingPause)
                    pb.Enabled = anyTracking;
                else if (pb != null && pb.Command == PlotToolBarCommandStyle.TrackingResume)
                    pb.Enabled = anyPaused;
            }
        }
    }
}
