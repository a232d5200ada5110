/*
 * Keeps a menu combo in step with a positioning tree supplied by an IUISubscriptionProxy. The tree
 * is a list of reference-frame UID sets, one set per depth level. Subscribe stores the proxy,
 * registers PositioningTreeChangesHandler for tree updates and feeds it the current tree at once.
 * The handler moves itself onto the control's thread and uses PositioningTreesDifferent to skip
 * unchanged trees. Otherwise it rebuilds every item with a name from the proxy and an icon from
 * GetImageTypeForReferenceFrameUID, keeping the previous selection where it still exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Ixmebex.UID;
using Ixmebex.UIControls;
using System.Drawing;

namespace Ixmebex.IntelligentCombos
{
    public class FrameOfReferenceCombo : MenuCombo
    {
        #region Private Member Variables

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by Subscribe, even to null; it supplies tree updates, frame names and parent
        /// lookups, and UnSubscribe detaches from it.
        /// </summary>
        private IUISubscriptionProxy m_IUISubscriptionProxy = null;
        /// <summary>
        /// Tree currently shown, one HashSet per depth level in list order. It is null until the
        /// first load, so the first tree received always counts as changed. The handler stores the
        /// list it was given, not a copy.
        /// </summary>
        private List<HashSet<ReferenceFrameUID>> m_UIFramesOfReference = null;
        #endregion Private Member Variables

        #region Public Properties        

        /// <summary>
        /// Returns the stored list itself, the same sets the items were built from.
        /// </summary>
        public List<HashSet<ReferenceFrameUID>> UIFramesOfReference
        {
            get { return m_UIFramesOfReference; }
        }        

        #endregion Public Properties
                
        #region Constructors and Destructors        

        /// <summary>
        /// Constructor
        /// </summary>
        public FrameOfReferenceCombo()
        {
            InitializeComponent();
        }        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Constructors and Destructors

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrameOfReferenceCombo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "FrameOfReferenceCombo";
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
                
        #region Private Helper Methods                

        
        /// <summary>
        /// Registers for updates before reading the current tree, then loads that tree directly so
        /// the combo is filled without waiting for an update. A null proxy is stored and nothing is
        /// registered or loaded.
        /// </summary>
        public void Subscribe(IUISubscriptionProxy iSP)
        {            
            m_IUISubscriptionProxy = iSP;

            if (m_IUISubscriptionProxy != null)
            {                
                m_IUISubscriptionProxy.SubscribeTo_PositioningTreeUpdate(PositioningTreeChangesHandler);

                // Get the current positioning tree, load it into the combo
                List<HashSet<ReferenceFrameUID>> positioningtree = m_IUISubscriptionProxy.GetPositioningTree();

                // A null current tree leaves the combo as it is until an update arrives.
                if (positioningtree != null)
                {
                    PositioningTreeChangesHandler(this, positioningtree);
                }
            }
        }

        /// <summary>
        /// Does nothing when no proxy is stored; the stored proxy and the loaded tree are kept.
        /// </summary>
        public void UnSubscribe()
        {
            if (m_IUISubscriptionProxy != null)
            {                
                m_IUISubscriptionProxy.UnSubscribeTo_PositioningTreeUpdate(PositioningTreeChangesHandler);
            }
        }

        /// <summary>
        /// Can be called from any thread. Off the control's thread it reposts itself with
        /// BeginInvoke and returns at once, so the rebuild below always runs on the thread that
        /// owns the control.
        /// </summary>
        public void PositioningTreeChangesHandler(object sender, List<HashSet<ReferenceFrameUID>> positioningTree)
        {
            if (this.InvokeRequired)
            {
                PositioningTreeChangedDelegate del = new PositioningTreeChangedDelegate(PositioningTreeChangesHandler);
                this.BeginInvoke(del, new object[] { sender, positioningTree });
            }
            else
            {                
                // Read before Clear removes the items, so the choice can be restored afterwards.
                ReferenceFrameUID selectedUID = this.SelectedItemUID;
                List<HashSet<ReferenceFrameUID>> newTree = positioningTree;                
                
                // An unchanged tree leaves items and selection untouched, avoiding a rebuild on
                // repeated updates.
                bool changed = this.PositioningTreesDifferent(m_UIFramesOfReference, newTree);
                if (!changed)
                {                    
                    return;
                }                
                                
                m_UIFramesOfReference = newTree;

                // Fallback selection: the first UID that is not a WorldReferenceFrameUID, by level
                // and then by the set's enumeration order.
                ReferenceFrameUID firstVehicleRFUID = null;
                ReferenceFrameUID worldRFUID = null;
                bool found = false;

                this.Clear();

                for (int i = 0; i < m_UIFramesOfReference.Count; i++)
                {
                    HashSet<ReferenceFrameUID> depthSet = m_UIFramesOfReference[i];

                    foreach (ReferenceFrameUID rfUID in depthSet)
                    {
                        if (!(rfUID is WorldReferenceFrameUID))
                        {
                            if (firstVehicleRFUID == null)
                            {
                                firstVehicleRFUID = rfUID;
                            }
                        }

                        if (rfUID is WorldReferenceFrameUID)
                        {
                            worldRFUID = rfUID;
                        }

                        // if we had a selected item maintain this choice
                        if (rfUID == selectedUID)
                        {
                            found = true;
                        }

                        // Each UID becomes one item: its display name comes from the proxy, and
                        // its Active icon is Tiny for ComboSize.Big and Small otherwise.
                        string name = m_IUISubscriptionProxy.GetReferenceFrameName(rfUID);
                        ImageProvider.ImageSize imageSize = this.ComboSize == ComboSize.Big ? ImageProvider.ImageSize.Tiny : ImageProvider.ImageSize.Small;
                        ImageProvider.ImageType imageType = GetImageTypeForReferenceFrameUID(rfUID);                        
                        Image image = ImageProvider.GetJobImage(imageType, imageSize, ImageProvider.ImageState.Active);
                        this.AddItem(rfUID, name, image);
                    }                    

                    // Separators go only between levels, so three levels get two separators and
                    // none follows the last level.
                    if (i < m_UIFramesOfReference.Count - 1)
                    {
                        this.AddSeparator();
                    }
                }                

                // Keep the previous UID if it is still present, else the first non-world UID, else
                // nothing. For example, with [{World}, {ShipA, RovB}] and a previous choice no
                // longer present, whichever of ShipA or RovB the set yields first is selected; a
                // tree holding only World leaves nothing selected.
                if (found)
                {
                    this.SelectedItemUID = selectedUID;
                }
                else
                {
                    if (firstVehicleRFUID != null)
                    {
                        this.SelectedItemUID = firstVehicleRFUID;
                    }
                    else
                    {
                        this.SelectedItemUID = null;
                    }
                }
                
            }
        }

        /// <summary>
        /// Filters the passed in list of framesOfReference to ensure they all contain atleast one rf object
        /// </summary>
        /// <param name="allFramesOfReference"></param>
        /// <returns></returns>
        private List<HashSet<ReferenceFrameUID>> FilterFramesOfReferenceForUI(List<HashSet<ReferenceFrameUID>> allFramesOfReference)
        {
            // Builds a new list and copies each kept level before removing entries, so the input
            // is not modified. A null input gives an empty list.
            List<HashSet<ReferenceFrameUID>> ret = new List<HashSet<ReferenceFrameUID>>();

            if (allFramesOfReference != null)
            {
                for (int i = 0; i < allFramesOfReference.Count; i++)
                {
                    HashSet<ReferenceFrameUID> tmpList = allFramesOfReference[i];

                    // ignore the empty ones or with a single entry.
                    if (tmpList.Count != 0 && tmpList.Count != 1)
                    {
                        // Removal is done on this copy so the set being enumerated below is not
                        // changed.
                        HashSet<ReferenceFrameUID> tmpReferenceFrameList = new HashSet<ReferenceFrameUID>(tmpList);

                        // build up a list of items we need to remove as we're iterating                        
                        List<ReferenceFrameUID> removeReferenceFrameList = new List<ReferenceFrameUID>();

                        // Vehicle, way point and world frames are dropped. A beacon is dropped
                        // unless the proxy reports a VehicleReferenceFrameUID as its parent, and
                        // any other type is kept.
                        foreach (ReferenceFrameUID rfUID in tmpList)
                        {
                            bool removeThis = false;

                            if (rfUID is VehicleReferenceFrameUID)
                            {
                                removeThis = true;
                            }
                            else if (rfUID is WayPointReferenceFrameUID)
                            {
                                removeThis = true;
                            }
                            else if (rfUID is WorldReferenceFrameUID)
                            {
                                removeThis = true;
                            }
                            else if (rfUID is BeaconDeviceUID)
                            {
                                // get the parent 
                                ReferenceFrameUID parentUID = m_IUISubscriptionProxy.GetReferenceFrameParentUID(rfUID);
                                if (!(parentUID is VehicleReferenceFrameUID))
                                {
                                    removeThis = true;
                                }
                            }

                            if (removeThis)
                            {
                                removeReferenceFrameList.Add(rfUID);
                            }
                        }

                        // take the flagged items out of the result set
                        foreach (ReferenceFrameUID rfUID in removeReferenceFrameList)
                        {
                            tmpReferenceFrameList.Remove(rfUID);
                        }

                        // A level survives only if more than one entry remains. For example,
                        // {World, Beacon1, Beacon2} with both beacons under vehicles keeps
                        // {Beacon1, Beacon2}, while a level left with a single beacon is dropped.
                        if (tmpReferenceFrameList.Count > 1)
                        {
                            ret.Add(tmpReferenceFrameList);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Tests run top to bottom and the first match wins, so if one of these UID types derives
        /// from another, the earlier test decides. A UID matching none gets ClearImage.
        /// </summary>
        private ImageProvider.ImageType GetImageTypeForReferenceFrameUID(ReferenceFrameUID rfUID)
        {
            ImageProvider.ImageType retVal = ImageProvider.ImageType.ClearImage;

            if (rfUID is WorldReferenceFrameUID)
            {
                retVal = ImageProvider.ImageType.Global;
            }
            else if (rfUID is ArrayReferenceFrameUID)
            {
                retVal = ImageProvider.ImageType.Array;
            }
            else if (rfUID is RigReferenceFrameUID)
            {
                retVal = ImageProvider.ImageType.Rig;
            }
            else if (rfUID is ShipReferenceFrameUID)
            {
                retVal = ImageProvider.ImageType.Ship;
            }
            else if (rfUID is ROVReferenceFrameUID)
            {
                retVal = ImageProvider.ImageType.ROV_Type;
            }
            else if (rfUID is StructureReferenceFrameUID)
            {
                retVal = ImageProvider.ImageType.Structure;
            }
            else if (rfUID is BeaconDeviceUID)
            {
                retVal = ImageProvider.ImageType.Beacon;
            }
            else if (rfUID is TransceiverDeviceUID)
            {
                retVal = ImageProvider.ImageType.Surface_Transceiver;
            }
            else if (rfUID is PositionDeviceUID)
            {
                retVal = ImageProvider.ImageType.Position_Sensor;
            }
            else if (rfUID is PitchRollDeviceUID)
            {
                retVal = ImageProvider.ImageType.Pitch_and_Roll;
            }
            else if (rfUID is HeadingDeviceUID)
            {
                retVal = ImageProvider.ImageType.Heading_Sensor;
            }
            else if (rfUID is TODDeviceUID)
            {
                retVal = ImageProvider.ImageType.Tide;
            }
            else if (rfUID is NavControllerDeviceUID)
            {
                retVal = ImageProvider.ImageType.Nav_Controller;
            }
            else if (rfUID is WayPointReferenceFrameUID)
            {
                retVal = ImageProvider.ImageType.Way_Point;
            }
            else if (rfUID is INSDeviceUID)
            {
                retVal = ImageProvider.ImageType.Computer;
            }

            return retVal;
        }

        /// <summary>
        /// Returns true when the trees differ or either is null. Levels are compared by position,
        /// so reordering levels counts as a change; within a level only membership matters. For
        /// example, [{W}, {A, B}] against [{W}, {B, A}] is unchanged, while [{W}, {A, C}] differs
        /// at C.
        /// </summary>
        private bool PositioningTreesDifferent(List<HashSet<ReferenceFrameUID>> oldTree, List<HashSet<ReferenceFrameUID>> newTree)
        {
            bool retVal = false;

            if (oldTree != null && newTree != null)
            {
                if (oldTree.Count == newTree.Count)
                {
                    for (int i = 0; i < newTree.Count; i++)
                    {
                        HashSet<ReferenceFrameUID> oldTreeTmpHashSet = oldTree[i];
                        HashSet<ReferenceFrameUID> newTreeTmpHashSet = newTree[i];

                        if (oldTreeTmpHashSet.Count == newTreeTmpHashSet.Count)
                        {
                            foreach (ReferenceFrameUID newrfUID in newTreeTmpHashSet)
                            {
                                if (!oldTreeTmpHashSet.Contains(newrfUID))
                                {
                                    retVal = true;
                                    break;
                                }                                
                            }

                            // The first mismatching level ends the comparison; otherwise it moves
                            // on to the next level.
                            if (!retVal)
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            retVal = true;
                            break;
                        }                        
                    }
                }
                else
                {
                    retVal = true;
                }
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        #endregion Private Helper Methods
    }
}
