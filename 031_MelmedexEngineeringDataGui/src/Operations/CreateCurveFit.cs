/*
 * Adds a curve fit chosen in the Toolbox to the property data selected in the Property view, for
 * the material selected in the Data view. The callback shows the item only in the Toolbox view
 * while engineering data is being edited. Invoke repeats the lookups for each selected toolbox
 * entry that carries a CurveFitOption.
 */
using Melmedex.UI.Interfaces;
using Melmedex.EngineeringData.Commands;
using Melmedex.Core.Commands;
using Melmedex.UI;
using Melmedex.EngineeringData.Material;
using Melmedex.UI.Attributes;
using Melmedex.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.UI.Toolkit;
using TableModel = Melmedex.UI.Views.TableModel;

using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Gui.Operations
{
  [ApplicableView("Property")]
  [GuiOperation("Create Curve Fitting")]
  [Visibility(AttributeOptions.ContextMenu | AttributeOptions.RibbonTab)]
  public class CreateCurveFit : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      foreach (IToolboxEntry entry in context.View.GetSelection<IToolboxEntry>())
      {
        CurveFitOption option = entry.Tag as CurveFitOption;
        if (option != null)
        {
          SelectionTag selectionTag = context.View.Workspace.GetView("Property").GetSingleUISelection<SelectionTag>();
          DataReference drMaterial = context.View.Workspace.GetView("Data").GetSingleUISelection<DataReference>();
          if (selectionTag != null && drMaterial != null)
          {
            // Data-dependent and standard curve-fit selections break out to AddCurveFit; any other
            // kind skips this entry through continue.
            switch (selectionTag.SelectionType)
            {
              case SelectionTag.ESelectionType.DATA_DEPENDENT:
                {

                  break;
                }
              case SelectionTag.ESelectionType.STANDARD_CURVE_FIT_DATA:
                {

                  break;
                }
              default:
                {
                  continue;
                }
            }

            Util.AddCurveFit(context.CommandContext, drMaterial, selectionTag.PropertyDataDataReference, option);
          }
        }
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      // Hidden unless the add-in is initialized, engineering data is being edited and the current
      // view is the Toolbox.
      if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) || context.View.Name != "Toolbox")
      {
        context.Visible = context.Enabled = false;
        return;
      }
      context.Visible = context.Enabled = true;
    }
  }
}
