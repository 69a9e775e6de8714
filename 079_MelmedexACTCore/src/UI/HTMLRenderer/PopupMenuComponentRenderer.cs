using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  /// <summary>
  /// This class manages the renderer for a PopupMenu control.
  /// </summary>
  [UIComponent("popupMenuComponent", true)]
  public class PopupMenuComponentRenderer : ComponentRenderer, IPopupMenuComponent
  {
    private PopupMenuWebObject _popupWebObject;

    public PopupMenuComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
      XmlDataModel.UI.ComponentDefinition definition, Component component)
      : base(container, parent, layoutDefinition, definition, component)
    {
    }

    protected override DataWebObject InternalCreateData()
    {
      return new PopupMenuWebObject(_componentWebObject.Name);
    }

    /// <summary>
    /// Initialize the data object of the component.
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();

      // This caches the data object created by the base class. Show and MenuWidth read the cached
      // field, so calling them before Initialize throws a NullReferenceException.
      _popupWebObject = (PopupMenuWebObject)_data;

      _popupWebObject.OnShow = new CallbackWebObject("OnShow", Container);
      // Each Initialize installs a new, empty root. Items added before this point are no longer
      // reachable through MenuRoot.
      MenuRoot = GetNewRootMenu();
    }

    /// <summary>
    /// The returned root is not attached to the menu until it is assigned to MenuRoot.
    /// </summary>
    public IMenuItem GetNewRootMenu()
    {
      return new MenuItem("root", Container);
    }

    /// <summary>
    /// Add an item (a button) in the popup menu.
    /// </summary>
    /// <param name="caption">The text of the item.</param>
    /// <param name="tooltip">The tooltip of the item.</param>
    /// <returns>The new menu item.</returns>
    public IMenuItem AddMenuItem(string caption, string tooltip = "")
    {
      // Items go under the current root, which is null until Initialize has run.
      return MenuRoot.AddMenuItem(caption, tooltip);
    }

    /// <summary>
    /// Add a separator in the popup menu.
    /// </summary>
    public void AddSeparator()
    {
      MenuRoot.AddSeparator();
    }

    /// <summary>
    /// Gets or sets the root item of the menu.
    /// </summary>
    public IMenuItem MenuRoot
    {
      get
      {
        return ((PopupMenuWebObject)_data).MenuRoot;
      }
      set
      {
        ((PopupMenuWebObject)_data).MenuRoot = value;
      }
    }

    /// <summary>
    /// Show the popup menu.
    /// </summary>
    /// <param name="x">The X position.</param>
    /// <param name="y">The Y position.</param>
    public void Show(int x, int y)
    {
      _popupWebObject.XPosition = x;
      _popupWebObject.YPosition = y;

      // The position is stored before Refresh so that this refresh carries the new coordinates.
      Refresh();
    }

    /// <summary>
    /// This method programmatically emulates a click on the item.
    /// </summary>
    /// <param name="id">The Id of the item.</param>
    public void TriggerClick(string id)
    {
      PopupMenuWebObject webObj = (PopupMenuWebObject)_data;

      // The first action sets TriggerClick to the item id, and the second clears it back to null.
      TriggerAction(() => webObj.TriggerClick = id, () => webObj.TriggerClick = null);
    }

    public int MenuWidth
    {
      get { return _popupWebObject.Width; }
      // The width is only stored and takes no effect until a later Refresh.
      set { _popupWebObject.Width = value; }
    }

    public bool HasMenuItems
    {
      get { return MenuRoot.Items.Count > 0; }
    }
  }
}
