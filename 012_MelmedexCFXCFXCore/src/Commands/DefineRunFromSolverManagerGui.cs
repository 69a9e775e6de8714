/*
 * Opens the run-definition editor for a container taken from a shared static queue. Callers push
 * container references with AddUpdateToQueue, and each Invoke removes the oldest one. Invoke then
 * checks that the container has at least one component and waits for the edit command before
 * returning. Both enqueue and dequeue lock on the queue itself, so calls from different threads
 * cannot interleave on it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.Foundation;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;

namespace Melmedex.CFX.CFXCore.Commands
{
  [GuiOperation ("Define Run from SM Gui", ImageName = "CFX", // This is the ImageName of the node name for ProjectTree, from ProjectTreeExtensions.
      AllowNestedOperations = true)]
  [Visibility (AttributeOptions.InteractiveUI | AttributeOptions.BatchMode)]
  public class DefineRunFromSolverManagerGui : IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// The queue is static, so it is shared by all instances, and each Invoke consumes exactly one
    /// entry, which means two queued references need two invocations.
    /// </summary>
    private static Queue<DataContainerReference> _containers = new Queue<DataContainerReference>();

    public static void AddUpdateToQueue (DataContainerReference dcref)
    {
      lock (_containers)
      {
        _containers.Enqueue (dcref);
      }
    }

    /// <inheritdoc/>
    public void Invoke (GuiOperationContext context)
    {
      // The dequeue happens only when Count is above zero, so an empty queue leaves this null and
      // leads to the exception below rather than one thrown by Dequeue.
      DataContainerReference containerToUpdate = null;
      lock (_containers)
      {
        if (_containers.Count > 0)
        {
          containerToUpdate = _containers.Dequeue();
        }
      }
      if (containerToUpdate == null)
      {
        throw new InvalidOperationException ("Cannot invoke operation without ContainerToUpdate defined.");
      }

      // The component list is used only to confirm the container has at least one component and is
      // not passed on.
      ReadOnlyCollection<DataReference> components = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait (context.CommandContext, containerToUpdate, false);
      if (components.Count == 0)
      {
        throw new InvalidOperationException ("Cannot find component for container."); // This is too low level for end user.
      }

      // The wait uses -1 as its timeout argument, so Invoke returns only after the edit command
      // suspends or completes.
      EditRunDefinitionCommand.InvokeAsync (context.CommandContext, containerToUpdate, EditRunDefinitionCommand.ExecutionControlConflictOptions.Default).WaitForSuspendOrComplete (-1, true);
    }

    public void GuiItemCallBack (GuiInformationContext context)
    {
    }
  }
}
