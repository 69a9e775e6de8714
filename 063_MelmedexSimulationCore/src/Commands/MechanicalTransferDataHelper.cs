using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Update;
using System.IO;

namespace Melmedex.Simulation.Core.Commands
{
    #region Mechanical Utilities

    internal static class MechanicalTransferDataHelper
    {
        /// <summary>
        /// Starts and initializes the mechanical instance of the source model with the given update options.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        /// <param name="isBatchMode">if set to <c>true</c> [is batch mode].</param>
        /// <param name="updateOptions">The update options.</param>
        internal static void StartMechanicalEditorWithSettings(IFullContext context, DataContainerReference container,
            bool isBatchMode, UpdateOptions updateOptions)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            // The source model container is resolved from the given container, and that source
            // model is what gets started.
            DataContainerReference sourceDataContainer = dataSourceHelper.GetSourceContainer(container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            ExternalProcessHandlers.StartAndInitializeSimulationWithSettings(context, sourceDataContainer, isBatchMode, true, updateOptions);
        }

        internal static void StartMechanicalEditor(IFullContext context, DataContainerReference container,
            bool isBatchMode)
        {
            StartMechanicalEditorWithSettings(context, container, isBatchMode, null);
        }

        /// <summary>
        /// Leaves the transfer directory empty before a new transfer, keeping old files as backups.
        /// </summary>
        internal static void PrepareForNewDataTransfer(IFullContext context, string dataTransferFilesDirectory)
        {
            if (!Directory.Exists(dataTransferFilesDirectory))
            {
                //Ensure the AddinDataTransfer directory exist
                Directory.CreateDirectory(dataTransferFilesDirectory);
            }
            else
            {
                // Moved old DataTransfer files to Backup location.
                string[] filePaths = Directory.GetFiles(dataTransferFilesDirectory);

                foreach (string filePath in filePaths)
                {
                    // The file is deleted only if it is still there after the backup move, so the
                    // directory ends up empty whether or not the move took it away.
                    context.Project.FileManager.MoveFileToBackup(filePath);
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
            }
        }
    }
    #endregion
}
