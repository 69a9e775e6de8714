/*
 * Provides a schematic context-menu operation that reinitializes a selected CFX setup container.
 * GuiItemCallBack first hides and disables the entry, then turns it back on only when the
 * selection is a CFXSetupContainer whose first CUE source object has a non-empty InitCCL property.
 * Invoke needs a ProjectSchematicView and a selection that is not a sharing slave. It shows a busy
 * status, runs the reinitialize command synchronously, and clears the status in a finally block.
 */
using System;
using System.Runtime;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.CFX.Foundation.Commands;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.CFX.CFXCore.Commands
{
  [Visibility(AttributeOptions.InSchematicContainerPopup | AttributeOptions.InSchematicProcessMenu)]
  [GuiOperation("Reinitialize", ImageName = "clear", AllowNestedOperations = true)]
  [ApplicableView("ProjectSchematic")]
  [ContextMenuEntry(Priority = 100.0f, IsDefault = false)]
  public class ReinitializeSetupGui : IGuiOperation, IGuiOperationContainer
  {
    #region Public Methods
    public void Invoke(GuiOperationContext context)
    {
      ProjectSchematicView projectSchematicView = context.View as ProjectSchematicView;

      // A null view short-circuits before the selection check runs, so a non-schematic view never
      // reaches IsSharingSlave.
      if (projectSchematicView == null || context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
      {
        return;
      }

      DataContainerReference selectedData = context.View.GetSingleUISelection<DataContainerReference>();
      if (selectedData == null)
      {
        return;
      }

      // The status is keyed by this operation's string form, so ClearStatus removes exactly the
      // message set here.
      string statusID = ToString();
      projectSchematicView.Workspace.SetStatus(statusID, Core.Locale.Message.Format("Reinitializing the Setup component..."),
          projectSchematicView.Images["busy"]);

      try
      {
        // InvokeAndWait blocks until the command finishes, so the busy status stays up for its
        // whole run.
        ReinitializeContainerCommandInvoker.InvokeAndWait(context.CommandContext, selectedData);
      }
      finally
      {
        // Running this in finally clears the busy status even when the reinitialize command
        // throws.
        projectSchematicView.Workspace.ClearStatus(statusID);
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      // disable until we know otherwise
      context.Visible = false;
      context.Enabled = false;

      DataContainerReference dcRef = context.View.GetSingleUISelection<DataContainerReference>();
      if (dcRef == null)
      {
        return;
      }

      string containerType = context.QueryContext.Project.GetContainerType(dcRef);
      // Only this exact type string passes; any other container keeps the entry hidden and
      // disabled.
      if (containerType != "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer")
      {
        return;
      }

      bool hasSetupTaskCCL = false;

      CUESourceDataObject cueSource = null;

      // The read lock is held for both the reference scan and the property read, and is released
      // when the using block ends.
      using (context.QueryContext.ContainerReadLock(dcRef))
      {
        var dataReferences = context.QueryContext.Project.GetAllDataReferences(dcRef);
        // Only the first reference that implements CUESourceDataObject is bound; any later ones
        // are ignored.
        foreach (DataReference dataRef in dataReferences)
        {
          if (context.QueryContext.Project.Implements<CUESourceDataObject>(dataRef))
          {
            cueSource = context.QueryContext.Project.Bind<CUESourceDataObject>(dataRef);
            break;
          }
        }

        if (cueSource != null)
        {
          string setupTaskCCL = context.QueryContext.Project.GetProperty(cueSource.GetDataReference(),
            "InitCCL") as string;
          // A missing or non-string InitCCL becomes null through the as-cast, so it counts the
          // same as an empty string.
          hasSetupTaskCCL = !String.IsNullOrEmpty(setupTaskCCL);
        }
      }

      // Visibility and enablement always match here: both are true or both are false.
      context.Visible = context.Enabled = hasSetupTaskCCL;

      return;
    }
    #endregion
  }
}
