/*
 * Renders one element of a path display, keeping its caption, image, first-element flag and used
 * flag in a PathElementWebObject held in _data. Each getter reads straight from that object, and
 * each setter writes to it and then calls Refresh, so setting several properties in a row
 * refreshes once per setter.
 */
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  /// <summary>
  /// This class manages the renderer for a PathElement control.
  /// </summary>
  [UIComponent("pathElementComponent", true)]
  public class PathElementComponentRenderer : ComponentRenderer
  {
    public PathElementComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
      XmlDataModel.UI.ComponentDefinition definition, Component component)
      : base(container, parent, layoutDefinition, definition, component)
    {
    }

    protected override DataWebObject InternalCreateData()
    {
      // Unlike ImageComponentRenderer, this names the data object after the renderer's Name rather
      // than _componentWebObject.Name.
      PathElementWebObject obj = new PathElementWebObject(Name);
      return obj;

    }

    public string Caption
    {
      get { return ((PathElementWebObject)_data).Caption; }
      set
      {
        ((PathElementWebObject)_data).Caption = value;
        Refresh();
      }
    }

    public string Image
    {
      get { return ((PathElementWebObject)_data).Image; }
      set
      {
        ((PathElementWebObject)_data).Image = value;
        Refresh();
      }
    }

    public bool IsFirstElement
    {
      get { return ((PathElementWebObject)_data).IsFirstElement; }
      set
      {
        ((PathElementWebObject)_data).IsFirstElement = value;
        Refresh();
      }
    }

    public bool Used
    {
      get { return ((PathElementWebObject)_data).Used; }
      set
      {
        ((PathElementWebObject)_data).Used = value;
        Refresh();
      }
    }

  }
}
