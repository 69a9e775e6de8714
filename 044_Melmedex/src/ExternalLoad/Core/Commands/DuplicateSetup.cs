/*
 * Copies an external-load setup container into a newly created container in the same project.
 * ExecuteCommand creates the destination, then for each data type it handles it takes the first
 * matching data reference in the source container, binds it, and passes the object to
 * DuplicateObject. DuplicateObject uses the object's own IDuplicate duplication if it has one, and
 * otherwise copies it into the destination through ICopyableToContainer. After the setup and the
 * data providers are copied, the file outputs of the copied load data are remapped to new system
 * directories and the new container is signaled as refreshed. It is also signaled as having
 * generated outputs, but only when the source cell is Complete.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.ExternalLoad.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;

namespace Melmedex.ExternalLoad.Core.Commands
{
    [Command("DuplicateSetup", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class DuplicateSetup : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Name given to the new container when it is added to the project.
        /// </summary>
        [Parameter]
        // ReSharper disable once RedundantNameQualifier
        public string Name;
        
        /// <summary>
        /// Source container; ValidateArguments requires it to be non-null and of the external-load
        /// setup type.
        /// </summary>
        [Parameter]
        // ReSharper disable once RedundantNameQualifier
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        
        /// <summary>
        /// Passed unchanged into DuplicateArgs for the IDuplicate implementations to use.
        /// </summary>
        [Parameter]
        // ReSharper disable once RedundantNameQualifier
        public System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap;
        
        [Parameter]
        // ReSharper disable once RedundantNameQualifier
        public bool CanDestroySourceData;
        
        /// <summary>
        /// Return value; receives the reference of the new container at the end of ExecuteCommand.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        // ReSharper disable once RedundantNameQualifier
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer;
        
        /// <summary>
        /// Used for DuplicateArgs and also for each unique system directory chosen while copying
        /// and remapping files.
        /// </summary>
        [Parameter]
        // ReSharper disable once RedundantNameQualifier
        public Melmedex.ProjectSchematic.SystemPropertyDictionary AllSystemProperties;


        /// <summary>
        /// The order matters: ExternalLoadData is duplicated first, because the file-remap loop
        /// later reads the copied ExternalLoadData back from the destination container.
        /// </summary>
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            // Create the new container
            var container = CommonHelper.CreateDataContainer("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup");
            // The same key is used again in DuplicateObject, where the destination container
            // object is fetched.
            var createdContainer = context.Project.AddContainer(container, Name, ExternalLoadConstants.MagicKey);

            // Create duplicate arguments for the commands that have been converted.
            var containerSource = Container;
            // The duplication of every data object below shares this one args instance, and
            // through it the destination reference.
            var args = new DuplicateArgs(context, Name, containerSource, UpstreamContainerMap, AllSystemProperties, createdContainer);

            // get the data references of the component
            var dataReference = ListOperations.TryFirst(
                ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalLoadData"));

            // Get the external load setup from the container
            var setup = context.Project.Bind<ExternalLoadData>(dataReference);

            // Duplicate ExternalLoadSetup
            DuplicateObject(args, setup);

            // get the data references of the component
            var dataReferencedExternalDataSetup = ListOperations.TryFirst(
                ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalDataSetup"));

            // Get the external data setup data from the container
            var externalDataSetup = context.Project.Bind<ExternalDataSetupDataTransferProvider>(dataReferencedExternalDataSetup);

            // Duplicate ExternalDataSetup
            DuplicateObject(args, externalDataSetup);

            // get the data references of the component
            var dataReferencedExternalTraceDataSetup = ListOperations.TryFirst(
                ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalTraceDataSetup"));

            // Get the external trace data setup data from the container;
            var externalTraceDataSetup = context.Project.Bind<ExternalTraceDataSetupDataTransferProvider>(dataReferencedExternalTraceDataSetup);

            // Duplicate ExternalTraceDataSetup
            DuplicateObject(args, externalTraceDataSetup);
            
            // get the data references of the component
            var dataReferencedExternalMaterialFieldDataSetup = ListOperations.TryFirst(
                ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalMaterialFieldDataSetup"));

            // Get the material field data setup data from the container;
            var materialFieldDataSetup = context.Project.Bind<ExternalDataMaterialFieldDataProvider>(dataReferencedExternalMaterialFieldDataSetup);

            // Duplicate ExternalMaterialFieldDataSetup
            DuplicateObject(args, materialFieldDataSetup);


            // Reads from the destination container, not the source, so it finds the
            // ExternalLoadData copied above.
            var dataReferencedNotYetDuplicatedSetup = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, args.ContainerReferenceDestination, "ExternalLoadData"));

            // Get the external load setup from the container
            var notYetDuplicatedSetup = context.Project.Bind<ExternalLoadData>(dataReferencedNotYetDuplicatedSetup);

            // Each FilesData entry leads, through its "Output" property, to the file output data
            // that may need new paths.
            foreach (var dataReference2 in notYetDuplicatedSetup.FilesData)
            {
                var inputReference = DataModelHelper.GetProperty<DataReference>(context, dataReference2, "Output");
                var inputFileData = context.Project.Bind<ExternalLoadFileDataOutput>(inputReference);
                // Entries with no file are skipped, so no directory is reserved for them.
                if (inputFileData.File != null)
                {
                    // A fresh unique directory is computed for each file entry, not once for the
                    // whole command.
                    var destDir = Addin.GetUniqueSystemDir(args.AllSystemProperties);
                    var outputPath = FileCommandHelper.GetOutputDirectoryForNewSystem(context, destDir, inputFileData);
                    // Points the copied output files at the new system directory so that they are
                    // no longer tied to the source's paths.
                    FileCommandHelper.RemapOutputFiles(context, inputFileData, outputPath, false, createdContainer);
                }
            }
            
            // Get the external trace data out summary file
            var dataReferencedExternalDataCdbOutputProvider = ListOperations.TryFirst(
                ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalDataCdbOutputProvider"));

            // Get the External Data Cdb data from the container;
            var externalDataCdbOutputProvider = context.Project.Bind<ExternalDataCdbOutputProvider>(dataReferencedExternalDataCdbOutputProvider);

            // Duplicate ExternalDataCdbOutputProvider
            DuplicateObject(args, externalDataCdbOutputProvider);

            // The refresh signal is sent while holding the new container's write lock.
            using (context.ContainerWriteLock(createdContainer))
            {
                context.Project.SignalFilesRefreshed(createdContainer);
            }
            
            var stateOfSourceComponent = Addin.GetCellState(context, containerSource);
            // A source that is not Complete gives a copy that was only refreshed, not marked as
            // having outputs.
            if (stateOfSourceComponent ==  ProjectSchematic.State.Complete) // The "fully solved" state
            {
                using (context.ContainerWriteLock(createdContainer))
                {
                    context.Project.SignalOutputsGenerated(createdContainer);
                }
            }
            
            // The result is stored only when the caller supplied an output holder.
            Output.SetIfNotNull(CreatedContainer, createdContainer);
        }

        /// <summary>
        /// Runs before ExecuteCommand can bind data, so a wrong container fails early with an
        /// exception.
        /// </summary>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context) 
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            var actualType = context.Project.GetContainerType(Container);
            // The expected type string is the same one used to create the new container in
            // ExecuteCommand.
            if (!actualType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }

        }

        // Helper for duplication to reduce code size above.
        private static void DuplicateObject(DuplicateArgs args, DataObject dataObject)
        {
            // A null object is skipped without error, so a missing data type in the source does
            // not stop the other copies.
            if (dataObject != null)
            {
                // Objects that implement IDuplicate do their own copying with the shared args, and
                // the container-copy path is not tried for them.
                var dup = dataObject as IDuplicate;
                if (dup != null)
                {
                    dup.DuplicateObject(args);
                }
                else
                {
                    var copyableToContainer = dataObject as ICopyableToContainer;
                    if (copyableToContainer != null)
                    {
                        // Copy targets go into the "ELD" add-in directory under a newly chosen
                        // unique system directory name.
                        var uniqueDirName = Addin.GetUniqueSystemDir(args.AllSystemProperties);
                        CopyToContainerArguments dataTransferArgs = new CopyToContainerArguments(
                            args.Context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueDirName, "ELD"));
                        // Fetched with the same key that was used when the container was added.
                        var destContainer = args.Context.Project.GetContainerObject(args.ContainerReferenceDestination, ExternalLoadConstants.MagicKey) as DataObjectContainer;
                        // The destination's write lock is held only for the copy itself.
                        using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
                        {
                            copyableToContainer.CopyToContainer(destContainer, dataTransferArgs);
                        }

                    }
                }
            }
        }

    }
}
