using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using GeneralUI.ReferenceFrameManager;
using Ixmebex.Helpers;
using Ixmebex.UID;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// A subclass of UserControl used to represent the job configuration tree.
    /// Contains a TreeView object showing the job and is a view on the job UID tree supplied through the UI subscription proxy.
    /// Edits made through the context menus are passed to the proxy, which sends back the updated tree.
    /// </summary>
    public class JobTreeView : UserControl
    {
        protected System.Windows.Forms.TreeView m_TreeView;
        private System.Windows.Forms.ContextMenuStrip m_ArraysContextMenu;
        private System.Windows.Forms.ContextMenuStrip m_NavControllerContextMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteNavControllerMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_BeaconContextMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteBeaconMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_TODContextMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteTODMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_PitchRollContextMenu;
        private System.Windows.Forms.ToolStripMenuItem deletePitchRollMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_VesselContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addNavControllerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addTransceiverMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addPositionerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addPitchRollMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addHeadingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addBeaconToVesselMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addTODToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem deleteVesselMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_ArrayContextMenu;
        private System.Windows.Forms.ContextMenuStrip m_TransceiverContextMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteTransceiverMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_MobileObjectsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addRigMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addShipMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addROVMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addStructureMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addMobileBeaconMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_PositionerContextMenu;
        private System.Windows.Forms.ToolStripMenuItem deletePositionerMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_HeadingContextMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteHeadingMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem addPANToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_PANContextMenu;
        private System.Windows.Forms.ToolStripMenuItem deletePANMenuItem;

        /// <summary>
        /// Occurs when the selected tree node in the job tree view changes. Exposing this event permits the parent control to take actions in response.
        /// </summary>
        public event NodeChangedHandler NodeSelectedEvent = null;
        /// <summary>
        /// Gets or sets the font of the text used to display the node labels in the tree view.
        /// </summary>
        public override System.Drawing.Font Font
        {
            get
            {
                // Only the inner tree view's font changes. The context menus keep the Tahoma font
                // set in InitializeComponent.
                return m_TreeView.Font;
            }

            set
            {
                m_TreeView.Font = value;
            }
        }
        /// <summary>
        /// Gets or Sets the image size to use in the tree (defines the resolution image icons to use)
        /// </summary>
        public ImageProvider.ImageSize ImageSize
        {
            // This is read only when Subscribe builds the image list, so it must be set before
            // Subscribe. Changing it later has no effect until Subscribe runs again.
            get { return m_ImageSize; }
            set { m_ImageSize = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the selected node remains highlighted even when the tree loses focus.
        /// </summary>
        public bool HideSelection
        {
            get
            {
                return m_TreeView.HideSelection;
            }
            set
            {
                m_TreeView.HideSelection = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether (default:true) the context menu showing job editing items (add tracker, add reference frame, dlelete...) should be shown
        /// </summary>
        public bool ShowJobEditingContextMenu
        {
            get
            {
                return m_bShowJobEditingContextMenu;
            }
            set
            {
                m_bShowJobEditingContextMenu = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether (default:true) the job observation nodes should be shown
        /// </summary>
        public bool ShowObservationNodes
        {
            get
            {
                return m_bShowObservationNodes;
            }
            set
            {
                m_bShowObservationNodes = value;
            }
        }
        /// <summary>
        /// Gets the image list used by the tree view.
        /// </summary>
        /// <value>The image list used by the tree view.</value>
        [System.ComponentModel.Browsable(false)]
        public System.Windows.Forms.ImageList ImageList
        {
            get { return m_TreeView.ImageList; }
        }
        /// <summary>
        /// Gets the selected JobTreeNode. Null if there is no selection. Does not get composite nodes as they are not JobTreeNode.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public JobTreeNode SelectedJobTreeNode
        {
            get
            {
                JobTreeNode selectedNode = null;

                if ((m_TreeView.SelectedNode != null) && (m_TreeView.SelectedNode is JobTreeNode))
                {
                    selectedNode = m_TreeView.SelectedNode as JobTreeNode;
                }

                return selectedNode;
            }
        }
        // Private members
        bool m_bJobLoaded = false;                  // Is the Job loaded
        bool m_bShowJobEditingContextMenu = true;   // Should the edition (right-clic) context menu be shown?
        bool m_bShowObservationNodes = true;        // Should the observation nodes should be shown?
        ImageProvider.ImageSize m_ImageSize = ImageProvider.ImageSize.Normal; // Defines the image size to use in the tree (Normal size is default)
        BaseUIDTree m_JobUIDTree = null;            // Local cashed version of the job tree (to avoid ThreadSync problems when recovered from another thread)
        IUISubscriptionProxy m_IUISubscriptionProxy = null; // Proxy object used to communicate with the host.
        /// <summary>
        /// Initialises a new instance of the JobTreeView class.
        /// </summary>
        public JobTreeView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Wire the mouse down and selection events
            m_TreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_TreeView_MouseDown);
            m_TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_TreeView_AfterSelect);
        }
        /// <summary>
        /// Used to set this class to live forvever because the lease this class has expires and .Net by default will yank it
        /// out from under the user
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// Callback when the selected node has changed.
        /// </summary>
        /// <remarks>This implementation is only interested in validating the selected tree node (i.e. is a node selected?) and relaying this as an event back to any observers.</remarks>
        /// <param name="sender">The Tree View object raising the notification.</param>
        /// <param name="e">The event object describing the selected tree node.</param>
        private void m_TreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) 
        {
			// Relay the selection if we actually have a selection.
			if ((m_TreeView.SelectedNode != null) && (m_TreeView.SelectedNode is JobTreeNode))
			{
				JobTreeNode jobTreeNode = m_TreeView.SelectedNode as JobTreeNode;
                OnNodeSelected(jobTreeNode);
            }
			else
			{
                // Subscribers receive null when the selection is cleared or lands on a node that
                // is not a JobTreeNode.
                OnNodeSelected(null);
            }
		}
        /// <summary>
        /// Processes mouse down actions. 
        /// </summary>
        /// <remarks>
        /// Specifically this is necesssary to prevent issues with right clicking and selection state of the control.
        /// If you right click on a node other than the currently selected node, because the event is consumed by the context menu
        /// the context menu is invoked without first processing the selection change.
        /// This handler selects the node under the mouse first so that the context menu acts on it.
        /// </remarks>
        /// <param name="sender">The Tree View object raising the notification.</param>
        /// <param name="e">The mouse event arguments.</param>
        private void m_TreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Get the node at the mouse coordinate (may be null if nothing is there)
			TreeNode newlySelectedNode = m_TreeView.GetNodeAt( e.Location );

            // We now force the selected node to change to this node to match the invoking context menu.
			if (newlySelectedNode != null)
			{
				// Setting SelectedNode raises AfterSelect, so NodeSelectedEvent fires and
				// GetSelectedNode reports the clicked node before any context menu handler runs.
				// MouseDown fires for every button, so left clicks take this path too. Clicks on
				// empty space leave the selection as it was.
				m_TreeView.SelectedNode = newlySelectedNode;
			}
        }
        private void m_TreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            JobTreeNode node = e.Node as JobTreeNode;

            // Writing the state back to the cached UID node lets NodeShouldBeExpanded restore it
            // after a rebuild. Expand() calls made during a rebuild also raise this event, so the
            // root kinds that are always opened end up with Expanded set to true as well.
            node.BaseUIDNode.Expanded = true;
        }

        private void m_TreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            JobTreeNode node = e.Node as JobTreeNode;

            // A node collapsed by the user stays collapsed after the next rebuild, unless it is
            // one of the root kinds that NodeShouldBeExpanded always opens.
            node.BaseUIDNode.Expanded = false;
        }

        /// <summary>
        /// Called by the parent control when JobUIDTreeChanged event is raised. Rebuilds the tree from the tree passed in if a job is loaded.
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="tree">The job UID tree.</param>
        public void JobUIDTreeChangedHandler(object sender, BaseUIDTree tree)
		{
			if (this.InvokeRequired)
			{
                // BeginInvoke returns at once and the rebuild runs later on the UI thread. The
                // view is not yet updated when a call from another thread returns, and
                // m_bJobLoaded is read at that later time.
                this.BeginInvoke(new JobUIDTreeChangedDelegate(JobUIDTreeChangedHandler), new object[] { sender, tree });
			}
			else
			{
                // Tree changes that arrive while no job is loaded are dropped, not queued. Loading
                // a job fetches the full tree instead.
                if (m_bJobLoaded)
                {
                    ReBuildTreeView(tree);
                }
            }
		}
        /// <summary>
        /// Called by the parent control when JobStateChanged event is raised by the UI proxy.
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="bJobLoaded">Is the job currently loaded</param>
        public void JobStateChangedHandler(object sender, bool bJobLoaded)
        {
            if (this.InvokeRequired)
            {
                // This is posted asynchronously like the tree handler. Posted calls run on the UI
                // thread in the order they were posted.
                this.BeginInvoke(new JobStateChangedDelegate(JobStateChangedHandler), new object[] { sender, bJobLoaded });
            }
            else
            {
                // Keep a copy of the flag as we need to if job is not loaded we ignore events
                m_bJobLoaded = bJobLoaded;

                // On load the whole tree is fetched from the proxy and merged into the cache. On
                // unload the nodes already shown stay in place, and only later tree changes are
                // ignored.
                if (m_bJobLoaded)
                {
                    if (m_IUISubscriptionProxy != null)
                    {
                        ReBuildTreeView(m_IUISubscriptionProxy.GetJobUIDTree());
                    }
                }
            }
        }
        #region Context menu event handlers
        /// <summary>
        /// Called when the Add Rig menu is selected in the mobile objects context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addRigMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Items added from the mobile objects menu pass no parent frame, and the returned
                // UID is not used.
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(null, typeof(RigReferenceFrameUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add ROV menu is selected in the mobile objects context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addROVMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(null, typeof(ROVReferenceFrameUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add Ship menu is selected in the mobile objects context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addShipMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(null, typeof(ShipReferenceFrameUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add Structure menu is selected in the mobile objects context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addStructureMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(null, typeof(StructureReferenceFrameUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add Beacon menu is selected in the mobile objects context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addMobileBeaconMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The mobile beacon is created with no parent frame.
                // addBeaconToVesselMenuItem_Click passes the selected frame instead.
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(null, typeof(BeaconDeviceUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the delete vessel menu is selected in the ship/rig context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void deleteVesselMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicle();
        }
        /// <summary>
        /// Called when the Add Beacon menu is selected in the Vehicle context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addBeaconToVesselMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID selectedRF = GetSelectedNode() as ReferenceFrameUID;
                // The new device goes under the selected frame, which MouseDown moved to the
                // clicked node. The returned UID is not used; the view updates when the proxy
                // raises JobUIDTreeChanged.
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(selectedRF, typeof(BeaconDeviceUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add Positioner menu is selected in the Vehicle context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addPositionerMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID selectedRF = GetSelectedNode() as ReferenceFrameUID;
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(selectedRF, typeof(PositionDeviceUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add Heading menu is selected in the Vehicle context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addHeadingMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID selectedRF = GetSelectedNode() as ReferenceFrameUID;
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(selectedRF, typeof(HeadingDeviceUID));

            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add Pitch and Roll menu is selected in the Vehicle context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addPitchRollMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID selectedRF = GetSelectedNode() as ReferenceFrameUID;
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(selectedRF, typeof(PitchRollDeviceUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add Transceiver Device menu is selected in the Vehicle context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addTransceiverMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID selectedRF = GetSelectedNode() as ReferenceFrameUID;
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(selectedRF, typeof(TransceiverDeviceUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add Controller Device menu is selected in the Vehicle context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addControllerMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReferenceFrameUID selectedRF = GetSelectedNode() as ReferenceFrameUID;
                ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(selectedRF, typeof(NavControllerDeviceUID));
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }
        /// <summary>
        /// Called when the Add TOD menu item is selected in the Vehicle context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void addTODMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Check that there is no TOD already present... No mix and match...
                if (IsTODPresent())
                {
                    // The check uses the cached tree, which holds only the changes the proxy has
                    // already sent back.
                    MessageForm.ShowDialog("You can not add another TOD instrument to the system.", MessageBoxButtons.OK);
                }
                else
                {
                    ReferenceFrameUID selectedRF = GetSelectedNode() as ReferenceFrameUID;
                    ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(selectedRF, typeof(TODDeviceUID));
                }
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }

        private void addPANToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Check that there is no PAN already present... No mix and match...
                if (IsPANPresent())
                {
                    MessageForm.ShowDialog("You can not add another PAN instrument to the system.", MessageBoxButtons.OK);
                }
                else
                {
                    ReferenceFrameUID selectedRF = GetSelectedNode() as ReferenceFrameUID;
                    ReferenceFrameUID rfTreeUID = m_IUISubscriptionProxy.CreateReferenceFrame(selectedRF, typeof(PANDeviceUID));
                }
            }
            catch (Exception ex)
            {
                WindowsEvent.Log(ex);
            }
        }

        /// <summary>
        /// Called when the delete item is selected in the beacon context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void deleteBeaconMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicleDevice();
        }
        /// <summary>
        /// Called when the delete item is selected in the heading context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void deleteHeadingMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicleDevice();
        }
        /// <summary>
        /// Called when the delete item is selected in the controller context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void deleteNavControllerMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicleDevice();
        }
        /// <summary>
        /// Called when the delete item is selected in the pitch and roll context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void deletePitchRollMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicleDevice();
        }
        /// <summary>
        /// Called when the delete item is selected in the positioner context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void deletePositionerMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicleDevice();
        }
        /// <summary>
        /// Called when the delete item is selected in the transceiver context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void deleteTransceiverMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicleDevice();
        }
        /// <summary>
        /// Called when the delete item is selected in the TOD context menu
        /// </summary>
        /// <param name="sender">The object raising the notification.</param>
        /// <param name="e">The menu click event object describing the menu.</param>
        private void deleteTODMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicleDevice();
        }

        private void deletePANMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedVehicleDevice();
        }
        #endregion
        /// <summary>
        /// This raises the NodeSelectedEvent to subscribers
        /// </summary>
        private void OnNodeSelected(JobTreeNode node)
        {
            // Raise the event
            if (NodeSelectedEvent != null)
                NodeSelectedEvent(node);
        }
        /// <summary>
        /// Subscribes to the job events of the UI proxy passed in and builds the tree if a job is loaded.
        /// </summary>
        public void Subscribe(IUISubscriptionProxy iSP)
        {
            // Set the correct image size in image list
            SetTreeViewImageList();

            // Save iSP
            m_IUISubscriptionProxy = iSP;

            // The order matters here. The image list has already been built, so icon indices
            // resolve, and the tree-change subscription is in place before the initial state is
            // read.
            if (m_IUISubscriptionProxy != null)
            {
                m_IUISubscriptionProxy.SubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedHandler);
            }

            if (m_IUISubscriptionProxy != null)
            {
                m_IUISubscriptionProxy.SubscribeTo_JobStateChanged(JobStateChangedHandler);
                // Subscribing only reports later changes, so the current job state is applied
                // directly here. If a job is already loaded, this builds the tree at once.
                JobStateChangedHandler(this, m_IUISubscriptionProxy.IsJobLoaded());
            }
        }
        /// <summary>
        /// Removes all event handlers from the UI proxy object.
        /// </summary>
        public void UnSubscribe()
        {
            if (m_IUISubscriptionProxy != null)
            {
                // Unsubscribing with a fresh delegate works because delegates for the same method
                // and instance compare equal.
                m_IUISubscriptionProxy.UnSubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedHandler);
            }

            if (m_IUISubscriptionProxy != null)
            {
                m_IUISubscriptionProxy.UnSubscribeTo_JobStateChanged(JobStateChangedHandler);
            }
        }
        /// <summary>
        /// Set the FG color of all nodes of the tree (recursive)
        /// </summary>
        /// <param name="textColor"></param>
        public void SetTreeNodeTextColors(Color textColor)
        {
            SetTreeNodeTextColors(m_TreeView.Nodes, textColor);
        }
        /// <summary>
        /// Set the selected node in the tree view control (called from parent)
        /// </summary>
        /// <param name="rfUID">The UID of the tree node to select.</param>
        public void SetSelectedNode(BaseUID rfUID)
        {
            // An unknown UID gives null and clears the selection. A change of selection raises
            // NodeSelectedEvent, so a parent calling this from its own NodeSelectedEvent handler
            // re-enters that handler.
            JobTreeNode treeNode = FindTreeViewNodeByUID(rfUID);

            m_TreeView.SelectedNode = treeNode;
        }
        /// <summary>
        /// Gets the UID of the object represented by the currently selected UI node within the tree.
        /// </summary>
        /// <returns>Null if none selected, the object represented by the UI node if one selected,</returns>
        public BaseUID GetSelectedNode()
        {
            BaseUID rf = null;

            JobTreeNode treeNode = m_TreeView.SelectedNode as JobTreeNode;
            {
                // Returns null when nothing is selected or the node carries no UID. The add
                // handlers then pass a null parent to the proxy.
                if ((treeNode != null) && (treeNode.BaseUIDNode.TreeNodeUID != null))
                {
                    rf = treeNode.BaseUIDNode.TreeNodeUID;
                }
            }
            return rf;
        }
        /// <summary>
        /// Rebuilds the job tree view from the passed in tree.
        /// </summary>
        /// <param name="subTree">The tree to build the view from.</param>
        private void ReBuildTreeView(BaseUIDTree subTree)
        {
            // A null tree, or one without a root, is ignored and leaves both the cache and the
            // view unchanged.
            if ((subTree == null)
                || (subTree.Root == null))
                return;

            // Here we keep the selected treenode in memory (if one is selected)
            BaseUID selectedTreeUID = null;
            if (m_TreeView.SelectedNode != null)
            {
                JobTreeNode selectedTreeNode = m_TreeView.SelectedNode as JobTreeNode;
                if (selectedTreeNode != null)
                {
                    selectedTreeUID = selectedTreeNode.BaseUIDNode.TreeNodeUID;
                }
            }
            // We update the job tree
            if (m_JobUIDTree == null)
            {
                // If the job tree is empty we keep the recieved tree...
                m_JobUIDTree = subTree;
            }
            else
            {
                // If not we merge the subtree to the current job tree
                m_JobUIDTree.MergeSubTree(subTree);
            }

            // If the cached job tree and the TreeView are the same we dont re-build the entire tree
            if (!IsTreeViewSameAsJobUIDTree())
            {
                // Repainting is suspended while every node is removed and rebuilt.
                m_TreeView.BeginUpdate();
                // Clearing the nodes drops the selection. That is why the selected UID is captured
                // above and looked up again after the rebuild.
                m_TreeView.Nodes.Clear();

                foreach (BaseUIDNode childUIDNode in m_JobUIDTree.Root.ChildUIDNodes)
                {
                    JobTreeNode newTreeViewNode = CreateTreeViewNode(childUIDNode);
                    m_TreeView.Nodes.Add(newTreeViewNode);
                    AddNodesToTree(newTreeViewNode, childUIDNode.ChildUIDNodes);

                    if (NodeShouldBeExpanded(childUIDNode))
                    {
                        newTreeViewNode.Expand();
                    }
                }
                m_TreeView.EndUpdate();

                // If the previously selected UID is no longer in the tree, FindTreeViewNodeByUID
                // returns null and the selection stays cleared. A change of selection here reaches
                // subscribers through NodeSelectedEvent.
                if (selectedTreeUID != null)
                {
                    // Reselect the selected node
                    JobTreeNode selectedTreeNode = FindTreeViewNodeByUID(selectedTreeUID);
                    m_TreeView.SelectedNode = selectedTreeNode;
                }
                else
                {
                    m_TreeView.SelectedNode = null;
                }
            }
        }
        /// <summary>
        /// Test the cached job tree and the TreeView to knwo if they are ismilar
        /// </summary>
        /// <returns></returns>
        private bool IsTreeViewSameAsJobUIDTree()
        {
            // Only the top-level count and CompletelyEquals at each index are compared. A
            // reordering of top-level nodes therefore counts as a difference and forces a full
            // rebuild.
            bool bSame = true;
            // First test the nb of root node
            int nTreeViewCount = m_TreeView.Nodes.Count;
            int nJobTreeCount = m_JobUIDTree.Root.ChildUIDNodes.Count;

            if (nTreeViewCount == nJobTreeCount)
            {
                // Then test if each node are the same...
                for (int i = 0; i < nTreeViewCount; i++)
                {
                    JobTreeNode treeNode = m_TreeView.Nodes[i] as JobTreeNode;
                    BaseUIDNode uidNode = m_JobUIDTree.Root.ChildUIDNodes[i];
                    if (!treeNode.CompletelyEquals(uidNode))
                    {
                        bSame = false;
                        break;
                    }
                }
            }
            else
            {
                bSame = false;
            }
            return bSame;
        }
        /// <summary>
        /// Adds a set of child nodes to a parent node in the tree. Recursively adds at all levels.
        /// </summary>
        /// <param name="parentTreeViewNode">The parent node on the tree to attach to.</param>
        /// <param name="childUIDNodes">The child UID nodes to create tree nodes for and attach to the tree.</param>
        private void AddNodesToTree(TreeNode parentTreeViewNode, List<BaseUIDNode> childUIDNodes)
        {
            if (parentTreeViewNode == null)
            {
                return;
            }

            foreach (BaseUIDNode childUIDNode in childUIDNodes)
            {
                JobTreeNode newTreeViewNode = CreateTreeViewNode(childUIDNode);
                parentTreeViewNode.Nodes.Add(newTreeViewNode);
                AddNodesToTree(newTreeViewNode, childUIDNode.ChildUIDNodes);

                if (NodeShouldBeExpanded(childUIDNode))
                {
                    newTreeViewNode.Expand();
                }
            }
        }
        /// <summary>
        /// Determine if the 'Expanded' flag is set to true in the TreeNode object or if special nodes (i.e. Root node)
        /// </summary>
        /// <param name="uidNode">The UID node the tree node is for.</param>
        /// <returns>True if the tree node should be expanded, false otherwise.</returns>
        private Boolean NodeShouldBeExpanded(BaseUIDNode uidNode)
        {
            bool bShould = uidNode.Expanded;

            if (uidNode != null)
            {
                // Root and category nodes ignore their saved flag and always open. Every other
                // node follows its Expanded value, which the expand and collapse handlers keep
                // current.
                if (((uidNode is RootUIDNode)) ||
                    ((uidNode is TrackerRootUIDNode)) ||
                    ((uidNode is ArraysRootUIDNode)) ||
                    ((uidNode is MobilesRootUIDNode)))
                {
                    bShould = true;
                }
            }

            return bShould;
        }
        /// <summary>
        /// Helper factory method used to create a new tree node with the correct icon, colour and context menu from a job UID node.
        /// </summary>
        /// <param name="uidNode">The UID node in the job tree.</param>
        /// <returns>A new tree object.</returns>
        private JobTreeNode CreateTreeViewNode(BaseUIDNode uidNode)
        {
            // Create the tree node
            JobTreeNode newTreeViewNode = new JobTreeNode();

            // Attach description to the node so that it can be later referred to (allows us to do lookups later)
            newTreeViewNode.BaseUIDNode = uidNode;
            newTreeViewNode.Label = uidNode.Name;

            // Get the image and FG color for the node
            int imageIndex = 0;
            Color nodeTextColor = m_TreeView.ForeColor;
            GetImageAndColour(uidNode, out imageIndex, out nodeTextColor);
            newTreeViewNode.ForeColor = nodeTextColor;
            newTreeViewNode.ImageIndex = newTreeViewNode.SelectedImageIndex = imageIndex;

            // The menu is fixed when the node is created. A change to ShowJobEditingContextMenu
            // affects only nodes built by a later full rebuild, and that happens only when the job
            // tree differs from the view.
            if (m_bShowJobEditingContextMenu)
            {
                ContextMenuStrip menu = GetJobEditingContextMenu(uidNode);

                newTreeViewNode.ContextMenuStrip = menu;
            }

            return newTreeViewNode;
        }
        /// <summary>
        /// Helper used to find the tree node in the job tree view based upon a UID passed in.
        /// </summary>
        /// <param name="uidToFind">The UID of the node to find.</param>
        /// <returns>A node reference for the node in the tree if found, null otherwise.</returns>
        private JobTreeNode FindTreeViewNodeByUID(BaseUID uidToFind)
        {
            return FindTreeViewNodeByUID(m_TreeView.Nodes, uidToFind);
        }
        /// <summary>
        /// Helper recursive method used to find the tree node in the job tree view based upon a UID passed in.
        /// </summary>
        /// <param name="treeNodes">The collection of tree nodes belonging to the parent node of a level in the tree to search. 
        /// Used to locate child nodes when searching.</param>
        /// <param name="uidToFind">The UID of the node to find.</param>
        /// <returns>A node reference for the node in the tree if found, null otherwise.</returns>
        private JobTreeNode FindTreeViewNodeByUID(TreeNodeCollection treeNodes, BaseUID uidToFind)
        {
            // The search is depth first in display order, and the first match is returned. The
            // foreach casts every node to JobTreeNode, so a plain TreeNode anywhere in the view
            // would throw InvalidCastException.
            JobTreeNode resultantTreeNode = null;

            // Search through the tree nodes at this level comparing the UIDs
            foreach (JobTreeNode treeNode in treeNodes)
            {
                if (treeNode.BaseUIDNode.TreeNodeUID == uidToFind)
                {
                    resultantTreeNode = treeNode;
                    break;
                }

                // If we have not found it, search the child nodes.
                JobTreeNode childTreeViewNode = FindTreeViewNodeByUID(treeNode.Nodes, uidToFind);

                // If we have found the child node return this result.
                if (childTreeViewNode != null)
                {
                    resultantTreeNode = childTreeViewNode;
                    break;
                }
            }

            return resultantTreeNode;
        }
        /// <summary>
        /// Set the FG color of all subnodes of the tree node passed in (recursive)
        /// </summary>
        /// <param name="treeNodes">The collection of tree nodes belonging to the parent node of a level in the tree. 
        /// Used to reach the child nodes.</param>
        /// <param name="textColor">The Color to aplly to FG</param>
        private void SetTreeNodeTextColors(TreeNodeCollection treeNodes, Color textColor)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                // Cloaked nodes (image index 23 and above) keep their own colour
                if (treeNode.ImageIndex < 23)
                {
                    // This 23 must match the cloaked offset added in GetImageAndColour. If the
                    // threshold is lower, normal nodes at or above it keep their old colour. If it
                    // is higher, cloaked nodes below it lose their gray text.
                    treeNode.ForeColor = textColor;
                }
                SetTreeNodeTextColors(treeNode.Nodes, textColor);
            }
        }

        /// <summary>
        /// This searches the whole cached tree, so the limit is one TOD per job, not one per
        /// vessel. It throws if no tree has been cached yet; the add handler catches and logs that.
        /// </summary>
        private bool IsTODPresent()
        {
            // There can only be one TOD instrument
            // Count the number of devices, if any, then true otherwise false
            List<BaseUIDNode> list = m_JobUIDTree.FindNodesByTreeUIDType(typeof(TODDeviceUID));
            return (list.Count > 0);
        }

        /// <summary>
        /// Like IsTODPresent, this allows one PAN per job, checked against the cached tree.
        /// </summary>
        private bool IsPANPresent()
        {
            // There can only be one PAN device
            // Count the number of devices, if any, then true otherwise false
            List<BaseUIDNode> list = m_JobUIDTree.FindNodesByTreeUIDType(typeof(PANDeviceUID));
            return (list.Count > 0);
        }

        /// <summary>
        /// Rigs and ships count together as surface vessels, and ROVs and structures never count.
        /// With one rig and no ships, deleting the rig is refused; with one rig and one ship,
        /// either may be deleted. The counts come from the cached tree.
        /// </summary>
        private bool IsLastSurfaceVessel(ReferenceFrameUID surfaceVesselUID)
        {
            // There must be at least one surface vessel in the job file to make navigation work...
            List<BaseUIDNode> rigList   = m_JobUIDTree.FindNodesByTreeUIDType(typeof(RigReferenceFrameUID));
            List<BaseUIDNode> shipList  = m_JobUIDTree.FindNodesByTreeUIDType(typeof(ShipReferenceFrameUID));
            if ((surfaceVesselUID is RigReferenceFrameUID) ||
                (surfaceVesselUID is ShipReferenceFrameUID))
            {
                if (rigList.Count + shipList.Count == 1)
                {
                    return true;
                }
            }
            return false;
        }

        private void DeleteSelectedVehicle()
        {
            // The last surface vessel can not be deleted
            ReferenceFrameUID selectedVesselRF = GetSelectedNode() as ReferenceFrameUID;
            if (selectedVesselRF != null)
            {
                if (IsLastSurfaceVessel(selectedVesselRF))
                {
                    MessageForm.ShowDialog("The system must contain at least one surface vessel.", MessageBoxButtons.OK);
                }
                else
                {
                    m_IUISubscriptionProxy.DeleteReferenceFrame(selectedVesselRF);
                }
            }
        }
        
        /// <summary>
        /// Devices have no minimum count. Any selected reference frame is passed to the proxy.
        /// </summary>
        private void DeleteSelectedVehicleDevice()
        {
            // Device can be deleted at any time
            ReferenceFrameUID selectedDeviceRF = GetSelectedNode() as ReferenceFrameUID;
            if (selectedDeviceRF != null)
            {
                m_IUISubscriptionProxy.DeleteReferenceFrame(selectedDeviceRF);
            }
        }
        
        /// <summary>
        /// Returns one shared menu instance per node kind, and null means the node has no
        /// right-click menu. Rigs, ships, ROVs and structures all share the vessel menu, so its
        /// Delete always goes through the last-surface-vessel check.
        /// </summary>
        private ContextMenuStrip GetJobEditingContextMenu(BaseUIDNode uidNode)
        {
            ContextMenuStrip menu = null;

            if (uidNode == null) return menu;
            {
                if ((uidNode is MobilesRootUIDNode))
                {
                    menu = m_MobileObjectsContextMenu;
                }
                else if (uidNode is ArraysRootUIDNode)
                {
                    menu = m_ArraysContextMenu;
                }
                else if (uidNode is TrackerRootUIDNode)
                {
                    menu = null;
                }
                else if (uidNode is ReferenceFrameUIDNode)
                {
                    ReferenceFrameUID rfUID = uidNode.TreeNodeUID as ReferenceFrameUID;

                    if (rfUID is WorldReferenceFrameUID)
                    {
                        menu = null;
                    }
                    else if (rfUID is ArrayReferenceFrameUID)
                    {
                        menu = m_ArrayContextMenu;
                    }
                    else if (rfUID is RigReferenceFrameUID)
                    {
                        menu = m_VesselContextMenu;
                    }
                    else if (rfUID is ShipReferenceFrameUID)
                    {
                        menu = m_VesselContextMenu;
                    }
                    else if (rfUID is ROVReferenceFrameUID)
                    {
                        menu = m_VesselContextMenu;
                    }
                    else if (rfUID is StructureReferenceFrameUID)
                    {
                        menu = m_VesselContextMenu;
                    }
                    else if (rfUID is BeaconDeviceUID)
                    {
                        menu = m_BeaconContextMenu;
                    }
                    else if (rfUID is TransceiverDeviceUID)
                    {
                        menu = m_TransceiverContextMenu;
                    }
                    else if (rfUID is PositionDeviceUID)
                    {
                        menu = m_PositionerContextMenu;
                    }
                    else if (rfUID is PitchRollDeviceUID)
                    {
                        menu = m_PitchRollContextMenu;
                    }
                    else if (rfUID is HeadingDeviceUID)
                    {
                        menu = m_HeadingContextMenu;
                    }
                    else if (rfUID is NavControllerDeviceUID)
                    {
                        menu = m_NavControllerContextMenu;
                    }
                    else if (rfUID is TODDeviceUID)
                    {
                        menu = m_TODContextMenu;
                    }
                    else if (rfUID is PANDeviceUID)
                    {
                        menu = m_PANContextMenu;
                    }
                }
                else if (uidNode is ObservationGroupUIDNode)
                {
                    menu = null;
                }
                else if (uidNode is ObservationUIDNode)
                {
                    menu = null;
                }
            }

            return menu;
        }
        /// <summary>
        /// Determines the tree image (icon) and font colour (normal or cloaked) to use for a particular TreeNode object.
        /// </summary>
        /// <param name="uidNode">The TreeNode object to determine the image and font colour to use for.</param>
        /// <param name="imageIndex">The Tree Image indes for the Image to use for the TreeNode passed in (0 if unknown).</param>
        /// <param name="nodeTextColor">The Tree NodeTextColor for the font colour to use for the TreeNode passed in.</param>
        private void GetImageAndColour(BaseUIDNode uidNode, out int imageIndex, out Color nodeTextColor)
        {
            // These defaults apply to node kinds not matched below: index 0 and the tree's own
            // text colour.
            nodeTextColor = m_TreeView.ForeColor;
            imageIndex = 0;

            if (uidNode is MobilesRootUIDNode)
            {
                imageIndex = (int)ImageProvider.ImageType.Mobiles;
            }
            else if (uidNode is ArraysRootUIDNode)
            {
                imageIndex = (int)ImageProvider.ImageType.ArrayMobiles;
            }
            else if (uidNode is TrackerRootUIDNode)
            {
                imageIndex = (int)ImageProvider.ImageType.Tracker;
            }
            else if (uidNode is ReferenceFrameUIDNode)
            {
                // A node whose UID is not a ReferenceFrameUID passes null here and gets the
                // default image type.
                ReferenceFrameUID rfUID = uidNode.TreeNodeUID as ReferenceFrameUID;

                imageIndex = (int)GetImageTypeForReferenceFrameUID(rfUID);

                // If the node is cloaked then this needs to change the colour.
                if (uidNode.Cloaked)
                {
                    // Cloaked images sit exactly 23 slots after their normal counterparts.
                    // SetTreeNodeTextColors treats any index of 23 or more as cloaked, so this
                    // offset, that threshold and the image list layout must change together.
                    imageIndex += 23;
                    nodeTextColor = System.Drawing.Color.Gray;
                }
            }
            else if (uidNode is ObservationGroupUIDNode)
            {
                // The observation are part of the reference frame tab,
                int obsOffset = (int)ImageProvider.ImageType.ObsType;

                // The source reference frame UID is the parent UID
                ReferenceFrameUID rfUID = uidNode.ParentTreeNodeUID as ReferenceFrameUID;
                // Observation icons reuse the reference frame image order, shifted by ObsType. For
                // a group under a ship the index is ObsType + Ship, plus 23 if the group is
                // cloaked.
                imageIndex = obsOffset + (int)GetImageTypeForReferenceFrameUID(rfUID);

                // If the node is cloaked then this needs to change the colour.
                if (uidNode.Cloaked)
                {
                    imageIndex += 23;
                    nodeTextColor = System.Drawing.Color.Gray;
                }
            }
            else if (uidNode is ObservationUIDNode)
            {
                // The observation are part of the reference frame tab,
                int obsOffset = (int)ImageProvider.ImageType.ObsType;

                ReferenceFrameUID rfUID = null;

                // An observation may hang directly under a reference frame node or under an
                // observation group, and the frame is taken from whichever applies. If the parent
                // is neither, rfUID stays null and the icon falls back to ObsType plus the default
                // image type.
                BaseUIDNode parent = m_JobUIDTree.FindNodeByTreeUID(uidNode.ParentTreeNodeUID);
                if (parent is ObservationGroupUIDNode)
                {
                    // The source reference frame UID is the parent parent UID uidNode.ParentTreeNodeUID= the obs series UID         
                    rfUID = parent.ParentTreeNodeUID as ReferenceFrameUID;
                }
                else if ((parent is ReferenceFrameUIDNode))
                {
                    rfUID = parent.TreeNodeUID as ReferenceFrameUID;
                }
                imageIndex = obsOffset + (int)GetImageTypeForReferenceFrameUID(rfUID);

                // If the node is cloaked then this needs to change the colour.
                if (uidNode.Cloaked)
                {
                    imageIndex += 23;
                    nodeTextColor = System.Drawing.Color.Gray;
                }
            }
        }
        /// <summary>
        /// Gets an image type for a reference frame UID.
        /// </summary>
        /// <param name="rfUID">The reference frame being queried for an image type.</param>
        /// <returns>The image type to use for the reference frame passed in.</returns>
        private ImageProvider.ImageType GetImageTypeForReferenceFrameUID(ReferenceFrameUID rfUID)
        {
            // A null UID, or a type not tested below, yields the enum's default value. An is-test
            // is false for null, so no separate null check is needed.
            ImageProvider.ImageType imageType = default(ImageProvider.ImageType);

            // The tests run in order and the first match wins. A UID class derived from another
            // listed class must be tested before its base.
            if (rfUID is WorldReferenceFrameUID)
            {
                imageType = ImageProvider.ImageType.World;
            }
            else if (rfUID is ArrayReferenceFrameUID)
            {
                imageType = ImageProvider.ImageType.Array;
            }
            else if (rfUID is RigReferenceFrameUID)
            {
                imageType = ImageProvider.ImageType.Rigs;
            }
            else if (rfUID is ShipReferenceFrameUID)
            {
                imageType = ImageProvider.ImageType.Ship;
            }
            else if (rfUID is ROVReferenceFrameUID)
            {
                imageType = ImageProvider.ImageType.ROV;
            }
            else if (rfUID is StructureReferenceFrameUID)
            {
                imageType = ImageProvider.ImageType.Structure;
            }
            else if (rfUID is BeaconDeviceUID)
            {
                imageType = ImageProvider.ImageType.Beacon;
            }
            else if (rfUID is TransceiverDeviceUID)
            {
                imageType = ImageProvider.ImageType.Transceiver;
            }
            else if (rfUID is PositionDeviceUID)
            {
                imageType = ImageProvider.ImageType.Position;
            }
            else if (rfUID is PitchRollDeviceUID)
            {
                imageType = ImageProvider.ImageType.PitchRoll;
            }
            else if (rfUID is HeadingDeviceUID)
            {
                imageType = ImageProvider.ImageType.Heading;
            }
            else if (rfUID is TODDeviceUID)
            {
                imageType = ImageProvider.ImageType.TOD;
            }
            else if (rfUID is NavControllerDeviceUID)
            {
                imageType = ImageProvider.ImageType.NavController;
            }
            else if (rfUID is PANDeviceUID)
            {
                imageType = ImageProvider.ImageType.PAN;
            }

            return imageType;
        }
        
        /// <summary>
        /// Builds the tree view image list for the current image size, including the data trace versions of the images.
        /// </summary>
        private void SetTreeViewImageList()
        {
            // Get the current size of the image list
            ImageList currentList = ImageProvider.GetJobImageList(m_ImageSize);

            // Set the imagelist properties
            m_TreeView.ImageList = new ImageList();
            m_TreeView.ImageList.Images.Clear();
            m_TreeView.ImageList.ImageSize = currentList.ImageSize;
            // A 32-bit colour depth keeps the alpha channel of the icons and overlays.
            m_TreeView.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            // First we rebuild the entire image list     
            foreach (Image img in currentList.Images)
            {
                m_TreeView.ImageList.Images.Add(img);
            }
            
            // Then we add the Breadcrumbs versions of all images that are set... 23, 24, 25...
            ImageList imgList = ImageProvider.GetJobImageList(ImageProvider.ImageSize.Small);
            for (int i = 0; i < 23; i++)
            {
                // The base images always come from the Small list, whatever m_ImageSize is, while
                // the overlay uses m_ImageSize. The ImageList scales every added image to its own
                // ImageSize. The Small list must hold at least 46 images or this indexer throws.
                Image baseImg = imgList.Images[i];
                
                Image addImg = ImageProvider.GetDataTraceImage(m_ImageSize, false);
                Image compImg = ImageProvider.AddImageBToTopLeftOfImageA(addImg, baseImg, 0.75f);
                // These entries are appended after everything copied from currentList. If 46
                // images were copied, for example, the data-trace versions take indices 46 to 68
                // and the cloaked ones 69 to 91.
                m_TreeView.ImageList.Images.Add(compImg);
            }
            // And we do the same for the cloaked versions
            for (int i = 23; i < 46; i++)
            {
                // Indices 23 to 45 are read here so the appended copies keep the same
                // normal-then-cloaked order as the base list.
                Image baseImg = imgList.Images[i];
                
                Image addImg = ImageProvider.GetDataTraceImage(m_ImageSize, true);
                Image compImg = ImageProvider.AddImageBToTopLeftOfImageA(addImg, baseImg, 0.75f);
                m_TreeView.ImageList.Images.Add(compImg);
            }

            // Update the item height
            m_TreeView.ItemHeight = m_TreeView.ImageList.ImageSize.Height + 4;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_TreeView = new System.Windows.Forms.TreeView();
            this.m_ArraysContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_NavControllerContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteNavControllerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_BeaconContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteBeaconMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TODContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteTODMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PitchRollContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deletePitchRollMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_VesselContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addNavControllerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTransceiverMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPositionerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPitchRollMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addHeadingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTODToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPANToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.addBeaconToVesselMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteVesselMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ArrayContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_TransceiverContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteTransceiverMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_MobileObjectsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addRigMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addShipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addROVMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addStructureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.addMobileBeaconMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PositionerContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deletePositionerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_HeadingContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteHeadingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PANContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deletePANMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_NavControllerContextMenu.SuspendLayout();
            this.m_BeaconContextMenu.SuspendLayout();
            this.m_TODContextMenu.SuspendLayout();
            this.m_PitchRollContextMenu.SuspendLayout();
            this.m_VesselContextMenu.SuspendLayout();
            this.m_TransceiverContextMenu.SuspendLayout();
            this.m_MobileObjectsContextMenu.SuspendLayout();
            this.m_PositionerContextMenu.SuspendLayout();
            this.m_HeadingContextMenu.SuspendLayout();
            this.m_PANContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TreeView
            // 
            this.m_TreeView.BackColor = System.Drawing.Color.Black;
            this.m_TreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_TreeView.ForeColor = System.Drawing.Color.SteelBlue;
            this.m_TreeView.HideSelection = false;
            this.m_TreeView.ItemHeight = 36;
            this.m_TreeView.LineColor = System.Drawing.Color.SteelBlue;
            this.m_TreeView.Location = new System.Drawing.Point(0, 0);
            this.m_TreeView.Name = "m_TreeView";
            this.m_TreeView.Size = new System.Drawing.Size(320, 358);
            this.m_TreeView.TabIndex = 2;
            this.m_TreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.m_TreeView_AfterCollapse);
            this.m_TreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.m_TreeView_AfterExpand);
            // 
            // m_ArraysContextMenu
            // 
            this.m_ArraysContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_ArraysContextMenu.Name = "m_ArraysContextMenu";
            this.m_ArraysContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // m_NavControllerContextMenu
            // 
            this.m_NavControllerContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_NavControllerContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteNavControllerMenuItem});
            this.m_NavControllerContextMenu.Name = "m_NSHContextMenu";
            this.m_NavControllerContextMenu.Size = new System.Drawing.Size(139, 28);
            // 
            // deleteNavControllerMenuItem
            // 
            this.deleteNavControllerMenuItem.Name = "deleteNavControllerMenuItem";
            this.deleteNavControllerMenuItem.Size = new System.Drawing.Size(138, 24);
            this.deleteNavControllerMenuItem.Text = "Delete";
            this.deleteNavControllerMenuItem.Click += new System.EventHandler(this.deleteNavControllerMenuItem_Click);
            // 
            // m_BeaconContextMenu
            // 
            this.m_BeaconContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_BeaconContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteBeaconMenuItem});
            this.m_BeaconContextMenu.Name = "m_BeaconContextMenu";
            this.m_BeaconContextMenu.Size = new System.Drawing.Size(139, 28);
            // 
            // deleteBeaconMenuItem
            // 
            this.deleteBeaconMenuItem.Name = "deleteBeaconMenuItem";
            this.deleteBeaconMenuItem.Size = new System.Drawing.Size(138, 24);
            this.deleteBeaconMenuItem.Text = "Delete";
            this.deleteBeaconMenuItem.Click += new System.EventHandler(this.deleteBeaconMenuItem_Click);
            // 
            // m_TODContextMenu
            // 
            this.m_TODContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_TODContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteTODMenuItem});
            this.m_TODContextMenu.Name = "m_HeadingContextMenu";
            this.m_TODContextMenu.Size = new System.Drawing.Size(139, 28);
            // 
            // deleteTODMenuItem
            // 
            this.deleteTODMenuItem.Name = "deleteTODMenuItem";
            this.deleteTODMenuItem.Size = new System.Drawing.Size(138, 24);
            this.deleteTODMenuItem.Text = "Delete";
            this.deleteTODMenuItem.Click += new System.EventHandler(this.deleteTODMenuItem_Click);
            // 
            // m_PitchRollContextMenu
            // 
            this.m_PitchRollContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_PitchRollContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deletePitchRollMenuItem});
            this.m_PitchRollContextMenu.Name = "m_PitchRollContextMenu";
            this.m_PitchRollContextMenu.Size = new System.Drawing.Size(139, 28);
            // 
            // deletePitchRollMenuItem
            // 
            this.deletePitchRollMenuItem.Name = "deletePitchRollMenuItem";
            this.deletePitchRollMenuItem.Size = new System.Drawing.Size(138, 24);
            this.deletePitchRollMenuItem.Text = "Delete";
            this.deletePitchRollMenuItem.Click += new System.EventHandler(this.deletePitchRollMenuItem_Click);
            // 
            // m_VesselContextMenu
            // 
            this.m_VesselContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_VesselContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNavControllerMenuItem,
            this.addTransceiverMenuItem,
            this.addPositionerMenuItem,
            this.addPitchRollMenuItem,
            this.addHeadingMenuItem,
            this.addTODToolStripMenuItem,
            this.addPANToolStripMenuItem,
            this.toolStripSeparator1,
            this.addBeaconToVesselMenuItem,
            this.toolStripSeparator4,
            this.deleteVesselMenuItem});
            this.m_VesselContextMenu.Name = "m_VesselContextMenu";
            this.m_VesselContextMenu.Size = new System.Drawing.Size(210, 232);
            // 
            // addNavControllerMenuItem
            // 
            this.addNavControllerMenuItem.Name = "addNavControllerMenuItem";
            this.addNavControllerMenuItem.Size = new System.Drawing.Size(209, 24);
            this.addNavControllerMenuItem.Text = "Add NSH";
            this.addNavControllerMenuItem.Click += new System.EventHandler(this.addControllerMenuItem_Click);
            // 
            // addTransceiverMenuItem
            // 
            this.addTransceiverMenuItem.Name = "addTransceiverMenuItem";
            this.addTransceiverMenuItem.Size = new System.Drawing.Size(209, 24);
            this.addTransceiverMenuItem.Text = "Add Transceiver";
            this.addTransceiverMenuItem.Click += new System.EventHandler(this.addTransceiverMenuItem_Click);
            // 
            // addPositionerMenuItem
            // 
            this.addPositionerMenuItem.Name = "addPositionerMenuItem";
            this.addPositionerMenuItem.Size = new System.Drawing.Size(209, 24);
            this.addPositionerMenuItem.Text = "Add GPS";
            this.addPositionerMenuItem.Click += new System.EventHandler(this.addPositionerMenuItem_Click);
            // 
            // addPitchRollMenuItem
            // 
            this.addPitchRollMenuItem.Name = "addPitchRollMenuItem";
            this.addPitchRollMenuItem.Size = new System.Drawing.Size(209, 24);
            this.addPitchRollMenuItem.Text = "Add Attitude";
            this.addPitchRollMenuItem.Click += new System.EventHandler(this.addPitchRollMenuItem_Click);
            // 
            // addHeadingMenuItem
            // 
            this.addHeadingMenuItem.Name = "addHeadingMenuItem";
            this.addHeadingMenuItem.Size = new System.Drawing.Size(209, 24);
            this.addHeadingMenuItem.Text = "Add Heading";
            this.addHeadingMenuItem.Click += new System.EventHandler(this.addHeadingMenuItem_Click);
            // 
            // addTODToolStripMenuItem
            // 
            this.addTODToolStripMenuItem.Name = "addTODToolStripMenuItem";
            this.addTODToolStripMenuItem.Size = new System.Drawing.Size(209, 24);
            this.addTODToolStripMenuItem.Text = "Add TOD";
            this.addTODToolStripMenuItem.Click += new System.EventHandler(this.addTODMenuItem_Click);
            // 
            // addPANToolStripMenuItem
            // 
            this.addPANToolStripMenuItem.Name = "addPANToolStripMenuItem";
            this.addPANToolStripMenuItem.Size = new System.Drawing.Size(209, 24);
            this.addPANToolStripMenuItem.Text = "Add PAN";
            this.addPANToolStripMenuItem.Click += new System.EventHandler(this.addPANToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // addBeaconToVesselMenuItem
            // 
            this.addBeaconToVesselMenuItem.Name = "addBeaconToVesselMenuItem";
            this.addBeaconToVesselMenuItem.Size = new System.Drawing.Size(209, 24);
            this.addBeaconToVesselMenuItem.Text = "Add Beacon";
            this.addBeaconToVesselMenuItem.Click += new System.EventHandler(this.addBeaconToVesselMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(206, 6);
            // 
            // deleteVesselMenuItem
            // 
            this.deleteVesselMenuItem.Name = "deleteVesselMenuItem";
            this.deleteVesselMenuItem.Size = new System.Drawing.Size(209, 24);
            this.deleteVesselMenuItem.Text = "Delete";
            this.deleteVesselMenuItem.Click += new System.EventHandler(this.deleteVesselMenuItem_Click);
            // 
            // m_ArrayContextMenu
            // 
            this.m_ArrayContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_ArrayContextMenu.Name = "m_ArrayContextMenu";
            this.m_ArrayContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // m_TransceiverContextMenu
            // 
            this.m_TransceiverContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_TransceiverContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteTransceiverMenuItem});
            this.m_TransceiverContextMenu.Name = "m_TransceiverContextMenu";
            this.m_TransceiverContextMenu.Size = new System.Drawing.Size(139, 28);
            // 
            // deleteTransceiverMenuItem
            // 
            this.deleteTransceiverMenuItem.Name = "deleteTransceiverMenuItem";
            this.deleteTransceiverMenuItem.Size = new System.Drawing.Size(138, 24);
            this.deleteTransceiverMenuItem.Text = "Delete";
            this.deleteTransceiverMenuItem.Click += new System.EventHandler(this.deleteTransceiverMenuItem_Click);
            // 
            // m_MobileObjectsContextMenu
            // 
            this.m_MobileObjectsContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_MobileObjectsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRigMenuItem,
            this.addShipMenuItem,
            this.addROVMenuItem,
            this.addStructureMenuItem,
            this.toolStripMenuItem1,
            this.addMobileBeaconMenuItem});
            this.m_MobileObjectsContextMenu.Name = "m_AddVesselContextMenu";
            this.m_MobileObjectsContextMenu.Size = new System.Drawing.Size(193, 130);
            // 
            // addRigMenuItem
            // 
            this.addRigMenuItem.Name = "addRigMenuItem";
            this.addRigMenuItem.Size = new System.Drawing.Size(192, 24);
            this.addRigMenuItem.Text = "Add Rig";
            this.addRigMenuItem.Click += new System.EventHandler(this.addRigMenuItem_Click);
            // 
            // addShipMenuItem
            // 
            this.addShipMenuItem.Name = "addShipMenuItem";
            this.addShipMenuItem.Size = new System.Drawing.Size(192, 24);
            this.addShipMenuItem.Text = "Add Ship";
            this.addShipMenuItem.Click += new System.EventHandler(this.addShipMenuItem_Click);
            // 
            // addROVMenuItem
            // 
            this.addROVMenuItem.Name = "addROVMenuItem";
            this.addROVMenuItem.Size = new System.Drawing.Size(192, 24);
            this.addROVMenuItem.Text = "Add ROV";
            this.addROVMenuItem.Click += new System.EventHandler(this.addROVMenuItem_Click);
            // 
            // addStructureMenuItem
            // 
            this.addStructureMenuItem.Name = "addStructureMenuItem";
            this.addStructureMenuItem.Size = new System.Drawing.Size(192, 24);
            this.addStructureMenuItem.Text = "Add Structure";
            this.addStructureMenuItem.Click += new System.EventHandler(this.addStructureMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(189, 6);
            // 
            // addMobileBeaconMenuItem
            // 
            this.addMobileBeaconMenuItem.Name = "addMobileBeaconMenuItem";
            this.addMobileBeaconMenuItem.Size = new System.Drawing.Size(192, 24);
            this.addMobileBeaconMenuItem.Text = "Add Beacon";
            this.addMobileBeaconMenuItem.Click += new System.EventHandler(this.addMobileBeaconMenuItem_Click);
            // 
            // m_PositionerContextMenu
            // 
            this.m_PositionerContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_PositionerContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deletePositionerMenuItem});
            this.m_PositionerContextMenu.Name = "m_PositionerContextMenu";
            this.m_PositionerContextMenu.Size = new System.Drawing.Size(139, 28);
            // 
            // deletePositionerMenuItem
            // 
            this.deletePositionerMenuItem.Name = "deletePositionerMenuItem";
            this.deletePositionerMenuItem.Size = new System.Drawing.Size(138, 24);
            this.deletePositionerMenuItem.Text = "Delete";
            this.deletePositionerMenuItem.Click += new System.EventHandler(this.deletePositionerMenuItem_Click);
            // 
            // m_HeadingContextMenu
            // 
            this.m_HeadingContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_HeadingContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteHeadingMenuItem});
            this.m_HeadingContextMenu.Name = "m_HeadingContextMenu";
            this.m_HeadingContextMenu.Size = new System.Drawing.Size(139, 28);
            // 
            // deleteHeadingMenuItem
            // 
            this.deleteHeadingMenuItem.Name = "deleteHeadingMenuItem";
            this.deleteHeadingMenuItem.Size = new System.Drawing.Size(138, 24);
            this.deleteHeadingMenuItem.Text = "Delete";
            this.deleteHeadingMenuItem.Click += new System.EventHandler(this.deleteHeadingMenuItem_Click);
            // 
            // m_PANContextMenu
            // 
            this.m_PANContextMenu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_PANContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deletePANMenuItem});
            this.m_PANContextMenu.Name = "m_HeadingContextMenu";
            this.m_PANContextMenu.Size = new System.Drawing.Size(153, 50);
            // 
            // deletePANMenuItem
            // 
            this.deletePANMenuItem.Name = "deletePANMenuItem";
            this.deletePANMenuItem.Size = new System.Drawing.Size(152, 24);
            this.deletePANMenuItem.Text = "Delete";
            this.deletePANMenuItem.Click += new System.EventHandler(this.deletePANMenuItem_Click);
            // 
            // JobTreeView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_TreeView);
            this.ForeColor = System.Drawing.Color.SteelBlue;
            this.Name = "JobTreeView";
            this.Size = new System.Drawing.Size(320, 358);
            this.m_NavControllerContextMenu.ResumeLayout(false);
            this.m_BeaconContextMenu.ResumeLayout(false);
            this.m_TODContextMenu.ResumeLayout(false);
            this.m_PitchRollContextMenu.ResumeLayout(false);
            this.m_VesselContextMenu.ResumeLayout(false);
            this.m_TransceiverContextMenu.ResumeLayout(false);
            this.m_MobileObjectsContextMenu.ResumeLayout(false);
            this.m_PositionerContextMenu.ResumeLayout(false);
            this.m_HeadingContextMenu.ResumeLayout(false);
            this.m_PANContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Handler type for the node selection event.
        /// </summary>
        /// <param name="node">The selected node, null if there is no selection.</param>
        public delegate void NodeChangedHandler(JobTreeNode node);
    }
}
