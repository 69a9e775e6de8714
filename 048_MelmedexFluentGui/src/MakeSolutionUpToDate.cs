/*
 * Adds a context-menu entry that marks the selected Fluent solution as up to date through
 * MarkSolutionUpToDateCommand. GuiItemCallBack shows it only in the schematic view with both a
 * container and a component cell selected. The container must also be a Fluent solution container
 * whose solution status is Interrupted or whose component state is NeedsAttention.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using Melmedex.Fluent.Query;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

using DataContainerReference = Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;
using Project = Melmedex.Core.DataModel.ProjectSystem.Project;

namespace Melmedex.Fluent.Gui
{
  [GuiOperation("Accept Interrupted Solution as Up-to-Date", AllowNestedOperations = true, ImageName="fluent")]
  [Visibility(AttributeOptions.PcsCell | AttributeOptions.SingleSelection)]
  [ContextMenuEntry(Priority = 2.1f)]
  public class MakeSolutionUpToDate : IGuiOperation
  {
    public void Invoke(GuiOperationContext context)
    {
      DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
      if (container != null)
      {
        MarkSolutionUpToDateCommand.InvokeAndWait(context.CommandContext, container);
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      if (context.View.Name != "ProjectSchematic")
      {
        context.Visible = false;
        return;
      }
      DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
      if (container == null)
      {
        context.Visible = false;
        return;
      }
      IComponentSelection pcsCell = context.View.GetSingleUISelection<IComponentSelection>();
      if (pcsCell == null)
      {
        context.Visible = false;
        return;
      }
      DataReference entity = pcsCell.Entity;
      // The component state is queried before the container type is checked, so it is fetched even
      // for non-Fluent cells.
      State systemState = GetComponentStateQuery.InvokeAndWait(context.QueryContext, entity).State;

      SolutionData solution = Utilities.GetFluentSolutionObject(container, context.QueryContext);
      // The && short-circuits, so solution.solutionStatus is read only for a Fluent solution
      // container; either an interrupted solution or a NeedsAttention state then shows the entry.
      context.Visible = Utilities.IsFluentSolutionContainer(container, context.QueryContext) && ((solution.solutionStatus == SolutionStatus.Interrupted) || (systemState == State.NeedsAttention));
    }
  }
}
