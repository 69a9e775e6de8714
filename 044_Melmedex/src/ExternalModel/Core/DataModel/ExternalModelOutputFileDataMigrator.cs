/*
 * Migration for projects persisted before version 18.2.0.0. Migrate checks the version.
 * UpdateFileDataOutput visits every ExternalModelSetup container. CreateFileDataOutput then gives
 * each file-data entry of that container's external model a new output object. Each output gets a
 * random translation identifier and its own copy of the input's file-data properties, so input and
 * output do not share one property object.
 */
namespace Melmedex.ExternalModel.Core.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;
    using Melmedex.ExternalLoad.Core;
    using Melmedex.ExternalLoad.Common.DataModel;
    using System;

    #region ExternalModelOutputFileData Migrator
    class ExternalModelOutputFileDataMigrator
    {
        internal static void Migrate(PersistenceContext context, Addin addin)
        {
            Version yourMigrationVersion = new Version(18, 2, 0, 0);
            if (addin.PersistedVersion >= yourMigrationVersion)
            {
                return;
            }
            UpdateFileDataOutput(context);
        }

        private static void UpdateFileDataOutput(PersistenceContext context)
        {
            var containers = context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");
            foreach (var container in containers)
            {
                CreateFileDataOutput(context.CommandContext, container);
            }
        }

        private static void CreateFileDataOutput(IFullContext context, DataContainerReference container)
        {
            if (context == null || container == null)
            {
                return;
            }

            // Find ExternalModel from the container
            var containerObject = context.Project.GetContainerObject(container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            // Setups without an external model are skipped.
            var externalModelDataReference = Addin.GetExternalModelDataReferenceFromContainer(context, container);
            if (externalModelDataReference == null)
                return;

            // Create an output for each file data
            var externalModelFileData = DataModelHelper.GetProperty<List<DataReference>>(context, externalModelDataReference, "FilesData");
            foreach (var fileData in externalModelFileData)
            {
                var modelFileData = DataModelHelper.TryBind<ExternalModelFileData>(context, fileData);
                var inputFileDataProperty = DataModelHelper.TryBind<ExternalModelFileDataProperty>(context, modelFileData.FileDataProperty);

                // The lock is taken once per file-data entry, so each output and its property
                // object are created under a separate acquisition.
                using (((IWriteLockContainer)context).ContainerWriteLock(container))
                {
                    // Create output
                    var output = new ExternalModelFileDataOutput("ExternalModelFileDataOutput", containerObject);
                    output.TranslationIdentifier = Guid.NewGuid().ToString(); // Order of the output is not important, otherwise we have changed the definition of TranslationIdentifier
                    // Links the existing file data to the output just created.
                    modelFileData.Output = output.GetDataReference();

                    // Copy properties from the input
                    var outputFileDataProperty = new ExternalModelFileDataProperty("ExternalModelFileDataProperty", containerObject);
                    // The input's values are copied into a new property object instead of sharing
                    // the input's reference.
                    ExternalModelFileDataProperty.CopyFileDataProperties(inputFileDataProperty, outputFileDataProperty);
                    output.FileDataProperty = outputFileDataProperty.GetDataReference();
                }
            }
        }
    }
    #endregion
}
