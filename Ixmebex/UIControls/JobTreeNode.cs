/*
 * A tree-view node paired with a BaseUIDNode that can recursively check whether its label, paired
 * node and whole child subtree match a given BaseUIDNode tree.
 */
using System;
using System.Windows.Forms;
using Ixmebex.UID;

namespace Ixmebex.UIControls
{
    public class JobTreeNode : TreeNode
    {
        public JobTreeNode()
        {
            BaseUIDNode = null;
        }

        public BaseUIDNode BaseUIDNode { get; set; }
        /// <summary>
        /// Setting writes one string to Text, Name and ToolTipText; reading returns Text.
        /// </summary>
        public string Label
        {
            set
            {
                Text = value;
                Name = value;
                ToolTipText = value;
            }
            get
            {
                return (Text);
            }
        }
        public bool CompletelyEquals(BaseUIDNode node)
        {
            bool res = true;

            if ( this.Label != node.Name || !(this.BaseUIDNode.CompletelyEquals(node))) return (false);

            int nChildren = this.Nodes.Count;
            if (nChildren != node.ChildUIDNodes.Count) return (false);

            // Children are compared pairwise by index, so the same children in a different order
            // do not match.
            for (int i = 0; i < nChildren; i++)
            {
                JobTreeNode child = this.Nodes[i] as JobTreeNode;
                BaseUIDNode childUIDNode = node.ChildUIDNodes[i];
                if (!child.CompletelyEquals(childUIDNode))
                {
                    res = false;
                    break;
                }
            }
            return (res);
        }
    }
}
