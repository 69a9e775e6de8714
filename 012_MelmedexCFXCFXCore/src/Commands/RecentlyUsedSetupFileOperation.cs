/*
 * Lets the user import a CFX setup case into the selected setup container from a browsed file, a
 * recently used entry or a repository file. Visibility is computed in DetermineVisibility and
 * reused by GuiItemCallBack, so the item shows only when a setup container is selected and its
 * first setup properties object has no case file yet. Invoke ignores views other than the
 * schematic and sharing slaves, imports through the local or the repository invoker under a
 * progress monitor that cannot be interrupted or aborted, records the file as recently used, and
 * always clears the workspace status afterwards.
 */
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;
using Melmedex.UI.Views;
using Melmedex.CFX.Foundation;

namespace Melmedex.CFX.CFXCore.Commands
{
  /// <summary>
  /// Import Setup File/Case operation
  /// </summary>
  [GuiOperation("Import Case"), RecentlyUsedFiles("CFXSetupFile", HasBrowse = true, HasRepository = false), ContextMenu(Priority = 50.1f)]
  public class RecentlyUsedSetupFileOperation : RecentlyUsedFilesOperation
  {
    /// <summary>
    /// Dialog filter made of three description and pattern pairs separated by '|'; the second
    /// pattern lists several extensions separated by ';'.
    /// </summary>
    private const string _filter = "CFX-Pre Case Files (*.cfx)|*.cfx|CFX Solver Input and Results Files (*.def;*.res;*.mdef;*.mres)|*.def;*.res;*.mdef;*.mres" +
                                   "| All Files(*)|*";

    public override void GuiItemCallBack(GuiInformationContext context)
    {
      DetermineVisibility(context);
      // Disabled also means hidden, so the entry never appears greyed out; a case that has already
      // been imported removes it entirely.
      if (context.Enabled == false)
      {
        context.Visible = false;
      }
    }

    public override void Invoke(GuiOperationContext context)
    {
      ProjectSchematicView view = context.View as ProjectSchematicView;
      // The null check comes first so that the selection is only read from a real schematic view.
      if (view == null || view.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
      {
        return;
      }
      // A non-null result means a repository entry was chosen; otherwise the local path from
      // GetPath is imported.
      DataReference repositoryFile = GetRepositoryFile();
      DataContainerReference ownerContainerRef =
        UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, CFXCoreAddin.CFXSetupContainerTypeString);
      try
      {
        IProgressMonitor progressMonitor = new UI.ProgressMonitor();
        progressMonitor.CanInterrupt = false;
        progressMonitor.CanAbort = false;
        if (repositoryFile == null)
        {
          string path = GetPath();
          ImportSetupInvoker.InvokeAndWait(context.CommandContext, progressMonitor, ownerContainerRef, path);
          // The path is recorded only after the import returns; if the import throws, the
          // exception propagates and the list is left unchanged.
          RecentlyUsedFilesManager.AddFile(path, "CFXSetupFile");
        }
        else
        {
          ImportRepositorySetupInvoker.InvokeAndWait(context.CommandContext, progressMonitor, ownerContainerRef, repositoryFile);
          RecentlyUsedFilesManager.AddFile(repositoryFile, "CFXSetupFile");
        }
      }
      finally
      {
        // Runs whether or not the import succeeded, clearing the status entry keyed by this
        // operation's ToString value.
        view.Workspace.ClearStatus(this.ToString());
      }
    }
    public override string GetImageName(string filePath, string fileType)
    {
      return "";
    }

    protected override string GetDisplayText(string filePath, string fileType, int fileIndex)
    {
      // Entries show only the file name, so "C:\cases\duct.cfx" is listed as "duct.cfx".
      return Path.GetFileName(filePath);
    }

    /// <summary cref="RecentlyUsedFilesOperation.GetFileFilter" />
    public override string GetFileFilter(GuiOperationContext context)
    {
      return _filter;
    }

    public static void DetermineVisibility(GuiInformationContext guiInformation)
    {
      DataContainerReference solverDefinitionContainerRef =
        UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, CFXCoreAddin.CFXSetupContainerTypeString);
      if (solverDefinitionContainerRef == null)
      {
        // Without a selected setup container the item is hidden and Enabled is left untouched.
        guiInformation.Visible = false;
        return;
      }
      bool enabled = false;
      using (guiInformation.QueryContext.ContainerReadLock(solverDefinitionContainerRef))
      {
        List<DataReference> drfs = guiInformation.QueryContext.Project.GetDataReferencesByType(solverDefinitionContainerRef, CFXCoreAddin.CFXSetupPropertiesType);
        // Only the first setup properties reference is examined, because the loop breaks after one
        // pass; an empty list leaves enabled false.
        foreach (DataReference drf in drfs)
        {
          enabled = guiInformation.QueryContext.Project.GetProperty(drf, CFXCoreAddin.CaseFilePropertyName) != null;
          break;
        }
      }
      // The flag records that a case file already exists, so the result is inverted: a container
      // with no case file property gives Enabled true, and one that has it gives false.
      guiInformation.Enabled = !enabled;
    }
  }
}
