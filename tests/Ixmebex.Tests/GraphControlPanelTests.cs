using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("Graphs")]
    public class GraphControlPanelTests
    {
        /// <summary>
        /// Presses Create New Graph and answers the dialog with a name and type.
        /// </summary>
        private static void CreateGraph(GraphTool tool, string name, GraphType type)
        {
            GraphUi.WithModal<AskForNewGraphDetailsForm>(
                () => GraphUi.Click((Control)GraphUi.Field(tool.GraphControlPanel, "m_CreateGraphButton")),
                dialog =>
                {
                    dialog.GraphName = name;
                    dialog.GraphType = type;
                    GraphUi.Click((Control)GraphUi.Field(dialog, "m_OKButton"));
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                });
        }

        /// <summary>
        /// Ends a label edit of the list item with the text typed; returns whether it was refused.
        /// </summary>
        private static bool Rename(ListView list, int index, string label)
        {
            LabelEditEventArgs e = new LabelEditEventArgs(index, label);
            typeof(ListView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { e });
            return e.CancelEdit;
        }

        [Fact]
        public void CreatesRenamesActivatesRemovesAndReloadsGraphs()
        {
            GraphJobProxy proxy = new GraphJobProxy();
            GraphTool tool = new GraphTool();
            using (Form form = GraphUi.Show(tool, new Size(1260, 650)))
            {
                tool.Subscribe(proxy);
                ListView list = (ListView)GraphUi.Field(tool.GraphControlPanel, "m_GraphList");
                GraphContainerWithSlider graphs = tool.ChannelsAndGraphs.GraphContainerWithSlider;

                CreateGraph(tool, "Attitude", GraphType.StackedTimeSeries);
                CreateGraph(tool, "Track", GraphType.StackedTimeSeries);
                // A name in use is refused: the dialog stays and nothing is created.
                CreateGraph(tool, "Track", GraphType.StackedTimeSeries);
                Assert.Equal(new[] { "Attitude", "Track" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                Assert.Equal("Track", graphs.ActiveGraph.GraphName);
                Assert.True(graphs.ActiveGraph.Visible && graphs.ActiveGraph.IsTimeSeries);

                // Rename: empty and duplicate names are refused.
                Assert.True(Rename(list, 0, string.Empty));
                Assert.True(Rename(list, 0, "Track"));
                Assert.False(Rename(list, 0, "Heading"));
                Assert.Equal("Heading", graphs.GraphCollection.First().GraphName);

                // Selecting a graph activates it.
                list.Items[0].Selected = true;
                GraphUi.Pump(50);
                Assert.Equal("Heading", graphs.ActiveGraph.GraphName);
                Assert.False(graphs.GraphCollection.Last().Visible);
                graphs.ActiveGraph.AddTimeChannelToNewStackingYAxis(proxy.Source(Ixmebex.UID.EObservationSubType.Heading));

                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("View");
                doc.AppendChild(element);
                tool.SaveXML(ref doc, ref element);

                // A fresh tool loads the same graphs before it has a window (as the program's start
                // does), with the same one active and its channel; the other shows once selected.
                GraphJobProxy proxy2 = new GraphJobProxy();
                GraphTool loaded = new GraphTool();
                loaded.Subscribe(proxy2);
                loaded.LoadXML(element);
                using (Form form2 = GraphUi.Show(loaded, new Size(1260, 650)))
                {
                    GraphContainerWithSlider loadedGraphs = loaded.ChannelsAndGraphs.GraphContainerWithSlider;
                    ListView loadedList = (ListView)GraphUi.Field(loaded.GraphControlPanel, "m_GraphList");
                    Assert.Equal(new[] { "Heading", "Track" }, loadedList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                    // Loading again replaces the graphs and their list items.
                    loaded.LoadXML(element);
                    Assert.Equal(new[] { "Heading", "Track" }, loadedList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                    Assert.Equal(graphs.ActiveGraphUID, loadedGraphs.ActiveGraphUID);
                    Assert.Equal(new[] { "Heading" }, loadedGraphs.ActiveGraph.YAxes.Select(a => a.Title.Text).ToArray());
                    Assert.Single(proxy2.Subscriptions);
                    loadedList.Items[1].Selected = true;
                    GraphUi.Pump(50);
                    Graph track = loadedGraphs.ActiveGraph;
                    Assert.True(loadedGraphs.RectangleToScreen(loadedGraphs.ClientRectangle).Contains(track.RectangleToScreen(track.ClientRectangle)));
                }

                // Remove the selected graph: its channel is unsubscribed and its neighbour selected.
                GraphUi.Click((Control)GraphUi.Field(tool.GraphControlPanel, "m_RemoveGraphButton"));
                GraphUi.Pump(50);
                Assert.Equal(new[] { "Track" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                Assert.Equal("Track", graphs.ActiveGraph.GraphName);
                Assert.Single(graphs.GraphCollection);
                Assert.Empty(proxy.Subscriptions);
            }
        }

        /// <summary>
        /// Shown first in a window narrower than the panels beside the graphs (as a tab page is
        /// before its window is laid out), then widened: the plot and the slider stay inside it.
        /// </summary>
        [Fact]
        public void ThePlotAndSliderFitTheToolAfterItGrowsFromASmallWindow()
        {
            GraphTool tool = new GraphTool();
            using (Form form = GraphUi.Show(tool, new Size(300, 200)))
            {
                GraphContainerWithSlider graphs = tool.ChannelsAndGraphs.GraphContainerWithSlider;
                graphs.ActivateGraph(graphs.CreateGraph(null, GraphType.StackedTimeSeries, "Graph", 100));
                form.Size = new Size(1260, 650);
                GraphUi.Pump(100);

                Rectangle toolArea = tool.RectangleToScreen(tool.ClientRectangle);
                foreach (Control c in new[] { (Control)GraphUi.Field(graphs.ActiveGraph, "m_Plot"), graphs.TimeSlider })
                    Assert.True(toolArea.Contains(c.RectangleToScreen(c.ClientRectangle)), c.Name);
            }
        }

        [Fact]
        public void TheChannelPanelOfTheSelectedGraphsKindComesToTheFront()
        {
            GraphTool tool = new GraphTool();
            using (Form form = GraphUi.Show(tool, new Size(1260, 650)))
            {
                tool.Subscribe(new GraphJobProxy());
                ChannelControlPanel channels = tool.ChannelsAndGraphs.ChannelControlPanel;
                ListView list = (ListView)GraphUi.Field(tool.GraphControlPanel, "m_GraphList");

                CreateGraph(tool, "Scatter", GraphType.XYScatter);
                Assert.False(tool.ChannelsAndGraphs.GraphContainerWithSlider.ActiveGraph.IsTimeSeries);
                Assert.Equal(0, channels.Controls.GetChildIndex(channels.XYChannelPanel));

                CreateGraph(tool, "Times", GraphType.StackedTimeSeries);
                Assert.Equal(0, channels.Controls.GetChildIndex(channels.TimeSeriesChannelPanel));

                list.Items[0].Selected = true;
                GraphUi.Pump(50);
                Assert.Equal(0, channels.Controls.GetChildIndex(channels.XYChannelPanel));
            }
        }
    }
}
