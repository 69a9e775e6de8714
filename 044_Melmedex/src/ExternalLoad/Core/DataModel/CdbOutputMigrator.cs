using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Persistence;
using Melmedex.ExternalLoad.Common.DataModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// Migrates data between container types.
    /// </summary>
    internal class CdbOutputMigrator
    {
        /// <summary>
        /// Migrates the specified addin.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="addin">The addin.</param>
        internal static void Migrate(PersistenceContext context, Addin addin)
        {
            var minVersionThatNeedsConversion = new Version(1, 3, 1, 1);
            if (addin.PersistedVersion >= minVersionThatNeedsConversion)
                return;

            UpdateCdbOutput(context);
        }

        private static void UpdateCdbOutput(PersistenceContext context)
        {
            // Each setup container found by this type string is migrated on its own, and nothing
            // is carried between iterations.
            var setupContainerReferences = context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup");
            foreach (var setupContainerReference in setupContainerReferences)
            {
                UpdateCdbOutput(context.CommandContext, setupContainerReference);
            }
        }

        private static void UpdateCdbOutput(IFullContext context, DataContainerReference setupContainerReference)
        {
            if (context == null || setupContainerReference == null)
                return;

            // The `as` cast leaves setupDataObjectContainer null if the container object is not a
            // DataObjectContainer. The null is then passed on to the constructors below.
            DataObjectContainer setupDataObjectContainer = context.Project.GetContainerObject(setupContainerReference, ExternalLoadConstants.MagicKey) as DataObjectContainer;

            ExternalDataCdbOutputProvider cdbOutputProvider = null;
            // The provider is created only when the container has none, and it is created while
            // holding the container write lock. A provider made here stays in the local variable,
            // so it does not need to be bound again later.
            DataReference externalDataCdbOutputProviderDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalDataCdbOutputProvider, context, setupContainerReference);
            if (externalDataCdbOutputProviderDataReference == null)
            {
                using (context.ContainerWriteLock(setupContainerReference))
                {
                    cdbOutputProvider = new ExternalDataCdbOutputProvider(ExternalLoadConstants.ExternalDataCdbOutputProvider, setupDataObjectContainer);
                    Trace.WriteLine(cdbOutputProvider.DisplayText);
                }
            }

            // The provider step above runs before this check. A container without an
            // ExternalDataSetup or ExternalDataOutput can therefore still receive a new provider,
            // but it returns before any CDB output is created or linked.
            DataReference externalDataSetupDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalDataSetup, context, setupContainerReference);
            if (externalDataSetupDataReference == null) 
            {
                return;
            }

            DataReference externalDataOutputDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalDataOutput, context, setupContainerReference);
            if (externalDataOutputDataReference == null) 
            {
                return;
            }

            ExternalDataCdbOutput cdbOutput = null;
            // An existing CDB output is reused. Otherwise a new one is created under the write
            // lock, and its reference is taken so the provider can point at it.
            DataReference externalDataCdbOutputDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalDataCdbOutput, context, setupContainerReference);
            if (externalDataCdbOutputDataReference == null)
            {
                using (context.ContainerWriteLock(setupContainerReference))
                {
                    cdbOutput = new ExternalDataCdbOutput(ExternalLoadConstants.ExternalDataCdbOutput, setupDataObjectContainer);
                    externalDataCdbOutputDataReference = cdbOutput.GetDataReference();
                }
            }

            // Only objects that were found rather than created here still need binding from their
            // references.
            if (cdbOutputProvider == null) 
            {
                cdbOutputProvider = context.Project.Bind<ExternalDataCdbOutputProvider>(externalDataCdbOutputProviderDataReference);
            }

            if (cdbOutput == null) 
            {
                cdbOutput = context.Project.Bind<ExternalDataCdbOutput>(externalDataCdbOutputDataReference);
            }
            // This links the provider to the CDB output, whether that output was new or already
            // present.
            cdbOutputProvider.TransferDataObject = externalDataCdbOutputDataReference;

            ExternalDataOutput externalDataOutput = context.Project.Bind<ExternalDataOutput>(externalDataOutputDataReference);
            // The file references come from the older ExternalDataOutput, which the early return
            // above guarantees was found.
            CopyFileReferences(context, externalDataOutput, cdbOutput);
        }

        private static void CopyFileReferences(IFullContext context, ExternalDataOutput externalDataOutput, ExternalDataCdbOutput externalDataCdbOutput)
        {
            // The transfer file is replaced only when the source has one. RegisterFile can still
            // return null when the location is empty, which sets the destination to null.
            if (externalDataOutput.TransferFile != null) 
            {
                externalDataCdbOutput.TransferFile = RegisterFile(externalDataOutput.TransferFile, context);
            }

            // New entries are appended to the list the CDB output already holds, and it is not
            // cleared first. The list is assigned back afterwards so the change goes through the
            // InputFiles setter.
            List<DataReference> destinationInputFiles = externalDataCdbOutput.InputFiles;
            foreach (DataReference sourceFile in externalDataOutput.InputFiles) 
            {
                if (sourceFile != null) 
                {
                    // Null source entries are skipped. A source with an empty location still adds
                    // a null entry, because RegisterFile returns null in that case.
                    DataReference registeredFileReference = RegisterFile(sourceFile, context);
                    destinationInputFiles.Add(registeredFileReference);
                }
            }
            externalDataCdbOutput.InputFiles = destinationInputFiles;
        }

        private static DataReference RegisterFile(DataReference fileReference, IFullContext context)
        {
            // The file is identified only by its location property. A null or empty location means
            // there is nothing to register.
            string location = DataModelHelper.GetProperty<string>(context, fileReference, ExternalLoadConstants.P_LOCATION);
            if (string.IsNullOrEmpty(location))
                return null;
            // The file type is looked up for the location first and then passed to the register
            // command. The command's returned reference becomes the new file reference.
            var registeredFileType = GetFileTypeOfFileQuery.InvokeAndWait(context, location);
            var registeredFileReference = RegisterFileCommand.InvokeAndWait(context, location, registeredFileType: registeredFileType);
            return registeredFileReference;
        }
    }
}
