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
        /// Setting the label also sets Name and ToolTipText, so Nodes lookups by key find this node
        /// by its label.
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

            // Fails on label or linked-node mismatch before looking at children. A null node or a
            // null BaseUIDNode throws here rather than returning false.
            if ( this.Label != node.Name || !(this.BaseUIDNode.CompletelyEquals(node))) return (false);

            int n_children = this.Nodes.Count;
            if (n_children != node.ChildUIDNodes.Count) return (false);

            for (int i = 0; i < n_children; i++)
            {
                // Children are compared by position, so the same nodes in another order do not
                // match. A child that is not a JobTreeNode becomes null and throws.
                JobTreeNode child = this.Nodes[i] as JobTreeNode;
                BaseUIDNode child2 = node.ChildUIDNodes[i];
                if (!child.CompletelyEquals(child2))
                {
                    res = false;
                    break;
                }
            }
            return (res);
        }
    }
}
