/*
 * Offers a "Create Developer Chart" entry in the DX Development menu. The callback shows it only
 * when development functionality is enabled and the single container selected on the Project
 * Schematic is a ResponseSurface. Invoke resolves that container's meta-model, queries its
 * response points, and creates a chart named "Developer Chart" from the first returned reference.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.DesignXplorer.GUI
{
  [GuiOperation("Create Developer Chart", IsNestableOperation = true), ApplicableView("TabularDataView"), ApplicableView("Data"), MenuEntry("DX Development", Priority = 3f),
  Visibility(AttributeOptions.CheckApplicableView | AttributeOptions.CheckHasData | AttributeOptions.CheckCompatibleUI)]
  public class CreateDeveloperChartOperation : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      ProjectSchematicView pView = context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
      // Without a ProjectSchematic view there is no selection to resolve, so nothing happens.
      if (pView == null)
        return;

      // Get the selection on the Project Schematic, as the analysed meta-model should be highlighted on it
      Melmedex.Core.DataModel.ProjectSystem.DataContainerReference InteractionValuesContainer = (pView as ProjectSchematicView).GetSingleUISelection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
      DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context.CommandContext, InteractionValuesContainer);
      // Only element 0 of the returned set is passed to the chart creation.
      DataReferenceSet sampleSet = GetResponsePointsesQuery.InvokeAndWait(context.CommandContext, metaModel);

      CreateDeveloperChartInvoker.InvokeAndWait(context.CommandContext, metaModel, "Developer Chart", sampleSet[0]);
    }

    /// <summary>
    /// Callback upon selection change
    /// </summary>
    public void GuiItemCallBack(GuiInformationContext context)
    {
      // The callback never sets Visible to false; each failed check simply leaves the entry as it
      // was.
      if (Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.EnableDevelopmentFunctionality)
      {
        ProjectSchematicView pView = context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
        if (pView == null)
          return;

        // Get the selection on the Project Schematic, as the analysed meta-model should be highlighted on it
        Melmedex.Core.DataModel.ProjectSystem.DataContainerReference InteractionValuesContainer = (pView as ProjectSchematicView).GetSingleUISelection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
        if (InteractionValuesContainer != null)
        {
          string containerType = context.QueryContext.Project.GetContainerType(InteractionValuesContainer);
          // Exact string comparison against the ResponseSurface container type; other
          // DesignXplorer containers do not show the entry.
          if (containerType == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
          {
            context.Visible = true;
          }
        }
      }
    }
  }
}
