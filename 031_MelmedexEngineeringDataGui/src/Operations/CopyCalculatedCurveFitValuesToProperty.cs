/*
 * Offers a Property-view operation that copies a curve fit's calculated values into the selected
 * property data. GuiItemCallBack sets visibility and enablement from add-in state, view focus, the
 * header row and the single selected SelectionTag. Invoke then reads the same kind of tag to find
 * the target and the curve fit registry. Only selections of the calculated-curve-fit kind lead to
 * a copy; any other selection makes Invoke return without work.
 */
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.CurveFitting;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui;
using Melmedex.EngineeringData.GUI;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Gui.Operations
{
  [Melmedex.UI.Attributes.ApplicableView("Property")]
  [Melmedex.UI.Attributes.GuiOperation("Copy Calculated Values To Property")]
  [Melmedex.UI.Attributes.ContextMenuEntry(Priority=12.3f)]
  [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.RibbonTab | Melmedex.UI.Attributes.AttributeOptions.ContextMenu)]
  public class CopyCalculatedCurveFitValuesToProperty : IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// Copies the calculated curve fit values to the selected property.
    /// </summary>
    /// <param name="context"></param>
    public void Invoke(GuiOperationContext context)
    {
      Melmedex.Core.DataModel.DataReference drProp = null;
      CurveFitRegistry curveFitRegistry = null;

      // Only a single selected tag is considered; with none, both locals stay null and the final
      // check skips the copy.
      SelectionTag selectionTag = context.View.GetSingleUISelection<SelectionTag>();

      if (selectionTag != null)
      {
        switch (selectionTag.SelectionType)
        {
          case SelectionTag.ESelectionType.CALCULATED_CURVE_FIT_DATA:
            {
              //Input Table and Output Property are in a CurveFit
              drProp = selectionTag.PropertyDataDataReference;
              curveFitRegistry = selectionTag.CurveFitRegistry;
              break;
            }
          // Any other selection kind ends the operation at once.
          default:
            {
              return;
            }
        }
      }

      if (drProp != null && curveFitRegistry != null)
      {
        //Override the curve fit
        CopyCurveFittingCoefficients.InvokeAndWait(context.CommandContext, curveFitRegistry.CurveFittedDataReference, drProp);
      }
    }

    /// <summary>
    /// Callback to determine visiblity and enable states.
    /// </summary>
    /// <param name="context"></param>
    public void GuiItemCallBack(GuiInformationContext context)
    {
      // Both flags are cleared if the add-in is not initialized, engineering data is not being
      // edited, or neither the outline nor the detail view has focus.
      if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) || (!Addin.OutlineViewHasFocus && !Addin.DetailViewHasFocus))
      {
        context.Visible = context.Enabled = false;
      }

      // A view row index of zero or below is the header row, so the item is hidden there.
      if (context.Source != null && context.Source is Melmedex.UI.Views.TableModel.Coordinate && (context.Source as Melmedex.UI.Views.TableModel.Coordinate).ViewRowIndex <= 0)//Headers
      {
        context.Visible = context.Enabled = false;
        return;
      }

      if (context.View.Name == "Property")
      {
        SelectionTag selectionTag = context.View.GetSingleUISelection<SelectionTag>();
        if (selectionTag != null)
        {
          Melmedex.Core.DataModel.DataReference drCurveFit = null;
          Melmedex.Core.DataModel.DataReference drProp = null;

          // For any selection kind other than calculated curve fit data, both references stay null
          // and the check below hides the item.
          switch (selectionTag.SelectionType)
          {
            case SelectionTag.ESelectionType.CALCULATED_CURVE_FIT_DATA:
              {
                drCurveFit = selectionTag.CurveFitRegistry.CurveFittedDataReference;
                drProp = selectionTag.PropertyDataReference;
                break;
              }
          }

          //If any of these are null or dead, its cause the model is too large to
          //display and generate a curve fit
          if (drCurveFit == null || drProp == null || !drCurveFit.IsAlive || !drProp.IsAlive)
          {
            context.Visible = context.Enabled = false;
            return;
          }

          // The property's container stays read-locked while its editability is tested.
          using (LockHelper.ContainerReadLock(context.QueryContext, drProp.Container))
          {
            // Hidden when the container cannot be edited, or when it is the project's engineering
            // data container while a slave cell is being viewed.
            if (!Util.IsEDContainerEditable(context.QueryContext, drProp.Container) || (Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(context.QueryContext, drProp.Container) && EditEngineeringData.IsViewingSlaveEDCell))
            {
              context.Visible = context.Enabled = false;
              return;
            }
          }

          // Every check passed, so the copy is offered.
          context.Enabled =
          context.Visible = true;
        }
      }
    }
  }
}
