/*
 * Tests the Graph control in a shown form, with GraphJobProxy standing in for a job's observation
 * source. NewAttitudeGraph stacks two time axes: Heading alone, and Pitch with Roll. The tests
 * push values through the proxy and check ring-buffer trimming, time-axis tracking, the toolbar
 * buttons, a mouse-dragged zoom, and channel and axis removal. They also check saving to XML and
 * loading into a fresh graph, that disposing the form creates no new window handle, the native
 * INPUT layout used for printing, and the static time-span text and slider conversions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Iocomp.Classes;
using Ixmebex.UID;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    /// <summary>
    /// xUnit runs the tests of the Graphs collection one at a time.
    /// </summary>
    [Collection("Graphs")]
    public class GraphTests
    {
        /// <summary>
        /// Returns the time as an OLE Automation date, a double in days. The time axis uses this
        /// unit, so its span in seconds is Span * 86400.
        /// </summary>
        private static double OADays(DateTime t) { return t.ToOADate(); }

        /// <summary>
        /// Heading on one axis, Pitch and Roll on a second, all subscribed through the proxy.
        /// </summary>
        private static Graph NewAttitudeGraph(GraphJobProxy proxy)
        {
            Graph graph = new Graph();
            graph.SetXAxisTimeBased();
            graph.Subscribe(proxy);
            // Each new stacking axis takes its own band of the plot. Roll joins the second axis by
            // name instead of making a third.
            graph.AddTimeChannelToNewStackingYAxis(proxy.Source(EObservationSubType.Heading));
            graph.AddTimeChannelToNewStackingYAxis(proxy.Source(EObservationSubType.Pitch));
            graph.AddTimeChannelToExistingYAxis(proxy.Source(EObservationSubType.Roll), graph.YAxes[1].Name);
            return graph;
        }

        [Fact]
        public void PlotsSubscribedObservationsAgainstTimeAndTheToolbarDrivesThePlot()
        {
            GraphJobProxy proxy = new GraphJobProxy();
            Graph graph = NewAttitudeGraph(proxy);
            using (Form form = GraphUi.Show(graph, new Size(800, 500)))
            {
                List<string> clicks = new List<string>();
                graph.CustomToolBarButtonClick += (name, pushed) => clicks.Add(name + ":" + pushed);

                // Two stacked bands, three channels, three subscriptions.
                Assert.Equal(new[] { "Heading", "Pitch" }, graph.YAxes.Select(a => a.Title.Text).ToArray());
                // The first axis is docked to the top half (0.5 to 1.0) and the second to the
                // bottom half (0.0 to 0.5).
                Assert.Equal(new[] { 0.5, 1.0, 0.0, 0.5 }, new[] { graph.YAxes[0].DockPercentStart, graph.YAxes[0].DockPercentStop, graph.YAxes[1].DockPercentStart, graph.YAxes[1].DockPercentStop });
                Assert.Equal(3, graph.Channels.Count);
                Assert.Equal(3, proxy.Subscriptions.Count);
                Assert.Equal(new[] { "Job Ship Pitch", "Job Ship Roll" }, graph.GetGraphObservationsForYAxis(graph.YAxes[1].Name).Select(o => o.GetChannelDescription()).ToArray());

                // Values arrive through the proxy: each is kept by its own observation, at most
                // RingBufferSize of them, and the time axis ends at the newest.
                graph.RingBufferSize = 5;
                DateTime t0 = DateTime.UtcNow;
                // Fires eight Heading values, 100 to 107, one second apart. With RingBufferSize 5
                // only the last five, 103 to 107, are kept.
                for (int i = 0; i < 8; i++)
                {
                    proxy.Fire(proxy.Source(EObservationSubType.Heading), t0.AddSeconds(i), 100 + i);
                }
                // The Pitch value lands only on Pitch's observation and leaves Heading's five
                // untouched.
                proxy.Fire(proxy.Source(EObservationSubType.Pitch), t0.AddSeconds(1), -2);
                GraphObservation heading = graph.GetGraphObservationsForYAxis(graph.YAxes[0].Name).Single();
                Assert.Equal(new[] { 103.0, 104, 105, 106, 107 }, heading.PlottedPoints.Cast<TimePlotPoint>().Select(p => p.YValue).ToArray());
                // The axis end, Min + Span, equals the newest time, t0 + 7 s, to six decimal
                // places of a day.
                Assert.Equal(OADays(t0.AddSeconds(7)), graph.XAxes[0].Min + graph.XAxes[0].Span, 6);

                // Zoom to fit takes each band to its own data.
                GraphUi.ClickToolBarButton(graph, "ZoomToFitButton");
                // The top axis covers 103 to 107 and starts above 90, so it was not stretched to
                // take in Pitch's -2 from the other band.
                Assert.True(graph.YAxes[0].Min <= 103 && graph.YAxes[0].Min + graph.YAxes[0].Span >= 107 && graph.YAxes[0].Min > 90);

                // Pause stops the time axis following new values; Resume brings it back.
                GraphUi.ClickToolBarButton(graph, "PauseButton");
                // While paused, a value 60 s later must leave the axis start where it was.
                double pausedMin = graph.XAxes[0].Min;
                proxy.Fire(proxy.Source(EObservationSubType.Heading), t0.AddSeconds(60), 110);
                Assert.Equal(pausedMin, graph.XAxes[0].Min);
                Assert.True(GraphUi.ToolBarButton(graph, "ResumeButton").Enabled);
                GraphUi.ClickToolBarButton(graph, "ResumeButton");
                Assert.True(graph.XAxes[0].Tracking.Enabled);

                // The span is set in seconds; zooming in halves it and tracking goes on.
                graph.SetXAxisTimeSpanSeconds(120);
                // 120 s set, read back from days as Span * 86400. ZoomIn then gives 60.
                Assert.Equal(120, graph.XAxes[0].Span * 86400, 6);
                GraphUi.ClickToolBarButton(graph, "ZoomInButton");
                Assert.Equal(60, graph.XAxes[0].Span * 86400, 6);
                Assert.True(graph.XAxes[0].Tracking.Enabled);

                // A selection dragged in the top band zooms the time axis and that band to it, and
                // pauses tracking, until Resume.
                GraphUi.ClickToolBarButton(graph, "ZoomSelectionButton");
                // Keeps the axis ranges before the drag, so the drag can be shown to narrow both.
                double xMin = graph.XAxes[0].Min, xMax = xMin + graph.XAxes[0].Span;
                double yMin = graph.YAxes[0].Min, yMax = yMin + graph.YAxes[0].Span;
                // The drag runs from 2/5 to 3/5 of the width and from 1/10 to 3/10 of the height.
                // That lies inside the top half, the band of the first axis.
                GraphUi.MoveTo(graph.Plot, new Point(graph.Plot.Width * 2 / 5, graph.Plot.Height / 10));
                GraphUi.Button(1, true);
                GraphUi.MoveTo(graph.Plot, new Point(graph.Plot.Width * 3 / 5, graph.Plot.Height * 3 / 10));
                GraphUi.Button(1, false);
                Assert.False(graph.XAxes[0].Tracking.Enabled);
                Assert.True(graph.XAxes[0].Min > xMin && graph.XAxes[0].Min + graph.XAxes[0].Span < xMax);
                Assert.True(graph.YAxes[0].Min > yMin && graph.YAxes[0].Min + graph.YAxes[0].Span < yMax);
                GraphUi.ClickToolBarButton(graph, "ResumeButton");

                // Grid, legend, markers and cursor toggle on the plot.
                GraphUi.ClickToolBarButton(graph, "GridButton");
                // Grid and markers start shown and their buttons hide them. Legend and cursor
                // start hidden and are shown, matching the pushed states logged below.
                Assert.False(graph.XAxes[0].GridLines.Visible || graph.YAxes[1].GridLines.Visible);
                GraphUi.ClickToolBarButton(graph, "LegendButton");
                Assert.True(graph.Plot.Legends[0].Visible);
                GraphUi.ClickToolBarButton(graph, "MarkersButton");
                // Trace[2] is the third channel added, Roll.
                Assert.False(graph.Channels.Trace[2].Markers.Visible);
                GraphUi.ClickToolBarButton(graph, "CursorButton");
                Assert.True(graph.Plot.DataCursors[0].Visible);
                // Every click is reported once, in click order, as button name and pushed state,
                // including the buttons that only act.
                Assert.Equal(new[] { "ZoomToFitButton:False", "PauseButton:False", "ResumeButton:False", "ZoomInButton:False",
                    "ZoomSelectionButton:False", "ResumeButton:False", "GridButton:False", "LegendButton:True", "MarkersButton:False", "CursorButton:True" }, clicks.ToArray());

                // ClearAllData drops the plotted values: a fit then sees only what comes after.
                graph.ClearAllData();
                // The old values, 100 to 110, are gone, so fitting on the lone 500 keeps the
                // minimum above 400.
                proxy.Fire(proxy.Source(EObservationSubType.Heading), t0.AddSeconds(61), 500);
                GraphUi.ClickToolBarButton(graph, "ZoomToFitButton");
                Assert.True(graph.YAxes[0].Min > 400);

                // Removing Pitch keeps its axis for Roll; removing Roll then drops the axis.
                GraphObservation[] second = graph.GetGraphObservationsForYAxis(graph.YAxes[1].Name).ToArray();
                // RemoveChannel gives false while its axis still holds Roll, and true once the
                // emptied axis is removed.
                Assert.False(graph.RemoveChannel(second[0]));
                Assert.True(graph.RemoveChannel(second[1]));
                Assert.Single(graph.YAxes);
                // Firing Roll now returns 0, since its channel is gone.
                Assert.Equal(0, proxy.Fire(proxy.Source(EObservationSubType.Roll), t0, 1));
                // The remaining Heading axis now spans the whole height.
                Assert.Equal(new[] { 0.0, 1.0 }, new[] { graph.YAxes[0].DockPercentStart, graph.YAxes[0].DockPercentStop });

                graph.RemoveAllChannels();
                Assert.Empty(graph.YAxes);
                Assert.Empty(graph.Channels);
                // Removing all channels also ends every proxy subscription.
                Assert.Empty(proxy.Subscriptions);
            }
        }

        [Fact]
        public void SavedGraphLoadsIntoANewGraphWithTheSameAxesChannelsObservationsAndButtons()
        {
            GraphJobProxy proxy = new GraphJobProxy();
            Graph graph = NewAttitudeGraph(proxy);
            graph.GraphName = "Attitude";
            graph.RingBufferSize = 500;
            using (Form form = GraphUi.Show(graph, new Size(800, 500)))
            {
                GraphUi.ClickToolBarButton(graph, "GridButton");
                GraphUi.ClickToolBarButton(graph, "LegendButton");
                GraphUi.ClickToolBarButton(graph, "CursorButton");

                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("Graph");
                doc.AppendChild(element);
                // SaveXML fills element with the graph's settings; both the document and the
                // element are passed by ref.
                graph.SaveXML(ref doc, ref element);

                GraphJobProxy proxy2 = new GraphJobProxy();
                Graph loaded = new Graph();
                // The graph is loaded before it subscribes, so Subscribe covers the three channels
                // read from the XML, as counted on proxy2 below.
                loaded.LoadXML(element);
                loaded.Subscribe(proxy2);
                try
                {
                    Assert.Equal(graph.UID, loaded.UID);
                    Assert.Equal("Attitude", loaded.GraphName);
                    Assert.True(loaded.IsTimeSeries);
                    Assert.Equal(500, loaded.RingBufferSize);
                    Assert.Equal(graph.YAxes.Select(a => a.Name + a.Title.Text + a.DockPercentStart + a.DockPercentStop),
                                 loaded.YAxes.Select(a => a.Name + a.Title.Text + a.DockPercentStart + a.DockPercentStop));
                    Assert.Equal(graph.Channels.Select(c => c.Name + c.YAxisName + c.TitleText + c.Color.ToArgb()),
                                 loaded.Channels.Select(c => c.Name + c.YAxisName + c.TitleText + c.Color.ToArgb()));
                    // Spans are compared to nine decimal places of a day.
                    Assert.Equal(graph.XAxes[0].Span, loaded.XAxes[0].Span, 9);
                    foreach (PlotYAxis axis in graph.YAxes)
                    {
                        Assert.Equal(graph.GetGraphObservationsForYAxis(axis.Name).Select(o => o.Source),
                                     loaded.GetGraphObservationsForYAxis(axis.Name).Select(o => o.Source));
                        Assert.Equal(graph.GetGraphObservationsForYAxis(axis.Name).Select(o => o.GetChannelDescription()),
                                     loaded.GetGraphObservationsForYAxis(axis.Name).Select(o => o.GetChannelDescription()));
                    }
                    string[] toggles = { "GridButton", "LegendButton", "MarkersButton", "CursorButton" };
                    Assert.Equal(graph.GetButtonStates().Where(b => toggles.Contains(b.Name)).Select(b => b.Name + b.Pushed),
                                 loaded.GetButtonStates().Where(b => toggles.Contains(b.Name)).Select(b => b.Name + b.Pushed));
                    // The loaded graph applies the toggled states (grid off, legend and cursor
                    // on), not only the pushed flags.
                    Assert.False(loaded.XAxes[0].GridLines.Visible);
                    Assert.True(loaded.Plot.Legends[0].Visible && loaded.Plot.DataCursors[0].Visible);

                    // Subscribing the loaded graph plots the proxy's values on it.
                    Assert.Equal(3, proxy2.Subscriptions.Count);
                    proxy2.Fire(proxy2.Source(EObservationSubType.Roll), DateTime.UtcNow, 4);
                    // Index 1 on the second axis is Roll, which follows Pitch as in the saved
                    // order.
                    Assert.Equal(4, ((TimePlotPoint)loaded.GetGraphObservationsForYAxis(loaded.YAxes[1].Name)[1].PlottedPoints.Single()).YValue);
                }
                finally
                {
                    // The loaded graph is never placed on a form, so it is disposed here.
                    loaded.Dispose();
                }
            }
        }

        /// <summary>
        /// Closing the window destroys the graph's window before the graph is disposed; leaving
        /// the clipboard viewer chain must not create it again. The keystrokes sent for a print
        /// are declared at the size Windows expects of INPUT (28 bytes, 40 in a 64-bit process).
        /// </summary>
        [Fact]
        public void DisposingTheWindowCreatesNoNewGraphWindowAndPrintKeysHaveTheInputSize()
        {
            Graph graph = new Graph();
            Form form = GraphUi.Show(graph, new Size(400, 300));
            int created = 0;
            // The handler is attached after the form is shown, so it counts only handles created
            // during or after disposal.
            graph.HandleCreated += (s, e) => created++;
            form.Dispose();
            Assert.True(graph.IsDisposed);
            Assert.Equal(0, created);

            Assert.Equal(IntPtr.Size == 8 ? 40 : 28, Marshal.SizeOf(typeof(Graph.NativePrintSupport.INPUT)));
            // ki starts after the 4-byte type field, padded to pointer alignment: offset 4 in a
            // 32-bit process and 8 in a 64-bit one.
            Assert.Equal(IntPtr.Size, (int)Marshal.OffsetOf(typeof(Graph.NativePrintSupport.INPUT), "ki"));
        }

        [Fact]
        public void TimeSpanTextNearestIntervalAndSliderConversions()
        {
            // 90061 s = 86400 + 3600 + 60 + 1, one of each unit.
            Assert.Equal("1 Days 1 Hrs 1 Min 1 Sec", Graph.GetTimeSpanString(90061));
            // Units that are zero are left out, so 3600 gives only "1 Hrs". Under one second gives
            // an empty string.
            Assert.Equal("1 Hrs", Graph.GetTimeSpanString(3600));
            Assert.Equal(string.Empty, Graph.GetTimeSpanString(0.5));

            // 900 s maps to the 600 s interval and 1 s to the smallest, 10 s. A huge span gets the
            // day-and-time format, and NaN gives null.
            Assert.Equal(600, Graph.GetNearestIntervalInfo(900).TimeSpanSeconds);
            Assert.Equal(10, Graph.GetNearestIntervalInfo(1).TimeSpanSeconds);
            Assert.Equal("dd/MM,HH:mm", Graph.GetNearestIntervalInfo(1e9).DateTimeFormat);
            Assert.Null(Graph.GetNearestIntervalInfo(double.NaN));

            // The slider runs from 0 at 10 s to 1 at 604800 s (7 days) and round-trips at 0.5. It
            // saturates at both ends: 1 s gives 0 and 1e9 gives 1.
            Assert.Equal(10, Graph.ConvertNormalizedSliderPositionToTimeSpanSeconds(0), 6);
            Assert.Equal(604800, Graph.ConvertNormalizedSliderPositionToTimeSpanSeconds(1), 3);
            Assert.Equal(0.5, Graph.ConvertTimeSpanSecondsToNormalizedSliderPosition(Graph.ConvertNormalizedSliderPositionToTimeSpanSeconds(0.5)), 9);
            Assert.Equal(0, Graph.ConvertTimeSpanSecondsToNormalizedSliderPosition(1));
            Assert.Equal(1, Graph.ConvertTimeSpanSecondsToNormalizedSliderPosition(1e9));
        }
    }
}
