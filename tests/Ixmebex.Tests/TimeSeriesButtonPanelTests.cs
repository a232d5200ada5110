/*
 * Drives TimeSeriesButtonPanel inside a shown GraphTool that is subscribed to a GraphJobProxy.
 * Selecting a tree node enables the add button, and adding a channel creates a subscription on the
 * proxy. Each per-axis button group can add a channel beside its own axis. The RemoveChannelForm
 * popup removes either one channel or a whole axis. The proxy's Subscriptions record what the
 * graph asked for, so they are checked after each step.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixmebex.UID;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("Graphs")]
    public class TimeSeriesButtonPanelTests
    {
        [Fact]
        public void AddsTheSelectedObservationToANewOrAGroupsAxisAndRemovesThroughThePopup()
        {
            GraphJobProxy proxy = new GraphJobProxy();
            GraphTool tool = new GraphTool();
            // GraphUi.Show hosts the tool in a form of the given size. The Graphs collection keeps
            // this test from running in parallel with other graph UI tests.
            using (Form form = GraphUi.Show(tool, new Size(1260, 650)))
            {
                tool.Subscribe(proxy);
                GraphContainerWithSlider graphs = tool.ChannelsAndGraphs.GraphContainerWithSlider;
                TimeSeriesChannelPanel channels = tool.ChannelsAndGraphs.ChannelControlPanel.TimeSeriesChannelPanel;
                TimeSeriesButtonPanel buttons = channels.ButtonPanel;
                // The buttons and the group panel are private fields, reached by name through
                // GraphUi.Field.
                SimpleButton addToNewAxis = (SimpleButton)GraphUi.Field(buttons, "m_AddToNewYAxisButton");
                Control groups = (Control)GraphUi.Field(buttons, "m_DistributePanel");

                // Creates and activates the graph, then tells the channel panel about it through
                // the active graph's UID.
                graphs.ActivateGraph(graphs.CreateGraph(null, GraphType.StackedTimeSeries, "Attitude", 1000));
                tool.ChannelsAndGraphs.ChannelControlPanel.OnGraphAdded(graphs.ActiveGraphUID);
                Graph graph = graphs.ActiveGraph;

                // The frame combo has the job's frames, the first that is not World chosen; with no
                // observation selected nothing can be added.
                Assert.Equal(proxy.Ship, buttons.FrameOfReferenceCombo.SelectedItemUID);
                Assert.False(addToNewAxis.Enabled);

                // Position needs the frame: it is subscribed relative to Ship.
                channels.JobTree.SetSelectedNode(new ObservationUID(23));
                Assert.True(addToNewAxis.Enabled);
                GraphUi.Click(addToNewAxis);
                Assert.Equal(proxy.Ship, proxy.Subscriptions.Single().Key.WithRespectToUID);

                // Heading has no frame; Add of the first axis's group puts Roll beside it.
                channels.JobTree.SetSelectedNode(new ObservationUID(20));
                GraphUi.Click(addToNewAxis);
                Assert.Null(proxy.Subscriptions.Last().Key.WithRespectToUID);
                TimeSeriesButtonGroup[] axisGroups = groups.Controls.OfType<TimeSeriesButtonGroup>().ToArray();
                // There is one button group per Y axis, in axis order, so axisGroups[1] belongs to
                // the second axis.
                Assert.Equal(graph.YAxes.Select(a => a.Name), axisGroups.Select(g => g.YAxisName));
                channels.JobTree.SetSelectedNode(new ObservationUID(22));
                // The group's own Add button places the selected observation on that group's axis
                // instead of on a new axis.
                GraphUi.Click(axisGroups[1].AddChannelButton);
                Assert.Equal(new[] { "Heading", "Roll" }, graph.GetGraphObservationsForYAxis(graph.YAxes[1].Name).Select(o => o.Source.ObservationSubType.ToString()).ToArray());

                // Remove opens the list of that axis's channels below its button; picking one
                // removes it, picking "Remove All Channels" removes the axis.
                GraphUi.Click(axisGroups[1].RemoveChannelButton);
                RemoveChannelForm popup = Application.OpenForms.OfType<RemoveChannelForm>().Single();
                Assert.True(popup.Visible);
                ListView list = (ListView)GraphUi.Field(popup, "m_ChannelList");
                // The list opens with the remove-all entry and an empty row, followed by one row
                // per channel, so index 2 is the first channel, Heading.
                Assert.Equal(new[] { "Remove All Channels", "", "Job Ship Heading", "Job Ship Roll" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                list.Items[2].Selected = true;
                GraphUi.Click((Control)GraphUi.Field(popup, "m_OKButton"));
                // A short pump lets the popup close and the removal take effect before the checks.
                GraphUi.Pump(50);
                Assert.False(popup.Visible);
                Assert.Equal(new[] { "Roll" }, graph.GetGraphObservationsForYAxis(graph.YAxes[1].Name).Select(o => o.Source.ObservationSubType.ToString()).ToArray());

                // The last group now belongs to the second axis. Entry 0, Remove All Channels,
                // drops that axis together with its button group.
                GraphUi.Click(groups.Controls.OfType<TimeSeriesButtonGroup>().Last().RemoveChannelButton);
                popup = Application.OpenForms.OfType<RemoveChannelForm>().Single();
                list = (ListView)GraphUi.Field(popup, "m_ChannelList");
                list.Items[0].Selected = true;
                GraphUi.Click((Control)GraphUi.Field(popup, "m_OKButton"));
                GraphUi.Pump(50);
                Assert.Single(graph.YAxes);
                Assert.Single(groups.Controls.OfType<TimeSeriesButtonGroup>());
                // Only the first channel's subscription is left, so removing channels also ends
                // their proxy subscriptions.
                Assert.Equal(EObservationType.Position, proxy.Subscriptions.Single().Key.ObservationType);
            }
        }
    }
}
