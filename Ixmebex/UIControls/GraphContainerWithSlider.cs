using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Ixmebex.Helpers;
using Ixmebex.UID;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Holds the graphs, one of which is active and shown, above the TimeSlider that sets the
    /// active graph's time span (dragging, clicking or turning the wheel over it).
    /// </summary>
    public class GraphContainerWithSlider : UserControl
    {
        #region Private fields
        /// <summary>
        /// Slider travel per wheel notch (120 delta), as a share of its full range
        /// </summary>
        private const double WheelStep = 0.05;

        private List<Graph> m_Graphs = new List<Graph>();
        private Graph m_ActiveGraph = null;
        private IUISubscriptionProxy m_IUISubscriptionProxy = null;
        private Panel m_GraphPanel;
        private Panel m_SliderPanel;
        private TimeSlider m_TimeSlider;
        private Label m_TimeSpanLabel;
        #endregion

        public GraphContainerWithSlider()
        {
            InitializeComponent();
            m_TimeSlider.SliderMoved += new TimeSlider.TimeSliderMove(m_TimeSlider_SliderMoved);
        }

        #region Public properties
        public Graph ActiveGraph { get { return m_ActiveGraph; } }

        public DataObjectUID ActiveGraphUID { get { return m_ActiveGraph != null ? m_ActiveGraph.UID : null; } }

        public IEnumerable<Graph> GraphCollection { get { return m_Graphs; } }

        public TimeSlider TimeSlider { get { return m_TimeSlider; } }

        /// <summary>
        /// The graph with that UID, or null
        /// </summary>
        public Graph this[DataObjectUID uid]
        {
            get
            {
                foreach (Graph graph in m_Graphs)
                {
                    if (graph.UID == uid)
                        return graph;
                }
                return null;
            }
        }
        #endregion

        #region Public methods
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Creates a graph (with a new UID when newUID is null) and returns its UID. Time-series
        /// types get a time X axis. The new graph is not yet active.
        /// </summary>
        public DataObjectUID CreateGraph(DataObjectUID newUID, GraphType graphType, string graphName, int ringBufferSize)
        {
            Graph graph = new Graph();
            if (newUID != null)
                graph.UID = newUID;
            graph.GraphName = graphName;
            if (graphType == GraphType.StackedTimeSeries || graphType == GraphType.SideBySideTimeSeries)
                graph.SetXAxisTimeBased();
            graph.RingBufferSize = ringBufferSize;

            AddGraph(graph);
            return graph.UID;
        }

        /// <summary>
        /// Drops the graph's channels and subscriptions and disposes it
        /// </summary>
        public void RemoveGraph(DataObjectUID uid)
        {
            Graph graph = this[uid];
            if (graph == null)
                return;

            if (m_IUISubscriptionProxy != null)
                graph.UnSubscribe();
            m_Graphs.Remove(graph);
            m_GraphPanel.Controls.Remove(graph);
            if (graph == m_ActiveGraph)
                m_ActiveGraph = null;
            graph.Dispose();
        }

        /// <summary>
        /// Shows the graph with that UID, hides the others and puts the slider at its span
        /// </summary>
        public Graph ActivateGraph(DataObjectUID uid)
        {
            Graph graph = this[uid];
            if (graph == null)
                return null;

            m_ActiveGraph = graph;
            // Under Mono a graph loaded hidden before the panel had a window shows in it only once
            // added again (its window was made before it had a parent).
            m_GraphPanel.Controls.Remove(graph);
            m_GraphPanel.Controls.Add(graph);
            foreach (Graph g in m_Graphs)
                g.Visible = g == graph;

            if (graph.IsTimeSeries)
            {
                double spanSeconds = graph.XAxes[0].Span * 24 * 60 * 60;
                m_TimeSlider.SliderPosition = Graph.ConvertTimeSpanSecondsToNormalizedSliderPosition(spanSeconds);
                m_TimeSpanLabel.Text = Graph.GetTimeSpanString(spanSeconds);
            }
            return graph;
        }

        public void Subscribe(IUISubscriptionProxy iSP)
        {
            m_IUISubscriptionProxy = iSP;
            foreach (Graph graph in m_Graphs)
                graph.Subscribe(iSP);
        }

        /// <summary>
        /// Each graph drops its channels with their subscriptions
        /// </summary>
        public void UnSubscribe()
        {
            foreach (Graph graph in m_Graphs)
                graph.UnSubscribe();
            m_IUISubscriptionProxy = null;
        }

        public void SaveXML(ref XmlDocument doc, ref XmlElement formElement)
        {
            if (formElement == null)
                return;

            XmlElement containerElement = doc.CreateElement("GraphContainerWithSlider");
            formElement.AppendChild(containerElement);
            BaseUID.SaveUIDToXML(ref doc, ref containerElement, "ActiveGraphUID", ActiveGraphUID);

            foreach (Graph graph in m_Graphs)
            {
                XmlElement graphElement = doc.CreateElement("Graph");
                containerElement.AppendChild(graphElement);
                graph.SaveXML(ref doc, ref graphElement);
            }
        }

        /// <summary>
        /// Replaces the graphs by those saved, subscribes them when a proxy is set and activates
        /// the one that was active
        /// </summary>
        public void LoadXML(XmlElement formElement)
        {
            if (formElement == null)
                return;

            XmlElement containerElement = formElement.SelectSingleNode("GraphContainerWithSlider") as XmlElement;
            if (containerElement == null)
                return;

            foreach (Graph graph in m_Graphs.ToArray())
                RemoveGraph(graph.UID);

            foreach (XmlElement graphElement in containerElement.SelectNodes("Graph"))
            {
                Graph graph = new Graph();
                graph.LoadXML(graphElement);
                AddGraph(graph);
            }

            ActivateGraph(BaseUID.LoadUIDFromXML(containerElement, "ActiveGraphUID") as DataObjectUID);
        }
        #endregion

        #region Private methods
        private void AddGraph(Graph graph)
        {
            graph.Dock = DockStyle.Fill;
            graph.Visible = false;
            m_Graphs.Add(graph);
            m_GraphPanel.Controls.Add(graph);
            if (m_IUISubscriptionProxy != null)
                graph.Subscribe(m_IUISubscriptionProxy);
        }

        /// <summary>
        /// A wheel turn moves the slider a step, narrower spans for turns away from the user; a
        /// drag or click gives the position itself. Either sets the active graph's span. The end
        /// of a drag (position -1) changes nothing.
        /// </summary>
        private void m_TimeSlider_SliderMoved(object sender, TimeSliderEventArgs e)
        {
            double position;
            if (e.WheelDelta != 0)
            {
                position = m_TimeSlider.SliderPosition - WheelStep * e.WheelDelta / 120d;
                m_TimeSlider.SliderPosition = position;
                position = m_TimeSlider.SliderPosition;
            }
            else if (e.SliderPosition >= 0)
            {
                position = e.SliderPosition;
            }
            else
            {
                return;
            }

            double spanSeconds = Graph.ConvertNormalizedSliderPositionToTimeSpanSeconds(position);
            m_TimeSpanLabel.Text = Graph.GetTimeSpanString(spanSeconds);
            if (m_ActiveGraph != null)
                m_ActiveGraph.SetXAxisTimeSpanSeconds(spanSeconds);
        }

        private void InitializeComponent()
        {
            this.m_GraphPanel = new Panel();
            this.m_SliderPanel = new Panel();
            this.m_TimeSlider = new TimeSlider();
            this.m_TimeSpanLabel = new Label();
            this.SuspendLayout();
            // 
            // m_GraphPanel: docked, as are the slider and its label, since under Mono anchors lose
            // their margins when the container is laid out narrower than their left edge
            // 
            this.m_GraphPanel.Dock = DockStyle.Fill;
            this.m_GraphPanel.BackColor = Color.Black;
            this.m_GraphPanel.Name = "m_GraphPanel";
            // 
            // m_SliderPanel: the span label left of the time slider, along the bottom
            // 
            this.m_SliderPanel.Dock = DockStyle.Bottom;
            this.m_SliderPanel.Height = 32;
            this.m_SliderPanel.Controls.Add(this.m_TimeSlider);
            this.m_SliderPanel.Controls.Add(this.m_TimeSpanLabel);
            // 
            // m_TimeSpanLabel
            // 
            this.m_TimeSpanLabel.Dock = DockStyle.Left;
            this.m_TimeSpanLabel.ForeColor = Color.SteelBlue;
            this.m_TimeSpanLabel.Name = "m_TimeSpanLabel";
            this.m_TimeSpanLabel.Width = 100;
            this.m_TimeSpanLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_TimeSlider
            // 
            this.m_TimeSlider.Dock = DockStyle.Fill;
            this.m_TimeSlider.Name = "m_TimeSlider";
            // 
            // GraphContainerWithSlider
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.Controls.Add(this.m_GraphPanel);
            this.Controls.Add(this.m_SliderPanel);
            this.ForeColor = Color.SteelBlue;
            this.Name = "GraphContainerWithSlider";
            this.Size = new Size(464, 596);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
