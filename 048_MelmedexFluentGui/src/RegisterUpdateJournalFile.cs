/*
 * Lets the user pick an update journal file and registers it on the selected Fluent TGrid
 * container. It follows the same flow as the scheme file operation: a filter cached in a static
 * field, a file dialog opened in the last directory for the "JournalFile" list, and on OK the
 * stored folder, RegisterUpdateJournalFileCommand on the selected container and a recently used
 * entry. GuiItemCallBack shows the item only in the project schematic view, for a TGrid container
 * without a registered journal file, and enables it only when Fluent is not running for it.
 */
namespace Melmedex.Fluent.Gui
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.Locale;
    using Melmedex.Fluent.Common;
    using Melmedex.Fluent.Commands;
    using Melmedex.Fluent.Data;
    using Melmedex.ProjectSchematic;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit;

    [GuiOperation("Register Update Journal File...")]
    [ContextMenuEntry(Priority = 2.9F)]
    [Visibility(AttributeOptions.ExcludeFromCustomization)]
    public class RegisterUpdateJournalFile : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Key of the recently used files list for journal files
        /// </summary>
        private const string ImportableDataFileType = "JournalFile";

        /// <summary>
        /// Filter string that will be used by the file open dialog to differentiate between the different
        /// file formats that are supported for being imported to Fluent 
        /// </summary>
        private static string c_FileFilter;

        /// <summary>
        /// Invoke
        /// </summary>
        /// <param name="context">Context</param>
        public void Invoke(GuiOperationContext context)
        {
            // The filter offers only the update journal file type; it is built once and kept for
            // later calls.
            if (c_FileFilter == null)
            {
                c_FileFilter = FileTypeManager.Instance.GetStringForImportFileDialog(
                    context.CommandContext, new List<FileType> { FileType.UpdateJournalFile });
            }

            string filePath;
            // The starting directory comes from the journal file recently used list; Cancel or any
            // other result leaves everything unchanged.
            var result = FileDialog.ShowOpenDialog(context.Workspace.FrameWindow.Window, RecentlyUsedFilesManager.GetLastDirectory(ImportableDataFileType),
                c_FileFilter, FileDialogOptions.None, out filePath);
            if (result == DialogResult.OK)
            {
                Console.WriteLine("Opening FLUENT file {0}", filePath);
                string journalFileFullPath = filePath;
                GuiUtilities.SetDirPath(Path.GetDirectoryName(filePath));

                DataContainerReference selectedFluentSetup = context.View.GetSingleUISelection<DataContainerReference>();
                // The command receives the full chosen path; the recently used entry is added once
                // that call returns.
                RegisterUpdateJournalFileCommand.InvokeAndWait(context.CommandContext, selectedFluentSetup, journalFileFullPath);
                RecentlyUsedFilesManager.AddFile(journalFileFullPath, ImportableDataFileType);
            }
        }

        /// <summary>
        /// Gui Item CallBack
        /// </summary>
        /// <param name="context">Context</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            var queryContext = context.QueryContext;
            // The item is hidden by default, so leaving the schematic view or having no container
            // selected keeps it hidden.
            context.Visible = false;
            if (context.View.Name != Constants.ProjectSchematicViewName)
                return;

            DataContainerReference selectedComponent = context.View.GetSingleUISelection<DataContainerReference>();
            if (selectedComponent == null)
                return;

            // The container must be a TGrid container without a journal file for the item to show.
            // Enabled then depends only on whether Fluent is running.
            context.Enabled = false;
            if (Utilities.IsFluentTGridContainer(selectedComponent, queryContext) && !Utilities.IsJOUFileRegistered(queryContext, selectedComponent))
            {
                context.Visible = true;

                if (!Utilities.IsFluentRunning(queryContext, selectedComponent))
                {
                    context.Enabled = true;
                }
            }
        }
    }
}
