/*
 * Clones an external model setup container into a new container of the same type and returns a
 * reference to the clone. ValidateArguments runs first and rejects a missing or wrongly typed
 * source. ExecuteCommand creates and adds the empty destination, then copies the source's
 * ExternalModelData and ExternalModelOutputProvider into it through DuplicateObject. It then
 * re-reads the copied data from the destination and remaps each file output into a directory
 * derived from the system properties. The destination must exist before any copy, and the remap
 * only sees data that the copy steps have already placed in it.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.CommandUtilities;

using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.ExternalModel.Core.Commands
{
    [Command("DuplicateSetup", Namespace = "ExternalModel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class DuplicateSetup : CommandHelper
    {
        #region "Command Arguments"
        [Parameter]
        public string Name;

        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Passed unchanged into DuplicateArgs, so each IDuplicate implementation can use it.
        /// </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        [Parameter]
        public bool CanDestroySourceData;

        /// <summary>
        /// Filled at the end of ExecuteCommand with the destination reference, whatever the source
        /// cell state is.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// Used to work out the unique system directory, both for remapped output files and for the
        /// ICopyableToContainer target directory.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        #endregion "Command Arguments"

        #region "Command Execution Logic"
        /// <summary>
        /// Execute the external model setup duplicate command, called internally by Melmedex workbench.
        /// </summary>
        /// <param name="context">Melmedex.Core.Commands.IFullContext</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // DuplicateSetup command will create a new of DataContainerType ExternalModelSetup data container type.
            DataObjectContainer dataContainerClone = CommonHelper.CreateDataContainer("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");
            // The same ExternalLoadConstants.MagicKey is used later in DuplicateObject to fetch
            // this container's object, so both calls must use the same key.
            DataContainerReference dataContainerReferenceDestination = context.Project.AddContainer(dataContainerClone, Name, ExternalLoadConstants.MagicKey);

            // Container reference for the source container
            DataContainerReference dataContainerReferenceSource = Container;

            // Built once and shared by every DuplicateObject call, so both copies target the same
            // destination and see the same map and properties.
            DuplicateArgs args = new DuplicateArgs(context, Name, dataContainerReferenceSource, UpstreamContainerMap, AllSystemProperties, dataContainerReferenceDestination);

            // Duplicate the ExternalModelData
            DataReference externalModelData = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalModelData"));
            // If no reference is found, DuplicateObject below returns without doing anything when
            // the bound object is null.
            ExternalModelData externalModelDataBound = context.Project.Bind<ExternalModelData>(externalModelData);
            DuplicateObject(args, externalModelDataBound);

            // Duplicate the ExternalModelOutputProvider
            DataReference externalModelOutputProviderData = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalModelOutputProvider"));
            Addins.Infrastructure.ExternalDataDataTransfer.ExternalModelOutputProvider externalModelOutputProviderDataBound = context.Project.Bind<Addins.Infrastructure.ExternalDataDataTransfer.ExternalModelOutputProvider>(externalModelOutputProviderData);
            // After duplicate command we need to trigger the reacquire externaldata protocol. The ways to do the same is set the following property.
            externalModelOutputProviderDataBound.SignalModifiedDuringAcquire = true;
            // The flag is set on the bound source provider before it is duplicated.
            DuplicateObject(args, externalModelOutputProviderDataBound);

            // Despite the variable name, this queries the destination container, so the loop below
            // works on the freshly duplicated data and not the source.
            DataReference sourceExternalModelData = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, args.ContainerReferenceDestination, "ExternalModelData"));

            ExternalModelData sourceExternalModelDataBound = context.Project.Bind<ExternalModelData>(sourceExternalModelData);

            foreach (DataReference files in sourceExternalModelDataBound.FilesData)
            {
                // Each entry in FilesData carries an "Output" property that points to its file
                // output object.
                DataReference writeOutput = DataModelHelper.GetProperty<DataReference>(context, files, "Output");

                ExternalModelFileDataOutput externalModelFileDataOutput = context.Project.Bind<ExternalModelFileDataOutput>(writeOutput);

                // Entries whose output has no file have nothing to remap and are skipped.
                if(externalModelFileDataOutput.File!=null)
                {                                       
                    // Recomputed on each pass from the same AllSystemProperties, so every remapped
                    // file gets the same unique directory.
                    string uniqueSystemDir = Melmedex.ExternalLoad.Core.Addin.GetUniqueSystemDir(args.AllSystemProperties);      
                    string outputDirToUse = ExternalModelFileCommandHelper.GetOutputDirectoryForNewSystem(context, uniqueSystemDir, externalModelFileDataOutput);

                    // Remap generated files and set new dir correctly.
                    ExternalModelFileCommandHelper.RemapOutputFiles(context, externalModelFileDataOutput, outputDirToUse, false, dataContainerReferenceDestination);
                }
            }

            {
                // If the source setup is fresh, signal that outputs were generated for the new container.
                var sourceCellState = Melmedex.ExternalLoad.Core.Addin.GetCellState(context, dataContainerReferenceSource);
                // Outputs are marked as generated only when the source cell state is UpToDate; in
                // any other state the new container keeps its default state and is left for the
                // workbench to update.
                if (sourceCellState == State.UpToDate)
                {
                    // The destination is locked for writing only around the state signal.
                    using (context.ContainerWriteLock(dataContainerReferenceDestination))
                    {
                        context.Project.SignalOutputsGenerated(dataContainerReferenceDestination);
                    }
                }
                CreatedContainer.SetIfNotNull(dataContainerReferenceDestination);
            }

        }

        /// <summary>
        /// Validate the argument passed on to a ExternalModel Duplicate setup command. Container is the only Mandatory argument
        /// </summary>
        /// <param name="context">Melmedex.Core.Commands.IFullContext</param>
        public override void ValidateArguments(IFullContext context)
        {
            // Container is the only argument checked for null here.
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            var containerType = context.Project.GetContainerType(Container);
            // The type string must match the one ExecuteCommand uses to create the destination
            // container exactly.
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion "Command Execution Logic"

        #region "Private Helper"

       /// <summary>
       /// Copies one data object into args' destination. IDuplicate takes precedence: if the object
       /// implements it, ICopyableToContainer is never tried. Objects that implement neither are
       /// silently ignored, as are null objects.
       /// </summary>
       private static void DuplicateObject(DuplicateArgs args, DataObject dataObject)
        {
            if (dataObject == null)
            {
                return;
            }

            IDuplicate duplicate = dataObject as IDuplicate;
            if (duplicate != null)
            {
                duplicate.DuplicateObject(args);
                return;
            }

            Addins.Infrastructure.Interfaces.ICopyableToContainer copyableToContainer = dataObject as Addins.Infrastructure.Interfaces.ICopyableToContainer;
            if (copyableToContainer != null)
            {
                string uniqueSystemDir = Melmedex.ExternalLoad.Core.Addin.GetUniqueSystemDir(args.AllSystemProperties);
                // The copy target directory is the active add-in directory path for the unique
                // system directory, with "ELD" as the second argument.
                Addins.Infrastructure.ExternalDataDataTransfer.CopyToContainerArguments cargs = new Addins.Infrastructure.ExternalDataDataTransfer.CopyToContainerArguments(args.Context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSystemDir, "ELD"));

                // The "as" cast yields null if the container object is not a DataObjectContainer;
                // that null is passed straight to CopyToContainer.
                DataObjectContainer targetContainerObject = args.Context.Project.GetContainerObject(args.ContainerReferenceDestination, ExternalLoadConstants.MagicKey) as DataObjectContainer;
                // The destination container is held under a write lock for the whole copy.
                using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
                {
                    copyableToContainer.CopyToContainer(targetContainerObject, cargs);
                }
            }
        }
        #endregion

    }
}
