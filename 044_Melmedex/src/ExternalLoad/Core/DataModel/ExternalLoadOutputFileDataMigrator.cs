using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence;
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.ExternalLoad.Core.DataModel.DataObjects;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// Migrates data between container types.
    /// </summary>
    internal class ExternalLoadOutputFileDataMigrator
    {
        /// <summary>
        /// Migrates the specified addin.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="addin">The addin.</param>
        internal static void Migrate(PersistenceContext context, Addin addin)
        {
            var minVersionForConversion = new Version(17, 1, 0, 0);
            if (addin.PersistedVersion >= minVersionForConversion)
                return;

            UpdateTraceOutput(context);
        }

        private static void UpdateTraceOutput(PersistenceContext context)
        {
            var setupContainerReferences = context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup");
            foreach (var setupContainerReference in setupContainerReferences)
            {
                // Both steps run per container, with the file data outputs created before the
                // trace setup is linked.
                CreateFileDataTraceOutput(context.CommandContext, setupContainerReference);
                UpdateTraceOutput(context.CommandContext, setupContainerReference);
            }
        }

        private static void CreateFileDataTraceOutput(IFullContext context, DataContainerReference container)
        {
            if (context == null || container == null)
            {
                return;
            }

            DataObjectContainer parentContainer = context.Project.GetContainerObject(container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            // Without an ExternalLoadData object there are no file data entries, so the method
            // returns.
            DataReference externalLoadDataDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalLoadData, context, container);
            if (externalLoadDataDataReference == null)
            {
                return;
            }

            List<DataReference> FilesDataReferences = DataModelHelper.GetProperty<List<DataReference>>(context, externalLoadDataDataReference, ExternalLoadConstants.P_FILES_DATA);
            foreach (DataReference filesDataReference in FilesDataReferences)
            {
                // Each file data entry and its data property object are bound, so their fields can
                // be read and assigned directly.
                ExternalLoadFileData externalLoadFileData = DataModelHelper.TryBind<ExternalLoadFileData>(context, filesDataReference);
                ExternalLoadFileDataProperty fileDataProperty = DataModelHelper.TryBind<ExternalLoadFileDataProperty>(context, externalLoadFileData.FileDataProperty);
                // The output and the property copy for one file are both created inside a single
                // write lock on the setup container.
                using (context.ContainerWriteLock(container))
                {
                    var fileDataTraceOutput = new ExternalLoadFileDataOutput(ExternalLoadConstants.ExternalLoadFileDataOutput, parentContainer);
                    // Every output gets a newly generated GUID string, so no two outputs share a
                    // translation identifier.
                    fileDataTraceOutput.TranslationIdentifier = System.Guid.NewGuid().ToString();
                    // This replaces whatever Output reference the file data held before.
                    externalLoadFileData.Output = fileDataTraceOutput.GetDataReference();
                    var traceFileDataProperty = new ExternalLoadFileDataProperty(ExternalLoadConstants.ExternalLoadFileDataProperty, parentContainer);
                    // A separate property object is filled from the file's properties. The output
                    // then points at its own copy rather than at the file's property object.
                    ExternalLoadFileDataProperty.CopyFileDataProperties(fileDataProperty, traceFileDataProperty);
                    fileDataTraceOutput.FileDataProperty = traceFileDataProperty.GetDataReference();
                }
            }
        }

        private static void UpdateTraceOutput(IFullContext context, DataContainerReference setupContainerReference)
        {
            if (context == null || setupContainerReference == null)
                return;

            DataObjectContainer setupDataObjectContainer = context.Project.GetContainerObject(setupContainerReference, ExternalLoadConstants.MagicKey) as DataObjectContainer;

            Melmedex.Addins.Infrastructure.ExternalDataDataTransfer.ExternalTraceDataSetupDataTransferProvider traceDataSetupDataTransferProvider = null;
            // If no ExternalTraceDataSetup object exists, a new transfer provider with that name
            // is created under the write lock.
            DataReference externalDataSetupDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalTraceDataSetup, context, setupContainerReference);
            if (externalDataSetupDataReference == null)
            {
                using (context.ContainerWriteLock(setupContainerReference))
                {
                    traceDataSetupDataTransferProvider = new Addins.Infrastructure.ExternalDataDataTransfer.ExternalTraceDataSetupDataTransferProvider(ExternalLoadConstants.ExternalTraceDataSetup, setupDataObjectContainer);
                }
            }

            // The lookup is repeated after the possible creation. If it still finds nothing, the
            // method stops without linking anything.
            DataReference externalTraceDataSetupDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalTraceDataSetup, context, setupContainerReference);
            if (externalTraceDataSetupDataReference == null)
            {
                return;
            }

            DataReference externalDataTraceOutputDataReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalDataTraceOutput, context, setupContainerReference);

            ExternalDataTraceOutput dataTraceOutput = null;
            // An existing trace output is reused. Otherwise a new one is created, and its
            // reference becomes the link target.
            DataReference externalDataTraceOutputDefaultDataReference = externalDataTraceOutputDataReference;
            if (externalDataTraceOutputDefaultDataReference == null)
            {
                using (context.ContainerWriteLock(setupContainerReference))
                {
                    dataTraceOutput = new Addins.Infrastructure.ExternalDataDataTransfer.ExternalDataTraceOutput(ExternalLoadConstants.ExternalDataTraceOutput, setupDataObjectContainer);
                    externalDataTraceOutputDefaultDataReference = dataTraceOutput.GetDataReference();
                }
            }

            if (traceDataSetupDataTransferProvider == null)
            {
                // The provider is null here only when the first lookup found a reference. That
                // reference is therefore bound.
                traceDataSetupDataTransferProvider = context.Project.Bind<Addins.Infrastructure.ExternalDataDataTransfer.ExternalTraceDataSetupDataTransferProvider>(externalDataSetupDataReference);
            }

            traceDataSetupDataTransferProvider.TransferDataObject = externalDataTraceOutputDefaultDataReference;
        }
    }
}
