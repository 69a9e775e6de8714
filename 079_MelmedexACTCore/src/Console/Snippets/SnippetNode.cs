/*
 * Keeps the console's snippets as a tree of folders and snippets. A node joins the end of its
 * parent when it is built, and SnippetFolder's internal Add and Remove keep a folder's list and
 * each child's Parent in step. MoveTo rearranges the tree with a Delete and then an Add.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;
using Newtonsoft.Json;

namespace Melmedex.ACT.Console.Snippets
{
    public enum SnippetType
    {
        Snippet,
        Folder
    }

    /// <summary>
    /// A snippet or a folder of snippets of the console.
    /// </summary>
    public abstract class SnippetNode
    {
        protected SnippetNode(string label, SnippetFolder parent, SnippetModel model)
        {
            Label = label;
            Model = model;
            if (parent != null)
                parent.Add(this, parent.Children.Count);
        }

        public string Label { get; set; }

        public abstract SnippetType Type { get; }

        /// <summary>
        /// JsonIgnore keeps Newtonsoft.Json from following links back up the tree, which would lead
        /// from a folder to its child and back again.
        /// </summary>
        [JsonIgnore]
        public SnippetFolder Parent { get; internal set; }

        [JsonIgnore]
        public SnippetModel Model { get; private set; }

        /// <summary>
        /// Takes the node out of its folder.
        /// </summary>
        public void Delete()
        {
            if (Parent != null)
                Parent.Remove(this);
        }

        /// <summary>
        /// Moves the node before or after <paramref name="target"/>, or into it when it is a folder.
        /// </summary>
        public void MoveTo(SnippetNode target, DropPosition position)
        {
            // IsAncestorOf(target) is true when target lies somewhere inside this folder; moving
            // there would make the folder its own descendant.
            if (target == null || target == this || IsAncestorOf(target))
                return;
            var folder = target as SnippetFolder;
            if (position == DropPosition.Inside && folder != null)
            {
                Delete();
                folder.Add(this, folder.Children.Count);
                return;
            }
            // For Before or After, the node lands in target's folder, and a target with no parent,
            // such as the root, leaves the tree unchanged. Inside on a snippet also reaches this
            // point and acts as Before.
            SnippetFolder targetParent = target.Parent;
            if (targetParent == null)
                return;
            // Deleting before reading the index keeps the index right when both nodes share a
            // folder. With [A, B, C], moving A after C removes A to give [B, C]; C is then at
            // index 1, and A is inserted at 2, giving [B, C, A].
            Delete();
            int index = targetParent.Children.IndexOf(target);
            targetParent.Add(this, position == DropPosition.After ? index + 1 : index);
        }

        private bool IsAncestorOf(SnippetNode node)
        {
            for (SnippetFolder folder = node.Parent; folder != null; folder = folder.Parent)
            {
                if (folder == this)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A piece of code kept to be run again in the console.
    /// </summary>
    public class Snippet : SnippetNode
    {
        public Snippet(string label, string value, SnippetFolder parent, SnippetModel model)
            : base(label, parent, model)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override SnippetType Type
        {
            get { return SnippetType.Snippet; }
        }
    }

    public class SnippetFolder : SnippetNode
    {
        private readonly List<SnippetNode> _children = new List<SnippetNode>();

        public SnippetFolder(string label, SnippetFolder parent, SnippetModel model)
            : base(label, parent, model)
        {
        }

        public override SnippetType Type
        {
            get { return SnippetType.Folder; }
        }

        public IList<SnippetNode> Children
        {
            get { return _children.AsReadOnly(); }
        }

        /// <summary>
        /// The nodes of the folder and of its folders, depth first.
        /// </summary>
        public IEnumerable<SnippetNode> AllChildren()
        {
            // Each folder is yielded before its contents: for [F[a, b], c] the order is F, a, b,
            // c.
            foreach (SnippetNode child in _children)
            {
                yield return child;
                var folder = child as SnippetFolder;
                if (folder != null)
                    foreach (SnippetNode grandChild in folder.AllChildren())
                        yield return grandChild;
            }
        }

        public SnippetFolder AddFolder(string label)
        {
            return new SnippetFolder(label, this, Model);
        }

        public Snippet AddSnippet(string label, string value)
        {
            return new Snippet(label, value, this, Model);
        }

        internal void Add(SnippetNode node, int index)
        {
            // The index is clamped into 0..Count, so -1 inserts first and any index past the end
            // appends. Add does not take the node out of an earlier folder, which is why MoveTo
            // calls Delete first.
            _children.Insert(System.Math.Max(0, System.Math.Min(index, _children.Count)), node);
            node.Parent = this;
        }

        internal void Remove(SnippetNode node)
        {
            _children.Remove(node);
            node.Parent = null;
        }
    }
}
