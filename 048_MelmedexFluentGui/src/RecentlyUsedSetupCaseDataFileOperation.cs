/*
 * Imports a Fluent case file and its matching data file into the selected component, choosing the
 * file from the recently used list, a browse dialog or a repository reference. Invoke first
 * resolves the file path. It then derives the companion path by swapping the .cas and .dat
 * extensions, including their .gz forms, and checks that both files exist. Next it imports the
 * case, then imports the data into the container selected after the case import, and may mark the
 * solution for update when data interpolation is on. Finally it records the entry in the recently
 * used list. When a file is missing, the error is published and the entry is dropped from that
 * list instead.
 */
namespace Melmedex.Fluent.Gui
{
    using Melmedex.ProjectSchematic;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Standard;
    using Melmedex.UI.Toolkit;
    using System.IO;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Fluent.Common;
    using Melmedex.Core.FileManagement;
    using Melmedex.Fluent.Data;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// The recently used list for this menu item is kept under the key "ImportedFluentCaseAndData",
    /// with a browse entry and no repository entry.
    /// </summary>
    [GuiOperation("Import Fluent Case And Data")]
    [ContextMenu(Priority = 3.1F)]
    [RecentlyUsedFiles("ImportedFluentCaseAndData", HasBrowse = true, HasRepository = false)]
    public class RecentlyUsedSetupCaseDataFileOperation : RecentlyUsedFilesOperation
    {
        /// <summary>
        /// Filter string that will be used by the file open dialog to differentiate between the different
        /// file formats that are supported for being imported to Fluent 
        /// </summary>
        private static string _filters;

        #region overrides of RecentlyUsedFilesOperation + IGuiOperation

        /// <summary>
        /// Invoke
        /// </summary>
        /// <param name="context">Context</param>
        public override void Invoke(GuiOperationContext context)
        {
            // Invoke stops without a message when no single component is selected or the import
            // helper says the selection cannot take an import.
            IComponentSelection selected = context.View.GetSingleUISelection<IComponentSelection>();
            if (selected == null || !GuiImportCaseHelper.OkToImport(selected, context.CommandContext))
                return;

            // A repository reference takes priority, and its "LocalLocation" property supplies the
            // path; otherwise the path comes from the base class. A null path means nothing was
            // chosen, so Invoke ends there.
            var repositoryReference = GetRepositoryFile();
            string filePath = repositoryReference == null ? this.GetPath() 
                : DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repositoryReference, "LocalLocation");
            if (filePath == null)
                return;

            var dataFilePath = string.Empty;
            // A path that no longer exists is reported and removed from the recently used list, so
            // it is not offered again.
            if (!File.Exists(filePath))
            {
                CommonUtilities.PublishStandardError(typeof(Addin).ToString(), " file does not exist", "The assigned file does not exist anymore in the specified location." +
                    "The file might have been renamed, moved or deleted.");
                RecentlyUsedFilesManager.DeleteFile(filePath, GuiImportCaseHelper.ImportableCaseAndDataFileType);
                return;
            }

            dataFilePath = filePath;
            // The length is taken once from the chosen path and used by every branch. ".cas" is
            // tested before ".cas.gz", and a name like "run.cas.gz" does not end in ".cas", so it
            // reaches the second branch: "run.cas.gz" becomes the data path "run.dat.gz". A ".dat"
            // pick rewrites the case path instead: "run.dat" gives "run.cas". For any other
            // extension both paths stay equal.
            int length = dataFilePath.Length;
            if (dataFilePath.EndsWith(".cas"))
            {
                dataFilePath = dataFilePath.Substring(0, length - 4);
                dataFilePath += ".dat";
            }
            else if (dataFilePath.EndsWith(".cas.gz"))
            {
                dataFilePath = dataFilePath.Substring(0, length - 7);
                dataFilePath += ".dat.gz";
            }
            else if (dataFilePath.EndsWith(".dat"))
            {
                filePath = dataFilePath.Substring(0, length - 4);
                filePath += ".cas";
            }
            else if (dataFilePath.EndsWith(".dat.gz"))
            {
                filePath = dataFilePath.Substring(0, length - 7);
                filePath += ".cas.gz";
            }

            // Both the case and data paths are checked here before import.
            if (!File.Exists(dataFilePath) || !File.Exists(filePath))
            {
                // The message names the data path when the case file exists and the case path
                // otherwise, so the user sees which half of the pair is missing.
                CommonUtilities.PublishStandardError(typeof(Addin).ToString(), (File.Exists(filePath) ? dataFilePath : filePath) + "  file does not exist", "The assigned file does not exist anymore in the specified location." +
                    "The file might have been renamed, moved or deleted.");
                RecentlyUsedFilesManager.DeleteFile(filePath, GuiImportCaseHelper.ImportableCaseAndDataFileType);
                return;
            }

            // The data import targets the DataContainerReference selected in the view once
            // ImportCase has returned, so the case must be imported first.
            GuiImportCaseHelper.ImportCase(context, filePath, repositoryReference, this.ToString());
            var targetComponent = context.View.GetSingleUISelection<DataContainerReference>();
            Melmedex.Fluent.Commands.ImportFinalDataCommand.InvokeAndWait(context.CommandContext, targetComponent, dataFilePath);

            // The solution object is taken from the selected container directly; if that gives
            // null, it is taken through the setup object's solution.
            var fluentSolutionData = Utilities.GetFluentSolutionObject(targetComponent, context.CommandContext) ??
                Utilities.GetFluentSetupObject(targetComponent, context.CommandContext).GetSolutionObject(context.CommandContext);
            if (fluentSolutionData != null && fluentSolutionData.EnableDataInterpolation)
            {
                DialogResult result = CommonUtilities.ShowMessageBox(null, Melmedex.Core.Locale.Message.Format(@"Data Interpolation option is enabled for the Fluent Workbench system. Would you like to create the interpolation file now? If you choose No, the IP file will be created the next time the solution is updated."),
                       MessageBoxType.Warning, MessageBoxButtons.YesNo);

                // Only a Yes answer marks the solution as needing an update now; No leaves the
                // interpolation file to the next solution update.
                if (result == DialogResult.Yes)
                {
                    Melmedex.Fluent.Commands.MarkSolutionUpdateRequired.InvokeAndWait(context.CommandContext, fluentSolutionData.Container.ContainerReference);
                }
            }

            // A repository-based pick is recorded by its reference. Otherwise the case path is
            // recorded, which for a ".dat" pick is the derived ".cas" path.
            if (repositoryReference == null)
            {
                RecentlyUsedFilesManager.AddFile(filePath, GuiImportCaseHelper.ImportableCaseAndDataFileType);
            }
            else
            {
              RecentlyUsedFilesManager.AddFile(repositoryReference, GuiImportCaseHelper.ImportableCaseAndDataFileType);
            }
        }

        /// <summary>
        /// Gui Item CallBack
        /// </summary>
        /// <param name="context">Context</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            base.GuiItemCallBack(context);
            // Visible follows Enabled, so the item is hidden whenever the import helper rules it
            // out.
            context.Enabled = GuiImportCaseHelper.ImportCaseVisible(context);
            context.Visible = context.Enabled;
        }

        /// <summary>
        /// Get File filter
        /// </summary>
        /// <param name="context">Context</param>
        public override string GetFileFilter(GuiOperationContext context)
        {
            // The filter is built on the first call and kept in the static field for all
            // instances. It offers both the case-and-data file type and the case-only file type.
            if (_filters == null)
            {
                _filters = FileTypeManager.Instance.GetStringForImportFileDialog(
                    context.CommandContext, new FileType[] { FileType.CaseAndData, FileType.Case });
            }

            return _filters;
        }

        #endregion
    }
}
