using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalModel.Core.DataModel;
using System;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// Holds only static migration helpers, and its Migrate is the entry point.
    /// </summary>
    internal class ProcessComponentsPropertyMigrator
    {
        /// <summary>
        /// Migrates the specified addin.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="addin">The addin.</param>
        internal static void Migrate(PersistenceContext context, Addin addin)
        {
            var minVersionForConversion = new Version(17, 3, 0, 0);
            if (addin.PersistedVersion >= minVersionForConversion)
                return;

            // The flag starts false and is set true by any property that binds in any container.
            // The message is therefore published at most once, after all containers are processed.
            var migrated = false;
            MigrateProcessComponentsProperties(context, ref migrated);
            if (!migrated)
                return;

            // The message text and the product name are formatted together and then published as
            // information.
            var msg = Message.Format("Two new properties Process Nodal Components and Process Element Components are added in  External Model under CDB file properties. These properties along with Nodal Component Key and Element Component Key control the import of named selections to the Model.", "MELMEDEX Workbench");
            ErrorHelper.PublishInfoMessage(msg);
        }


        private static void MigrateProcessComponentsProperties(PersistenceContext context, ref bool migrated)
        {
            var setupContainerReferences = context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");
            foreach (var setupContainerReference in setupContainerReferences)
            {
                MigrateProcessComponentProperty(context.CommandContext, setupContainerReference, ref migrated);
            }
        }

        private static void MigrateProcessComponentProperty(IFullContext context, DataContainerReference setupContainerReference, ref bool migrated)
        {
            if (context == null || setupContainerReference == null)
                return;

            // All ExternalModelFileDataProperty references in the container are collected, and
            // those that fail to bind are skipped.
            var dataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainerReference, ExternalLoadConstants.ExternalModelFileDataProperty);
            foreach (var dataReference in dataReferences)
            {
                var fileDataProperty = DataModelHelper.TryBind<ExternalModelFileDataProperty>(context, dataReference);
                if (fileDataProperty != null)
                {
                    // The process flags are switched off and both keys are set to empty strings.
                    fileDataProperty.ProcessElementComponents = false;
                    fileDataProperty.ElementComponentKey = string.Empty;
                    fileDataProperty.ProcessNodalComponents = false;
                    fileDataProperty.NodalComponentKey = string.Empty;
                    migrated = true;
                }
            }
        }
    }
}
