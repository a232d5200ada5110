/*
 * Shows a small job in JobTreeView and drives it the way a user would: selection events, the
 * context menu's Add and Delete items, and the refusal messages. JobProxy holds the job as a flat
 * list of (node type, UID, parent, name) rows and builds a fresh BaseUIDTree from them whenever
 * asked. Creating a frame adds a row and raises the tree-changed callback from a thread-pool task,
 * so the view has to accept a change from outside the UI thread, and the test waits for the new
 * node to appear. Deletions are only recorded, so the test can check what the view asked to
 * delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GeneralUI.ReferenceFrameManager;
using Ixmebex.UID;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("Forms")]
    public class JobTreeViewTests
    {
        /// <summary>
        /// A job held as a list of nodes; each change is sent as a fresh tree from a worker thread,
        /// as the host's proxy does.
        /// </summary>
        private class JobProxy : IUISubscriptionProxy
        {
            /// <summary>
            /// Rows are locked because GetJobUIDTree runs on the task thread while
            /// CreateReferenceFrame writes on the UI thread.
            /// </summary>
            private readonly List<Tuple<Type, BaseUID, BaseUID, string>> m_Nodes = new List<Tuple<Type, BaseUID, BaseUID, string>>();
            private JobUIDTreeChangedDelegate m_TreeChanged;
            /// <summary>
            /// New frame UIDs start at 100, well clear of the fixed UIDs 1, 2 and 10 to 13 used by
            /// the test.
            /// </summary>
            private long m_NextUID = 100;
            public readonly DataObjectUID MobilesUID = new DataObjectUID(2);
            public readonly List<ReferenceFrameUID> Deleted = new List<ReferenceFrameUID>();

            public void Add(Type nodeType, BaseUID uid, BaseUID parent, string name)
            {
                m_Nodes.Add(Tuple.Create(nodeType, uid, parent, name));
            }

            public BaseUIDTree GetJobUIDTree()
            {
                BaseUIDTree tree = new BaseUIDTree();
                lock (m_Nodes)
                {
                    foreach (Tuple<Type, BaseUID, BaseUID, string> node in m_Nodes)
                    {
                        tree.AddNode(node.Item1, node.Item2, node.Item3, node.Item4);
                    }
                }
                return tree;
            }

            public ReferenceFrameUID CreateReferenceFrame(ReferenceFrameUID parentUID, Type refFrameType)
            {
                // Activator needs the frame UID type to have a constructor that accepts the long
                // counter value.
                ReferenceFrameUID uid = (ReferenceFrameUID)Activator.CreateInstance(refFrameType, m_NextUID++);
                lock (m_Nodes)
                {
                    // A null parent places the frame under Mobiles, and the node name is the type
                    // name, which is why an added heading shows as "HeadingDeviceUID".
                    Add(typeof(ReferenceFrameUIDNode), uid, (BaseUID)parentUID ?? MobilesUID, refFrameType.Name);
                }
                Task.Run(() => m_TreeChanged(this, GetJobUIDTree()));
                return uid;
            }

            public void DeleteReferenceFrame(ReferenceFrameUID uid) { Deleted.Add(uid); }
            public bool IsJobLoaded() { return true; }
            public void SubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedDelegate del) { m_TreeChanged += del; }
            public void UnSubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedDelegate del) { m_TreeChanged -= del; }
            public void SubscribeTo_JobStateChanged(JobStateChangedDelegate del) { }
            public void UnSubscribeTo_JobStateChanged(JobStateChangedDelegate del) { }
            public string GetReferenceFrameName(ReferenceFrameUID uid) { throw new NotSupportedException(); }
            public string GetReferenceFrameParentName(ReferenceFrameUID uid) { throw new NotSupportedException(); }
            public ReferenceFrameUID GetReferenceFrameParentUID(ReferenceFrameUID uid) { throw new NotSupportedException(); }
            public List<HashSet<ReferenceFrameUID>> GetPositioningTree() { throw new NotSupportedException(); }
            public void SubscribeTo_PositioningTreeUpdate(PositioningTreeChangedDelegate del) { }
            public void UnSubscribeTo_PositioningTreeUpdate(PositioningTreeChangedDelegate del) { }
            public void SubscribeTo_Observation(ObservationDataDelegate del, ObservationSubscriptionSource oi, double dMaxDataRateHertz) { }
            public void UnSubscribeTo_Observation(ObservationDataDelegate del, ObservationSubscriptionSource oi) { }
        }

        /// <summary>
        /// Walks depth-first with each parent before its children, which gives the order the test
        /// expects from the tree.
        /// </summary>
        private static IEnumerable<JobTreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (JobTreeNode node in nodes)
            {
                yield return node;
                foreach (JobTreeNode child in AllNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Clicks a context menu item and returns the text of the MessageForm it opened, if any.
        /// </summary>
        private static string ClickAndCloseMessage(JobTreeNode node, string itemText)
        {
            // This is the Windows Forms timer, so Tick runs on the UI thread while the click's
            // message form is showing; it copies the form's single label and sets DialogResult to
            // close it. If no message form appears, message stays null.
            string message = null;
            using (Timer closer = new Timer { Interval = 50 })
            {
                closer.Tick += (s, e) =>
                {
                    MessageForm form = Application.OpenForms.OfType<MessageForm>().FirstOrDefault();
                    if (form != null)
                    {
                        message = form.Controls.OfType<Label>().Single().Text;
                        form.DialogResult = DialogResult.OK;
                    }
                };
                closer.Start();
                // The timer is started before the click so that it can fire while the click's
                // handler is still running.
                node.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == itemText).PerformClick();
            }
            return message;
        }

        [Fact]
        public void ShowsTheJobSelectsAndEditsThroughTheProxy()
        {
            JobProxy proxy = new JobProxy();
            ShipReferenceFrameUID ship = new ShipReferenceFrameUID(10);
            TODDeviceUID tod = new TODDeviceUID(11);
            PANDeviceUID pan = new PANDeviceUID(12);
            HeadingObsUID headingObs = new HeadingObsUID(13);
            proxy.Add(typeof(RootUIDNode), new DataObjectUID(1), null, "Job");
            proxy.Add(typeof(MobilesRootUIDNode), proxy.MobilesUID, new DataObjectUID(1), "Mobiles");
            proxy.Add(typeof(ReferenceFrameUIDNode), ship, proxy.MobilesUID, "Ship");
            proxy.Add(typeof(ReferenceFrameUIDNode), tod, ship, "TOD");
            proxy.Add(typeof(ReferenceFrameUIDNode), pan, ship, "PAN");
            proxy.Add(typeof(ObservationUIDNode), headingObs, ship, "Heading");

            using (Form form = new Form())
            {
                JobTreeView view = new JobTreeView();
                form.Controls.Add(view);
                form.Show();
                TreeView tree = view.Controls.OfType<TreeView>().Single();
                List<JobTreeNode> selections = new List<JobTreeNode>();
                view.NodeSelectedEvent += node => selections.Add(node);

                // Subscribing builds the tree from the proxy and registers for its change
                // callback.
                view.Subscribe(proxy);

                // One node per UID node below the root, each with its icon.
                List<JobTreeNode> nodes = AllNodes(tree.Nodes).ToList();
                // The root node is not shown itself, so its child Mobiles becomes the only
                // top-level node.
                Assert.Equal(new[] { "Mobiles", "Ship", "TOD", "PAN", "Heading" }, nodes.Select(n => n.Text).ToArray());
                Assert.Equal(92, view.ImageList.Images.Count);
                Assert.Equal((int)ImageProvider.ImageType.Mobiles, nodes[0].ImageIndex);
                Assert.Equal((int)ImageProvider.ImageType.Ship, nodes[1].ImageIndex);
                Assert.Equal((int)ImageProvider.ImageType.TOD, nodes[2].ImageIndex);
                // An observation's icon index is the ObsType offset plus the image of the frame it
                // hangs under, here Ship.
                Assert.Equal((int)ImageProvider.ImageType.ObsType + (int)ImageProvider.ImageType.Ship, nodes[4].ImageIndex);

                view.SetSelectedNode(ship);
                // SetSelectedNode raises NodeSelectedEvent with the matching tree node.
                Assert.Same(nodes[1], selections.Last());
                Assert.Equal(ship, view.GetSelectedNode());

                // Add Heading under the selected ship: the proxy's change arrives from another
                // thread and the tree shows the new frame.
                Assert.Null(ClickAndCloseMessage(nodes[1], "Add Heading"));
                // The new node appears only once the change from the task thread has reached the
                // form, so the test waits for it.
                FormTyping.Pump(() => AllNodes(tree.Nodes).Any(n => n.Text == "HeadingDeviceUID"));
                JobTreeNode added = AllNodes(tree.Nodes).Single(n => n.Text == "HeadingDeviceUID");
                Assert.Equal("Ship", added.Parent.Text);
                Assert.Equal((int)ImageProvider.ImageType.Heading, added.ImageIndex);
                // Rebuilding the tree keeps the ship selected.
                Assert.Equal(ship, view.GetSelectedNode());

                // Refusals: a second TOD or PAN, and deleting the last surface vessel.
                JobTreeNode shipNode = AllNodes(tree.Nodes).Single(n => n.Text == "Ship");
                // Each refusal shows a message and calls nothing on the proxy, so Deleted stays
                // empty.
                Assert.Equal("You can not add another TOD instrument to the system.", ClickAndCloseMessage(shipNode, "Add TOD"));
                Assert.Equal("You can not add another PAN instrument to the system.", ClickAndCloseMessage(shipNode, "Add PAN"));
                Assert.Equal("The system must contain at least one surface vessel.", ClickAndCloseMessage(shipNode, "Delete"));
                Assert.Empty(proxy.Deleted);

                // A device is deleted through the proxy.
                view.SetSelectedNode(tod);
                Assert.Null(ClickAndCloseMessage(AllNodes(tree.Nodes).Single(n => n.Text == "TOD"), "Delete"));
                // Deleting a device shows no message and passes exactly its UID to the proxy.
                Assert.Equal(new ReferenceFrameUID[] { tod }, proxy.Deleted.ToArray());

                // Unsubscribing takes the view's handler off the proxy before the form is
                // disposed.
                view.UnSubscribe();
            }
        }
    }
}
