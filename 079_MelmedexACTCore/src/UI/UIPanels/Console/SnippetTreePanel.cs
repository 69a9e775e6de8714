/*
 * Shows the user's code snippets as a tree, loads them from a per-context XML file, and saves that
 * file after each change made through the panel. SetContext must run before anything else: it
 * fetches the tree component, chooses a snippet model (the user's file, else the defaults plus the
 * install-folder file, else the defaults alone), builds the tree and wires the events. Popup-menu
 * items and the public Append methods open the property dialog, whose PropertiesApplied event
 * changes the model, writes it to the user path and rebuilds the tree. Drag-and-drop, delete and
 * import follow the same write-then-rebuild path, and clicking a snippet leaf raises
 * SnippetSelected.
 */
using Melmedex.ACT.Console.Snippets;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Language;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Microsoft.Scripting.Hosting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.ACT.Core.UI.UIPanels.Console
{
    [UIComponent(null, false)]
    class SnippetTreePanel : PanelComponentRenderer
    {
        /// <summary>
        /// Layout component named "Tree", fetched in SetContext; it stays null until then, so
        /// almost every member depends on SetContext having run.
        /// </summary>
        private TreeComponentRenderer _snippetComponent;
        private SnippetModel _snippetModel;
        private string _saveDirectory;
        /// <summary>
        /// User-data XML file that every change is saved to; it is the same path SetContext reads
        /// first.
        /// </summary>
        private string _snippetPath;
        private SnippetPropertyDialog _snippetPropertyDialog;
        private PopupMenuComponentRenderer _treePopUpMenu;
        private ScriptScope _scope;
        public event EventHandler SnippetChanged;

        /// <summary>
        /// Raised only for snippet leaves, never for folders, and carries the leaf's label and
        /// value.
        /// </summary>
        public event EventHandler<SnippetSelectedEventArgs> SnippetSelected;

        public SnippetTreePanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, ACT.Core.XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        /// <summary>
        /// For a context named X, both candidate files are named Snippets_X.xml, one under the
        /// user-data preferences folder and one under the install folder.
        /// </summary>
        public void SetContext(ApplicationContext context, Extension currentExtension = null)
        {
            // The cast assumes the layout's "Tree" component is a TreeComponentRenderer.
            _snippetComponent = GetComponent("Tree") as TreeComponentRenderer;
            _snippetComponent.AllowDrag(true);
            _snippetComponent.AllowDrop(true);
            _snippetComponent.ToggleClick(true);
            _snippetComponent.AllowSelection(false);
            _snippetComponent.Title = Message.Format("Snippets");
            _snippetComponent.AddCSSProperty(new CSSProperty("background-color", "#F5F5F5"));
            // The dialog exists only from here on, so the Scope setter must be called after
            // SetContext; before that it would hit a null dialog.
            _snippetPropertyDialog = new SnippetPropertyDialog(this);

            _saveDirectory = System.IO.Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "preferences");
            _snippetPath = System.IO.Path.Combine(_saveDirectory, String.Format("Snippets_{0}.xml", context.Name));

            // Same value as _snippetPath; the user's saved file is the one edits are written back
            // to.
            string userPreferencePath = System.IO.Path.Combine(_saveDirectory, String.Format("Snippets_{0}.xml", context.Name));
            string actPreferencePath = System.IO.Path.Combine(ACTAppConfiguration.ACTInstallFolder, "preferences", String.Format("Snippets_{0}.xml", context.Name));

            // The user file wins outright. The install file is only merged onto the defaults when
            // no user file exists, and the first save then writes the merged model to the user
            // path, which is read from then on. A corrupt file of either kind is logged and
            // replaced by plain defaults.
            if (File.Exists(userPreferencePath))
            {
                try
                {
                    _snippetModel = new SnippetModel(userPreferencePath);
                }
                catch(Exception exception)
                {
                    Log.WriteError(String.Format("Invalid snippet model. Please make sure it has not been corrupted, {0}", exception));
                    _snippetModel = CreateDefaultSnippetModel();
                }
            }
            else if(File.Exists(actPreferencePath))
            {
                try
                {
                    // If AppendXml throws, the partly merged model is discarded and fresh defaults
                    // are used instead.
                    _snippetModel = CreateDefaultSnippetModel();
                    _snippetModel.AppendXml(actPreferencePath);
                }
                catch(Exception exception)
                {
                    Log.WriteError(String.Format("Invalid snippet model. Please make sure it has not been corrupted, {0}", exception));
                    _snippetModel = CreateDefaultSnippetModel();
                }
            }
            else
            {
                _snippetModel = CreateDefaultSnippetModel();
            }

            // Needs both _snippetModel and _snippetComponent to be set, which is why it runs only
            // after the model has been chosen.
            ResetTree();
            _snippetComponent.ItemSelected += OnSnippetSelected;
            _snippetComponent.ItemDragged += OnSnippetDragged;

            _snippetPropertyDialog.PropertiesApplied += OnSnippetPropertiesApplied;

            _snippetComponent.ContextMenuClicked += OnSnippetContextMenu;
            // The popup menu is created once here and shared by every tree node.
            InitTreePopUpMenu();
        }

        public ScriptScope Scope
        {
            get { return _scope; }
            // The scope is kept here and also handed to the dialog.
            set
            {
                _scope = value;
                _snippetPropertyDialog.ScriptScope = value;                
            }
        }

        /// <summary>
        /// Only opens the dialog with the root as target; the model changes later, when the dialog
        /// applies, and the snippet is then added at the top level.
        /// </summary>
        public void AppendSnippet()
        {
            AddSnippet(_snippetModel.SnippetRoot);
        }

        /// <summary>
        /// Same as the parameterless overload, but with the dialog's caption and value already
        /// filled in.
        /// </summary>
        public void AppendSnippet(string caption, string value)
        {
            AddSnippet(_snippetModel.SnippetRoot, caption, value);
        }

        public void AppendFolder()
        {
            AddSnippetFolder(_snippetModel.SnippetRoot);
        }

        /// <summary>
        /// A cancelled or blank file name does nothing. A write failure is logged as always
        /// visible, and the user's own snippet file is not touched.
        /// </summary>
        public void Export()
        {
            string fileName = _container.Renderer.ShowSaveDialog("Xml files (*.xml)|*.xml", "");

            if(!String.IsNullOrWhiteSpace(fileName))
            {
                try
                {
                    _snippetModel.WriteXml(fileName);
                }
                catch(Exception ex)
                {
                    Log.WriteError(String.Format("Unable to export the snippets model. --> {0}", ex.Message), ex, LogMessageVisibility.Always);
                }
            }
        }

        /// <summary>
        /// Merges the chosen file into the current model, then saves to the user path and rebuilds
        /// the tree. If any step throws, the later steps are skipped and only a generic message is
        /// logged.
        /// </summary>
        public void Import()
        {
            string filename = _container.Renderer.ShowFileOpenDialog("", "");

            if (!String.IsNullOrWhiteSpace(filename))
            {
                try
                {
                    _snippetModel.AppendXml(filename);
                    _snippetModel.WriteXml(_snippetPath);

                    RefreshSnippets();
                }
                catch(Exception)
                {
                    Log.WriteError("Unable to import the snippets model specified.");
                }
            }
        }

        /// <summary>
        /// OnSnippetContextMenu stores the right-clicked node in the menu's Tag, and each item
        /// reads the Tag at click time, so the items always act on the node last right-clicked.
        /// </summary>
        private void InitTreePopUpMenu()
        {
            _treePopUpMenu = (PopupMenuComponentRenderer)AddIndependantComponent("popupMenuComponent", "popupMenuComponent", true);
            _treePopUpMenu.MenuWidth = 120;

            IMenuItem addSnippetMenu = _treePopUpMenu.AddMenuItem(Message.Format("Add Snippet..."), "");
            // When the target is a snippet rather than a folder, the apply step adds the new entry
            // to that snippet's parent folder.
            addSnippetMenu.OnClick += (object sender, EventArgs eventArg) => AddSnippet((SnippetNode)_treePopUpMenu.Tag);

            IMenuItem addFolderMenu = _treePopUpMenu.AddMenuItem(Message.Format("Add Folder..."), "");
            addFolderMenu.OnClick += (object sender, EventArgs eventArg) => AddSnippetFolder((SnippetNode)_treePopUpMenu.Tag);

            IMenuItem deleteMenu = _treePopUpMenu.AddMenuItem(Message.Format("Delete"), "");
            deleteMenu.OnClick += (object sender, EventArgs eventArg) => DeleteSnippet((SnippetNode)_treePopUpMenu.Tag);

            IMenuItem editMenu = _treePopUpMenu.AddMenuItem(Message.Format("Edit..."), "");
            editMenu.OnClick += (object sender, EventArgs eventArg) => EditSnippet((SnippetNode)_treePopUpMenu.Tag);
        }

        /// <summary>
        /// Builds a fresh model with two snippets under the root: one whose value is the text
        /// "ExtAPI." and a template whose value explains the editable-field notation.
        /// </summary>
        private SnippetModel CreateDefaultSnippetModel()
        {
            SnippetModel model = new SnippetModel();
            SnippetFolder modelRootFolder = model.SnippetRoot;

            var dummy = new Snippet("ExtAPI", "ExtAPI.", modelRootFolder, model);

            // Quotes are doubled in this verbatim string, so the stored text begins with a
            // triple-quoted Python string. In it, ${1:foo} defines field 1 with default foo, and
            // each later ${1} repeats that field's value.
            string dummyValue = @""""""" Template to define a custom snippet.
Snippets are existing lines of codes that can quickly and easily be inserted in the command line, saving you from repetitive typing.
A snippet can contain editable fields, which are automatically selected for modification when the snippet is inserted.
When a field is selected, you can type a new value to override the default value or let the default value remain.
Pressing the Tab key moves the cursor to the next editable field.
To define an editable field, you must use the following notation: '$' followed by '{i:default_value}' where i is the index of the field.
For the first editable field, the value is 1.
To reference an editable field that is already defined, you simply need to specify its index ('$' followed by the index '{i}').
""""""
# The following example swaps two variable (foo and bar):
${1:foo} = ""${1}"" # Type something to change the foo value. Press TAB to jump to the next editable field.
${2:bar} = ""${2}"" # Now bar is highlighted and can be edited by typing another value.
temp = ${1} 
${1} = ${2} # Notice that both foo and bar values have changed.
${2} = temp
print(""${1} = {0} and ${2} = {1}"".format(${1}, ${2}))";

            var dummy2 = new Snippet("Snippet Template", dummyValue, modelRootFolder, model);

            return model;
        }

        /// <summary>
        /// Depth-first walk that keeps the model's child order. Each tree node's Tag holds its
        /// SnippetNode, which every event handler casts back. Nodes of any other type get no icon
        /// and are not descended into.
        /// </summary>
        private void CreateTreeFromModel(SnippetFolder snippetFolder, ITreeNode treeFolder)
        {
            foreach (SnippetNode child in snippetFolder.Children)
            {
                SnippetNode childNode = child;
                ITreeNode treeNode = _snippetComponent.CreateTreeNode(child.Label);
                treeFolder.AddChild(treeNode);
                treeNode.Tag = childNode;

                if(child.Type == SnippetType.Snippet)
                {
                    treeNode.Icon = "images/snippet.png";
                }
                else if(child.Type == SnippetType.Folder)
                {
                    treeNode.Icon = "images/snippet_folder.png";
                    CreateTreeFromModel((SnippetFolder)child, treeNode);
                }
            }
        }

        /// <summary>
        /// The model is changed and saved before the tree is rebuilt from it.
        /// </summary>
        private void DeleteSnippet(SnippetNode snippetNode)
        {
            snippetNode.Delete();
            _snippetModel.WriteXml(_snippetPath);
            
            RefreshSnippets();
        }

        /// <summary>
        /// Builds a whole new tree each time instead of patching the old one. The hidden root means
        /// the model's top-level entries show as top-level rows.
        /// </summary>
        private void ResetTree()
        {
            SnippetFolder snippetRoot = _snippetModel.SnippetRoot;
            ITreeNode rootNode = _snippetComponent.CreateTreeNode("treeNodeRoot");
            _snippetComponent.SetTreeRoot(rootNode);
            _snippetComponent.HideRootNode(true);

            CreateTreeFromModel(snippetRoot, rootNode);
        }

        /// <summary>
        /// Folders are filtered out, and the snippets inside them are included only as far as
        /// AllChildren returns them. The result is a new list each call.
        /// </summary>
        public IList<Snippet> GetAllSnippets()
        {
            List<Snippet> snippets = _snippetModel.SnippetRoot.AllChildren().Where<SnippetNode>(child => child.Type == SnippetType.Snippet).Select(child => (Snippet)child).ToList();
            return snippets;
        }

        /// <summary>
        /// Only opens the dialog; OnSnippetPropertiesApplied later reads the target node, the
        /// action and the entered fields back from it.
        /// </summary>
        private void AddSnippet(SnippetNode snippetNode, string caption = "", string value = "")
        {
            _snippetPropertyDialog.Show(snippetNode, SnippetAction.AddSnippet, false, caption, value);
        }

        private void AddSnippetFolder(SnippetNode snippetNode, string caption = "")
        {
            _snippetPropertyDialog.Show(snippetNode, SnippetAction.AddFolder, true, caption, "");
        }

        /// <summary>
        /// A snippet opens with its label and value filled in, a folder with its label and an empty
        /// value.
        /// </summary>
        private void EditSnippet(SnippetNode snippetNode)
        {
            Snippet snippet = snippetNode as Snippet;
            if (snippet != null)
            {
                _snippetPropertyDialog.Show(snippetNode, SnippetAction.Edit, false, snippet.Label, snippet.Value);
            }
            else
            {
                _snippetPropertyDialog.Show(snippetNode, SnippetAction.Edit, true, snippetNode.Label, "");
            }
        }

        private void OnSnippetPropertiesApplied(object source, EventArgs e)
        {
            // The target node and the action are the ones the dialog was last opened with.
            SnippetNode snippetNode = _snippetPropertyDialog.SnippetNode;
            Snippet snippet = snippetNode as Snippet;

            // A missing caption makes the apply step throw before any model change or save takes place.
            if (String.IsNullOrEmpty(_snippetPropertyDialog.Caption))
            {
                throw new Exception("Missing caption. Please fill out every fields.");
            }

            // A folder target is used as is and a snippet target is replaced by its parent. For
            // example, "Add Snippet" on a leaf inside folder F adds the new snippet to F. Edit
            // ignores this folder.
            SnippetFolder snippetFolder;
            if (snippet == null)
            {
                snippetFolder = (SnippetFolder)snippetNode;
            }
            else
            {
                snippetFolder = snippetNode.Parent;
            }

            switch(_snippetPropertyDialog.Action)
            {
                case SnippetAction.Edit:
                    snippetNode.Label = _snippetPropertyDialog.Caption;
                    if (snippet != null)
                    {
                        snippet.Value = _snippetPropertyDialog.Value;
                    }
                    break;
                case SnippetAction.AddFolder:
                    snippetFolder.AddFolder(_snippetPropertyDialog.Caption);
                    break;
                case SnippetAction.AddSnippet:
                    snippetFolder.AddSnippet(_snippetPropertyDialog.Caption, _snippetPropertyDialog.Value);
                    break;
            }

            // The save comes before the rebuild, so a failed write leaves the tree showing its old
            // state.
            _snippetModel.WriteXml(_snippetPath);
            RefreshSnippets();
        }

        private void RefreshSnippets()
        {
            // Refresh trees.
            ResetTree();
            // ResetTree only swaps in the new root; Refresh makes the component redraw it.
            _snippetComponent.Refresh();
        }

        private void OnSnippetContextMenu(object source, ITreeNode node, int x, int y)
        {
            // Every tree node built by CreateTreeFromModel carries its SnippetNode in Tag, so this
            // cast holds for any row the user can click.
            SnippetNode snippetNode = (SnippetNode)node.Tag;
            _treePopUpMenu.Tag = snippetNode;
            _treePopUpMenu.Show(x, y);
        }

        private void OnSnippetSelected(ITreeComponent tree, TreeItemSelectedEventArgs selectedItem)
        {
            SnippetNode snippet = (SnippetNode)selectedItem.Node.Tag;
            // Nothing is raised when no handler is subscribed.
            if (snippet.Type == SnippetType.Snippet && SnippetSelected != null)
            {
                string caption = ((Snippet)snippet).Label;
                string value = ((Snippet)snippet).Value;
                SnippetSelected(this, new SnippetSelectedEventArgs(caption, value));
            }
        }

        /// <summary>
        /// The move is applied to the model only. The component's own move is turned off and the
        /// tree is rebuilt from the saved model, so the displayed order always comes from the
        /// model.
        /// </summary>
        private void OnSnippetDragged(ITreeComponent sender, DraggedItemEventArgs args)
        {
            SnippetNode dragNode = args.DragNode.Tag as SnippetNode;
            SnippetNode dropNode = args.DropNode.Tag as SnippetNode;
            DropPosition position = args.DropPosition;

            dragNode.MoveTo(dropNode, position);
            args.DisableDefaultDragBehavior();

            _snippetModel.WriteXml(_snippetPath);
            RefreshSnippets();
        }

        private void OnSnippetChanged()
        {
            if (SnippetChanged != null)
            {
                SnippetChanged(this, EventArgs.Empty);
            }
        }
    }
}
