/*
 * Imports a case file into the selected cell from a recently-used list. Invoke checks the
 * selection and import permission, then lets the base operation pick a repository item or a path.
 * It confirms the file still exists, imports it and records it in the recently-used list; a
 * missing file is reported and removed from that list instead. The file-dialog filter is built
 * once and cached.
 */
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.UI.Attributes;
using Melmedex.Fluent.Common;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Standard;
using System.Collections.Generic;
using Melmedex.Core.Locale;
namespace Melmedex.Fluent.Gui
{
  [RecentlyUsedFiles("ImportedFluentCase", HasBrowse = true, HasRepository = false)]
  [ContextMenu(Priority = 3.1f)]
  [GuiOperation("Import Fluent Case")]
  public class RecentlyUsedSetupFileOperation : RecentlyUsedFilesOperation
  {
    /// <summary>
    /// Static cache shared by every instance, built on the first GetFileFilter call and reused for
    /// later contexts.
    /// </summary>
    private static string _filters;

    public override void Invoke(UI.GuiOperationContext context)
    {
      var cellSelection = context.View.GetSingleUISelection<ProjectSchematic.IComponentSelection>();

      if (cellSelection == null || !GuiImportCaseHelper.OkToImport(cellSelection, context.CommandContext))
      {
        return;
      }

      base.Invoke(context);
      var selectedItem = GetRepositoryFile();
      // A repository item takes precedence, and its LocalLocation property gives the path.
      // Otherwise the browsed path is used, and null means nothing was chosen.
      var filePath = selectedItem == null
          ? GetPath()
          : DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, selectedItem, "LocalLocation");
      if (filePath == null)
      {
        return;
      }
      if (!File.Exists(filePath))
      {
        var message = "The specified file does not exist";
        var details = "The assigned file does not exist anymore in " +
                      "the specified location.The file might have " +
                      "been renamed, moved or deleted.";
        CommonUtilities.PublishStandardError(typeof(Addin).ToString(), message, details);
        RecentlyUsedFilesManager.DeleteFile(filePath, GuiImportCaseHelper.ImportableCaseFileType);
        return;
      }
      GuiImportCaseHelper.ImportCase(context, filePath, selectedItem, this.ToString(), false);

      // The file is recorded by repository item when one was chosen, otherwise by path.
      if (selectedItem == null)
      {
        RecentlyUsedFilesManager.AddFile(filePath, GuiImportCaseHelper.ImportableCaseFileType);
      }
      else
      {
        RecentlyUsedFilesManager.AddFile(selectedItem, GuiImportCaseHelper.ImportableCaseFileType);
      }
    }

    public override void GuiItemCallBack(UI.GuiInformationContext context)
    {
      base.GuiItemCallBack(context);
      // Overrides whatever the base callback set: Enabled and Visible both take the result of
      // ImportCaseVisible.
      bool visible = context.Enabled = GuiImportCaseHelper.ImportCaseVisible(context);
      context.Visible = visible;
    }

    public override string GetFileFilter(UI.GuiOperationContext context)
    {
      if (_filters == null)
      {
        _filters = FileTypeManager.Instance.GetStringForImportFileDialog(context.CommandContext, new List<FileType>(new[] { FileType.CaseFile, default(FileType) }));
      }
      return _filters;
    }
  }
}
