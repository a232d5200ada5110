// BaseUIDTree.cs

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixmebex.UID
{
    /// <summary>
    /// A simple tree of nodes which is in charge of the 
    /// addition, removal, searching etc of the this tree
    /// </summary>
    
	[Serializable]
	public class BaseUIDTree
	{
		// Node that is the very top of the tree
		private BaseUIDNode m_RootNode = null;
		
		// Collection of nodes that haven't been added to the tree yet
		private List<BaseUIDNode> m_Orphans = new List<BaseUIDNode>();
		
		// If true then rebuild the tree as nodes are added
		private bool m_bBuildTreeAsNodesAreAdded = true;

        #region Properties

        public BaseUIDNode Root
        {
            get { return m_RootNode; }
            set { m_RootNode = value; }
        }

        public List<BaseUIDNode> Orphans
        {
            get { return m_Orphans; }
            set { m_Orphans = value; }
        }

        public bool BuildTreeAsNodesAreAdded
        {
            get { return m_bBuildTreeAsNodesAreAdded; }
            set { m_bBuildTreeAsNodesAreAdded = value; }
        }

        #endregion

        #region Public methods
        
        /// <summary>
        /// Construct a node tree from a list of nodes that have no children
        /// </summary>
        public void BuildTree()
        {
			// Examine all orphans
			for (int i = m_Orphans.Count; i > 0 && m_Orphans.Count > 0; i--)
			{
				// Each outer pass attaches at most one orphan, because the inner loop breaks as
				// soon as a parent is found, and the removal inside the foreach would otherwise
				// invalidate the enumerator. The pass count starts at the orphan count, so a chain
				// of N orphans needs up to N passes.
				bool bFoundParent = false;
				
				// Check all nodes 
				foreach (BaseUIDNode node in m_Orphans)
				{
					// Does this node have no parent?
					if (node.ParentTreeNodeUID == null)
					{
						// Add the FIRST node which has a null parent to the root
						if (Root == null)
							Root = node;				
						else
							throw new Exception("BaseUIDTree.BuildTree() : More than one root node added (parent == null)");
						
						bFoundParent = true;
						// Removing from m_Orphans while enumerating it is only survivable because
						// bFoundParent is true here and the loop breaks straight after.
						m_Orphans.Remove(node);
					}
					// Does this node belong to the root node?
					else if (Root != null && node.ParentTreeNodeUID == Root.TreeNodeUID)
					{
						bFoundParent = AttachChildToParent(node, Root);
						// AttachChildToParent either returns true or throws on a duplicate, so
						// reaching this removal always leads to the break below.
						m_Orphans.Remove(node);
					}
					// Try and locate the parent node under the root node
					else
					{
						if (Root != null)
						{
							// The root itself is excluded from this search; the branch above
							// already handled children of the root.
							BaseUIDNode parentNode = FindNodeByTreeUID(Root.ChildUIDNodes, node.ParentTreeNodeUID);
							if (parentNode != null)
							{
								bFoundParent = AttachChildToParent(node, parentNode);
								m_Orphans.Remove(node);
							}
						}
					}
					
					// Orphans whose parent is not yet in the tree stay in m_Orphans and are
					// retried on the next outer pass or the next BuildTree call.
					if (bFoundParent)
						break;
				}
			}
        }
        
        /// <summary>
        /// The users will supply their on BaseUIDTree types 
        /// which inherit from this class but they will have 
        /// member variables which contain classes which have 
        /// be copied as intances in the destination tree.
        /// </summary>
        public virtual void DeepCopy(ref BaseUIDTree newTree)
        {
            if (newTree == null)
                newTree = new BaseUIDTree();

            // An empty tree gives an empty copy; the orphans and the build setting are copied too.
            if (this.Root != null)
                this.Root.DeepCopy(ref newTree.m_RootNode);

            foreach (BaseUIDNode orphan in m_Orphans)
            {
                BaseUIDNode newOrphan = null;
                orphan.DeepCopy(ref newOrphan);
                newTree.m_Orphans.Add(newOrphan);
            }
            newTree.m_bBuildTreeAsNodesAreAdded = m_bBuildTreeAsNodesAreAdded;
        }

		/// <summary>
		/// Sort the nodes by name
		/// </summary>
		public void Sort()
		{
            Sort(new DefaultBaseUIDNodeSorter());
		}

        /// <summary>
        /// Sort the nodes using a custom comparer
        /// </summary>
        /// <param name="comparer"></param>
        public void Sort(IComparer<BaseUIDNode> comparer)
        {
            if (Root != null)
            {
                Sort(Root.ChildUIDNodes, comparer);
            }   
        }

        public void Sort(List<BaseUIDNode> nodeCollection, IComparer<BaseUIDNode> comparer)
        {
            // Sorting is applied to each sibling list in turn and recursively, so nodes never move
            // to a different parent. The root node itself is not part of any list and stays in
            // place.
            nodeCollection.Sort(comparer);
			
			foreach (BaseUIDNode node in nodeCollection)
				Sort(node.ChildUIDNodes, comparer);            
        }
        
        /// <summary>
        /// Clear all nodes
        /// </summary>
        public void Clear()
        {
			m_Orphans.Clear();
			Root = null;
        }
        
        /// <summary>
        /// Add a node specifying the node's parent or add a node to the Root in the special case 
        /// where parentTreeNodeUID is null, if this is the second time this function is called with 
        /// parentTreeNodeUID == null then an exception will be raised
        /// </summary>
        public BaseUIDNode AddNode(Type nodeType, BaseUID treeNodeUID, BaseUID parentTreeNodeUID, string name)
        {
            // BaseUID is compared with ==, so equality follows whatever operator BaseUID defines,
            // or reference equality if none is defined.
            if (treeNodeUID == parentTreeNodeUID)
                throw new Exception("UIDTree.AddNode() : Parent uid is same as node uid");

            // The uniqueness check covers the orphans and every node in the tree, the root included.
            if (UIDExists(treeNodeUID))
                throw new Exception("UIDTree.AddNode() : node already exists with that uid");

            bool bCorrectInheritance = typeof(BaseUIDNode).IsAssignableFrom(nodeType);

            if (bCorrectInheritance == false)
                throw new Exception("UIDTree.AddNode() : nodeType provided is not inherited from BaseUIDNode");
            
			// nodeType must have a public parameterless constructor, or Activator.CreateInstance
			// throws.
			BaseUIDNode newNode = Activator.CreateInstance(nodeType) as BaseUIDNode;
			newNode.TreeNodeUID = treeNodeUID;
			newNode.ParentTreeNodeUID = parentTreeNodeUID;
			newNode.Name = name;
			// The new node always starts as an orphan and only joins the tree once BuildTree finds
			// its parent.
			m_Orphans.Add(newNode);
            
            // When BuildTreeAsNodesAreAdded is false, the caller must call BuildTree after adding
            // nodes, or the new nodes stay orphans.
            if (m_bBuildTreeAsNodesAreAdded)
                BuildTree();

			return newNode;
        }
        
        /// <summary>
        /// Attach a child node to a specified parent node
        /// </summary>
        public bool AttachChildToParent(BaseUIDNode childNode, BaseUIDNode parentNode)
        {
            bool bSuccess = false;
            
            if (parentNode != null)
            {
                BaseUIDNode nodeExists = parentNode.ChildUIDNodes.Find(
                delegate(BaseUIDNode child)
                {
                    return child.TreeNodeUID == childNode.TreeNodeUID;
                }
                );
                
                // Only attach the child if the parent doesn't hold it already
                if (nodeExists == null)
                {
                    parentNode.ChildUIDNodes.Add(childNode);
                    // The child's parent uid is overwritten so that it always matches the parent
                    // it was attached to.
                    childNode.ParentTreeNodeUID = parentNode.TreeNodeUID;
                    bSuccess = true;
                }
                else
                {
                    throw new Exception("BaseUIDTree.AttachChildToParent() : Child already exists on parent");
                }
            }
            else // Parent is null
            {
                // Attaching to a null parent makes the child the root.
                if (Root == null)
                {
                    Root = childNode;
                    childNode.ParentTreeNodeUID = null;
                    bSuccess = true;
                }
                else
                    throw new Exception("BaseUIDTree.AttachChildToParent() : Can not have more than one root node (parent == null)");
            }
            
            return bSuccess;
        }
        
        /// <summary>
        /// Remove a node from wherever it's located
        /// </summary>
        public bool RemoveNode(BaseUID treeNodeUID)
        {
            bool bSuccess = false;
            
            BaseUIDNode node = FindNodeByTreeUID(treeNodeUID);
            if (node != null)
            {
                // Remove root 
                if (node.ParentTreeNodeUID == null)
                {
                    // A node with a null parent uid is only removed if it is the current root.
                    // Dropping the root discards the whole tree below it.
                    if (node == Root)
                    {
                        Root = null;
                        bSuccess = true;
                    }
                }
                else
                {
                    BaseUIDNode parentNode = FindNodeByTreeUID(node.ParentTreeNodeUID);
                    if (parentNode != null)
                    {
                        // The child is removed from its parent's list only. Its subtree goes with
                        // it and is not moved to m_Orphans.
                        parentNode.ChildUIDNodes.RemoveAll(
                        delegate(BaseUIDNode child)
                        {
                            return child.TreeNodeUID == treeNodeUID;
                        }
                        );
                        
                        bSuccess = true;
                    }
                }
            }
            
            if (bSuccess == false)
            {
                // Try again in the orphan collection
                if (m_Orphans.RemoveAll(
                delegate(BaseUIDNode child)
                {
                    return child.TreeNodeUID == treeNodeUID;
                }
                ) > 0)
                {
                    bSuccess = true;
                }
            }
            
            return bSuccess;
        }
        
        /// <summary>
        /// Try to find a node within the root node tree
        /// </summary>
        public BaseUIDNode FindNodeByTreeUID(BaseUID treeNodeUID)
        {
            BaseUIDNode result = null;
            
            if (Root != null)
            {
                if (Root.TreeNodeUID == treeNodeUID)
                {
                    result = Root;
                }
                else
                {
                    result = FindNodeByTreeUID(Root.ChildUIDNodes, treeNodeUID);
                }
            }
            
            return result;
        }

        /// <summary>
        /// Search for nodes in a collection which have the specified Tree Node UID.
        /// 
        /// NB. There should never be two nodes with the same Tree Node UID
        /// </summary>
        public BaseUIDNode FindNodeByTreeUID(List<BaseUIDNode> nodeCollection, BaseUID treeNodeUID)
        {
            BaseUIDNode result = null;
            
            // A null uid always yields null, so a search for a null parent uid never matches a
            // node.
            if (treeNodeUID != null)
            {
                BaseUIDNode nextNode;
                foreach (BaseUIDNode node in nodeCollection)
                {
                    // The search is depth-first, checking each node before its children, and stops
                    // at the first match.
                    if (node.TreeNodeUID == treeNodeUID)
                    {
                        result = node;
                        break;
                    }

                    nextNode = FindNodeByTreeUID(node.ChildUIDNodes, treeNodeUID);
                    if (nextNode != null)
                    {
                        result = nextNode;
                        break;
                    }
                }
            }
            
            return result;
        }
        
        /// <summary>
        /// Search the entire tree hierarchy for a node with a specified node name
        /// Returns a list of nodes which match this name, if no nodes are found then the list will be 'empty'
        /// </summary>
        public List<BaseUIDNode> FindNodesByName(string name)
        {
            List<BaseUIDNode> foundNodes = new List<BaseUIDNode>();
            
            if (Root != null)
            {
                if (Root.Name == name)
                {
                    foundNodes.Add(Root);
                }
				
                List<BaseUIDNode> nextFoundNodes = FindNodesByName(Root.ChildUIDNodes, name);
                foundNodes.AddRange(nextFoundNodes);
            }
            
            return foundNodes;
        }
		
        /// <summary>
        /// Search the specified node collection for a node with a specified node name
        /// Returns a list of nodes which match this name, if no nodes are found then the list will be 'empty'
        /// </summary>
        public List<BaseUIDNode> FindNodesByName(List<BaseUIDNode> nodeCollection, string name)
        {
            List<BaseUIDNode> foundNodes = new List<BaseUIDNode>();
            
            foreach (BaseUIDNode node in nodeCollection)
            {
                // Children are searched whether or not their parent matches. In FindNodesByType and
                // FindNodesByTreeUIDType the children of a matching node are not searched.
                if (node.Name == name)
                {
                    foundNodes.Add(node);
                }

                List<BaseUIDNode> nextFoundNodes = FindNodesByName(node.ChildUIDNodes, name);
                foundNodes.AddRange(nextFoundNodes);
            }
            
            return foundNodes;
        }

        /// <summary>
        /// Search the entire tree hierarchy for nodes with a specified node type
        /// Returns a list of nodes which match this type, if no nodes are found then the list will be 'empty'
        /// </summary>
        public List<BaseUIDNode> FindNodesByType(Type type)
        {
            List<BaseUIDNode> foundNodes = new List<BaseUIDNode>();
            
            if (Root != null)
            {
                if (Root.GetType() == type)
                {
                    foundNodes.Add(Root);
                }
				
                List<BaseUIDNode> nextFoundNodes = FindNodesByType(Root.ChildUIDNodes, type);
                foundNodes.AddRange(nextFoundNodes);
            }
            
            return foundNodes;
        }
		
        /// <summary>
        /// Search within the specified node collection for nodes that are of a specified node type.
        /// Returns a list of nodes which match this type, if no nodes are found then the list will be 'empty'
        /// </summary>
        public List<BaseUIDNode> FindNodesByType(List<BaseUIDNode> nodeCollection, Type type)
        {
            List<BaseUIDNode> foundNodes = new List<BaseUIDNode>();
            
            foreach (BaseUIDNode node in nodeCollection)
            {
                // Only the exact runtime type matches; derived types are not matched.
                if (node.GetType() == type)
                {
                    foundNodes.Add(node);
                }
                else
                {
                    List<BaseUIDNode> nextFoundNodes = FindNodesByType(node.ChildUIDNodes, type);
                    foundNodes.AddRange(nextFoundNodes);
                }
            }
            
            return foundNodes;
        }

        /// <summary>
        /// Search the entire tree hierarchy for nodes which uses a certain TreeNodeUID type
        /// </summary>
        public List<BaseUIDNode> FindNodesByTreeUIDType(Type type)
        {
            List<BaseUIDNode> foundNodes = new List<BaseUIDNode>();
            
            if (Root != null)
            {
                // The root's TreeNodeUID must not be null, or GetType throws.
                if (Root.TreeNodeUID.GetType() == type)
                {
                    foundNodes.Add(Root);
                }
				
                List<BaseUIDNode> nextFoundNodes = FindNodesByTreeUIDType(Root.ChildUIDNodes, type);
                foundNodes.AddRange(nextFoundNodes);
            }
            
            return foundNodes;
        }
		
        /// <summary>
        /// Search the entire tree hierarchy for nodes which uses the specified TreeNodeUID's
        /// </summary>
        public List<BaseUIDNode> FindNodesByTreeUIDType(List<BaseUIDNode> nodeCollection, Type type)
        {
            List<BaseUIDNode> foundNodes = new List<BaseUIDNode>();
            
            foreach (BaseUIDNode node in nodeCollection)
            {
                if (node.TreeNodeUID.GetType() == type)
                {
                    foundNodes.Add(node);
                }
                else
                {
                    List<BaseUIDNode> nextFoundNodes = FindNodesByTreeUIDType(node.ChildUIDNodes, type);
                    foundNodes.AddRange(nextFoundNodes);
                }
            }
            
            return foundNodes;
        }
        
        private bool UIDExists(BaseUID treeNodeUID)
        {
            bool bExistsAsOrphan = m_Orphans.Exists(delegate(BaseUIDNode node) { return node.TreeNodeUID == treeNodeUID; });
            
            bool bExistsInTree = false;
            
            if (Root != null)
            {
                BaseUIDNode nextNode = FindNodeByTreeUID(treeNodeUID);
                if (nextNode != null)
                {
                    bExistsInTree = true;
                }
            }
            
            return (bExistsInTree || bExistsAsOrphan);
        }

        /// <summary>
        /// Sets the cloak state for a single node
        /// </summary>
        public void SetCloakState(BaseUIDNode node, bool state, bool recursive)
        {
            // With recursive false, only this node changes and its descendants keep their own
            // cloak state.
            node.Cloaked = state;
            if (recursive == true)
                SetCloakState(node.ChildUIDNodes, state);
        }

        /// <summary>
        /// Sets the cloaked state for ALL nodes in a collection
        /// </summary>
        public void SetCloakState(List<BaseUIDNode> nodeCollection, bool state)
        {
            foreach (BaseUIDNode nextNode in nodeCollection)
            {
                nextNode.Cloaked = state;
                SetCloakState(nextNode.ChildUIDNodes, state);
            }
        }

        /// <summary>
        /// UIDs aren't persisted so when a tree is reconstructed 
        /// the tree node expanded states are copied back out to the 
        /// new tree.
        /// </summary>
        public void CopyOutExistingTreeNodeExpandStates(BaseUIDTree destinationTree)
        {
            if (destinationTree != null)
            {
                // Both trees must have a non-null Root. This tree is the source and
                // destinationTree receives the states.
                destinationTree.Root.Expanded = this.Root.Expanded;
                CopyOutExistingTreeNodeExpandStates(destinationTree.Root.ChildUIDNodes);
            }
        }

        /// <summary>
        /// UIDs aren't persisted so when a tree is reconstructed 
        /// the tree node expanded states are copied back out to the 
        /// new tree.
        /// </summary>
        public void CopyOutExistingTreeNodeExpandStates(List<BaseUIDNode> destinationChildUIDNodeCollection)
        {
            foreach (BaseUIDNode destinationChildNode in destinationChildUIDNodeCollection)
            {
                // Each destination node is looked up by uid across the whole source tree, so
                // matching works regardless of position.
                BaseUIDNode sourceChildNode = this.FindNodeByTreeUID(destinationChildNode.TreeNodeUID);
                if (sourceChildNode != null)
                {
                    destinationChildNode.Expanded = sourceChildNode.Expanded;
                }

                this.CopyOutExistingTreeNodeExpandStates(destinationChildNode.ChildUIDNodes);
            }
        }

        public void MergeSubTree(BaseUIDTree subTree)
        {
            if (this.Root == null)
            {
                this.Root = subTree.Root;
            }
            else
            {
                // The expanded states are copied into subTree before its nodes replace this tree's
                // nodes, so the user's expand state is kept.
                this.CopyOutExistingTreeNodeExpandStates(subTree);

                BaseUIDNode origChild;
                // Only the direct children of subTree's root are merged. The subTree root node
                // itself is not merged into this tree.
                foreach (BaseUIDNode child in subTree.Root.ChildUIDNodes)
                {
                    origChild = this.FindNodeByTreeUID(child.TreeNodeUID);
                    if (origChild != null)
                    {
                        // If origChild is this tree's root, origParent is null and the line below
                        // throws.
                        BaseUIDNode origParent = this.FindNodeByTreeUID(origChild.ParentTreeNodeUID);

                        // The replacement is inserted at the old node's index so that sibling
                        // order does not change.
                        int index = origParent.ChildUIDNodes.IndexOf(origChild);
                        
                        origParent.ChildUIDNodes.Remove(origChild);
                        origParent.ChildUIDNodes.Insert(index, child);

                        // The replacement node takes the parent uid of the position it now fills.
                        child.ParentTreeNodeUID = origParent.TreeNodeUID;
                    }
                    else
                    {
                        // Root is non-null in this branch, so the else path is not reached here.
                        if (this.Root != null)
                            this.Root.ChildUIDNodes.Add(child);
                        else
                            this.Root = subTree.Root;
                    }
                }
            }
        }

        #endregion

        #region Default UID tree sorter class

        private class DefaultBaseUIDNodeSorter : IComparer<BaseUIDNode>
		{
			public int Compare(BaseUIDNode nx, BaseUIDNode ny)
			{
				// Names are compared with string.Compare, which is culture-sensitive and
				// case-sensitive.
				return string.Compare(nx.Name, ny.Name);
			}
		}

        #endregion
    }
}
