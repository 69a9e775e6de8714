/*
 * Creates a new MSExcel container as a copy of an existing one and reports it through
 * CreatedContainer. The source container's Excel file objects are disconnected under a read lock,
 * and all data objects are replicated into a newly built container object. The copies are then
 * tied to the new setup object, and the parameters are duplicated. Each associated file is copied
 * into the new system's design point directory and registered, and the copied file objects are
 * repointed at it. Finally, any unit system of the source is registered for the copy.
 */
namespace Melmedex.MSExcel.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ParameterManager.Commands;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Melmedex.Utilities;
    using Melmedex.MSExcel.Core;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel;
    using Melmedex.Units.Commands;
    using Melmedex.Units.Queries;
    using System.IO;
    using Melmedex.MSExcel.DataModel;

    /// <summary>
    /// Duplicate a container
    /// </summary>
    [Command("DuplicateComponent", Namespace = "MSExcel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Custom)]
    public partial class DuplicateComponentCommand : ICommand
    {
        [Parameter]
        public string Name;

        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public Dictionary<string, List<string>> AllSystemProperties;

        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            var containerObj = Addin.CreateMSExcelContainer();
            // The new container is added to the project before anything is replicated, and
            // containerObj is the object that replication fills.
            var newDataContainer = context.Project.AddContainer(containerObj, Name, "MSExcel_MagicKey");
            DataObjectContainer oldContainerObj;
            StandardDataObjectReplicator replicator;
            ReadOnlyCollection<MSExcelFileDataObject> excelFiles;

            using (context.ContainerReadLock(Container))
            {
                oldContainerObj = context.Project.GetContainerObject(Container, "MSExcel_MagicKey") as DataObjectContainer;
                foreach (var componentFile in oldContainerObj.GetDataObjectsByType<MSExcelFileDataObject>())
                {
                    // Every Excel file object in the source is disconnected from Excel while the
                    // read lock is held, before replication reads the container.
                    componentFile.DisconnectFromExcel();
                }
            }

            replicator = new StandardDataObjectReplicator(oldContainerObj, containerObj, context.Project);
            // Replication runs after the read lock is released, and UpstreamContainerMap is passed
            // through unchanged.
            replicator.LockAndReplicateAll(context, UpstreamContainerMap);

            using (context.ContainerWriteLock(newDataContainer))
            {
                var setupTypeNamePair = new TypeNamePair("MSExcelSetup", "Setup");
                // The replicated setup object is found by type "MSExcelSetup" and name "Setup",
                // and each copied file object subscribes to its events.
                var newSetupObj = containerObj.GetDataObject(setupTypeNamePair);

                // This snapshot is kept so the file loop below can repoint the same objects.
                excelFiles = containerObj.GetDataObjectsByType<MSExcelFileDataObject>().AsReadOnly();
                foreach (var excelFile in excelFiles)
                    excelFile.ConnectToSetupEvents(newSetupObj);
            }

            DuplicateParametersForContainerCommand.InvokeAndWait(context, Container, newDataContainer);

            var globalDesignPointDirName = FileManager.GetGlobalDesignPointDirectoryName();
            // Only the first entry of the UniqueSystemDirectoryName list is used, and the
            // dictionary indexer throws if that key is absent.
            var uniqueName = ListOperations.First(AllSystemProperties["UniqueSystemDirectoryName"]);
            var newDesignPointFolder = context.Project.FileManager.GetSystemDirectoryPath(globalDesignPointDirName, uniqueName, true);

            var xlsFileType = Addin.GetXlsFileTypeRef(context);
            var files = GetFilesForContainerQuery.InvokeAndWait(context, Container);
            foreach (var fileRef in files)
            {
                var oldFileName = (string)GetEntityPropertyQuery.InvokeAndWait(context, fileRef, "FileName");
                var oldFilePath = (string)GetEntityPropertyQuery.InvokeAndWait(context, fileRef, "Location");
                var newFileName = Path.Combine(newDesignPointFolder, oldFileName);
                // With overwrite set to true, any file of the same name already in the target
                // folder is replaced.
                File.Copy(oldFilePath, newFileName, true);

                var newFileRef = RegisterFileCommand.InvokeAndWait(context, newFileName, null, xlsFileType);
                AssociateFileWithContainerCommand.InvokeAndWait(context, newFileRef, newDataContainer);
                using (context.ContainerWriteLock(newDataContainer))
                {
                    foreach (var componentFile in excelFiles)
                    {
                        // After replication the copied objects still hold the source file
                        // references, so the source reference is matched here. Only the first
                        // match is updated.
                        if (componentFile.FileReference == fileRef)
                        {
                            componentFile.FileReference = newFileRef;
                            break;
                        }
                    }
                }
            }

            var unitsRef = GetContainerUnitSystemQuery.InvokeAndWait(context, Container);
            // The unit system is carried over only when the source container has one.
            if (unitsRef != null)
            {
                string unitsName;
                using (context.ContainerReadLock(unitsRef.Container))
                {
                    unitsName = (string)context.Project.GetProperty(unitsRef, "UnitSystemName");
                }
                RegisterContainerUnitSystemCommand.InvokeAndWait(context, newDataContainer, unitsName);
            }

            // CreatedContainer is optional, so the result is set only when a caller supplied it.
            Output.SetIfNotNull(CreatedContainer, newDataContainer);
        }
    }
}
