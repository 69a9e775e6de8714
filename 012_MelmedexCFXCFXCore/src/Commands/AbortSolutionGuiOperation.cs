/*
 * Adds an Abort Update context-menu operation for CFX solution containers, built on the shared
 * solver-task abort base. The base calls AllowOperation for each task.
 */
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Gui;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI.Attributes;

namespace Melmedex.CFX.CFXCore.Commands
{
  [ContextMenuEntry(Priority = (int)ContextMenuPriority.Solve + 0.24f)]
  [GuiOperation("Abort Update", ImageName = "CFXSolver", AllowNestedOperations = true, IsNestableOperation = true)]
  [Visibility(AttributeOptions.VisibleOverAll)]
  public class AbortSolutionGuiOperation : AbortSolverTaskGuiOperationBase
  {
    protected override ContainerKey ContainerKey
    {
      get { return FoundationAddin.ContainerKey; }
    }

    protected override string ContainerType
    {
      get { return "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"; }
    }

    protected override bool AllowOperation(SolverTask solverTask)
    {
      // Aborting is refused when the task's container has a coupled server container, and allowed
      // otherwise.
      if( GetCoupledServerContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, solverTask.Container.ContainerReference ) != null )
      {
        return false;
      }
      return true;
    }
  }
}
