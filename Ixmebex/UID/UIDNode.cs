/*
 * Defines the node types of a tree whose nodes are identified by BaseUID values: each node holds
 * its own UID, its parent's UID, a name, two display flags and a list of child nodes. Equals and
 * GetHashCode treat nodes as the same when their TreeNodeUID matches, while CompletelyEquals also
 * compares name, parent UID and flags, and the observation subclasses add their own fields.
 * DeepCopy fills a node the caller passes in, or a new one, and recurses into the children. Each
 * subclass override creates its own type when given null and then defers to the base, which copies
 * the shared fields.
 */
using System;
using System.Collections.Generic;

namespace Ixmebex.UID
{
    [Serializable]
    public class BaseUIDNode
    {
        #region Properties

        public string Name { get; set; }
        public BaseUID TreeNodeUID { get; set; }
        /// <summary>
        /// Held apart from the child list, so adding a node to another node's ChildUIDNodes does
        /// not set this; nothing in this file keeps the two in step.
        /// </summary>
        public BaseUID ParentTreeNodeUID { get; set; }
        /// <summary>
        /// Starts empty from the constructor, and DeepCopy appends to it rather than replacing it.
        /// </summary>
        public List<BaseUIDNode> ChildUIDNodes { get; set; }
        /// <summary>
        /// Cloaked and Expanded are compared by CompletelyEquals but ignored by Equals and the
        /// hash.
        /// </summary>
        public bool Cloaked { get; set; }
        public bool Expanded { get; set; }

        #endregion

        #region Constructor
        public BaseUIDNode()
        {
            TreeNodeUID = null;
            ParentTreeNodeUID = null;
            Name = "";
            ChildUIDNodes = new List<BaseUIDNode>();
            Cloaked = false;
            Expanded = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Compares the two UIDs with BaseUID's == operator, plus name and flags; ChildUIDNodes is
        /// not compared, so nodes with different subtrees can still be completely equal.
        /// </summary>
        public virtual bool CompletelyEquals(BaseUIDNode node)
        {
            if (ReferenceEquals(node, null))
                return false;
            if (ReferenceEquals(node, this))
                return true;

            // every property has the same values?
            if (this.TreeNodeUID == node.TreeNodeUID
                && this.ParentTreeNodeUID == node.ParentTreeNodeUID
                && this.Name == node.Name
                && this.Cloaked == node.Cloaked
                && this.Expanded == node.Expanded
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// newNode is passed by ref so that a null argument can be replaced by a new node the
        /// caller gets back; subclass overrides allocate their own type before calling here, so
        /// this branch creates a plain BaseUIDNode only when no override did.
        /// </summary>
        public virtual void DeepCopy(ref BaseUIDNode newNode)
        {
            if (newNode == null)
            {
                newNode = new BaseUIDNode();
            }

            newNode.Name = this.Name;
            // The UID values are assigned as they are, not passed through any copy method.
            newNode.TreeNodeUID = this.TreeNodeUID;
            newNode.ParentTreeNodeUID = this.ParentTreeNodeUID;
            newNode.Cloaked = this.Cloaked;
            newNode.Expanded = this.Expanded;

            // child nodes
            BaseUIDNode newChildUIDNode = null;
            // Each child runs its own DeepCopy override, so an ObservationUIDNode child comes back
            // as an ObservationUIDNode; a node passed in with existing children keeps them, and
            // these copies follow them.
            foreach (BaseUIDNode childUIDNode in this.ChildUIDNodes)
            {
                // Reset on each pass so the child's DeepCopy sees null and allocates a new node
                // instead of writing into the previous child's copy.
                newChildUIDNode = null;
                childUIDNode.DeepCopy(ref newChildUIDNode);
                newNode.ChildUIDNodes.Add(newChildUIDNode);
            }
        }

        #endregion

        #region Hash and Equality override

        /// <summary>
        /// Identity rests on TreeNodeUID alone: two nodes with different names or flags but the
        /// same UID are equal, and an object that is not a BaseUIDNode never is.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj as BaseUIDNode, null))
                return false;
            if (ReferenceEquals(obj as BaseUIDNode, this))
                return true;

            BaseUIDNode nodeObj = (BaseUIDNode)obj;
            if (nodeObj.TreeNodeUID == this.TreeNodeUID)
                return true;

            return false;
        }

        /// <summary>
        /// Hashes only TreeNodeUID to match Equals; a null UID hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (ReferenceEquals(this.TreeNodeUID, null))
                return 0;
            else
                return this.TreeNodeUID.GetHashCode();
        }

        #endregion
    }

    [Serializable]
    public class ReferenceFrameUIDNode : BaseUIDNode
    {
        #region Methods

        /// <summary>
        /// Adds no type check, so any BaseUIDNode whose base properties match counts as completely
        /// equal, whatever its runtime type.
        /// </summary>
        public override bool CompletelyEquals(BaseUIDNode node)
        {
            return base.CompletelyEquals(node);
        }

        /// <summary>
        /// Creating the subclass first makes base.DeepCopy see a non-null node and fill it, so the
        /// copy keeps the ReferenceFrameUIDNode type.
        /// </summary>
        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            if (newNode == null)
            {
                newNode = new ReferenceFrameUIDNode();
            }

            base.DeepCopy(ref newNode);
        }

        #endregion
    }

    [Serializable]
    public class ObservationUIDNode : BaseUIDNode
    {
        #region Properties

        /// <summary>
        /// Compared by CompletelyEquals and copied by DeepCopy, but not part of Equals or the hash.
        /// </summary>
        public ReferenceFrameUID SourceUID { get; set; }
        public EObservationType ObservationType { get; set; }
        public EObservationSubType ObservationSubType { get; set; }

        #endregion

        #region Constructor

        public ObservationUIDNode()
        {
            SourceUID = null;
            ObservationType = EObservationType.Unknown;
            ObservationSubType = EObservationSubType.Unknown;
        }

        #endregion

        #region Methods

        public override bool CompletelyEquals(BaseUIDNode node)
        {
            bool baseEquals = base.CompletelyEquals(node);

            ObservationUIDNode nodeObsUID = node as ObservationUIDNode;

            // A null node, or one that is not an ObservationUIDNode, gives false even when the
            // base properties match.
            if (baseEquals && nodeObsUID != null)
            {
                if (this.SourceUID == nodeObsUID.SourceUID
                    && this.ObservationType == nodeObsUID.ObservationType
                    && this.ObservationSubType == nodeObsUID.ObservationSubType)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            if (newNode == null)
            {
                newNode = new ObservationUIDNode();
            }

            // If the caller passes a node of another type, the observation fields are skipped and
            // only the base fields and children are copied.
            if (newNode is ObservationUIDNode)
            {
                ObservationUIDNode newObs = newNode as ObservationUIDNode;
                newObs.SourceUID = this.SourceUID;
                newObs.ObservationType = this.ObservationType;
                newObs.ObservationSubType = this.ObservationSubType;
            }

            // Runs after the observation fields so the base copy fills name, UIDs, flags and
            // children into the same object.
            base.DeepCopy(ref newNode);
        }

        #endregion
    }

    [Serializable]
    public class ObservationGroupUIDNode : BaseUIDNode
    {
        #region Properties
        
        public EObservationType ObservationType { get; set; }

        #endregion

        #region Constructor
        
        public ObservationGroupUIDNode()
        {
            ObservationType = EObservationType.Unknown;
        }

        #endregion

        #region Methods

        public override bool CompletelyEquals(BaseUIDNode node)
        {
            bool baseEquals = base.CompletelyEquals(node);

            ObservationGroupUIDNode nodeObsUID = node as ObservationGroupUIDNode;

            // Needs the other node to be an ObservationGroupUIDNode; ObservationType is the only
            // field added to the base comparison.
            if (baseEquals && nodeObsUID != null)
            {
                if (this.ObservationType == nodeObsUID.ObservationType)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            if (newNode == null)
            {
                newNode = new ObservationGroupUIDNode();
            }

            // A node of another type passed in keeps its own fields; only the base part is copied
            // into it.
            if (newNode is ObservationGroupUIDNode)
            {
                ObservationGroupUIDNode newObsGroup = newNode as ObservationGroupUIDNode;
                newObsGroup.ObservationType = this.ObservationType;
            }

            base.DeepCopy(ref newNode);
        }

        #endregion
    }

    [Serializable]
    public class MobilesRootUIDNode : BaseUIDNode
    {
        #region Methods

        /// <summary>
        /// Like the other root types, no field or type check is added beyond the base comparison.
        /// </summary>
        public override bool CompletelyEquals(BaseUIDNode node)
        {
            return base.CompletelyEquals(node);
        }

        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            if (newNode == null)
            {
                newNode = new MobilesRootUIDNode();
            }

            base.DeepCopy(ref newNode);
        }

        #endregion
    }

    [Serializable]
    public class ArraysRootUIDNode : BaseUIDNode
    {
        #region Methods

        public override bool CompletelyEquals(BaseUIDNode node)
        {
            return base.CompletelyEquals(node);
        }

        /// <summary>
        /// Allocating ArraysRootUIDNode when null lets the base copy fill a node of this type.
        /// </summary>
        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            if (newNode == null)
            {
                newNode = new ArraysRootUIDNode();
            }

            base.DeepCopy(ref newNode);
        }

        #endregion
    }

    [Serializable]
    public class TrackerRootUIDNode : BaseUIDNode
    {
        #region Methods

        public override bool CompletelyEquals(BaseUIDNode node)
        {
            return base.CompletelyEquals(node);
        }

        /// <summary>
        /// Same pattern: a null argument becomes a TrackerRootUIDNode before the base copy runs.
        /// </summary>
        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            if (newNode == null)
            {
                newNode = new TrackerRootUIDNode();
            }

            base.DeepCopy(ref newNode);
        }

        #endregion
    }

    [Serializable]
    public class RootUIDNode : BaseUIDNode
    {
        #region Methods

        public override bool CompletelyEquals(BaseUIDNode node)
        {
            return base.CompletelyEquals(node);
        }

        /// <summary>
        /// A null argument becomes a RootUIDNode, and its children are copied recursively by the
        /// base, each keeping its own type.
        /// </summary>
        public override void DeepCopy(ref BaseUIDNode newNode)
        {
            if (newNode == null)
            {
                newNode = new RootUIDNode();
            }

            base.DeepCopy(ref newNode);
        }

        #endregion
    }
}
