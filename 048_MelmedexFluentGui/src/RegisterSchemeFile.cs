/*
 * Lets the user pick a scheme file and registers it on the selected Fluent setup container. Invoke
 * builds the dialog filter once into a static field and opens the file dialog in the last
 * directory stored for the "SchemeFile" list. On OK it stores the chosen folder, runs
 * RegisterSchemeFileCommand on the selected container and adds the file to the recently used list.
 * GuiItemCallBack shows the item only in the project schematic view, for a setup container with no
 * scheme file registered yet, and enables it only while Fluent is not running for that container.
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

    [GuiOperation("Register Startup Scheme File...")]
    [ContextMenuEntry(Priority = 2.9F)]
    [Visibility(AttributeOptions.ExcludeFromCustomization)]
    public class RegisterSchemeFile : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Key of the recently used files list for scheme files
        /// </summary>
        private const string ImportableDataFileType = "SchemeFile";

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
            // The filter is computed on the first Invoke and reused by every later call and
            // instance.
            if (c_FileFilter == null)
            {
                c_FileFilter = FileTypeManager.Instance.GetStringForImportFileDialog(
                    context.CommandContext, new List<FileType> { FileType.SchemeFile });
            }

            string filePath;
            // The dialog opens in the last directory recorded under the scheme file key; filePath
            // is only used when the result is OK.
            var result = FileDialog.ShowOpenDialog(context.Workspace.FrameWindow.Window, RecentlyUsedFilesManager.GetLastDirectory(ImportableDataFileType),
                c_FileFilter, FileDialogOptions.None, out filePath);
            if (result == DialogResult.OK)
            {
                Console.WriteLine("Opening FLUENT file {0}", filePath);
                string schemeFileFullPath = filePath;
                // The chosen folder is passed to GuiUtilities.SetDirPath before the command runs.
                GuiUtilities.SetDirPath(Path.GetDirectoryName(filePath));

                DataContainerReference selectedFluentSetup = context.View.GetSingleUISelection<DataContainerReference>();
                RegisterSchemeFileCommand.InvokeAndWait(context.CommandContext, selectedFluentSetup, schemeFileFullPath);
                // The file enters the recently used list only after the register command call
                // returns.
                RecentlyUsedFilesManager.AddFile(schemeFileFullPath, ImportableDataFileType);
            }
        }

        /// <summary>
        /// Gui Item CallBack
        /// </summary>
        /// <param name="context">Context</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            var queryContext = context.QueryContext;
            // The item starts hidden, so each early return below leaves it hidden.
            context.Visible = false;
            if (context.View.Name != Constants.ProjectSchematicViewName)
                return;

            DataContainerReference selectedComponent = context.View.GetSingleUISelection<DataContainerReference>();
            if (selectedComponent == null)
                return;

            // The item becomes visible once the container qualifies, but it stays disabled while
            // Fluent is running for that container.
            context.Enabled = false;
            if (Utilities.IsFluentSetupContainer(selectedComponent, queryContext) && !Utilities.IsSchemeFileRegistered(queryContext, selectedComponent))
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
