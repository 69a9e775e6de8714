namespace Melmedex.MELMEDEX.Commands
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Melmedex.MELMEDEX.DataModel;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.Utilities;
    using Melmedex.MELMEDEX.Core;
    using Melmedex.MELMEDEX.Core.DataModel;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Preference.Queries;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary>
    /// Provides a set of helper methods to create a new setup container in a project, and the related data object. It also
    /// provides a method to release the data transfer data from a container.
    /// </summary>
    internal static class ContainerHelpers
    {
        /// <summary>
        /// Creates the setup object.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns></returns>
        internal static SetupDataObject CreateSetupObject(Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
        {
            SetupDataObject setupObj = new SetupDataObject("SetupDataObject", container);
            return setupObj;
        }

        /// <summary>
        /// Each preference is read once and copied onto the object, so later preference changes do
        /// not reach an existing setup. A null argument throws on the first assignment.
        /// </summary>
        internal static void InitializeSetupObjectFromPreferences(SetupDataObject setupObj)
        {
            // initialize the setup object using "preferences"
            setupObj.CommandLineOptions = GetPreferenceValueQuery.InvokeAndWait<string>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_CommandLineOptions");
            setupObj.DatabaseMemory = GetPreferenceValueQuery.InvokeAndWait<int>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_DatabaseMemory");
            setupObj.Distributed = GetPreferenceValueQuery.InvokeAndWait<bool>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_Distributed");
            setupObj.Graphics = GetPreferenceValueQuery.InvokeAndWait<string>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_Graphics");
            setupObj.JobName = GetPreferenceValueQuery.InvokeAndWait<string>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_JobName");
            setupObj.License = GetPreferenceValueQuery.InvokeAndWait<string>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_License");
            setupObj.MachineList = GetPreferenceValueQuery.InvokeAndWait<string>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_MachineList");
            setupObj.CustomExecutablePath = GetPreferenceValueQuery.InvokeAndWait<string>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_CustomExecutablePath");
            string[] GPUOperatorPref = GetPreferenceValueQuery.InvokeAndWait<string[]>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_GPUAccelerator");

            setupObj.DownloadDistributedFiles = GetPreferenceValueQuery.InvokeAndWait<bool>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_Download_Distributed_Files");

            //Check for beta features
            bool showBetaOptions = GetPreferenceValueQuery.InvokeAndWait<bool>(Melmedex.Core.Commands.CurrentContext.AsWriteContext, "ShowBetaOptions");

            // Only the first preference entry selects the accelerator. An empty array throws here,
            // and a value other than the four listed leaves GPUAccelerator unchanged.
            switch (GPUOperatorPref[0])
            {
                case "None":    // None
                    setupObj.GPUAccelerator = SetupDataObject.GPUAcceleratorEnum.None;
                    break;
                case "AMD":     // AMD
                    setupObj.GPUAccelerator = SetupDataObject.GPUAcceleratorEnum.Amd;
                    break;
                case "NVIDIA":  // NVIDIA
                    setupObj.GPUAccelerator = SetupDataObject.GPUAcceleratorEnum.NVIDIA;
                    break;
                case "Intel":   // Intel
                    setupObj.GPUAccelerator = SetupDataObject.GPUAcceleratorEnum.Intel;
                    break;
            }
            setupObj.Processors = GetPreferenceValueQuery.InvokeAndWait<int>(Melmedex.Core.Commands.CurrentContext.AsWriteContext, "MELMEDEX_Setup_Processors");
            setupObj.ReadStartMelviren = GetPreferenceValueQuery.InvokeAndWait<bool>(Melmedex.Core.Commands.CurrentContext.AsWriteContext, "MELMEDEX_Setup_ReadStartMelviren");
            setupObj.WorkspaceMemory = GetPreferenceValueQuery.InvokeAndWait<int>(Melmedex.Core.Commands.CurrentContext.AsWriteContext,
                "MELMEDEX_Setup_WorkspaceMemory");
            setupObj.NumberOfGpusPerMachine = GetPreferenceValueQuery.InvokeAndWait<int>(Melmedex.Core.Commands.CurrentContext.AsWriteContext, "MELMEDEX_Setup_NumberOfGpusPerMachine");

        }

        /// <summary>
        /// Deletes the JobInputParameterManager and all the related parameters means workspace and database memory parameters for the setup container.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        internal static void DeleteParameters(IFullContext context, DataContainerReference container)
        {
            // get all the input files in the setup and remove the property paramaters for each
            DataReference setupObjRef = Addin.GetMelmedexDataReferenceFromContainerByType(
                "MapdlSetup", container);
            // Every input file of the setup is cleared first. After that the container-level
            // memory parameters are deleted.
            SetupDataObject setupObj = DataModelHelper.TryBind<SetupDataObject>(context, setupObjRef);
            foreach (DataReference inputFile in setupObj.InputFiles)
            {
                ContainerHelpers.DeleteParameters(context, inputFile);
            }

            // Remove memory calcs parameters from the container
            Addin.DeleteParameters(context, container, new[]
            {
                "WorkspaceMemory",
                "DatabaseMemory"
            });
        }

        /// <summary>
        /// Deletes the JobInputParameters for a JobInputFile.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="inputFile">The input file.</param>
        internal static void DeleteParameters(IFullContext context, DataReference inputFile)
        {
            IMelmedexInputFile inputFileObj = DataModelHelper.TryBind<IMelmedexInputFile>(context, inputFile);
            // get all the property paramaters for this job input and delete the parameters bound to them

            foreach (DataReference parameter in inputFileObj.Parameters)
            {
                DataReferenceSet parameterProperties =
                    GetParametersForEntityPropertyQuery.InvokeAndWait(context, parameter, "Value");
                // Each parameter is disassociated from the property before it is deleted. An empty
                // set means nothing is removed for that parameter.
                foreach (DataReference parameterProperty in parameterProperties)
                {
                    DisassociateParameterCommand.InvokeAndWait(context, parameterProperty, parameter, "Value");
                    DeleteParameterCommand.InvokeAndWait(context, parameterProperty);
                }
            }
        }

        /// <summary>
        /// Calls the "ReleaseDataConnection" method on all data transfer data objects in a container to remove the connection of a downstream
        /// container.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        internal static void ReleaseTransferData(IFullContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                // The read lock is held while the container is enumerated and each transfer object
                // is bound.
                var dataReferences = context.Project.GetDataReferencesByType(container, "DataTransferData");
                foreach (var reference in dataReferences)
                {
                    var melmedexTransferData =
                        context.Project.Bind<Core.DataTransfer.DataTransferDataObject>(reference);
                    // Only transfer data with an upstream container has a connection to release.
                    // The rest are skipped.
                    if (melmedexTransferData.UpstreamContainer != null)
                    {
                        // The transfer data's own key tells the upstream side which connection to
                        // drop.
                        var arguments = new Dictionary<string, object>() { { "ConnectionKey", melmedexTransferData.Key } };
                        // The container lock is suspended around the call so that
                        // ReleaseDataConnection can run while the read lock is still held.
                        using (context.SuspendContainerLock(container))
                        {
                            context.InvokeMethodAndWait(melmedexTransferData.Data, "ReleaseDataConnection",
                                new ArgumentDictionary(arguments));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backups the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="file">The file.</param>
        /// <param name="move">if set to <c>true</c> [move].</param>
        internal static void Backup(IFullContext context, string file, bool move)
        {
            // When move is true the file goes through MoveFileToBackup. Otherwise BackupFile is
            // called on it.
            if (move)
            {
                context.Project.FileManager.MoveFileToBackup(file);
            }
            else
            {
                context.Project.FileManager.BackupFile(file);
            }
        }
        /// <summary>
        /// Backups the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        internal static void Backup(IFullContext context, DataContainerReference container)
        {
            // This overload copies files and never moves them.
            Backup(context, container, false);
        }
        /// <summary>
        /// Backups the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        /// <param name="move">if set to <c>true</c> [move].</param>
        internal static void Backup(IFullContext context, DataContainerReference container, bool move)
        {
            // The empty filter list means every file in the directory is backed up.
            Backup(context, container, move, new List<string>(0));
        }
        /// <summary>
        /// Backups the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        /// <param name="move">if set to <c>true</c> [move].</param>
        /// <param name="filteredFiles">The filtered files.</param>
        internal static void Backup(IFullContext context, DataContainerReference container, bool move, List<string> filteredFiles)
        {
            var dirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            string directoryPath = context.Project.FileManager.GetActiveAddinDirectoryPath(dirName, "MELMEDEX");
            // Only files directly in the add-in directory are taken. Subdirectories are not
            // searched.
            string[] files = Directory.GetFiles(directoryPath);
            foreach (var file in files)
            {
                // Names in filteredFiles are compared by file name only, without the directory,
                // and are skipped. An empty list backs up every file.
                if (!filteredFiles.Contains(Path.GetFileName(file)))
                {
                    // move selects MoveFileToBackup, which takes the file out of the directory.
                    // Otherwise BackupFile is used.
                    if (move)
                    {
                        context.Project.FileManager.MoveFileToBackup(file);
                    }
                    else
                    {
                        context.Project.FileManager.BackupFile(file);
                    }
                }
            }
        }
    }
}
