using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Defines a tree node inside a <see cref="TreeWebObject"/>
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class TreeNode : ITreeNode
    {
        /// <summary>
        /// Assigned through Parent only when empty or cleared; Delete clears it directly.
        /// </summary>
        private ITreeNode _parent; // Current parent of the node

        /// <summary>
        /// Constructs a TreeNode
        /// </summary>
        public TreeNode()
        {
            // Children start empty, drop is allowed and icons are 16 pixels unless changed.
            Values = new List<TreeNode>();
            AllowDrop = true;
            IconSize = 16;
            ClassNames = new List<string>();
        }

        /// <summary>
        /// The Id of the node
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// The displayed caption
        /// </summary>
        [JsonProperty("label")]
        public string Caption { get; set; }

        /// <summary>
        /// The list of children nodes
        /// </summary>
        [JsonProperty("items")] 
        public List<TreeNode> Values { get; set; }

        /// <summary>
        /// The icon file next to the node
        /// </summary>
        [JsonProperty("icon")]
        public string Icon { get; set; }

        /// <summary>
        /// The size of the icon 
        /// </summary>
        [JsonProperty("iconsize")]
        public int IconSize { get; set; }

        /// <summary>
        /// The tooltip displayed below an element
        /// </summary>
        [JsonProperty("tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// The list of classes of the element. 
        /// These classes are used to set properties of the element when it is displayed
        /// (If a class is bold, the caption is displayed in bold)
        /// </summary>
        [JsonProperty("classes")]
	    public List<string> ClassNames { get; set; }

        /// <summary>
        /// The parent node
        /// </summary>
        public ITreeNode Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                // A node that already has a parent cannot be given a different one here; the
                // change is logged and ignored, so MoveTo must detach first.
                if (_parent == value) return;
                if (_parent != null && value != null)
                {
                    Log.WriteError("Reparenting a treenode node must be done with ITreeNode.MoveTo()");
                    return;
                }
                _parent = value;
            }
        }

        /// <summary>
        /// Returns the index of the element inside its parent element
        /// </summary>
        public int GetIndex()
        {
            // Throws if the node has no parent, for example on the root.
            return ((TreeNode)Parent).Values.IndexOf(this);
        }

        /// <summary>
        /// The list of node children
        /// </summary>
        public IEnumerable<ITreeNode> Children
        {
            get { return Values; }
        }

        /// <summary>
        /// Returns all the children of a node
        /// </summary>
        public IEnumerable<ITreeNode> AllChildren()
        {
            // Depth-first walk with an explicit stack; the node itself is pushed first and removed
            // from the result at the end.
            var result = new List<ITreeNode>();
            var stack = new Stack<ITreeNode>();
            stack.Push(this);
            while (stack.Any())
            {
                var next = stack.Pop();
                result.Add(next);
                foreach (ITreeNode child in next.Children)
                    stack.Push(child);
            }
            result.Remove(this);
            return result;
        }

        /// <summary>
        /// Adds a child node at the end of the children
        /// </summary>
        public void AddChild(ITreeNode node)
        {
            // Node is stored as TreeNode; a different ITreeNode implementation would be added as
            // null while still getting this node as parent.
            Values.Add(node as TreeNode);
            node.Parent = this;
        }

        /// <summary>
        /// Adds a child node at a specific position in the children list
        /// </summary>
        public void AppendChild(int position, ITreeNode node)
        {
            Values.Insert(position, (TreeNode)node);
            node.Parent = this;
        }

        /// <summary>
        /// Deletes the node
        /// </summary>
        public void Delete()
        {
            // Throws if the node has no parent; the tree component is refreshed after every
            // delete.
            _parent.RemoveChild(this);
            _parent = null;
            if (TreeComponent.SelectedNode == this)
            {
                TreeComponent.Select(null);
            }
            TreeComponent.Refresh();
        }

        /// <summary>
        /// Removes a child
        /// </summary>
        public void RemoveChild(ITreeNode node)
        {
            Values.Remove((TreeNode)node);
        }

        /// <summary>
        /// Allow dropping children under this node
        /// </summary>
        public bool AllowDrop { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Moves a node before to a drop node
        /// </summary>
        public void MoveTo(ITreeNode dropNode, DropPosition position)
        {
            // Both indexes are taken before the node is removed, so they refer to positions with
            // this node still in the list.
            var pos = GetIndex();
            var dropIndex = ((TreeNode)dropNode).GetIndex();

            ITreeNode nP = null;
            switch (position)
            {
                case DropPosition.Before:
                    nP = dropNode.Parent;
                    // Moving down within the same parent, removing this node shifts the drop node
                    // back by one. Example: node at 1, drop node at 3, target 3 becomes 2.
                    if (Parent == nP && dropIndex > pos)
                        dropIndex--;
                    break;

                case DropPosition.After:
                    nP = dropNode.Parent;
                    // Below means one past the drop node; when moving down within the same parent,
                    // removing this node shifts later items by one. Example: node at 1, drop node
                    // at 3, target 4 becomes 3.
                    dropIndex++;
                    if (Parent == nP && dropIndex > pos)
                        dropIndex--;
                    break;
               
                case DropPosition.Inside:
                    // Dropping a node onto itself does nothing.
                    if (Id == dropNode.Id)
                        return;
                    nP = dropNode;
                    // Dropping onto the current parent keeps the node at its position; otherwise
                    // it goes to the end of the drop node's children.
                    if (nP == Parent)
                        dropIndex = pos;
                    else
                        dropIndex = ((TreeNode)dropNode).Values.Count;
                    break;
            }

            // Occurs when the drop node has no parent, or for an unhandled drop position.
            if (nP == null)
            {
                throw new ArgumentNullException("newParent");
            }

            if (TreeComponent != nP.TreeComponent)
            {
                throw new ArgumentException(
                    "dragItem and dropItem must belong to the same model.", "dropItem");
            }
            // Delete clears the parent so the Parent setter accepts the new one; AppendChild then
            // inserts at the adjusted index.
            Delete();
            Parent = nP;
            Parent.AppendChild(dropIndex, this);
        }

        /// <summary>
        /// Property which holds the <see cref="TreeComponent"/>.
        /// </summary>
        public ITreeComponent TreeComponent { get; set; }
    }
}
