/*
 * Tests ChartSubscriptionProxy, which builds a job tree from the configured lever arms and
 * telegrams and routes fired observation values to subscribed charts. NewProxy fills the static
 * report, lever-arm and telegram lists from inline XML before creating the proxy. Every test here,
 * and ChartCfgTests, therefore starts from the same two arms and two telegrams. The tests check
 * the tree's shape and the copy handed to a JobTreeView, and delivery to one or several charts per
 * field, with and without a reference frame. They also check delivery while another thread
 * subscribes and unsubscribes, and node names and parents, including parent UIDs found through a
 * hub pipe configuration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using FeedPages;
using Ixmebex.HubHelper;
using Ixmebex.UID;
using Ixmebex.UIControls;
using PageInterfaces;
using ViewWrapper;
using Xunit;

namespace Ixmebex.Tests
{
    /// <summary>
    /// Being in the HubLinks collection makes xUnit run these tests one at a time with the other
    /// classes that overwrite the same statics.
    /// </summary>
    [Collection("HubLinks")]
    public class ChartSubscriptionProxyTests
    {
        /// <summary>
        /// A proxy over the telegram and lever-arm definitions of the shipped settings.
        /// </summary>
        internal static ChartSubscriptionProxy NewProxy()
        {
            // NewProxy overwrites static state, so each call discards whatever report, lever arms
            // and telegrams earlier tests set.
            GenericPage.s_Report = new HubLinkReport();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Settings><LeverArm><Id>1</Id><Name>Vessel</Name></LeverArm><LeverArm><Id>2</Id><Name>ROV</Name></LeverArm>" +
                "<Telegram><Id>16</Id><Name>Attitude</Name><ObservationType>PitchRollHeading</ObservationType><SubTypes>Pitch,Roll,Heading</SubTypes></Telegram>" +
                "<Telegram><Id>17</Id><Name>Motion</Name><ObservationType>SurgeSway</ObservationType><SubTypes>Surge,Sway,Heave</SubTypes></Telegram></Settings>");
            // Each LeverArm element becomes a LeverArmCfg. The tree test places TelegramUid(1, 16)
            // under Vessel, the arm with Id 1, and (2, 17) under ROV.
            LeverArmCfg.s_LeverArms = doc.SelectNodes("//LeverArm").Cast<XmlElement>().Select(e => new LeverArmCfg(e)).ToList();
            TelegramCfg.s_Telegrams = doc.SelectNodes("//Telegram").Cast<XmlElement>().Select(e => new TelegramCfg(e)).ToList();
            return new ChartSubscriptionProxy();
        }

        /// <summary>
        /// Renders a subtree as text. A leaf gives its name; any other node gives its name and then
        /// its children's shapes in parentheses, comma-separated. For example,
        /// Attitude(Pitch,Roll,Heading).
        /// </summary>
        private static string Shape(BaseUIDNode node)
        {
            return node.ChildUIDNodes.Count == 0 ? node.Name : node.Name + "(" + string.Join(",", node.ChildUIDNodes.Select(Shape)) + ")";
        }

        private static ObservationUIDNode Field(ChartSubscriptionProxy proxy, string sTelegram, string sField)
        {
            // Single throws when the telegram or field name matches no node, or more than one, so
            // a wrong name fails the test at once.
            return proxy.GetJobUIDTree().FindNodesByName(sTelegram).Single().ChildUIDNodes.Cast<ObservationUIDNode>().Single(n => n.Name == sField);
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            // Walks depth first, each node before its children, which is the order of the expected
            // text list in the tree test.
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes))
                    yield return child;
            }
        }

        [Fact]
        public void TelegramsOnTwoLeverArmsBuildTheTreeTheJobTreeShows()
        {
            ChartSubscriptionProxy proxy = NewProxy();
            List<BaseUIDTree> copies = new List<BaseUIDTree>();
            // Collects the tree passed with each change event.
            proxy.SubscribeTo_JobUIDTreeChanged((s, t) => copies.Add(t));
            using (Form form = new Form())
            {
                JobTreeView view = new JobTreeView();
                form.Controls.Add(view);
                form.Show();
                view.Subscribe(proxy);

                // Each added telegram raises one change event, hence the two copies checked below.
                proxy.AddTelegram(new TelegramUid(1, 16));
                proxy.AddTelegram(new TelegramUid(2, 17));

                string sTree = "Root(Vessel(Attitude(Pitch,Roll,Heading)),ROV(Motion(Surge,Sway,Heave)))";
                Assert.Equal(sTree, Shape(proxy.GetJobUIDTree().Root));
                Assert.Equal(2, copies.Count);
                Assert.Equal(sTree, Shape(copies[1].Root));
                // The event carries a separate copy of the tree, not the proxy's own root.
                Assert.NotSame(proxy.GetJobUIDTree().Root, copies[1].Root);

                TreeView tree = view.Controls.OfType<TreeView>().Single();
                // The tree view shows no Root node: 2 arms + 2 telegrams + 6 fields makes 10
                // nodes.
                FormTyping.Pump(() => AllNodes(tree.Nodes).Count() == 10);
                Assert.Equal(new[] { "Vessel", "Attitude", "Pitch", "Roll", "Heading", "ROV", "Motion", "Surge", "Sway", "Heave" },
                    AllNodes(tree.Nodes).Select(n => n.Text).ToArray());
            }
        }

        [Fact]
        public void EveryChartOnAFieldGetsItsValuesOnlyUntilItIsRemovedWithOrWithoutAFrame()
        {
            ChartSubscriptionProxy proxy = NewProxy();
            proxy.AddTelegram(new TelegramUid(1, 16));
            proxy.AddTelegram(new TelegramUid(2, 17));
            ObservationUIDNode pitch = Field(proxy, "Attitude", "Pitch");
            ObservationUIDNode roll = Field(proxy, "Attitude", "Roll");
            ReferenceFrameUID vessel = (ReferenceFrameUID)proxy.GetJobUIDTree().FindNodesByName("Vessel").Single().TreeNodeUID;
            Graph graph = new Graph();
            graph.SetXAxisTimeBased();
            graph.Subscribe(proxy);
            Graph other = new Graph();
            other.SetXAxisTimeBased();
            other.Subscribe(proxy);
            int nRemoved = 0;
            // This handler is subscribed and at once unsubscribed, so any call to it fails the
            // count check.
            ObservationDataDelegate removed = (s, e) => nRemoved++;

            // Runs the same checks twice, first without a reference frame and then in the Vessel
            // frame; both charts are emptied at the start of each pass.
            foreach (ReferenceFrameUID frame in new ReferenceFrameUID[] { null, vessel })
            {
                graph.RemoveAllChannels();
                other.RemoveAllChannels();
                graph.AddTimeChannelToNewStackingYAxis(new ObservationSubscriptionSource(pitch.SourceUID, pitch.ObservationType, pitch.ObservationSubType, frame));
                graph.AddTimeChannelToNewStackingYAxis(new ObservationSubscriptionSource(roll.SourceUID, roll.ObservationType, roll.ObservationSubType, frame));
                // A second chart on the same field, with a source of its own.
                other.AddTimeChannelToNewStackingYAxis(new ObservationSubscriptionSource(pitch.SourceUID, pitch.ObservationType, pitch.ObservationSubType, frame));
                // After the two adds, graph has one axis per channel: Pitch at index 0 and Roll at
                // index 1.
                GraphObservation goPitch = graph.GetGraphObservationsForYAxis(graph.YAxes[0].Name).Single();
                GraphObservation goRoll = graph.GetGraphObservationsForYAxis(graph.YAxes[1].Name).Single();
                GraphObservation goOther = other.GetGraphObservationsForYAxis(other.YAxes[0].Name).Single();
                ObservationSubscriptionSource oss = new ObservationSubscriptionSource(pitch.SourceUID, pitch.ObservationType, pitch.ObservationSubType, frame);
                // Unsubscribing with an equal but separate source object is expected to remove the
                // handler.
                proxy.SubscribeTo_Observation(removed, oss, 1);
                proxy.UnSubscribeTo_Observation(removed, oss);

                proxy.FireObservation(new TelegramUid(1, 16), EObservationSubType.Pitch, 1.5);
                // A Sway value on the other telegram must reach none of these channels. Roll gets
                // nothing, because only Pitch was fired on telegram 16.
                proxy.FireObservation(new TelegramUid(2, 17), EObservationSubType.Sway, 2.5);
                Assert.Equal(new[] { 1.5 }, goPitch.PlottedPoints.Cast<TimePlotPoint>().Select(p => p.YValue).ToArray());
                Assert.Equal(new[] { 1.5 }, goOther.PlottedPoints.Cast<TimePlotPoint>().Select(p => p.YValue).ToArray());
                Assert.Empty(goRoll.PlottedPoints);
                Assert.Equal(0, nRemoved);

                // Once unsubscribed, the next channel on the same field is the one that gets its values.
                graph.RemoveChannel(goPitch);
                // Removing goPitch also drops its axis, which held nothing else. Roll's axis moves
                // to index 0, so the new channel's axis is at index 1.
                graph.AddTimeChannelToNewStackingYAxis(new ObservationSubscriptionSource(pitch.SourceUID, pitch.ObservationType, pitch.ObservationSubType, frame));
                GraphObservation goAgain = graph.GetGraphObservationsForYAxis(graph.YAxes[1].Name).Single();
                proxy.FireObservation(new TelegramUid(1, 16), EObservationSubType.Pitch, 3.5);
                // The new channel holds only 3.5; nothing fired before it subscribed reaches it.
                Assert.Equal(new[] { 3.5 }, goAgain.PlottedPoints.Cast<TimePlotPoint>().Select(p => p.YValue).ToArray());
            }
        }

        [Fact]
        public void ValuesFiredWhileAnotherThreadSubscribesAndUnsubscribesReachTheFieldsSubscribers()
        {
            ChartSubscriptionProxy proxy = NewProxy();
            proxy.AddTelegram(new TelegramUid(1, 16));
            ObservationUIDNode pitch = Field(proxy, "Attitude", "Pitch");
            // Fifty idle Heading subscribers and the churning Pitch subscription share telegram 16
            // with the Roll counter.
            for (int n = 0; n < 50; n++)
                proxy.SubscribeTo_Observation((s, e) => { }, new ObservationSubscriptionSource(pitch.SourceUID, pitch.ObservationType, EObservationSubType.Heading, null), 1);
            int nRoll = 0;
            proxy.SubscribeTo_Observation((s, e) => nRoll++, new ObservationSubscriptionSource(pitch.SourceUID, pitch.ObservationType, EObservationSubType.Roll, null), 1);
            bool bDone = false;
            // Keeps adding and removing a Pitch subscription on the same telegram until bDone is
            // set.
            Thread churn = new Thread(() =>
            {
                ObservationDataDelegate del = (s, e) => { };
                // The volatile read and write of the flag make the stop visible across threads
                // without a lock.
                while (!Volatile.Read(ref bDone))
                {
                    ObservationSubscriptionSource oss = new ObservationSubscriptionSource(pitch.SourceUID, pitch.ObservationType, pitch.ObservationSubType, null);
                    proxy.SubscribeTo_Observation(del, oss, 1);
                    proxy.UnSubscribeTo_Observation(del, oss);
                }
            });
            churn.Start();
            try
            {
                // Each pass fires Pitch, which the churn thread's handler may or may not be
                // subscribed to at that moment, and then Roll.
                for (int i = 0; i < 20000; i++)
                {
                    proxy.FireObservation(new TelegramUid(1, 16), EObservationSubType.Pitch, i);
                    proxy.FireObservation(new TelegramUid(1, 16), EObservationSubType.Roll, i);
                }
            }
            finally
            {
                Volatile.Write(ref bDone, true);
                // Join makes sure the churn thread has stopped before the count is checked, even
                // when firing throws.
                churn.Join();
            }
            // Every one of the 20000 Roll values must reach its subscriber despite the concurrent
            // changes.
            Assert.Equal(20000, nRoll);
        }

        [Fact]
        public void NamesAndParentsOfFieldTelegramAndLeverArmNodes()
        {
            ChartSubscriptionProxy proxy = NewProxy();
            proxy.AddTelegram(new TelegramUid(1, 16));
            BaseUIDTree tree = proxy.GetJobUIDTree();
            BaseUIDNode vessel = tree.FindNodesByName("Vessel").Single();
            BaseUIDNode attitude = tree.FindNodesByName("Attitude").Single();
            // The field's UID value is wrapped in a ReferenceFrameUID so that all three nodes can
            // go through the same methods.
            ReferenceFrameUID pitch = new ReferenceFrameUID(Field(proxy, "Attitude", "Pitch").TreeNodeUID.Value);
            ReferenceFrameUID vesselUID = (ReferenceFrameUID)vessel.TreeNodeUID;
            ReferenceFrameUID attitudeUID = (ReferenceFrameUID)attitude.TreeNodeUID;

            Assert.Equal(new[] { "Pitch", "Attitude", "Vessel" }, new[] { pitch, attitudeUID, vesselUID }.Select(proxy.GetReferenceFrameName).ToArray());
            // Parents run field to telegram, telegram to lever arm, and lever arm to Root.
            Assert.Equal(new[] { "Attitude", "Vessel", "Root" }, new[] { pitch, attitudeUID, vesselUID }.Select(proxy.GetReferenceFrameParentName).ToArray());

            // The parent UID is the output port of the hub's pipe whose id is the node's UID.
            typeof(HubConfigMain).GetField("s_Config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Clears the static hub configuration before the two pipes below are processed into
            // it.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<HubConfig><Pipe><Id>1</Id><InPort>1</InPort><OutPort>3</OutPort></Pipe><Pipe><Id>4</Id><InPort>2</InPort><OutPort>5</OutPort></Pipe></HubConfig>");
            HubConfigMain.GetConfig().ProcessXml(doc.DocumentElement);
            // These hold only if Vessel's UID equals pipe Id 1 and Pitch's equals pipe Id 4. No
            // pipe has Attitude's UID, so its parent UID is null.
            Assert.Equal(3, proxy.GetReferenceFrameParentUID(vesselUID).Value);
            Assert.Equal(5, proxy.GetReferenceFrameParentUID(pitch).Value);
            Assert.Null(proxy.GetReferenceFrameParentUID(attitudeUID));

            // GetJobUIDTree returns the same object on each call, unlike the copies sent with
            // change events.
            Assert.Same(tree, proxy.GetJobUIDTree());
            Assert.True(proxy.IsJobLoaded());
            int nChanged = 0;
            // A single observation subscription is expected to raise exactly one config change.
            proxy.SubscribeToConfigChanged(() => nChanged++);
            proxy.SubscribeTo_Observation((s, e) => { }, new ObservationSubscriptionSource(attitudeUID, EObservationType.PitchRollHeading, EObservationSubType.Pitch, null), 1);
            Assert.Equal(1, nChanged);
        }
    }
}
