/*
 * Lets the user browse the local file system or a remote data manager in a dialog, and mirrors a
 * data model instance into a tree with a context menu, a properties panel and linked scene or
 * image presentations. The browser view's Initialize must run before either Browse method, because
 * it creates the dialog and the browser component they both use. The data model view's Initialize
 * builds the tree from the objects already created and subscribes to the instance's ObjectCreated
 * event, so later objects get tree nodes and presentations too. Tree selection, scene picks and
 * object changes all meet in the shared map of presentations keyed by object id and the stored
 * selected object id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Presentations;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserObject;
using com.melmedex.ingress.client.api;

namespace Melmedex.ACT.Core.UI.Views
{
  /// <summary>
  /// Leaf element for a single file: it never has children, and its path and parent both come from
  /// the file's containing directory.
  /// </summary>
  public class FileInfoBrowserElement : IBrowserElement
  {
    private System.IO.FileInfo _fi;

    public FileInfoBrowserElement(System.IO.FileInfo fi)
    {
      _fi = fi;
    }

    public string Caption { get { return _fi.Name; } }

    public IEnumerable<IBrowserElement> Children
    {
      get
      {
        yield break;
      }
    }

    public string CurrentPath { get { return _fi.Directory.FullName; } }

    /// <summary>
    /// A new directory element is built on every read, so two reads return different instances for
    /// the same directory.
    /// </summary>
    public IBrowserElement Parent { get { return new DirectoryInfoBrowserElement(_fi.Directory); } }

    public string Type { get { return "file"; } }
  }

  public class BrowserView : View
  {
    protected Melmedex.ACT.Core.XmlDataModel.Application.BrowserView _definition;
    protected BrowserComponentRenderer _browserComponent;

    protected DialogComponentRenderer _dialog;

    public BrowserView(ApplicationAPI application, Melmedex.ACT.Core.XmlDataModel.Application.BrowserView definition, PanelComponentRenderer panel) : base(application, definition, panel)
    {
      _definition = definition;
    }

    /// <summary>
    /// Builds the dialog once; BrowseFileSystem and BrowseEKM only reset and show it, so calling
    /// them before Initialize leaves _browserComponent and _dialog null.
    /// </summary>
    public override void Initialize()
    {
      // Create the browser dialog.
      _dialog = _panel.CreateDialog<BrowserComponentRenderer>("__dialogBrowserView__", "browserComponent", "Browser...", 600, 600, out _browserComponent);
      _dialog.Closable = true;

      // A 5-unit margin on every side keeps the browser component inset inside the 600 by 600
      // dialog.
      _browserComponent.RightOffset = 5;
      _browserComponent.LeftOffset = 5;
      _browserComponent.TopOffset = 5;
      _browserComponent.BottomOffset = 5;
    }

    public void BrowseFileSystem(string currentPath)
    {
      // Old elements are cleared first, so each call shows only the tree under the new root.
      _browserComponent.ClearElements();
      // The root is the directory at currentPath; the tree under it is reached through the
      // directory element's children.
      _browserComponent.SetRootElement(new DirectoryInfoBrowserElement(new System.IO.DirectoryInfo(currentPath)));
      _browserComponent.Refresh();
      _dialog.Show(true);
    }

    public void BrowseEKM(string server = "http://ekm-server.example:8080", string user = "ekm-user", string password = "<password>")
    {
      // Opens a connection with the given server and credentials; the data manager from it becomes
      // the root of the browser tree.
      Connection connection = ConnectionFactory.Open(server, user, password);
      DataManager manager = connection.GetDataManager();

      manager.FindByPath("/System/User Accounts/Users/"+user);

      _browserComponent.ClearElements();
      _browserComponent.SetRootElement(new EKMRootBrowserElement(manager));
      _browserComponent.Refresh();
      _dialog.Show(true);
    }
  }

  /// <summary>
  /// Shows one data model instance as a tree. Objects are tagged with their UserEntity, and the
  /// instance itself is tagged with the DataModelInstance, so every handler tells nodes apart by
  /// the type of their Tag.
  /// </summary>
  public class DataModelView : View
  {
    protected Melmedex.ACT.Core.XmlDataModel.Application.DataModelView _definition;
    protected DataModelInstance _dataModel;

    // Tree nodes used to fill the model tree
    protected ITreeNode _modelNode;
    protected ITreeNode _dataModelNode;

    /// <summary>
    /// Presentations of each created object, keyed by the object's Id; one object can have several,
    /// from scene and image items.
    /// </summary>
    protected Dictionary<int, List<Presentations.Presentation>> _presentations = new Dictionary<int, List<Presentations.Presentation>>();

    protected Melmedex.ACT.Core.CustomApplication.Application _customApplication;

    /// <summary>
    /// Id of the object whose presentations are highlighted; -1 means none, and only values above
    /// -1 are treated as a selection.
    /// </summary>
    protected int _selectedObjectId = -1;

    private IPopupMenuComponent _treePopUpMenu;

    public DataModelView(Melmedex.ACT.Core.CustomApplication.Application application, DataModelInstance dataModel, Melmedex.ACT.Core.XmlDataModel.Application.DataModelView xmlDataModel, PanelComponentRenderer panel)
      : base(application, xmlDataModel, panel)
    {
      _definition = xmlDataModel;
      _dataModel = dataModel;
      _customApplication = application;
    }

    public override void Initialize()
    {
      // Without a tree component named in the definition, Initialize does nothing: no tree, menu,
      // selection or presentations are set up.
      if (!string.IsNullOrWhiteSpace(_definition.TreeComponent))
      {
        // The component name is a slash-separated path, split into segments for the panel lookup.
        TreeComponentRenderer tree = (TreeComponentRenderer)_panel.GetComponent(_definition.TreeComponent.Split('/'));
        
        // Optional Context menu (popup menu attached to the tree)
        _treePopUpMenu = _panel.GetComponent("GenericContextMenu") as IPopupMenuComponent;
        // The context menu is optional; without a GenericContextMenu component no right-click
        // handler is attached.
        if (_treePopUpMenu != null)
        {
          _treePopUpMenu.Width = 150;
          tree.ContextMenuClicked += TreeContextMenuClicked;
        }
        tree.AllowSelection(true);

        // Set the root node to the tree with its name.
        var modelNode = tree.RootNode;
        // The hidden Model root is created only when the tree has none yet, so the data model node
        // is added under an existing root if one is already there.
        if (modelNode == null)
        {
          modelNode = (TreeNode)tree.CreateTreeNode("Model", "");
          modelNode.Tag = _dataModel;
          tree.SetTreeRoot(modelNode);
          tree.HideRootNode(true);
        }
        _modelNode = modelNode;

        // Hook the item selection event when there is a properties component on the panel.
        // The Selection event allow to fill the Properties component with the properties of the selected entity.
        if (!string.IsNullOrWhiteSpace(_definition.PropertiesComponent))
          tree.ItemSelected += (sender, args) => treeComponent_ItemSelected(sender, args, _panel.GetComponent(_definition.PropertiesComponent.Split('/')) as PropertiesComponentRenderer);

        // The tree is filled only when this instance's name matches the data model named in the
        // definition; otherwise only the root node exists.
        if (_dataModel.Name == _definition.DataModel)
        {
          ITreeNode node = CreateTreeFromDataModelInstance(tree, _dataModel);
          node.Tag = _dataModel;
          modelNode.AddChild(node);
          _dataModelNode = node;

          // Hook the event triggered when the instance of data model create an object.
          _dataModel.ObjectCreated += (sender, args) =>
          {
            // The event sender is the newly created object, and its node is built the same way as
            // during the initial fill.
            DataModelUserObject userObject = (sender as DataModelUserObject);
            ITreeNode newNode = CreateTreeNodeFromDataModelUserObject(tree, _dataModel, userObject);
            newNode.Tag = userObject.UserEntity;

            // Find the parent node
            ITreeNode parentNode = _dataModelNode;

            // Objects with a parent are attached under the node whose tag is the parent's
            // UserEntity, searched from the hidden root; objects without one go under the data
            // model node.
            if (userObject.ParentEntity != null)
              parentNode = tree.FindNode(_modelNode, userObject.ParentEntity.UserEntity);

            // Add the new node to the tree
            parentNode.AddChild(newNode);

            // Refresh the tree if needed.
            if (!tree.IsRefreshLock)
            {
              // Refresh and selection are skipped while the tree's refresh is locked, so batch
              // creation does not redraw or select each new node.
              tree.Refresh();
              tree.Select(newNode);
            }

            // DataModel as Presentations 
            if (!string.IsNullOrWhiteSpace(_definition.PresentationName))
              CreatePresentations(userObject);
          };

          if (!string.IsNullOrWhiteSpace(_definition.PresentationName))
          {
            // Objects that existed before Initialize get their presentations here, and later ones
            // get them from the ObjectCreated handler.
            foreach (DataModelUserObject userObject in _dataModel.AllCreatedObjects)
            {
              CreatePresentations(userObject);
            }
          }
        }
      }
    }

    private void TreeContextMenuClicked(object sender, ITreeNode node, int x, int y)
    {
      // A fresh root menu is built on every right-click and shown only if at least one item was
      // added.
      IMenuItem root = _treePopUpMenu.GetNewRootMenu();
      if (node.Tag is DataModelInstance)
      {
        // if the tag is DataModelInstance, the context menu has been invocated while clicking on the root entity.
        DataModelInstance dataModel = node.Tag as DataModelInstance;
        // Nodes from another data model instance get no menu.
        if (dataModel != _dataModel)
          return;

        // Fill the menu with the object creation depending on the definition of the DataModel
        // The correct DataMode object creation only if the cardinality is respected.
        var userObjectDefinitions = dataModel.Definition.GetUserObjectDefinitionsByParentName(null);

        // Offers the top-level object types (those with no parent name). Cardinality "0" is never
        // offered, "1" is offered only while no object of that name exists, and any other value is
        // treated as unlimited; for example, "1" with one existing object gives occurrences 1 >=
        // 1, so the item is skipped.
        foreach (UserObjectDefinition userObjectDefinition in userObjectDefinitions)
        {
          if (userObjectDefinition.Cardinality != "0")
          {
            int cardinality = -1;
            if (userObjectDefinition.Cardinality == "1")
              cardinality = 1;

            if (cardinality != -1)
            {
              int occurrences = dataModel.GetObjectsByName(userObjectDefinition.Name).Count();
              if (occurrences >= cardinality)
                continue;

            }
            IMenuItem item = root.AddMenuItem(userObjectDefinition.Caption, "");
            item.Tag = userObjectDefinition;
            // Top-level entities are created with a null parent.
            item.OnClick += (s, args) => dataModel.Application.ApplicationContext.CreateDataModelEntity(dataModel, null, (s as IMenuItem).Tag as UserObjectDefinition);
          }
        }
      }
      else if (node.Tag is ICustomUserObject)
      {
        // The context menu has been invocated while clicking on a node belonging to the data model.
        // Fill the menu depending on the possible childrens.
        DataModelUserObject userObject = (node.Tag as CustomApplication.UserObject).Entity as DataModelUserObject;

        // The node's tag is a user object whose Entity is the data model object; objects of
        // another instance get no menu.
        DataModelInstance dataModel = userObject.DataModel;
        if (dataModel != _dataModel)
          return;

        // Offers the child types defined under this object's name, with the same cardinality rules
        // applied to its direct children only.
        var userObjectDefinitions = dataModel.Definition.GetUserObjectDefinitionsByParentName(userObject.Name);

        foreach (UserObjectDefinition userObjectDefinition in userObjectDefinitions)
        {
          if (userObjectDefinition.Cardinality != "0")
          {
            int cardinality = -1;
            if (userObjectDefinition.Cardinality == "1")
              cardinality = 1;

            if (cardinality != -1)
            {
              int occurrences = userObject.ChildrenEntities.Count(c => c.Name == userObjectDefinition.Name);
              if (occurrences >= cardinality)
                continue;
            }
            IMenuItem item = root.AddMenuItem(userObjectDefinition.Caption, "");
            item.Tag = userObjectDefinition;
            // The parent is read again from node.Tag when the item is clicked, and the new entity
            // is created as its child.
            item.OnClick += (s, args) => dataModel.Application.ApplicationContext.CreateDataModelEntity(dataModel, ((node.Tag as CustomApplication.UserObject).Entity as DataModelUserObject), (s as IMenuItem).Tag as UserObjectDefinition);
          }
        }
      }

      if (root.Items.Any())
      {
        _treePopUpMenu.MenuRoot = root;
        _treePopUpMenu.Show(x, y);
      }
    }

    private ITreeNode CreateTreeNodeFromDataModelUserObject(ITreeComponent treeComponent, DataModelInstance dataModel, DataModelUserObject userObject)
    {
      ITreeNode node = treeComponent.CreateTreeNode(userObject.Caption, "");
      node.Tag = userObject.UserEntity;

      // The icon is set only when the extension resolves the image name to a non-empty path;
      // otherwise the node keeps no icon.
      if (!string.IsNullOrWhiteSpace(userObject.Icon))
      {
        string fullPath = dataModel.Application.Extension.FindImage(userObject.Icon);
        if (!string.IsNullOrWhiteSpace(fullPath))
        {
          node.Icon = fullPath;
        }
      }
      return node;
    }

    /// <summary>
    /// Builds a detached subtree for the whole instance in two passes: first one node per created
    /// object, then each node attached to its parent's node or to the instance node.
    /// </summary>
    private ITreeNode CreateTreeFromDataModelInstance(ITreeComponent treeComponent, DataModelInstance dataModel)
    {
      ITreeNode rootNode = treeComponent.CreateTreeNode(dataModel.Name, "");
      rootNode.Tag = dataModel;

      if (!string.IsNullOrWhiteSpace(dataModel.Definition.Icon))
      {
        string fullPath = dataModel.Application.Extension.FindImage(dataModel.Definition.Icon);
        if (!string.IsNullOrWhiteSpace(fullPath))
        {
          rootNode.Icon = fullPath;
        }
      }

      // Create a node for each user object created by the DataModel.
      // Store them a dictionnary to be able to create the tree entities.
      Dictionary<int, ITreeNode> nodes = new Dictionary<int, ITreeNode>();
      // Indexing nodes by Id lets the second pass find a parent in any order; a duplicate Id makes
      // Add throw.
      foreach (DataModelUserObject userObject in dataModel.AllCreatedObjects)
      {
        ITreeNode node = CreateTreeNodeFromDataModelUserObject(treeComponent, dataModel, userObject);
        nodes.Add(userObject.Id, node);
      }

      // Associate each UserObject node to its parent.
      foreach (ITreeNode node in nodes.Values)
      {
        // The tag set in CreateTreeNodeFromDataModelUserObject is unwrapped back to the data model
        // object to read its parent.
        DataModelUserObject userObject = (node.Tag as CustomApplication.UserObject).Entity as DataModelUserObject;

        if (userObject.ParentEntity != null)
        {
          // A parent Id that is not among the created objects makes this lookup throw.
          ITreeNode parentNode = nodes[userObject.ParentEntity.Id];
          parentNode.AddChild(node);
        }
        else
          rootNode.AddChild(node);
      }
      return rootNode;
    }

    /// <summary>
    /// Hides the previously selected object and removes its highlight, then shows and highlights
    /// the newly clicked object and fills the properties component. comp is looked up again on
    /// every selection by the handler set up in Initialize.
    /// </summary>
    private void treeComponent_ItemSelected(ITreeComponent sender, TreeItemSelectedEventArgs args, PropertiesComponentRenderer comp)
    {
      // Unselection of the current selected object, the properties no more visible.
      DataModelUserObject objectToUnselect = null;

      // objectToUnselect ends up holding the newly clicked object, or null when the node is not an
      // object of this data model.
      CustomApplication.UserObject userObject = args.Node.Tag as CustomApplication.UserObject;
      if (userObject != null)
      {
        objectToUnselect = (userObject.Entity as DataModelUserObject);

        // The Tag data contains the UserEntity object.
        // The UserEntity objects owns SimData entities containing SimProperties
        // Add properties comp
        if (objectToUnselect != null && objectToUnselect.DataModel.Name == _dataModel.Name)
        {
          // Properties are pushed only when the collection has at least one descendant; otherwise
          // the component keeps what it showed before.
          if ((((args.Node.Tag as CustomApplication.UserObject).Entity as DataModelUserObject).Properties as PropertyCollection).AllDescendants.Any())
          {
            comp.SetProperties((((args.Node.Tag as CustomApplication.UserObject).Entity as DataModelUserObject).Properties as PropertyCollection));
            comp.Refresh();
          }
        }
        else
          objectToUnselect = null;
      }

      // Clicking the data model node itself empties the properties component.
      DataModelInstance dataModel = args.Node.Tag as DataModelInstance;
      if (dataModel != null && dataModel.Name == _dataModel.Name)
      {
        comp.SetProperties(null);
      }

      // The previous selection is hidden before the new one is shown, so clicking the same node
      // again runs OnHide and then OnShow on that object.
      if (_selectedObjectId > -1)
      {
        DataModelUserObject obj = _dataModel.AllCreatedObjects.FirstOrDefault(o => o.Id == _selectedObjectId);
        if (obj != null)
          obj.OnHide();

        if (_presentations.ContainsKey(_selectedObjectId))
        {
          foreach (Presentations.Presentation pre in _presentations[_selectedObjectId])
            pre.Unhighlight();
        }
      }

      // Selection of the current selected object, the properties become visible.
      if (objectToUnselect != null)
      {
        // Invoke the OnShow function to draw de object in the viewer if needed.
        objectToUnselect.OnShow();

        // Objects without presentations are still shown and become the stored selection.
        if (_presentations.ContainsKey(objectToUnselect.Id))
        {
          foreach (Presentations.Presentation pre in _presentations[objectToUnselect.Id])
            pre.Highlight();
        }
        _selectedObjectId = objectToUnselect.Id;
      }
      else
        _selectedObjectId = -1;
    }

    /// <summary>
    /// Creates presentations for one object from the items of the presentation named in the
    /// definition whose UserObject matches the object's name. Each call adds new presentations and
    /// change handlers to the object's list rather than replacing earlier ones.
    /// </summary>
    public void CreatePresentations(DataModelUserObject userObject)
    {
      foreach (var xmlPresentation in _customApplication.ApplicationDefinition.DataModel.Presentations.Where(p => p.Name == _definition.PresentationName).SelectMany(p=>p.Items).Where(p => p.UserObject == userObject.Name))
      {
        // Scene items are used only when a scene component is configured, and image items only
        // when an image component is; other items are ignored.
        if (xmlPresentation is Melmedex.ACT.Core.XmlDataModel.Application.ScenePresentation && !string.IsNullOrWhiteSpace(_definition.SceneComponent))
        {
          ISceneGraphComponent dd = _panel.GetComponent(_definition.SceneComponent.Split('/')) as ISceneGraphComponent;

          Presentations.ScenePresentation presentation = new Presentations.ScenePresentation(_customApplication, xmlPresentation, userObject, dd.Scene);
          // Picking the object in the scene calls the tree's OnItemSelected with the node whose
          // tag is the object's UserEntity, linking a scene pick to that tree node.
          presentation.Selected += (s,args) => 
          {
            if (!string.IsNullOrWhiteSpace(_definition.TreeComponent))
            {
              TreeComponentRenderer tree = _panel.GetComponent(_definition.TreeComponent.Split('/')) as TreeComponentRenderer;

              tree.OnItemSelected(tree.FindNode(tree.RootNode,userObject.UserEntity));
            }
          };

          // The list for an Id is created on first use, so objects with several presentations
          // share one entry.
          if (!_presentations.ContainsKey(userObject.Id))
            _presentations.Add(userObject.Id, new List<Presentations.Presentation>());

          _presentations[userObject.Id].Add(presentation);

          presentation.Initialize();
          // Each presentation redraws whenever its object reports a change.
          userObject.ObjectChanged += (ss, aa) => 
          {
            presentation.Update();
          };
        }
        else if (xmlPresentation is Melmedex.ACT.Core.XmlDataModel.Application.ImagePresentation && !string.IsNullOrWhiteSpace(_definition.ImageComponent))
        {
          IImageComponent imageComp = _panel.GetComponent(_definition.ImageComponent.Split('/')) as IImageComponent;

          Presentations.ImagePresentation presentation = new Presentations.ImagePresentation(_customApplication, xmlPresentation, userObject, imageComp);

          if (!_presentations.ContainsKey(userObject.Id))
            _presentations.Add(userObject.Id, new List<Presentations.Presentation>());

          _presentations[userObject.Id].Add(presentation);

          presentation.Initialize();
          userObject.ObjectChanged += (ss, aa) =>
          {
            presentation.Update();
          };
        }
      }
    }
  }
}
