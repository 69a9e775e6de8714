using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Dialogs;
using Melmedex.UI;
using Melmedex.Core.Commands;
using Melmedex.UI.Views;
using Melmedex.MultiphysicsCoupling.Core.Commands;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  /// <summary>
  /// Gui operation for adding properties to SCProperty table (or SCChart table).
  /// </summary>
  public class AddPropertyGUIOperation : GuiOperation
  {
    /// <summary>
    /// Passed unchanged to AddProperty as the name of the property to add.
    /// </summary>
    private readonly string parameter;
    private readonly string text;
    private readonly string imageName;

    internal AddPropertyGUIOperation(string parameter, string text, string imageName = null)
    {
      this.parameter = parameter;
      this.text = text;
      this.imageName = imageName;
    }

    internal string Text
    {
      get { return this.text; }
    }

    internal string ImageName
    {
      get { return this.imageName; }
    }

    /// <summary>
    /// Invokes the operation when executed from UI.
    /// </summary>
    /// <param name="context">GuiOperationContext used when executing the operation from UI.</param>
    public override void Invoke(GuiOperationContext context)
    {
      var view = context.View;
      // When invoked from the Property view, the target item is taken from the Data view's
      // selection, since the property table has no selection of its own.
      if (context.View.Name == "Property")
      {
        view = context.Workspace.GetView("Data", true);
      }

      if (view != null)
      {
        var selection = view.GetSingleUISelection<SCTagInfo>();
        // Does nothing without a single selected item holding a data reference.
        if (selection != null && selection.DataReference != null)
          AddExpertSettingsPropertyInvoker.InvokeAndWait(context.CommandContext, selection.DataReference, this.parameter);
      }
    }
  }
}
