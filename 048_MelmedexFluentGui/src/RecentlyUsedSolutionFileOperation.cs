/*
 * The Import Final Data recently-used-files entry for Fluent solution cells. Invoke lets the base
 * class run first, then imports either the repository item or the local path it produced as final
 * data into the selected container, recording the file under the FluentSolutionFile key before the
 * import. GuiItemCallBack shows the entry for any Fluent solution container but enables it only
 * when that solution has no final data yet, already has an imported case or mesh, and is not
 * running.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Common;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;
using System.Collections.Generic;
using System.IO;
using DataContainerReference = Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;


namespace Melmedex.Fluent.Gui
{
  [GuiOperation("Import Final Data...")]
  [ContextMenu(Priority = 2.2f)]
  [RecentlyUsedFiles("FluentSolutionFile", HasBrowse = true, HasRepository = false)]
  public class RecentlyUsedSolutionFileOperation : RecentlyUsedFilesOperation
  {
    private static string _filters;

    public override void Invoke(GuiOperationContext context)
    {
      // GetRepositoryFile and GetPath are read only after base.Invoke has run.
      base.Invoke(context);

      DataReference item = GetRepositoryFile();
      if (item != null)
      {
        // The repository item's LocalLocation property gives the path whose directory is
        // remembered.
        string filePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, item, "LocalLocation");

        GuiUtilities.SetDirPath(Path.GetDirectoryName(filePath));

        DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

        RecentlyUsedFilesManager.AddFile(null, item, "FluentSolutionFile");
        ImportRepositoryFinalDataCommand.InvokeAndWait(context.CommandContext, container, item);
      }
      else
      {
        string lFile = GetPath();
        // A null path means no file was chosen, and nothing is imported.
        if (lFile != null)
        {
          GuiUtilities.SetDirPath(Path.GetDirectoryName(lFile));

          DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

          RecentlyUsedFilesManager.AddFile(lFile, "FluentSolutionFile");
          ImportFinalDataCommand.InvokeAndWait(context.CommandContext, container, lFile);
        }
      }
    }

    public override void GuiItemCallBack(GuiInformationContext gui)
    {
      // A selection that is not of the solution container entity type hides the entry before any
      // other check.
      DataContainerReference solutionContainer = UIHelpers.GetSelectedContainerByEntityType(gui.View, gui.QueryContext.Project, "Melmedex.Fluent.Addin:SolutionContainer");
      if (solutionContainer == null)
      {
        gui.Visible = false;
        return;
      }
      IQueryContext qc = gui.QueryContext;

      gui.Visible = false;

      if (gui.View.Name != "ProjectSchematic") return;
      DataContainerReference container = gui.View.GetSingleUISelection<DataContainerReference>();
      if (container == null) return;

      gui.Enabled = false;
      if (Utilities.IsFluentSolutionContainer(container, qc))
      {
        gui.Visible = true;
        // For example, no final data, an imported case and a stopped system enable the entry,
        // while existing final data disables it whatever else holds.
        if (!Utilities.IsFinalDataExist(qc, container) && Utilities.IsImportedCaseOrMeshExist(qc, container) && !Utilities.IsFluentRunning(qc, container))
        {
          gui.Enabled = true;
        }
        else
        {
          gui.Enabled = false;
        }
      }
    }

    public override string GetFileFilter(GuiOperationContext context)
    {
      if (_filters == null)
      {
        _filters = FileTypeManager.Instance.GetStringForImportFileDialog(context.CommandContext, new List<FileType>(new[] { FileType.FluentDataSet }));
      }
      return _filters;
    }
  }
}
