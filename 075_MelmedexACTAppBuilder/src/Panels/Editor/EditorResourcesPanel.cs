/*
 * Shows resource entities in a tree, with a tab area beside it that presents the selected entity
 * as a folder grid of buttons, a code/text editor, an image or a message. Drags and drops from the
 * tree and the grid are all turned into ResourcesEditor.MoveEntity calls. The panel changes its
 * tree and grid only when the editor raises EntityMoved, in OnEntityMoved, so the view follows the
 * editor's model rather than the drop gesture. _entityToNode links each entity to its tree node
 * for moves, renames, removals and selection. SetEditor needs Initialize to have run first,
 * because it builds nodes into _treeComp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Layouts;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Utilities.Packaging;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    [UIComponent]
    internal class EditorResourcesPanel : EditorPanel
    {
        public static String ClassName = "IDEEditorResources";

        /// <summary>
        /// Filled only by CreateNode and emptied by ClearEntities. Lookups use the indexer, so
        /// moving, removing or selecting an entity that has no node throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<IDEEntity, TreeNode> _entityToNode;
        /// <summary>
        /// Marks entities that already carry a NameChanged handler, so rebuilding the tree after
        /// ClearEntities or SetEditor does not add a second handler. The weak table does not keep
        /// the entities alive.
        /// </summary>
        private readonly ConditionalWeakTable<IDEEntity, Object> _nameChangedSubscribed =
            new ConditionalWeakTable<IDEEntity, Object>();

        private TreeComponentRenderer _treeComp;
        private TabsComponent _tabsComponent;
        private EditorComponentRenderer _editorComp;
        private ImageComponentRenderer _imageComp;
        private HtmlComponentRenderer _messageComp;
        private ComponentListComponentRenderer _listComp;

        public EditorResourcesPanel(UIContainer container, PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {

            _entityToNode = new Dictionary<IDEEntity, TreeNode>();

            ToolImageSize = 25;

            SetLayout(new EditorResourceLayout());
        }

        public override void Initialize()
        {
            ToolsComponent = GetComponent<ComponentListComponentRenderer>("tools");
            // Replaces the constructor's 25 and is assigned before base.Initialize runs, so the
            // base setup sees 24.
            ToolImageSize = 24;

            base.Initialize();

            ToolsComponent.Alignment = ComponentListAlignment.Left;
            ToolsComponent.SetOffset(10f, 10f);

            AddClassName(ClassName);

            var layout = (EditorResourceLayout)LayoutObject;
            _treeComp = layout.Entities;
            _tabsComponent = layout.MultiComp;
            // Each branch of SelectResource calls Show on one of these four tabs to present the
            // selected entity.
            _editorComp = _tabsComponent.AddTab<EditorComponentRenderer>("editor");
            _imageComp = _tabsComponent.AddTab<ImageComponentRenderer>("image");
            _messageComp = _tabsComponent.AddTab<HtmlComponentRenderer>("message");
            _listComp = _tabsComponent.AddTab<ComponentListComponentRenderer>("files");

            // The tab buttons are hidden, so the user cannot switch tabs directly; only selection
            // changes the visible tab. The whole area stays hidden until something is selected.
            _tabsComponent.GetButtonsComponent().Hide();
            _tabsComponent.Hide();

            _listComp.Sort(true, ListSortFunction);

            _editorComp.ShowLineNumbers = true;
            _editorComp.OnLostFocus += OnEditorLostFocus;

            _listComp.AddClassName("FolderPreview");
            _listComp.Alignment = ComponentListAlignment.Left;
            _listComp.SetOffset(10f, 10f);
            _listComp.GetData().DragAndDropInfo.TreeNodeDropable = true;
            // Dropping a tree node onto the grid moves that node's entity into the editor's
            // selected node, which is the folder the grid is currently showing.
            _listComp.TreeNodeDropped += (sender, args) =>
            {
                var node = _treeComp.GetNode(args.NodeId);
                if (node == null) return;
                var entity = node.Tag as ResourceEntity;
                var editor = (ResourcesEditor)IDEEditor;
                editor.MoveEntity(entity, editor.SelectedNode);
            };

            // The root has no entity tag and is hidden, so top-level entities look like roots.
            // Right-clicks and drags check for the null tag to skip it.
            _treeComp.SetTreeRoot(_treeComp.CreateTreeNode("ROOT", ""));
            _treeComp.HideRootNode(true);
            _treeComp.ContextMenuClicked += OnNodeRightClick;
            _treeComp.AllowSelection(true);
            _treeComp.AllowDrag(true);
            _treeComp.AllowDrop(true);
            _treeComp.ItemDragged += OnNodeDragged;
            _treeComp.Droppable = true;
            // args.Tag holds the id of the target tree node and args.Data holds the entity set by
            // a grid button's SetDragDropData. A grid item dropped on a tree node therefore moves
            // into that node's entity.
            _treeComp.Dropped += (sender, args) =>
            {
                if (args.Tag == null) return;
                var draggedNode = args.Data as ResourceEntity;
                if (draggedNode == null) return;
                var node = _treeComp.GetNode((String)args.Tag);
                if (node == null) return;
                var node2 = (ResourceEntity)node.Tag;
                var editor = (ResourcesEditor)IDEEditor;
                editor.MoveEntity(draggedNode, node2);
            };
            _treeComp.ItemSelected += OnItemSelected;
        }

        /// <summary>
        /// Both tags are the ResourceEntity set in AddResourceEntityToList. The comparison is
        /// delegated to the CNode comparer of the first entity.
        /// </summary>
        private Int32 ListSortFunction(ComponentRenderer a, ComponentRenderer b)
        {
            var nodeA = (ResourceEntity)a.Tag;
            var nodeB = (ResourceEntity)b.Tag;
            return nodeA.GetComponent<CNode>().Comparer(nodeA, nodeB);
        }

        /// <summary>
        /// Left empty so tool buttons get no extra behavior from this panel.
        /// </summary>
        protected override void InitToolBehavior(ButtonComponentRenderer button, IDEToolInfo toolInfo,
            Boolean firstTime)
        {
        }

        /// <summary>
        /// Runs only when the content changed. Python validation only reports errors to the editor
        /// through the listener, and the bytes are saved whether or not validation passes. The
        /// current entity is taken to be the file the editor tab is showing.
        /// </summary>
        private void OnEditorLostFocus(Object sender, LostFocusEventArgs e)
        {
            if (!e.Changed) return;
            if (_editorComp.EditorMode == EditorMode.Python)
            {
                var errorListener = new ErrorListenerForEditorComponent(_editorComp);
                PythonSyntaxValidator.CodeIsValid(e.Content, errorListener);
            }
            var rsc = GetCurrentEntity();
            rsc.File.Data = PackagingUtils.GetBytesFromString(e.Content);
            rsc.NotifyChange();
        }

        private void OnItemSelected(ITreeComponent sender, TreeItemSelectedEventArgs args)
        {
            // A null node means the selection was cleared, so the whole tab area is hidden.
            var selectionDeactivated = args.Node == null;
            if (selectionDeactivated)
            {
                _tabsComponent.Hide();
                return;
            }
            var entity = (ResourceEntity)args.Node.Tag;
            SelectResource(entity);
        }

        /// <summary>
        /// Each child becomes a fixed 100x100 button tagged with its entity. A click selects the
        /// entity with updateTreeSelection set, so the tree follows the grid. Folder buttons also
        /// accept drops and move the dropped entity into that folder.
        /// </summary>
        private void AddResourceEntityToList(ResourceEntity entity)
        {
            SuspendRefresh();
            var name = entity.Name;
            var button = _listComp.AddComponent<ButtonComponentRenderer>(name);
            button.Caption = name;
            button.Image = entity.Image;
            button.AddClassName("buttonBorderHover");
            button.SetSize(100, 100);
            button.SetImageSize(25, 25);
            button.SetCaptionFontSize(16);
            button.FixSize = true;
            button.Tag = entity;
            button.ButtonClicked += (s, b) =>
            {
                SelectResource((ResourceEntity)s.Tag, true);
            };
            button.ButtonRightClicked += (s, b) =>
            {
                OpenIDEContextMenu((IDEEntity)s.Tag, Container.LastMouseX, Container.LastMouseY);
            };
            button.Draggable = true;
            button.SetDragDropData(entity);
            if (entity.Folder != null)
            {
                button.Droppable = true;
                button.Dropped += (sender, args) =>
                {
                    var draggedNode = (ResourceEntity)args.Data;
                    var editor = (ResourcesEditor)IDEEditor;
                    editor.MoveEntity(draggedNode, entity);
                };
            }
            _listComp.Refresh();
            AllowRefresh();
        }

        /// <summary>
        /// updateTreeSelection is false when called from the tree, which has already selected the
        /// node. Grid clicks and SetEditor pass true so the tree catches up. A null rsc clears the
        /// tree selection and shows a message.
        /// </summary>
        private void SelectResource(ResourceEntity rsc, Boolean updateTreeSelection = false)
        {
            if (updateTreeSelection)
            {
                ITreeNode selectedNode = (rsc == null) ? null : _entityToNode[rsc];
                if (this._treeComp.SelectedNode != selectedNode)
                {
                    _treeComp.Select(selectedNode);
                }
            }
            if (rsc == null)
            {
                _messageComp.Content = "Root shouldn't be selectable";
                _messageComp.Show();
                _treeComp.Select((ITreeNode)null);
                return;
            }
            var editor = (ResourcesEditor)IDEEditor;
            editor.SelectedNode = rsc;
            var file = rsc.File;
            var folder = rsc.Folder;

            // Only files get the readonly style; folders keep it off even when read-only.
            if (rsc.ReadOnly && folder == null)
            {
                _tabsComponent.AddClassName("readonly");
            }
            else
            {
                _tabsComponent.RemoveClassName("readonly");
            }

            if (folder != null)
            {
                // The locker holds back grid refreshes while the buttons are rebuilt from the
                // folder's CNode children.
                using (var l = new ComponentRefreshLocker(_listComp))
                {
                    _listComp.ClearComponents(false);
                    var node = rsc.GetComponent<CNode>();
                    foreach (ResourceEntity entity in node.Children)
                    {
                        AddResourceEntityToList(entity);
                    }
                    _listComp.Show();
                }
            }
            else if (file != null)
            {
                var fileName = file.Name;
                var data = file.Data;
                // The leading dot is removed before the MIME lookup. For example, "logo.png" gives
                // ".png" and then "png". The later list check is case-sensitive, so "RUN.SH" gives
                // "SH", which does not match "sh".
                var ext = System.IO.Path.GetExtension(fileName);
                if (ext == null)
                {
                    ext = "";
                }
                else if (ext.Any() && ext[0] == '.')
                {
                    ext = ext.Substring(1);
                }
                var mime = MimeType.GetMimeType(ext);
                var codeExtensions = new[] { "text", "py", "js", "json", "bat", "sh" };
                // Extensions such as "py" or "sh" open in the editor even when their MIME type
                // does not start with "text". The bytes are decoded with PackagingUtils, and the
                // editor mode comes from the extension.
                if (mime.StartsWith("text") || codeExtensions.Contains(ext))
                {
                    _editorComp.Content = PackagingUtils.GetStringFromBytes(data);
                    _editorComp.EditorMode = EditorComponentRenderer.GetEditorModeWithExtension(ext);
                    _editorComp.ReadOnly = rsc.ReadOnly;
                    _editorComp.Show();
                }
                else if (mime.StartsWith("image"))
                {
                    _imageComp.Source = rsc.Image;
                    _imageComp.AlternateText = fileName;
                    _imageComp.Show();
                }
                else
                {
                    _messageComp.Content = "Can not read this file. You can export the file and try to open it yourself.";
                    _messageComp.Show();
                }
            }
            else
            {
                // Reached when the entity is neither a folder nor a file.
                _messageComp.Content = "???";
                _messageComp.Show();
            }
        }

        private void OnNodeRightClick(Object sender, ITreeNode node, Int32 x, Int32 y)
        {
            // The hidden root has a null tag and gets no context menu.
            if (node.Tag == null) return;
            OpenIDEContextMenu((IDEEntity)node.Tag, Container.LastMouseX, Container.LastMouseY);
        }

        private void OnNodeDragged(ITreeComponent sender, DraggedItemEventArgs args)
        {
            var draggedItem = args.DragNode;
            var insertPosition = args.DropPosition;
            // Inside drops into the drop node itself, while Before/After drop into its parent. The
            // position among siblings is not passed on; OnEntityMoved later reads it from the
            // editor's ChildIndex.
            var parentNode = insertPosition == DropPosition.Inside ? args.DropNode : args.DropNode.Parent;
            if (draggedItem.Tag == null || parentNode == null)
            {
                args.DisableDefaultDragBehavior();
                return;
            }

            var entity = (ResourceEntity)draggedItem.Tag;
            var targetEntity = (ResourceEntity)parentNode.Tag;
            var editor = (ResourcesEditor)IDEEditor;
            editor.MoveEntity(entity, targetEntity);

            // The tree's own move is always cancelled, so the node moves only when the editor
            // raises EntityMoved and OnEntityMoved runs.
            args.DisableDefaultDragBehavior();
        }

        public override void SetEditor(IIDEEditor editor)
        {
            // Unsubscribes from the previous editor before swapping it, so moves in the old editor
            // no longer reach this panel.
            if (IDEEditor != null)
            {
                ((ResourcesEditor)IDEEditor).EntityMoved -= OnEntityMoved;
            }
            base.SetEditor(editor);
            InitTree();
            var rscEditor = (ResourcesEditor)editor;
            rscEditor.EntityMoved += OnEntityMoved;
            // Selects the first top-level entity with updateTreeSelection set, so the tree and the
            // tab area both show it.
            var firstEntity = (ResourceEntity)rscEditor.Entities.FirstOrDefault();
            if (firstEntity != null)
            {
                SelectResource(firstEntity, true);
            }
        }

        private ResourceEntity GetCurrentEntity()
        {
            return ((ResourcesEditor) IDEEditor).SelectedNode;
        }

        private void OnEntityMoved(Object sender, EntityMovedEventArgs e)
        {
            var currentEntity = GetCurrentEntity();
            var movedEntity = (ResourceEntity)e.Entity;
            // The grid is updated only while visible, and only when the shown folder gained or
            // lost the moved entity.
            if (_listComp.IsVisible)
            {
                if (e.NewParent == currentEntity)
                {
                    AddResourceEntityToList(movedEntity);
                }
                else if (e.OldParent == currentEntity)
                {
                    var component =
                        (ComponentRenderer) _listComp.GetComponents().FirstOrDefault(c => c.Tag == movedEntity);
                    if (component != null)
                    {
                        _listComp.RemoveComponent(component);
                        _listComp.Refresh();
                    }
                }
            }
            // A null NewParent means top level, which is the hidden root.
            var node = _entityToNode[e.Entity];
            var parentNode = e.NewParent == null ? _treeComp.RootNode : _entityToNode[e.NewParent];

            // The node is reattached only when its parent changed. It is detached, reparented and
            // inserted at the index the editor reports (0 at top level), and it is reselected if
            // it was selected before, because the detach loses the selection.
            if (node.Parent != parentNode)
            {
                var selected = _treeComp.SelectedNode == node;
                node.Delete();
                node.Parent = parentNode;
                var childIndex = e.NewParent == null ? 0 : e.NewParent.GetComponent<CNode>().ChildIndex(e.Entity);
                node.Parent.AppendChild(childIndex, node);
                _treeComp.Refresh();
                if (selected) _treeComp.Select(node);
            }
        }

        /// <summary>
        /// index -1 appends; any other value inserts at that position. The node is registered
        /// before its children are built recursively. Dictionary.Add throws if the entity already
        /// has a node.
        /// </summary>
        private ITreeNode CreateNode(ITreeNode parentNode, IDEEntity entity, Int32 index = -1)
        {
            var node = (TreeNode)_treeComp.CreateTreeNode(entity.Name, "");
            node.Tag = entity;
            var rscEntity = (ResourceEntity)entity;
            node.Icon = rscEntity.Image;
            if (index >= 0)
            {
                parentNode.AppendChild(index, node);
            }
            else
            {
                parentNode.AddChild(node);
            }
            if (rscEntity.ReadOnly)
            {
                node.ClassNames.Add("readonly");
            }
            _entityToNode.Add(entity, node);
            var comp = entity.GetComponent<CNode>();
            foreach (IDEEntity child in comp.Children)
            {
                CreateNode(node, child);
            }
            // One handler per entity looks up the entity's current node, so removed nodes are
            // neither updated nor kept alive.
            Object subscribed;
            if (_nameChangedSubscribed.TryGetValue(entity, out subscribed)) return node;
            _nameChangedSubscribed.Add(entity, new Object());
            entity.NameChanged += (sender, args) =>
            {
                TreeNode current;
                if (!_entityToNode.TryGetValue(entity, out current)) return;
                var newName = args.Entity.Name;
                current.Caption = newName;
                _treeComp.RefreshNode(current);
                // The matching grid button is renamed only while the grid is visible.
                var entityComponent =
                    _listComp.GetComponents().FirstOrDefault(c => c.Tag == args.Entity);
                if (_listComp.IsVisible && entityComponent != null)
                {
                    ((ButtonComponentRenderer)entityComponent).Caption = newName;
                }
            };
            return node;
        }

        private void InitTree()
        {
            // Only top-level entities are passed in here; CreateNode adds their descendants.
            IEnumerable<IDEEntity> entities = IDEEditor.Entities;
            foreach (IDEEntity entity in entities)
            {
                CreateNode(_treeComp.RootNode, entity);
            }
        }

        protected override ComponentRenderer AddEntityComponent(IDEEntity entity, Boolean init)
        {
            // During initialization no node is made because InitTree builds the whole tree. Later
            // additions are inserted at the entity's index within its parent and then selected.
            // Null is always returned.
            if (init) return null;
            var parent = entity.GetComponent<CNode>().Parent;
            ITreeNode parentNode;
            var index = -1;
            if (parent == null)
            {
                parentNode = _treeComp.RootNode;
            }
            else
            {
                parentNode = _entityToNode[parent];
                index = parent.GetComponent<CNode>().ChildIndex(entity);
            }
            var node = CreateNode(parentNode, entity, index);
            _treeComp.Refresh();
            _treeComp.Select(node);
            return null;
        }

        protected override void RemoveEntityComponent(IDEEntity entity)
        {
            // If the removed entity was selected, its former parent node becomes the selection.
            var node = _entityToNode[entity];
            var parentNode = node.Parent;
            _treeComp.Delete(node);
            _entityToNode.Remove(entity);
            _treeComp.Refresh();
            var entityComponent = _listComp.GetComponents().FirstOrDefault(c => c.Tag == entity);
            if (_listComp.IsVisible && entityComponent != null)
            {
                _listComp.RemoveComponent((ComponentRenderer)entityComponent);
                _listComp.Refresh();
            }

            if (((ResourcesEditor)IDEEditor).SelectedNode == entity && parentNode != null)
            {
                _treeComp.Select(parentNode);
            }
        }

        protected override void ClearEntities()
        {
            // The root is replaced by a fresh node with the same caption. _nameChangedSubscribed
            // is left untouched, so existing rename handlers find no node and do nothing until
            // CreateNode registers the entity again.
            _entityToNode.Clear();
            _treeComp.SetTreeRoot(_treeComp.CreateTreeNode(_treeComp.RootNode.Caption, ""));
            _treeComp.Refresh();
        }

    }
}
