using System;
using System.ComponentModel;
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
    internal class ProcessFaceComponentsPropertyMigrator {
        internal static void Migrate(PersistenceContext context, Addin addin) {
            Version migratemodelDataVersion = new Version(18, 1, 0, 0);
            if (addin.PersistedVersion >= migratemodelDataVersion)
            {
                return;
            }
			
			// The flag starts false and is only ever set to true below, so it ends true if at
			// least one record was bound in any container.
			bool migrated = false;
            MigrateProcessComponentsProperties(context, ref migrated);

			if (!migrated)
			{
				return;
			}
			
			string infoMessage = Message.Format("New property Process Face Components is added in External Model under CDB file properties. This property along with Face Component Key controls the import of named selections to the Model.", "MELMEDEX Workbench");
            ErrorHelper.PublishInfoMessage(infoMessage);
        }

		private static void MigrateProcessComponentsProperties(PersistenceContext context, ref bool migrated) {
            foreach (DataContainerReference setupContainerReference in context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                MigrateProcessComponentProperty(context.CommandContext, setupContainerReference, ref migrated);
            }
        }

        private static void MigrateProcessComponentProperty(IFullContext context, DataContainerReference setupContainerReference, ref bool migrated) {
            // A null context or container leaves this container's records alone and does not
            // change the migrated flag.
            if (context == null || setupContainerReference == null)
            {
                return;
            }

            IEnumerable<DataReference> extDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainerReference, "ExternalModelFileDataProperty");
            foreach (DataReference extDataReference in extDataReferences)
            {
                // References that do not bind to this type give null and are skipped without
                // setting the flag.
                ExternalModelFileDataProperty extDataProp = DataModelHelper.TryBind<EXTDataClass>(context, extDataReference);
                if (extDataProp != null)
                {
					// Both properties are overwritten on every bound record, not only when unset,
					// so values already stored on an older record are replaced.
					extDataProp.ProcessFaceComponents = false;
					extDataProp.FaceComponentKey = string.Empty;
                    migrated = true;					
                }
            }
        }
    }
}
