/*
 * Shows an extension's tag data model as a tree with one node per tag, and lets the user add,
 * delete and select tags from it. Initialize must run before SetActiveExtension, because it sets
 * the tree and popup components that every later call uses. CreateTreeFromTag and
 * CreateChildrenFromTag walk the model depth first, keeping a stack of TagInfo for the current
 * tag's ancestors. AddNode gives each node a popup menu, stored in _contextMenus. The menu's Add
 * and Delete actions change the model and the tree and raise TagAdded or TagDeleted, and a change
 * of selection raises TagSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core;
using Melmedex.Core;
using Melmedex.Core.Locale;
using XmlDataModel = Melmedex.ACT.Core.XmlDataModel;

#pragma warning disable 675
#pragma warning disable 169

namespace Melmedex.ACT.AppBuilder.DeveloperPage
{
    [UIComponent("xmlDataModelTreePanel", false)]
    internal class XmlDataModelTreePanel : PanelComponentRenderer
    {
        private readonly ApplicationContext _context;
        private TreeComponentRenderer _treeComponent;
        private Core.XmlDataModel.Extension _activeExtension;
        private PopupMenuComponentRenderer _popupMenu;

        public delegate void TreeChangeEventHandler(object stc, Tag tag);

        public delegate void ItemSelectedEventHandler(object src, Tag tag);

        public event TreeChangeEventHandler TagAdded;
        public event TreeChangeEventHandler TagDeleted;
        public event ItemSelectedEventHandler TagSelected;

        /// <summary>
        /// Holds each tree node's menu root. FillContextMenu fills it, a rebuild clears it, and a
        /// delete removes entries for nodes the tree no longer holds.
        /// </summary>
        private readonly Dictionary<ITreeNode, IMenuItem> _contextMenus =
            new Dictionary<ITreeNode, IMenuItem>();

        /// <summary>
        /// Children of these types get no tree node and no entry in any Add menu.
        /// </summary>
        private Type[] _ignoredTag;

        public XmlDataModelTreePanel(UIContainer container, PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition,
            XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // The container's renderer must be a UIRenderer, or this cast throws
            // InvalidCastException.
            _context = ((UIRenderer)Container.Renderer).ApplicationContext;
            _ignoredTag = new[] {typeof(Script), typeof(XmlDataModel.Guid), typeof(ImageDirectory)};
            SetLayout("OnlyTreeLayout");
        }

        public override void Initialize()
        {
            base.Initialize();
            // The layout's "Tree" component must be a TreeComponentRenderer; otherwise "as" gives
            // null and the next line throws.
            _treeComponent = GetComponent("Tree") as TreeComponentRenderer;
            _treeComponent.ItemSelected += EditorCompOnItemSelected;
            _treeComponent.AllowSelection(true);
            _treeComponent.ContextMenuClicked += OnContextMenuClicked;
            _popupMenu = AddIndependantComponent<PopupMenuComponentRenderer>("popupMenuComponent", true);
        }

        /// <summary>
        /// Throws away the current tree and builds a new one from the extension.
        /// </summary>
        public void SetActiveExtension(Core.XmlDataModel.Extension extension)
        {
            _activeExtension = extension;
            CreateTreeFromTag(_activeExtension);
        }

        /// <summary>
        /// Adds tag at index -1 under parentTag, and changes the tree only when AddToTagAsChildren
        /// returns true. parentsTagInfo ends with parentTag's info. The tag's own info is pushed
        /// while its subtree is built and then popped, because this list is the snapshot captured
        /// by a menu closure and must be the same on the next click.
        /// </summary>
        private void AddChildOnClickOnContextMenu(Tag tag, Tag parentTag, Tag grandParentTag,
            List<TagInfo> parentsTagInfo, TreeNode node)
        {
            var added = tag.AddToTagAsChildren(parentTag, grandParentTag, -1);
            if (added)
            {
                TreeNode newNode = AddNode(node, parentsTagInfo, tag);
                parentsTagInfo.Add(tag.TagInfo);
                CreateChildrenFromTag(newNode, tag, parentsTagInfo);
                parentsTagInfo.RemoveAt(parentsTagInfo.Count - 1);
                _treeComponent.Refresh();
                _treeComponent.Select(newNode);
                if (TagAdded != null)
                    TagAdded(this, tag);
            }
        }

        /// <summary>
        /// Finds the child's TagInfo by name within the ancestor chain, creates a new tag from it
        /// and adds it like an existing tag.
        /// </summary>
        private void AddChildOnClickOnContextMenu(string childTagName, Tag parentTag, Tag grandParentTag,
            List<TagInfo> parentsTagInfo, TreeNode node)
        {
            TagInfo childTagInfo =
                TagsInfos.GetTagWithNameAndParent(childTagName, parentsTagInfo);

            var childTag = childTagInfo.CreateTag();

            AddChildOnClickOnContextMenu(childTag, parentTag, grandParentTag, parentsTagInfo, node);
        }

        private void OnContextMenuClicked(object sender, ITreeNode node, int x, int y)
        {
            // The indexer throws KeyNotFoundException for a node without a menu; every node built
            // through AddNode or CreateTreeFromTag has one.
            _popupMenu.MenuRoot = _contextMenus[node];
            _popupMenu.Show(x, y);
        }

        private void FillContextMenu(TreeNode node, List<TagInfo> parentsTagInfo, Tag tag)
        {
            TagInfo tagInfo = tag.TagInfo;
            Tag parentTag = tag.XmlParent;
            // The menu closures use this copy, so later pushes and pops on the caller's list do
            // not change them.
            List<TagInfo> currentTagsInfos = parentsTagInfo.ToList();

            IMenuItem root = _popupMenu.GetNewRootMenu();
            _contextMenus[node] = root;

            if (tagInfo.ChildrenInfos.Count > 0)
            {
                currentTagsInfos.Add(tagInfo);

                IMenuItem newChildRoot = root.AddMenuItem(Message.Format("Add"), "");

                Dictionary<string, ChildrenInfo> childChildInfo = null;
                // The last element is the parent's TagInfo; for the root the list is empty, so
                // there are no restrictions.
                TagInfo parentTagInfo = parentsTagInfo.Count > 0
                    ? parentsTagInfo[parentsTagInfo.Count - 1]
                    : null;

                // When the parent defines restricted child lists for this tag's type, the names in
                // them replace the default child names in the Add menu.
                if (parentTagInfo != null)
                    if (parentTagInfo.ChildrenChildrenInfos != null)
                        if (parentTagInfo.ChildrenChildrenInfos.ContainsKey(tagInfo.Type))
                            childChildInfo = parentTagInfo.ChildrenChildrenInfos[tagInfo.Type];

                var newChildMenu = new List<Tuple<string, string>>();
                foreach (var childInfo in tagInfo.ChildrenInfos)
                {
                    Type childType = childInfo.Key;
                    ChildrenInfo childInfos = childInfo.Value;

                    if (!_ignoredTag.Contains(childType))
                    {
                        IEnumerable<KeyValuePair<string, ChildrenInfo>> restrictedChildren = null;
                        if (childChildInfo != null)
                        {
                            // A restricted entry matches when either type derives from the other.
                            restrictedChildren = childChildInfo.Where(pcc =>
                                pcc.Value.Type.IsAssignableFrom(childType) ||
                                childType.IsAssignableFrom(pcc.Value.Type));
                        }
                        if (restrictedChildren != null)
                            foreach (KeyValuePair<string, ChildrenInfo> restrictedChild in restrictedChildren)
                            {
                                ChildrenInfo rChildInfos = restrictedChild.Value;
                                string name = restrictedChild.Key;
                                // When the ChildrenInfo has no description, the first TagInfo's
                                // description is used, so TagInfos must not be empty.
                                string description = string.IsNullOrEmpty(rChildInfos.Description)
                                    ? rChildInfos.TagInfos[0].Description
                                    : rChildInfos.Description;
                                newChildMenu.Add(new Tuple<string, string>(name, description));
                            }
                        else
                            foreach (TagInfo childTagInfo in childInfos.TagInfos)
                            {
                                string childTagInfoName = childTagInfo.Name;
                                string description = string.IsNullOrEmpty(childInfos.Description)
                                    ? childTagInfo.Description
                                    : childInfos.Description;

                                newChildMenu.Add(new Tuple<string, string>(childTagInfoName, description));
                            }
                    }
                }

                // Ordinal order compares code points, so "Z" sorts before "a".
                newChildMenu.Sort((ea, eb) => string.CompareOrdinal(ea.Item1, eb.Item1));

                foreach (Tuple<string, string> entry in newChildMenu)
                {
                    var contextMenuEntryName = entry.Item1;
                    var description = entry.Item2;

                    // Only one entry is added for each name. List.Sort is not stable, so among
                    // entries with the same name it is not fixed which description is kept.
                    if (newChildRoot.Items.All(cm => cm.Caption != contextMenuEntryName))
                    {
                        IMenuItem newContextMenu = newChildRoot.AddMenuItem(contextMenuEntryName, description);
                        // contextMenuEntryName is declared inside the loop, so each closure keeps
                        // its own name.
                        newContextMenu.OnClick +=
                            (s, a) =>
                                AddChildOnClickOnContextMenu(contextMenuEntryName, tag, parentTag,
                                    currentTagsInfos, node);
                    }
                }
            }

            // Only tags with an XmlParent get Delete, so the root cannot be removed.
            if (parentTag != null)
            {
                IMenuItem newDeleteRoot = root.AddMenuItem(Message.Format("Delete"), "");
                newDeleteRoot.OnClick += (s, a) =>
                {
                    tag.RemoveFromDataModel();
                    node.Delete();
                    _treeComponent.Refresh();
                    // ToList takes a snapshot, because removing keys while enumerating Keys would
                    // throw.
                    foreach (ITreeNode stale in _contextMenus.Keys.Except(_treeComponent.GetAllNodes()).ToList())
                        _contextMenus.Remove(stale);
                    if (TagDeleted != null)
                        TagDeleted(this, tag);
                };
            }

            if ((tag) is UIDefinition)
            {
                IMenuItem addDefaultLayoutsToUi = root.AddMenuItem(Message.Format("Add Default Layouts"), "");

                foreach (string layoutDefinitionName in new[] {"DefaultWizardLayout", "DefaultTabularDataLayout"})
                {
                    // Looked up once, when the menu is built; the click handler uses the captured
                    // definition.
                    LayoutDefinition layoutDefinition = UIFactories.GetLayoutDefinitionByName(layoutDefinitionName);
                    IMenuItem newDefaultLayout = addDefaultLayoutsToUi.AddMenuItem(layoutDefinitionName, "");
                    newDefaultLayout.OnClick +=
                        (sender, args) =>
                        {
                            // Writing the layout to XML and reading it back builds a new Layout
                            // object, which is then added under the UIDefinition with a null
                            // grandparent.
                            var newLayout =
                                XmlReaders.ReadXml<XmlDataModel.UI.Layout>(
                                    XmlWriters.WriteXml(layoutDefinition.Layout));
                            AddChildOnClickOnContextMenu(newLayout, tag, null,
                                currentTagsInfos, node);
                        };
                }
            }
        }

        private void UpdateNodeCaption(ITreeNode node)
        {
            // Sets the caption from the tag's current ToString.
            var tag = (Tag) node.Tag;
            node.Caption = tag.ToString();
            _treeComponent.RefreshNode(node);
        }

        /// <summary>
        /// parentsTagInfo must end with the parent's info, not the tag's own, because
        /// FillContextMenu uses its last element as the parent.
        /// </summary>
        private TreeNode AddNode(TreeNode parentNode, List<TagInfo> parentsTagInfo, Tag tag)
        {
            var node = (TreeNode) _treeComponent.CreateTreeNode(tag.ToString(), tag.GetDescription());
            node.Tag = tag;
            parentNode.AddChild(node);
            FillContextMenu(node, parentsTagInfo, tag);
            return node;
        }

        /// <summary>
        /// parentsTagInfo must be non-empty and end with parentTag's info. writtenTags keeps a tag
        /// that more than one ChildrenInfo returns from appearing twice under the same parent.
        /// </summary>
        private void CreateChildrenFromTag(TreeNode parentNode, Tag parentTag, List<TagInfo> parentsTagInfo)
        {
            TagInfo parentTagInfo = parentsTagInfo[parentsTagInfo.Count - 1];
            var writtenTags = new List<Tag>();

            foreach (ChildrenInfo childrenInfo in parentTagInfo.ChildrenInfos.Select(ci => ci.Value))
            {
                IEnumerable<Tag> children = childrenInfo.GetChildrenForTag(parentTag);
                if (children != null)
                {
                    foreach (Tag child in children)
                    {
                        if (!writtenTags.Contains(child) && !_ignoredTag.Contains(child.GetType()))
                        {
                            writtenTags.Add(child);
                            // Looked up while the chain still ends at the parent, before the
                            // child's info is pushed.
                            TagInfo childTagInfo = TagsInfos.GetTagWithNameAndParent(child.TagName, parentsTagInfo);
                            TreeNode newNode = AddNode(parentNode, parentsTagInfo, child);
                            parentsTagInfo.Add(childTagInfo);
                            CreateChildrenFromTag(newNode, child, parentsTagInfo);
                            parentsTagInfo.RemoveAt(parentsTagInfo.Count - 1);
                        }
                    }
                }
            }
        }

        private void CreateTreeFromTag(Tag tag)
        {
            // Clearing the menu map with the tree ensures no entry survives for a node from the
            // old tree.
            _treeComponent.ResetId();
            _contextMenus.Clear();
            var rootNode = _treeComponent.CreateTreeNode(tag.ToString(), tag.GetDescription()) as TreeNode;
            rootNode.Tag = tag;

            var parentsTagInfo = new List<TagInfo>();
            TagInfo tagInfo = TagsInfos.GetTagWithNameAndParent(tag.TagName, parentsTagInfo);
            parentsTagInfo.Add(tagInfo);

            // The root's menu gets an empty chain, so no parent restriction applies to its Add
            // entries.
            FillContextMenu(rootNode, new List<TagInfo>(), tag);

            _treeComponent.SetTreeRoot(rootNode);

            CreateChildrenFromTag(rootNode, tag, parentsTagInfo);

            _treeComponent.Refresh();
        }

        /// <summary>
        /// Updates the caption of the node that loses selection, then raises TagSelected with the
        /// newly selected node's tag.
        /// </summary>
        private void EditorCompOnItemSelected(ITreeComponent treeComp, TreeItemSelectedEventArgs args)
        {
            if (args.OldSelectedNode != null)
                UpdateNodeCaption(args.OldSelectedNode);

            ITreeNode newSelectedNode = args.Node;
            if (newSelectedNode != null)
                if (TagSelected != null)
                    TagSelected(this, (Tag) newSelectedNode.Tag);
        }

        /// <summary>
        /// Selects the first node whose Tag equals tag under ==, and does nothing when there is
        /// none.
        /// </summary>
        public void SelectTag(Tag tag)
        {
            IEnumerable<ITreeNode> nodes = _treeComponent.GetAllNodes();
            ITreeNode nodeToSelect = nodes.FirstOrDefault(n => n.Tag == tag);
            if (nodeToSelect != null)
                _treeComponent.Select(nodeToSelect);
        }

        public Tag SelectedTag
        {
            get
            {
                return (Tag) _treeComponent.SelectedNode.Tag;
            }
        }
    }
}
