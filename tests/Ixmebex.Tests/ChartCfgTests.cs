/*
 * Tests that chart tools registered with ChartCfg are written into a ViewMap element and read back
 * after the static chart list is cleared, as on a fresh start. A proxy from
 * ChartSubscriptionProxyTests supplies one telegram, so a graph channel on Pitch can be saved.
 * That channel is then rebuilt in a new GraphTool and shown to receive values again. The chart
 * list is a private static field, reset by reflection before the test and again before loading.
 */
using System.Linq;
using System.Reflection;
using System.Xml;
using Ixmebex.HubHelper;
using Ixmebex.UID;
using Ixmebex.UIControls;
using ViewWrapper;
using Xunit;

namespace Ixmebex.Tests
{
    /// <summary>
    /// xUnit runs tests in the HubLinks collection one at a time, so they don't overlap while
    /// changing the same static configuration.
    /// </summary>
    [Collection("HubLinks")]
    public class ChartCfgTests
    {
        private static Graph OnlyGraph(GraphTool gt)
        {
            return gt.ChannelsAndGraphs.GraphContainerWithSlider.GraphCollection.Single();
        }

        [Fact]
        public void ChartsAreWrittenToTheViewMapAndReadBackOnAFreshStart()
        {
            // Clearing s_ChartList drops any charts left in the process by earlier tests.
            FieldInfo list = typeof(ChartCfg).GetField("s_ChartList", BindingFlags.NonPublic | BindingFlags.Static);
            list.SetValue(null, null);
            ChartSubscriptionProxy proxy = ChartSubscriptionProxyTests.NewProxy();
            proxy.AddTelegram(new TelegramUid(1, 16));
            ObservationUIDNode pitch = proxy.GetJobUIDTree().FindNodesByName("Pitch").Cast<ObservationUIDNode>().Single();

            GraphTool a = new GraphTool();
            GraphTool b = new GraphTool();
            a.Subscribe(proxy);
            b.Subscribe(proxy);
            a.ChannelsAndGraphs.GraphContainerWithSlider.CreateGraph(null, GraphType.StackedTimeSeries, "Attitude graph", 100);
            b.ChannelsAndGraphs.GraphContainerWithSlider.CreateGraph(null, GraphType.StackedTimeSeries, "Empty graph", 100);
            OnlyGraph(a).AddTimeChannelToNewStackingYAxis(new ObservationSubscriptionSource(pitch.SourceUID, pitch.ObservationType, pitch.ObservationSubType, null));
            ChartCfg.AddChart(1, a);
            ChartCfg.AddChart(2, b);

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Settings");
            doc.AppendChild(root);
            ChartCfg.SetConfigList(doc, root);
            // Views are written in the order the charts were added, each with its Id and with the
            // graph name in a Name attribute.
            Assert.Equal(new[] { "1", "2" }, root.SelectNodes("ViewMap/View/Id").Cast<XmlElement>().Select(e => e.InnerText).ToArray());
            Assert.Equal(new[] { "Attitude graph", "Empty graph" }, root.SelectNodes("ViewMap/View/GraphContainerWithSlider/Graph/@Name").Cast<XmlAttribute>().Select(n => n.Value).ToArray());

            // A fresh start reads the two views back, and a chart tool built from one shows its graph and channel again.
            a.UnSubscribe();
            // Unsubscribing a leaves c as the only tool with a Pitch channel, so the single
            // plotted point below can only be c's.
            list.SetValue(null, null);
            ChartCfg.LoadConfig(root["ViewMap"]);
            Assert.Equal(2, ChartCfg.GetList().Count);
            // No view has Id 3, so the lookup gives null.
            Assert.Null(ChartCfg.FindChartFromId(3));
            GraphTool c = new GraphTool();
            c.Subscribe(proxy);
            c.LoadXML(ChartCfg.FindChartFromId(1).m_xCfg);
            Graph g = OnlyGraph(c);
            Assert.Equal("Attitude graph", g.GraphName);
            GraphObservation go = g.GetGraphObservationsForYAxis(g.YAxes[0].Name).Single();
            Assert.Equal(EObservationSubType.Pitch, go.Source.ObservationSubType);
            proxy.FireObservation(new TelegramUid(1, 16), EObservationSubType.Pitch, 0.25);
            Assert.Single(go.PlottedPoints);
            // Each entry keeps the view element it was read from, Id included.
            Assert.Equal("2", ChartCfg.FindChartFromId(2).m_xCfg["Id"].InnerText);

            // Loading again, with the list already filled, reads the two views anew.
            ChartCfg.LoadConfig(root["ViewMap"]);
            // Two ids come back, not four, so a second load replaces the list rather than
            // appending to it.
            Assert.Equal(new ushort[] { 1, 2 }, ChartCfg.GetList().Select(cfg => cfg.m_nId).ToArray());
        }
    }
}
