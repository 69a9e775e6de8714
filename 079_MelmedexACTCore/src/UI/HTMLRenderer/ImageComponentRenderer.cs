/*
 * Backs an image control with an ImageWebObject created by InternalCreateData and held in _data.
 * The write-only properties and SetSize store their values there, and only Source also pushes its
 * change with a SetSource message.
 */
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  /// <summary>
  /// This class manages the renderer for a Image control.
  /// </summary>
  [UIComponent("imageComponent", true)]
  public class ImageComponentRenderer : ComponentRenderer, IImageComponent
  {
    public ImageComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
      XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
    {
    }

    /// <summary>
    /// Starts with centring off and width and height at -1; SetSize and Center later overwrite
    /// these.
    /// </summary>
    protected override DataWebObject InternalCreateData()
    {
      ImageWebObject obj = new ImageWebObject(_componentWebObject.Name);
      obj.Center = false;
      obj.Width = -1;
      obj.Height = -1;
      return obj;
    }

    public string Source
    {
      set
      {
        ((ImageWebObject)_data).Source = value;
        SendMessage("SetSource", value, true);
      }
    }

    /// <summary>
    /// Only updates the data object; unlike Source, it sends no message here.
    /// </summary>
    public void SetSize(int width, int height)
    {
      ((ImageWebObject)_data).Width = width;
      ((ImageWebObject)_data).Height = height;
    }

    public string AlternateText
    {
      set { ((ImageWebObject)_data).AlternateText = value; }
    }

    public bool Center
    {
      set { ((ImageWebObject)_data).Center = value; }
    }
  }
}
