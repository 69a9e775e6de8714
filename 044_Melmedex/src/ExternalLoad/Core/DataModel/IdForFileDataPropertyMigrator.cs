using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalModel.Core.DataModel;
using System;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// Holds only static migration helpers, and its Migrate is the entry point.
    /// </summary>
    internal class IdForFileDataPropertyMigrator
    {
        /// <summary>
        /// Migrates the specified addin.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="addin">The addin.</param>
        internal static void Migrate(PersistenceContext context, Addin addin)
        {
            var minVersionForConversion = new Version(1, 6, 0, 0);
            if (addin.PersistedVersion >= minVersionForConversion)
                return;

            GenerateAndAssignNewIds(context);
        }

        private static void GenerateAndAssignNewIds(PersistenceContext context)
        {
            // This migrator walks ExternalModelSetup containers, not ExternalLoadSetup.
            var setupContainerReferences = context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"); 
            foreach (var setupContainerReference in setupContainerReferences)
            {
                GenerateAndAssignNewId(context.CommandContext, setupContainerReference);
            }
        }

        private static void GenerateAndAssignNewId(IFullContext context, DataContainerReference setupContainerReference)
        {
            if (context == null || setupContainerReference == null)
                return;

            var dataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainerReference, ExternalLoadConstants.ExternalModelFileDataProperty);
            foreach (var dataReference in dataReferences)
            {
                var fileDataProperty = DataModelHelper.TryBind<ExternalModelFileDataProperty>(context, dataReference);
                // TryBind can return null, and such references are skipped.
                if (fileDataProperty != null)
                {
                    fileDataProperty.GenerateAndAssignNewId();
                }
            }
        }
    }
}
