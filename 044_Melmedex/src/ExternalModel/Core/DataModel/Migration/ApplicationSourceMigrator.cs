/*
 * Migration for projects persisted before version 1.7.0.0. It fills in the ApplicationSource
 * property of each file-data property object in every ExternalModelSetup container. The value is
 * derived from the referenced file by ExternalModelHelper. An entry is left unchanged if it has no
 * file, has no property object, or gets a null or empty source.
 */
namespace Melmedex.ExternalModel.Core.DataModel.Migration
{
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;
    using Melmedex.ExternalLoad.Core;
    using System;

    #region ApplicationSource Migrator

    class ApplicationSourceMigrator
    {
        internal static void Migrate(PersistenceContext context, Addin addin)
        {
            Version yourMigrationVersion = new Version(1, 7, 0, 0);
            if (addin.PersistedVersion >= yourMigrationVersion)
            {
                return;
            }
            UpdateApplicationSource(context);
        }

        private static void UpdateApplicationSource(PersistenceContext context)
        {
            // Uses the same setup container type string as the output migrator.
            var containers = context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");

            foreach (var container in containers)
            {
                UpdateApplicationSource(context.CommandContext, container);
            }
        }

        /// <summary>
        /// Handles one setup container. A null context or container, or a null file-data list, ends
        /// it without changes.
        /// </summary>
        private static void UpdateApplicationSource(IFullContext context, DataContainerReference setupContainerReference)
        {
            if (context == null || setupContainerReference == null)
            {
                return;
            }

            // Get list of FileData from Setup
            var fileDataList = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainerReference, "ExternalModelFileData");
            if (fileDataList == null)
            {
                return;
            }

            foreach (var fileData in fileDataList)
            {
                // Entries without a file have nothing to derive a source from and are skipped.
                var file = DataModelHelper.GetProperty<DataReference>(context, fileData, "File");
                if (file != null)
                {
                    var fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
                    if (fileDataProperty != null)
                    {
                        // Find ApplicationSource value for the file
                        string applicationSource = ExternalModelHelper.GetApplicationSourceForFile(context, file);

                        // Update the ApplicationSource property
                        if (!string.IsNullOrEmpty(applicationSource))
                        {
                            // A null or empty result never overwrites the existing value.
                            DataModelHelper.SetProperty<string>(context, fileDataProperty, "ApplicationSource", applicationSource);
                        }
                    }
                }
            }
        }
    }

    #endregion
}
