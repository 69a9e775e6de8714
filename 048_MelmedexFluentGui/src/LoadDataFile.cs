/*
 * Lets the user pick a Fluent data set file and imports it as initial data into the selected
 * solution container. Invoke opens a file dialog starting in the last directory used for this file
 * kind, records the chosen directory, runs the import command and then adds the file to the
 * recently used list under the same key.
 */
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Common;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using System;
using System.Collections.Generic;
using System.IO;
using DataContainerReference = Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;

namespace Melmedex.Fluent.Gui
{
  /// <summary>
  /// The entry is shown only when a single Fluent solution cell is selected in the project schematic.
  /// </summary>
  [Visibility(AttributeOptions.PcsCell | AttributeOptions.SingleSelection)]
  [ContextMenuEntry(Priority = 2.2f)]
  [GuiOperation("Import Initial Data...", ImageName = "fluent")]
  public class LoadDataFile : IGuiOperation
  {
    private const string ImportableDataFileType = "ImportedFluentData";
    /// <summary>
    /// The filter is built on the first Invoke and then shared by every instance through the static
    /// field.
    /// </summary>
    private static string c_FileFilter;

    public void Invoke(GuiOperationContext context)
    {
      if (c_FileFilter == null)
      {
        c_FileFilter = FileTypeManager.Instance.GetStringForImportFileDialog(context.CommandContext, new List<FileType>(new[] { FileType.FluentDataSet }));
      }

      string filePath;
      // filePath is used only when the dialog returns OK; Cancel does nothing.
      DialogResult result = FileDialog.ShowOpenDialog(context.Workspace.FrameWindow.Window, RecentlyUsedFilesManager.GetLastDirectory(ImportableDataFileType),
                                                      c_FileFilter, FileDialogOptions.None, out filePath);

      if (result == DialogResult.OK)
      {
        Console.WriteLine("Opening FLUENT file {0}", filePath);
        string lFile = filePath;
        GuiUtilities.SetDirPath(Path.GetDirectoryName(filePath));
        DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
        ImportInitialDataCommand.InvokeAndWait(context.CommandContext, container, lFile);
        // The file is recorded after the import, so a file whose import throws is not added to the
        // list.
        RecentlyUsedFilesManager.AddFile(lFile, ImportableDataFileType);
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      #pragma warning disable 0219
      var qc = context.QueryContext;
      // Visible is cleared first, so each early return hides the entry.
      context.Visible = false;

      if (context.View.Name != "ProjectSchematic") return;
      var container = context.View.GetSingleUISelection<DataContainerReference>();
      if (container == null) return;

      context.Visible = Utilities.IsFluentSolutionContainer(container, qc);
    }
  }
}
