/*
 * Shows a list of SourceFile objects as a tree of folder nodes holding file nodes, and raises
 * SourceFileSelected when the user picks a node. SetSourceFile stores the list and rebuilds the
 * tree. It also records each file's node, so that Select can highlight a file in code. Initialize
 * must run before SetSourceFile, because PopulateTree needs the tree component and its selection
 * handler.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Debugger;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.UIPanels.Debugger
{
    [UIComponent(null, false)]
    internal class SourceFileExplorerPanel : PanelComponentRenderer
    {
        // Fields
        private TreeComponentRenderer _treeComponent;
        /// <summary>
        /// The list most recently passed to SetSourceFile.
        /// </summary>
        private IList<SourceFile> _sourceFiles;
        /// <summary>
        /// Maps each file in the current list to its tree node, with equality decided by
        /// SourceFileComparer.
        /// </summary>
        private Dictionary<SourceFile, ITreeNode> _fileTreeNodes;
        /// <summary>
        /// Hidden top node that holds one child per folder.
        /// </summary>
        private ITreeNode _rootNode;

        public event EventHandler<SourceFileSelectedEventArgs> SourceFileSelected;

        public SourceFileExplorerPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component) : 
            base(container, parent, layoutDefinition, definition, component)
        {
            // The comparer decides which SourceFile instances count as the same key, both in
            // Select and when adding nodes.
            _fileTreeNodes = new Dictionary<SourceFile, ITreeNode>(new SourceFileComparer());
        }

        public override void Initialize()
        {
            base.Initialize();
            _treeComponent = GetComponent("Tree") as TreeComponentRenderer;
            // Selection is turned on so that clicks raise ItemSelected, which is routed to
            // OnSourceFileSelected.
            _treeComponent.AllowSelection(true);
            _treeComponent.ToggleClick(true);
            _treeComponent.ItemSelected += OnSourceFileSelected;
            _treeComponent.Title = Melmedex.Core.Locale.Message.Format("Sources");
            _treeComponent.HideRootNode(true);
        }

        public void SetSourceFile(IList<SourceFile> sourceFiles)
        {
            _sourceFiles = sourceFiles;
            PopulateTree();
        }

        /// <summary>
        /// A new hidden root is built on every call, and _fileTreeNodes is cleared so it maps only
        /// the files of the current list.
        /// </summary>
        private void PopulateTree()
        {
            _fileTreeNodes.Clear();
            _rootNode = _treeComponent.CreateTreeNode("Source Files", "");
            _treeComponent.SetTreeRoot(_rootNode);

            // Folder nodes are keyed by the exact FolderName string. Files a/x, b/y, a/z give
            // folder a holding x and z, then folder b holding y, in order of first appearance.
            Dictionary<string, ITreeNode> folderTreeNodes = new Dictionary<string, ITreeNode>();

            foreach (SourceFile sourceFile in _sourceFiles)
            {
                string folder = sourceFile.FolderName;
                ITreeNode directoryNode;
                if (!folderTreeNodes.ContainsKey(folder))
                {
                    directoryNode = _treeComponent.CreateTreeNode(folder, "");
                    directoryNode.Icon = "images/snippet_folder.png";
                    _rootNode.AddChild(directoryNode);
                    folderTreeNodes.Add(folder, directoryNode);
                }
                else
                {
                    directoryNode = folderTreeNodes[folder];
                }

                var fileNode = _treeComponent.CreateTreeNode(sourceFile.Name, "");
                fileNode.Icon = "images/file.gif";
                // The Tag carries the file back to OnSourceFileSelected when this node is picked.
                fileNode.Tag = sourceFile;
                directoryNode.AddChild(fileNode);
                // Dictionary.Add throws if two files in the list are equal under the comparer.
                _fileTreeNodes.Add(sourceFile, fileNode);
            }
        }

        public void Select(SourceFile sourceFile)
        {
            // The indexer throws KeyNotFoundException for a file that is not in the current list.
            _treeComponent.Select(_fileTreeNodes[sourceFile]);
        }

        protected virtual void OnSourceFileSelected(ITreeComponent sender, TreeItemSelectedEventArgs args)
        {
            // A node whose Tag is not a SourceFile yields null here, and the event is still raised
            // with that null.
            SourceFile sourceFile = args.Node.Tag as SourceFile;

            // The handler is only invoked if something has subscribed.
            if (SourceFileSelected != null)
                SourceFileSelected(sender, new SourceFileSelectedEventArgs { SourceFile = sourceFile });
        }
    }

    /// <summary>
    /// Carries the file chosen in the explorer tree.
    /// </summary>
    internal class SourceFileSelectedEventArgs : EventArgs
    {
        public SourceFile SourceFile { get; set; }
    }

    internal class StackFrameSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries a selected stack frame.
        /// </summary>
        public StackFrame StackFrame { get; set; }
    }
}
