using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Units.Commands;
using Melmedex.Units.Queries;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using EXTDataClass = Melmedex.ExternalModel.Core.DataModel.ExternalModelFileDataProperty;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Common;
using Melmedex.Addins.Infrastructure.Units.ConsistentUnits;
using Melmedex.Utilities;
using UnitConversionType = Melmedex.Addins.Infrastructure.Units.ConsistentUnits.ConsistentUnitSystems.Group;

namespace Melmedex.ExternalLoad.Core.DataModel {
    internal class ProcessModelDataPropertyMigrator {
        internal static void Migrate(PersistenceContext context, Addin addin) {
            Version migratemodelDataVersion = new Version(1, 8, 0, 0);
            if (addin.PersistedVersion >= migratemodelDataVersion)
            {
                return;
            }

            MigrateProcessModelDataProperties(context);
        }

        private static void MigrateProcessModelDataProperties(PersistenceContext context) {
            foreach (DataContainerReference setupContainerReference in context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                MigrateProcessModelDataProperty(context.CommandContext, setupContainerReference);
            }
        }

        private static void MigrateProcessModelDataProperty(IFullContext context, DataContainerReference setupContainerReference) {
            // This guard returns before anything is listed, so that container's records keep their
            // stored values.
            if (context == null || setupContainerReference == null)
            {
                return;
            }

            IEnumerable<DataReference> extDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainerReference, "ExternalModelFileDataProperty");
            foreach (DataReference extDataReference in extDataReferences)
            {
                ExternalModelFileDataProperty extDataProp = DataModelHelper.TryBind<EXTDataClass>(context, extDataReference);
                if (extDataProp != null)
                {
                    // This is set on every bound record, whatever value it held before.
                    extDataProp.ProcessModelData = false;
                }
            }
        }
    }
}
