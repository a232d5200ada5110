/*
 * Serves a chart UI through IUISubscriptionProxy. It builds a tree of lever arms, telegrams and
 * telegram fields, and routes measured field values to subscribed handlers. AddTelegram grows the
 * tree under a single root from telegram and lever-arm configuration, rebuilds it and sends
 * subscribers a deep copy. SubscribeTo_Observation and UnSubscribeTo_Observation maintain a
 * dictionary, guarded by m_Lock, that maps a source UID to the subscriptions on that source;
 * FireObservation reads it to deliver one value to every handler with a matching subtype. Name
 * lookups answer from the tree, while GetReferenceFrameParentUID asks the hub pipe configuration
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using Ixmebex.UIControls;
using Ixmebex.UID;

namespace ViewWrapper
{
    public class ChartSubscriptionProxy : MarshalByRefObject, IUISubscriptionProxy
    {
        private JobUIDTreeChangedDelegate m_JobUIDTreeChangedEv;

        /// <summary>
        /// Keyed by source UID only, so all subscriptions on one source share a list whose entries
        /// are told apart by their full subscription source.
        /// </summary>
        private Dictionary<ObservationSubscriptionKey, List<ObservationSubscriptionSourceAndItsDelegate>> m_ObservationsSubscribedTo;
        private PageInterfaces.GenericPage.PropertyChangedHandler m_ConfigChanged;

        private PositioningTreeChangedDelegate m_PositioningTreeChangedEvent;

        private Ixmebex.UID.ReferenceFrameUID m_RootRfUID = new Ixmebex.UID.ReferenceFrameUID();
        private Ixmebex.UID.BaseUIDTree m_MessageTree = new Ixmebex.UID.BaseUIDTree();

        private object m_Lock = new object();

        /// <summary>
        /// Returned by GetPositioningTree as the live list, not a copy.
        /// </summary>
        private List<HashSet<ReferenceFrameUID>> m_PosTreeList = new List<HashSet<ReferenceFrameUID>>();
        public ChartSubscriptionProxy()
        {
            m_MessageTree.Clear();
            // Tree building is deferred: nodes are attached first and BuildTree runs once
            // afterwards, here and at the end of AddTelegram.
            m_MessageTree.BuildTreeAsNodesAreAdded = false;
            m_MessageTree.AddNode(typeof(Ixmebex.UID.RootUIDNode), m_RootRfUID, null, "Root");
            m_MessageTree.BuildTree();
        }

        /// <summary>
        /// Adds a telegram to the tree as lever arm, then telegram, then one field node per
        /// configured subtype. It returns without changing the tree or raising an event when no
        /// telegram configuration matches. A failed attach is logged and the remaining nodes are
        /// still tried. An exception anywhere else is logged and skips the rebuild and the event.
        /// </summary>
        public void AddTelegram(Ixmebex.HubHelper.TelegramUid TelegramId)
        {
            try
            {
                PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Adding telegram {0}", TelegramId));
                PageInterfaces.TelegramCfg tCfg = PageInterfaces.TelegramCfg.FindTelegramFromId(TelegramId.Msg);
                if (tCfg == null)
                    return;
                // An existing lever-arm node is reused, so telegrams on the same lever arm end up
                // under one parent.
                LeverArmNode lanode = m_MessageTree.FindNodeByTreeUID(new ReferenceFrameUID(TelegramId.LeverArm)) as LeverArmNode;
                if(lanode == null)
                {
                    lanode = new LeverArmNode(TelegramId.LeverArm);
                    PageInterfaces.LeverArmCfg laCfg = PageInterfaces.LeverArmCfg.FindLeverArmFromId(TelegramId.LeverArm);
                    lanode.Name = laCfg.m_sName;
                    try
                    {
                        m_MessageTree.AttachChildToParent(lanode, m_MessageTree.Root);
                    }
                    catch (Exception e)
                    {
                        PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Failed to add SiD {0}, {1}", lanode.Name, e.ToString()));
                    }
                }
                // The telegram node's UID comes from its telegram type alone (see TelegramNode).
                TelegramNode t = new TelegramNode(TelegramId.m_TgType);
                t.Name = tCfg.m_sName;
                try
                {
                    m_MessageTree.AttachChildToParent(t, lanode);
                }
                catch (Exception e)
                {
                    PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Failed to add MiD {0}, {1}", t.Name, e.ToString()));
                }
                if (tCfg.m_SubTypes != null && tCfg.m_SubTypes.Count > 0)
                {
                    ObservationUIDNode on = null;
                    foreach (EObservationSubType eos in tCfg.m_SubTypes)
                    {
                        PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Adding subtypes {0}", eos));
                        on = new ObservationUIDNode();
                        on.SourceUID = t.TreeNodeUID as ReferenceFrameUID;
                        on.ObservationType = tCfg.m_eoType;
                        on.ObservationSubType = eos;
                        on.Name = eos.ToString();
                        // The field's UID is the telegram type above the subtype value, so fields
                        // with the same subtype under different telegrams keep apart; its low 16
                        // bits are still the subtype.
                        on.TreeNodeUID = new ObservationUID(((long)TelegramId.m_TgType << 16) | (long)eos);
                        try
                        {
                            m_MessageTree.AttachChildToParent(on, t);
                        }
                        catch (Exception e)
                        {
                            PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Failed to add Field {0}, {1}", on.Name, e.ToString()));
                        }
                    }
                }

                // Rebuilt before the event so the copy sent to subscribers includes the new nodes.
                m_MessageTree.BuildTree();
                FireJobUIDTreeChanged();
            }
            catch (Exception e)
            {
                PageInterfaces.GenericPage.s_Report.LogMsg(e.ToString());
            }
        }

        /// <summary>
        /// Under .NET Remoting, a null lease means this object is never collected for an expired
        /// lifetime while remote clients hold it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public ReferenceFrameUID CreateReferenceFrame(ReferenceFrameUID parentUID, Type refFrameType)
        {
            PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("CreateReferenceFrame {0}, {1}", parentUID.ToString(), refFrameType.ToString()));
            // Creates nothing; callers receive null.
            return null;
        }
        public void DeleteReferenceFrame(ReferenceFrameUID uid)
        {
            throw new NotSupportedException();
        }

        public BaseUIDTree GetJobUIDTree()
        {
            // The live tree; unlike the JobUIDTreeChanged event, no copy is made, so later
            // AddTelegram calls change what the caller holds.
            return m_MessageTree;
        }
        public List<HashSet<ReferenceFrameUID>> GetPositioningTree()
        {
            return m_PosTreeList;
        }

        /// <summary>
        /// Returns an empty string when uid is null or names no node, and logs the request either
        /// way.
        /// </summary>
        public string GetReferenceFrameName(ReferenceFrameUID uid)
        {
            string sName = string.Empty;
            if (uid != null)
            {
                BaseUIDNode bn = m_MessageTree.FindNodeByTreeUID(uid);
                if (bn != null)
                    sName = bn.Name;
            }
            if (string.IsNullOrEmpty(sName))
                PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Requesting name for UID {0}", uid));
            else
                PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Requesting name for UID {0}:{1}", uid, sName));
            return sName;
        }

        /// <summary>
        /// Looks up the node, then its parent, and returns the parent's name; it returns an empty
        /// string when uid is null, unknown or has no parent UID.
        /// </summary>
        public string GetReferenceFrameParentName(ReferenceFrameUID uid)
        {
            string sName = string.Empty;
            if (uid != null)
            {
                BaseUIDNode bn = m_MessageTree.FindNodeByTreeUID(uid);
                if (bn != null && bn.ParentTreeNodeUID != null)
                {
                    bn = m_MessageTree.FindNodeByTreeUID(bn.ParentTreeNodeUID);
                    sName = bn.Name;
                }
            }
            if (string.IsNullOrEmpty(sName))
                PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Requesting name for parent UID {0}", uid));
            else
                PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Requesting name for parent UID {0}:{1}", uid, sName));
            return sName;
        }

        /// <summary>
        /// Answered from hub configuration rather than from the tree: the UID value is taken as a
        /// pipe Id, and the pipe's output port is returned as a new UID. It returns null when uid
        /// is null, no configuration is loaded or no pipe matches.
        /// </summary>
        public ReferenceFrameUID GetReferenceFrameParentUID(ReferenceFrameUID uid)
        {
            ReferenceFrameUID refNew = null;
            if (uid == null)
                return refNew;

            // Keeps only the low 16 bits; for example, a value of 0x10002 looks up pipe 2.
            UInt16 nId = (UInt16)uid.Value;
            FeedPages.HubConfigMain cm = FeedPages.HubConfigMain.GetConfig();
            if (cm != null)
            {
                HubConfig.PipeConfig pc = cm.FindPipeFromId(nId);
                if (pc != null)
                    refNew = new ReferenceFrameUID(pc.OutPort);
            }
            return refNew;
        }

        public bool IsJobLoaded()
        {
            // Reports a loaded job unconditionally.
            return true;
        }

        private event JobStateChangedDelegate m_JobStateChangeEv;
        public void SubscribeTo_JobStateChanged(JobStateChangedDelegate del)
        {
            m_JobStateChangeEv += del;
        }

        public void UnSubscribeTo_JobStateChanged(JobStateChangedDelegate del)
        {
           m_JobStateChangeEv -= del;
        }


        protected void FireJobStateChanged(bool bLoaded)
        {
            if (m_JobStateChangeEv != null)
                m_JobStateChangeEv(this, bLoaded);
        }

        public void SubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedDelegate del)
        {
            m_JobUIDTreeChangedEv += del;
        }

        public void UnSubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedDelegate del)
        {
            m_JobUIDTreeChangedEv -= del;
        }

        protected void FireJobUIDTreeChanged()
        {
            if (m_JobUIDTreeChangedEv != null)
            {
                BaseUIDTree bTreeCopy=null;
                // Subscribers get a snapshot, so they cannot change the proxy's own tree, and
                // AddTelegram calls after the event do not change what they hold. The copy is made
                // only when someone is subscribed.
                m_MessageTree.DeepCopy(ref bTreeCopy);
                m_JobUIDTreeChangedEv(this, bTreeCopy);
            }
        }

        /// <summary>
        /// The subscription is stored under its source UID. A handler joins an existing valid entry
        /// whose subscription source compares == to oss; otherwise a new entry is appended, or a
        /// new list is created for a new source. The requested maximum rate is not used.
        /// Config-changed listeners are notified after the lock is released.
        /// </summary>
        public void SubscribeTo_Observation(ObservationDataDelegate del, ObservationSubscriptionSource oss, double dMaxDataRateHertz)
        {
            PageInterfaces.GenericPage.s_Report.LogMsg(string.Format("Subscribe to observation from {2}: {0}:{1}", oss.ObservationType.ToString(), oss.ObservationSubType.ToString(), oss.ObservationSourceUID.ToString()));
            try
            {
                lock (m_Lock)
                {
                    // Created under the lock, so two first subscribers on different threads share
                    // one dictionary.
                    if (m_ObservationsSubscribedTo == null)
                        m_ObservationsSubscribedTo = new Dictionary<ObservationSubscriptionKey, List<ObservationSubscriptionSourceAndItsDelegate>>();
                    // The key has no with-respect-to UID, so subscriptions that differ only in
                    // that UID share one list.
                    ObservationSubscriptionKey osk = new ObservationSubscriptionKey(oss.ObservationSourceUID);
                    if (m_ObservationsSubscribedTo.ContainsKey(osk))
                    {
                        List<ObservationSubscriptionSourceAndItsDelegate> lo = m_ObservationsSubscribedTo[osk];
                        if (lo != null && lo.Count > 0)
                        {
                            ObservationSubscriptionSourceAndItsDelegate osad = null;
                            foreach (ObservationSubscriptionSourceAndItsDelegate o in lo)
                            {
                                if (o.ObservationSubscriptionSource == oss)
                                {
                                    osad = o;
                                    break;
                                }
                            }
                            if (osad != null && osad.IsValid())
                            {
                                osad.ObservationDataEvent += del;
                            }
                            else
                            {
                                osad = new ObservationSubscriptionSourceAndItsDelegate();
                                osad.ObservationSubscriptionSource = oss;
                                osad.ObservationDataEvent += del;
                                m_ObservationsSubscribedTo[osk].Add(osad);
                            }
                        }
                    }
                    else
                    {
                        ObservationSubscriptionSourceAndItsDelegate osad = new ObservationSubscriptionSourceAndItsDelegate();
                        osad.ObservationSubscriptionSource = oss;
                        osad.ObservationDataEvent += del;
                        List<ObservationSubscriptionSourceAndItsDelegate> lo = new List<ObservationSubscriptionSourceAndItsDelegate>();
                        lo.Add(osad);
                        m_ObservationsSubscribedTo.Add(osk, lo);
                    }
                }
                FireConfigChanged();
            }
            catch (Exception e)
            {
                PageInterfaces.GenericPage.s_Report.LogMsg(e.ToString());
            }
        }
        public void SubscribeToConfigChanged(PageInterfaces.GenericPage.PropertyChangedHandler ev)
        {
            m_ConfigChanged += ev;
        }
        public void UnsubscribeToConfigChanged(PageInterfaces.GenericPage.PropertyChangedHandler ev)
        {
            m_ConfigChanged -= ev;
        }
        private void FireConfigChanged()
        {
            if (m_ConfigChanged != null)
                m_ConfigChanged();
        }

        /// <summary>
        /// Removes del from the matching entry. When the entry has no handlers left it is dropped,
        /// and an emptied list removes its key, so FireObservation no longer finds the source.
        /// </summary>
        public void UnSubscribeTo_Observation(ObservationDataDelegate del, ObservationSubscriptionSource oss)
        {
            if (m_ObservationsSubscribedTo == null)
                return;
            lock (m_Lock)
            {
                // The key uses only the source UID, the same shape SubscribeTo_Observation builds.
                ObservationSubscriptionKey osk = new ObservationSubscriptionKey(oss.ObservationSourceUID);
                if (m_ObservationsSubscribedTo.ContainsKey(osk))
                {
                    List<ObservationSubscriptionSourceAndItsDelegate> lo = m_ObservationsSubscribedTo[osk];
                    if (lo != null && lo.Count > 0)
                    {
                        ObservationSubscriptionSourceAndItsDelegate osad = null;
                        foreach (ObservationSubscriptionSourceAndItsDelegate o in lo)
                        {
                            if (o.ObservationSubscriptionSource == oss)
                            {
                                osad = o;
                                break;
                            }
                        }
                        if (osad != null && osad.IsValid())
                        {
                            osad.ObservationDataEvent -= del;
                            // Removing a delegate's last handler with -= leaves null, which is the
                            // usual way this condition becomes true.
                            if (osad.ObservationDataEvent == null || osad.ObservationDataEvent.GetInvocationList().Count() == 0)
                            {
                                // List.Remove matches through Equals, which compares only the
                                // subscription source.
                                m_ObservationsSubscribedTo[osk].Remove(osad);
                                if (m_ObservationsSubscribedTo[osk].Count == 0)
                                    m_ObservationsSubscribedTo.Remove(osk);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The matching entries are copied under m_Lock and called after it is released. Every
        /// entry whose subtype matches receives the value, timestamped with the current UTC time
        /// rather than the telegram time.
        /// </summary>
        public void FireObservation(Ixmebex.HubHelper.TelegramUid Telegram, EObservationSubType valueType, double dValue)
        {
            if(m_ObservationsSubscribedTo!=null)
            {
                // Subscriptions are found by a source UID built from the telegram type, so the
                // UIDs subscribers pass must compare equal to this one.
                ObservationSubscriptionKey osk = new ObservationSubscriptionKey(new ReferenceFrameUID(Telegram.m_TgType));
                List<ObservationSubscriptionSourceAndItsDelegate> lo = null;
                lock (m_Lock)
                {
                    if(m_ObservationsSubscribedTo.ContainsKey(osk))
                        lo = m_ObservationsSubscribedTo[osk].FindAll(o => o.ObservationSubscriptionSource.ObservationSubType == valueType);
                }
                if(lo!=null && lo.Count>0)
                {
                    foreach(ObservationSubscriptionSourceAndItsDelegate osad in lo)
                    {
                        if(osad!=null && osad.IsValid())
                        {
                            try
                            {
                                Ixmebex.Helpers.PTPDateTime pt = new Ixmebex.Helpers.PTPDateTime(DateTime.UtcNow);
                                ObservationDataEventArgs od = new ObservationDataEventArgs(osad.ObservationSubscriptionSource, pt, dValue);
                                // An exception from a handler is logged per entry, so the
                                // remaining entries still receive the value; within one multicast
                                // delegate, handlers after the one that throws are not called.
                                osad.ObservationDataEvent(this, od);
                            }
                            catch (Exception e)
                            {
                                vwMain.LogMsg(e.ToString());
                            }
                        }
                    }
                }
            }
        }
        public void SubscribeTo_PositioningTreeUpdate(PositioningTreeChangedDelegate del)
        {
            m_PositioningTreeChangedEvent += del;
        }

        public void UnSubscribeTo_PositioningTreeUpdate(PositioningTreeChangedDelegate del)
        {
            m_PositioningTreeChangedEvent -= del;
        }

        protected void FirePositioningChanged()
        {
            if (m_PositioningTreeChangedEvent != null)
                m_PositioningTreeChangedEvent(this, null);
        }

    }
    /// <summary>
    /// Dictionary key for subscriptions. The base type and subtype are fixed, and Equals and
    /// GetHashCode ignore them, so keys compare only by source UID and with-respect-to UID. The
    /// hash XORs the two UID hashes, and a missing UID contributes nothing.
    /// </summary>
    class ObservationSubscriptionKey : ObservationSubscriptionSource
    {
        public ObservationSubscriptionKey(ReferenceFrameUID sourceUID, ReferenceFrameUID withRespectToUID)
            : base(sourceUID, EObservationType.ePosition, EObservationSubType.eEasting, withRespectToUID)
        {
        }
        public ObservationSubscriptionKey(ReferenceFrameUID sourceUID)
            : base(sourceUID, EObservationType.ePosition, EObservationSubType.eEasting, null)
        {
        }

        public override bool Equals(object obj)
        {
            bool bEquals = false;
            if (obj != null && obj is ObservationSubscriptionKey)
            {
                ObservationSubscriptionKey osk = obj as ObservationSubscriptionKey;
                bEquals = ObservationSourceUID == osk.ObservationSourceUID && WithRespectToUID == osk.WithRespectToUID;
            }
            return bEquals;
        }
        public override int GetHashCode()
        {
            int nRet = 0;
            if (ObservationSourceUID != null)
                nRet = ObservationSourceUID.GetHashCode();
            if (WithRespectToUID != null)
                nRet ^= WithRespectToUID.GetHashCode();
            return nRet;
        }
    }

    /// <summary>
    /// Pairs a subscription source with the multicast delegate that receives its values. IsValid
    /// requires both to be set. Equals compares only the source, which decides which entry
    /// List.Remove takes out.
    /// </summary>
    class ObservationSubscriptionSourceAndItsDelegate
    {
        public ObservationSubscriptionSource ObservationSubscriptionSource { get; set; }
        public ObservationDataDelegate ObservationDataEvent;

        public ObservationSubscriptionSourceAndItsDelegate()
        {
            this.ObservationSubscriptionSource = null;
            ObservationDataEvent = null;
        }

        public bool IsValid()
        {
            if (ObservationSubscriptionSource != null && ObservationDataEvent != null)
                return true;
            return false;
        }


        public override bool Equals(object obj)
        {
            bool bEquals = false;
            if (obj != null && obj is ObservationSubscriptionSourceAndItsDelegate)
            {
                ObservationSubscriptionSourceAndItsDelegate osad = obj as ObservationSubscriptionSourceAndItsDelegate;
                bEquals = (ObservationSubscriptionSource == osad.ObservationSubscriptionSource);
            }
            return bEquals;
        }
        public override int GetHashCode()
        {
            int nRet = 0;
            if (ObservationSubscriptionSource != null)
                nRet = ObservationSubscriptionSource.GetHashCode();
            if (ObservationDataEvent != null)
                nRet ^= ObservationDataEvent.GetHashCode();
            return nRet;
        }

    }
    /// <summary>
    /// Tree node for one telegram. Its UID is a DeviceUID made from the telegram type, and equality
    /// and deep copy carry that type through.
    /// </summary>
    [Serializable]
    public class TelegramNode : ReferenceFrameUIDNode
    {
        public ushort TelegramType { get; set; }

        public TelegramNode()
        {
            TelegramType = 0;
        }

        public TelegramNode(ushort tType)
        {
            TelegramType = tType;
            TreeNodeUID = new DeviceUID(tType);
        }

        public override bool CompletelyEquals(BaseUIDNode node)
        {
            bool bEq = base.CompletelyEquals(node);
            TelegramNode mn = node as TelegramNode;
            // Checked only after the base comparison succeeds.
            if (bEq && TelegramType != mn.TelegramType)
                bEq = false;

            return bEq;
        }

        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            // Creating the node here makes the base copy fill a TelegramNode that keeps
            // TelegramType rather than a plain base node.
            if (newNode == null)
                newNode = new TelegramNode(this.TelegramType);
            base.DeepCopy(ref newNode);
        }
    }
    /// <summary>
    /// Tree node for one lever arm, identified by a VehicleReferenceFrameUID made from its byte
    /// value, which AddTelegram uses to find an existing node.
    /// </summary>
    [Serializable]
    public class LeverArmNode : ReferenceFrameUIDNode
    {
        public byte LeverArm{ get; set; }

        public LeverArmNode()
        {
            LeverArm = 0;
        }

        public LeverArmNode(byte nLeverArm)
        {
            LeverArm = nLeverArm;
            TreeNodeUID = new VehicleReferenceFrameUID(nLeverArm);
        }

        public override bool CompletelyEquals(BaseUIDNode node)
        {
            bool bEq = base.CompletelyEquals(node);
            LeverArmNode ln = node as LeverArmNode;
            if (bEq && LeverArm != ln.LeverArm)
                bEq = false;

            return bEq;
        }

        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            // Same pattern as TelegramNode.DeepCopy, so the copy keeps LeverArm.
            if (newNode == null)
                newNode = new LeverArmNode(this.LeverArm);
            base.DeepCopy(ref newNode);
        }
    }

}
