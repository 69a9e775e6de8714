using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.ExternalLoad.Common.DataModel;
using System;
using System.Collections.Generic;
using Melmedex.ExternalLoad.Core.Commands;
using Melmedex.ExternalLoad.Common;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// Migrates data between container types.
    /// </summary>
    internal class MaterialFieldDataOutputMigrator
    {
        /// <summary>
        /// Migrates the specified addin.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="addin">The addin.</param>
        internal static void Migrate(PersistenceContext context, Addin addin)
        {
            var minVersionThatNeedsConversion = new Version(18, 0, 257, 0);
            if (addin.PersistedVersion >= minVersionThatNeedsConversion)
                return;

            CreateMaterialFieldDataOutputs(context);
        }

        private static void CreateMaterialFieldDataOutputs(PersistenceContext context)
        {
            var setupContainerReferences = context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup");
            foreach (var setupContainerReference in setupContainerReferences)
            {
                CreateMaterialFieldDataOutput(context.CommandContext, setupContainerReference);
                // Both steps run for each container, with the material field objects created
                // before the column quantity types are set.
                CreateColumnDataQuantityType(context.CommandContext, setupContainerReference);
            }
        }

        private static void CreateMaterialFieldDataOutput(IFullContext context, DataContainerReference setupContainerReference)
        {
            if (context == null || setupContainerReference == null)
                return;

            // The direct cast throws if the container object is not a DataObjectContainer.
            DataObjectContainer setupDataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(setupContainerReference, ExternalLoadConstants.MagicKey);

            DataReference transferDataSetupReference, preprocessingDataOutputReference;
            ExternalDataMaterialFieldDataOutput preprocessingDataOutput;
            ExternalDataMaterialFieldDataProvider transferDataSetup;

            // Both objects are created without first checking for existing ones. They are built
            // together under a single write lock on the setup container.
            using (context.ContainerWriteLock(setupDataObjectContainer.ContainerReference))
            {
                transferDataSetup = new ExternalDataMaterialFieldDataProvider(ExternalLoadConstants.ExternalMaterialFieldDataSetup, setupDataObjectContainer);
                preprocessingDataOutput = new ExternalDataMaterialFieldDataOutput(ExternalLoadConstants.ExternalDataMaterialFieldDataOutput, setupDataObjectContainer);
            }
            // The references are taken after the lock is released. SetProperty then links the
            // provider to the output.
            transferDataSetupReference = transferDataSetup.GetDataReference();
            preprocessingDataOutputReference = preprocessingDataOutput.GetDataReference();
            DataModelHelper.SetProperty(context, transferDataSetupReference, ExternalLoadConstants.P_TRANSFER_DATA_OBJECT, preprocessingDataOutputReference);
        }

        private static void CreateColumnDataQuantityType(IFullContext context, DataContainerReference setupContainerReference)
        {
            if (context == null || setupContainerReference == null)
                return;

            // Containers without an ExternalLoadData object have no files to update.
            DataReference externalLoadDataReference = CommonHelper.GetExternalLoadDataReference(context, setupContainerReference);
            if (externalLoadDataReference == null)
            {
                return;
            }

            List<DataReference> filesDataReferences = DataModelHelper.GetProperty<List<DataReference>>(context, externalLoadDataReference, ExternalLoadConstants.P_FILES_DATA);
            foreach (DataReference fileDataReference in filesDataReferences)
            {
                var fileDataPropertyReference = DataModelHelper.GetProperty<DataReference>(context, fileDataReference, ExternalLoadConstants.P_FILE_DATA_PROPERTY);
                // File data entries without a data property are skipped.
                if (fileDataPropertyReference != null)
                {
                    var columnDataReferences = DataModelHelper.GetProperty<List<DataReference>>(context, fileDataPropertyReference, ExternalLoadConstants.P_COLUMNS_DATA);
                    foreach (DataReference columnDataReference in columnDataReferences)
                    {
                        var dataType = DataModelHelper.GetProperty<string>(context, columnDataReference, ExternalLoadConstants.P_DATA_TYPE);
                        // The quantity type is derived from the column's data type within its file
                        // data property. A null result is stored as an empty string, so the
                        // property always receives a string.
                        var quantityType = SetColumnDataType.GetQuantityTypeForDataType(context, fileDataPropertyReference, dataType) ?? string.Empty;
                        DataModelHelper.SetProperty(context, columnDataReference, ExternalLoadConstants.P_QUANTITY_TYPE, quantityType);
                    }
                }
            }
        }
    }
}
