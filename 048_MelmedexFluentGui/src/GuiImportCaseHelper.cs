/*
 * Shared helpers for importing a Fluent case file into a setup cell of the project schematic.
 * OkToImport checks the cell's sharing, mesh and connection state, asks the user to confirm each
 * disruptive case, and reports whether the import may proceed. ImportCase shows a busy status,
 * runs a local or repository import command, refreshes the cell and opens the editor when it is
 * not already open, clearing the status in all cases. ImportCaseVisible tells menu callbacks
 * whether a setup cell can take an import.
 */
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Query;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using DataContainerReference = Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;
using DataReference = Melmedex.Core.DataModel.DataReference;


namespace Melmedex.Fluent.Gui
{
  class GuiImportCaseHelper
  {
    public static string ImportableCaseFileType = "ImportedFluentCase";
    public static string ImportableCaseAndDataFileType = "ImportedFluentCaseAndData";

    /// <summary>
    /// Returns false to stop the import. The checks run in a fixed order and the first one that
    /// applies decides the result: with one mesh cell and two input pins, only the mesh prompt is
    /// shown, and Yes returns true without looking at the pins or the running state.
    /// </summary>
    public static bool OkToImport(IComponentSelection cellSel, IProtectedContext context)
    {
      DataReference entity = cellSel.Entity;
      // A shared cell is unshared only if the user agrees; answering No stops the import.
      if (entity != null && IsComponentSharedQuery.InvokeAndWait(context, entity))
      {
        DialogResult result = CommonUtilities.ShowMessageBox(null, Message.Format("The selected cell shares its data with another cell. To edit this cell, this \n {0} {1}",
                                                                                     "connection needs to be broken. Do you wish to break this connection and \n",
                                                                                     "proceed with the edit?"),
                                                            MessageBoxType.YesNo, MessageBoxButtons.YesNo);

        if (result == DialogResult.Yes)
        {
          // The share is broken at once on Yes, before the later prompts, so answering No to one
          // of them still leaves the connection broken.
          DeleteSharesConnectionCommand.InvokeAndWait(context, entity, null);
        }
        else
        {
          return false;
        }
      }

      DataContainerReference container = cellSel.Container;

      Output<int> meshFileCount = new Output<int>();
      Output<int> inputPinCount = new Output<int>();
      Output<int> meshCount = new Output<int>();
      Output<bool> isRunning = new Output<bool>();
      // A single query fills all four outputs, which are read back below.
      GetContainerInfo.InvokeAndWait(context, container, meshFileCount, inputPinCount, meshCount, isRunning);
      int meshFilesInComponent = meshFileCount.Get();
      int inputPins = inputPinCount.Get();
      int meshCells = meshCount.Get();
      bool systemRunning = isRunning.Get();

      if (meshCells > 0)
      {
        DialogResult result = CommonUtilities.ShowMessageBox(null, Message.Format("This cell already contains a mesh. Do you wish to replace the existing mesh with mesh from the imported file?"),
                                                             MessageBoxType.YesNo, MessageBoxButtons.YesNo);

        return result == DialogResult.Yes;
      }
      if (meshFilesInComponent > 0)
      {
        DialogResult result = CommonUtilities.ShowMessageBox(null,
                                                             Message.Format("Imported mesh will not be compatible with the data coming from the Mesh cell.\n {0} {1}",
                                                                             "Do you wish to delete the upstream cell(s)/data from the system and\n",
                                                                             "replace the case with the imported file?"),
                                                             MessageBoxType.YesNo, MessageBoxButtons.YesNo);
        return result == DialogResult.Yes;
      }
      if (inputPins > 0)
      {
        DialogResult result = CommonUtilities.ShowMessageBox(null,
                                                             Message.Format("One or more connections in the project schematic currently provides mesh/data to FLUENT.\n {0} {1}",
                                                                             "Do you wish to remove these connections to the associated system and replace the case with\n", "the imported file?"),
                                                             MessageBoxType.YesNo, MessageBoxButtons.YesNo);
        return result == DialogResult.Yes;
      }
      // A running system refuses the import with no message; this point is reached only when there
      // are no mesh cells, mesh files or input pins.
      if (systemRunning)
      {
        return false;
      }

      return true;
    }

    public static void ImportCase(GuiOperationContext operationContext, string localFile, DataReference repoFile, string sourceString, bool startEditor = true)
    {
      IProgressMonitor pm = new UI.ProgressMonitor();
      pm.CanAbort = false;
      pm.CanInterrupt = false;

      // Without the schematic view, the method returns before importing anything.
      var pView = operationContext.View.Workspace.GetView("ProjectSchematic", true) as ProjectSchematicView;
      if (pView != null)
      {
        Image img = null;
        // A missing busy image is ignored, and the status is shown without one.
        try { img = pView.Images["busy"]; }
        catch { }
        pView.Workspace.SetStatus(sourceString, Message.Format("Importing FLUENT Case File"), img);
      }
      else return;

      try
      {
        IComponentSelection selectedCell = pView.GetSingleUISelection<IComponentSelection>();
        DataContainerReference container = selectedCell.Container;
        // A null repoFile means a local file import; otherwise the repository item is imported. In
        // both branches the file type is derived from localFile.
        if (repoFile == null)
        {
          ImportCaseCommand.InvokeAndWait(operationContext.CommandContext, container, localFile, FileTypeManager.Instance.GetFileType(operationContext.CommandContext, localFile));
        }
        else
        {
          ImportRepositoryFileCommand.InvokeAndWait(operationContext.CommandContext, container, repoFile, FileTypeManager.Instance.GetFileType(operationContext.CommandContext, localFile));
        }
        RefreshComponentCommand.InvokeAndWait(operationContext.CommandContext, selectedCell.Entity);
        bool editorOpen = false;
        // A missing EditorOpen key, or any value other than exactly "True", counts as the editor
        // being closed.
        Dictionary<string, string> execStatus = GetExecutionStatus.InvokeAndWait(operationContext.CommandContext, container);
        if (execStatus.ContainsKey("EditorOpen"))
        {
          editorOpen = (execStatus["EditorOpen"] == "True");
        }
        if (!editorOpen)
        {
          // The editor is launched only when it is not open and startEditor is true.
          if (startEditor) GuiUtilities.GetLauncherSettingsAndEdit(operationContext, container);
        }
      }
      finally
      {
        // This runs even if an import command throws, so the busy status is removed either way.
        if (pView != null) pView.Workspace.ClearStatus(sourceString);
      }
    }

    /// <summary>
    /// Callers must apply the return value themselves: the method sets Visible to false but never
    /// to true, and it returns before touching Visible when the view is not the schematic. True
    /// means a Fluent setup container that is not running.
    /// </summary>
    public static bool ImportCaseVisible(UI.GuiInformationContext guiInformation)
    {
      if (guiInformation.View.Name != "ProjectSchematic") return false;

      var qc = guiInformation.QueryContext;

      guiInformation.Visible = false;

      DataContainerReference container = guiInformation.View.GetSingleUISelection<DataContainerReference>();
      if (container == null) return false;

      return (Utilities.IsFluentSetupContainer(container, qc) && !Utilities.IsFluentRunning(qc, container));
    }
  }
}
