/*
 * Provides two interrupt operations for CFX solution updates, both keyed on the CFX foundation
 * container key. The first is a context-menu operation whose base class does the interrupting; it
 * only supplies the solution container type and key and declines any solver task whose container
 * is attached to a coupled server. The second is invoked with a container argument: it looks up
 * that container's solver task and, if the task can be interrupted, stops it in the background
 * with an Interrupted status. A container without a solver task is ignored.
 */
#region Using Directives

using Melmedex.UI.Attributes; 
using Melmedex.Addins.Infrastructure.Solving.Data; 
using Melmedex.ProjectSchematic.Queries; 
using Melmedex.CFX.CFXCore.Data; 
using Melmedex.Addins.Infrastructure.Solving.Gui; 
using Melmedex.Core.Commands; 
using Melmedex.Core.DataModel.ProjectSystem; 
using Melmedex.CFX.Foundation; 

#endregion

namespace Melmedex.CFX.CFXCore.Commands
{
  /// <summary>
  /// Interrupts Solution
  /// </summary>
  [ContextMenuEntry(Priority = 50.23f)]
  [Visibility(AttributeOptions.IsControl)]
  [GuiOperation("Interrupt Update", ImageName = "CFXSolver", AllowNestedOperations = true, IsNestableOperation = true)]
  public class InterruptSolutionGuiOperation : InterruptSolverTaskGuiOperationBase
  {
    #region Overrides
    /// <summary>
    /// Container type string that the base operation matches against, here the CFX solution
    /// container.
    /// </summary>
    protected override string ContainerType
    {
      get
      {
        return CFXCoreAddin.CFXSolutionContainerTypeString;
      }
    }

    protected override ContainerKey ContainerKey
    {
      get
      {
        return FoundationAddin.ContainerKey;
      }
    }

    /// <summary>
    /// Returning false declines the operation for this task, which happens whenever the query finds
    /// a coupled server container for the task's container.
    /// </summary>
    protected override bool AllowOperation(SolverTask solverTask)
    {
      // The Solution data is not stopped via solver task if running via coupled server
      if (GetCoupledServerContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, solverTask.Container.ContainerReference) != null)
      {
        return false;
      }

      return true;
    }
    #endregion
  }

  [GuiOperation("Invokable Interrupt Update", ImageName = "CFX", AllowNestedOperations = true)]
  [Visibility(AttributeOptions.IsButtonOrMenu | AttributeOptions.CfxOnly)]
  public class InvokableInterruptSolutionGuiOperation : Melmedex.CFX.Foundation.Commands.ArgumentedGuiOperationBase
  {
    /// <summary>
    /// Key under which callers must pass the target container reference in the operation arguments.
    /// </summary>
    internal const string ContainerArgument = "Container";

    public override void Invoke(Melmedex.UI.GuiOperationContext context, Melmedex.UI.GuiOperationArgs args)
    {
      // The cast throws if the value stored under the Container key is of another type.
      DataContainerReference containerRef = (DataContainerReference)args[ContainerArgument];
      SolverTask solverTask = SolverTask.GetSolverTaskDataObject(containerRef, FoundationAddin.ContainerKey);
      // No solver task for this container means there is nothing to interrupt, so the operation
      // returns quietly.
      if (solverTask == null)
      {
        return;
      }

      // Stop the Solver Task
      if (solverTask.IsInAValidStateToInterrupt)
      {
        // The status passed marks the stop as an interruption rather than a cancellation of the
        // command.
        solverTask.StopBackground(context.CommandContext, CommandCancellationStatus.Interrupted);
      }
    }
  }
}
