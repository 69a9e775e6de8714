/*
 * Post-migration step that, for projects whose persisted version number is below 160, sets
 * RefDiameterOption to User on the Setup object of each VistaTF Setup container. AddinMigrator
 * registers it with the migration manager and adds it to its post-migration list. The constructor
 * fixes the target versions, and Migrate derives its threshold from them.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.VistaTF.DataModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.VistaTF.DataModel.Migration
{
    public class Setup_R16_MigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public Setup_R16_MigrationHandler(string name, string description) :base(name, description, PersistenceScope.Project)
        {
            this.TargetFrameworkVersion = new Version(16, 0, 31, 0);
            // Migrate joins Major and Minor of this version as text, giving "160", so this value
            // sets the migration threshold.
            this.TargetPersistableModelVersion = new Version(16, 0, 0, 0);
        }

        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // int.Parse throws if the returned version text is not a plain integer.
            int fileVersion = int.Parse(GetPersistedProjectVersionCommand.InvokeAndWait(context.Project.FileManager.GetProjectFilePath()));
            int minVersion = int.Parse(string.Format("{0}{1}",
                this.TargetPersistableModelVersion.Major,
                this.TargetPersistableModelVersion.Minor));

            // Files at 160 or above are left untouched; for example, 150 is migrated and 160 is
            // not.
            if (fileVersion < minVersion)
            {
                List<DataContainerReference> containerList = new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup"));
                foreach (DataContainerReference containerRef in containerList)
                {
                    DataObjectContainer container = (context.Project.GetContainerObject(containerRef, containerKey)) as DataObjectContainer;
                    // Only the first data object in the container is used, taken as a Setup.
                    Setup setupObject = Melmedex.Utilities.ListOperations.First(container.GetAllDataObjects()) as Setup;
                    using (context.CommandContext.ContainerWriteLock(containerRef))
                    {
                        // The option is overwritten with User whatever value it held before.
                        context.Project.SetProperty(setupObject.GetDataReference(), "RefDiameterOption", Setup.RefDiameterType.User);
                    }
                }
            }
        }
    }
}
