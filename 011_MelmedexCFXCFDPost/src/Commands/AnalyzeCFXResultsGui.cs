/*
 * Schematic command that inserts a post-processing component, built from a named cell template,
 * right after the single selected component. It then binds the new reference to its entity and
 * opens that entity's container for results analysis. A separate callback decides when the command
 * is shown.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.CFX.Foundation;
using static Melmedex.CFX.Foundation.Utils.AppData;
using static Melmedex.CFX.Foundation.Utils.AppData.Template;

namespace Melmedex.CFX.CFDPost.Commands
{
  [GuiOperation("Analyze Results")]
  [ToolboxItem("CFX", Priority = 5.0f)]
  [Visibility(AttributeOptions.Design | AttributeOptions.VisibleAsSingle)]
  [ContextMenuEntry]
  public class AnalyzeCFXResultsGui : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      // Add it to the project
      View view = context.Workspace.GetView("ProjectSchematic");
      // If there is no schematic view or no single component selection, the command ends silently
      // without error.
      IComponentSelection selectedEntity = view != null ? view.GetSingleUISelection<IComponentSelection>() : null;
      if (selectedEntity == null)
      {
        return;
      }
      // Get the template
      DataReference template = FoundationAddin.GetCellTemplateByName(context.CommandContext, "CFDPostTemplate");
      if (template == null)
      {
        throw new Exception("Could not locate CFDPost template!");
      }
      //
      // Insert a CFG design from this template
      //
      Output<DataReference> created = new Output<DataReference>();
      // The new component is inserted after the selected one under the post cell name. Its
      // reference comes back through the Output holder.
      InsertComponentAfterCommand.InvokeAndWait(context.CommandContext, null, template, CFXAppSystem.c_postCellName, selectedEntity.Entity, created);
      DataReference exampleCFD = created.Get();
      // Binding the returned reference to a ComponentEntity yields the data container that the
      // editing step then opens.
      ComponentEntity exampleSystemEntity = context.CommandContext.Project.Bind<ComponentEntity>(exampleCFD);
      if (exampleSystemEntity == null)
      {
        throw new Exception("Could not bind to CellEntity as expected!");
      }
      EditResultsAnalysisInvoker.InvokeAndWait(context.CommandContext, exampleSystemEntity.DataContainer, true);
    }

    /// <summary>
    /// Shown only when a CFX solution container is selected in the schematic.
    /// </summary>
    public void GuiItemCallBack(GuiInformationContext guiInformation)
    {
      View view = guiInformation.Workspace.GetView("ProjectSchematic");
      // Invoke does not check the container type itself; only this visibility rule limits the
      // command to CFX solution selections.
      guiInformation.Visible = (view != null && UIHelpers.GetSelectedContainerByEntityType(view, guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer") != null);
    }
  }
}
