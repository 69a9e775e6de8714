/*
 * Post-migration step that, for projects whose persisted version number is below 161, adds a
 * SolutionOptionsDataEntity to each VistaTF Solution container and sets its ExpressionPrefix to
 * the Solution object's system ID. AddinMigrator registers it alongside the Setup step. The
 * constructor's TargetPersistableModelVersion supplies the threshold that Migrate compares the
 * file version against. GetComponentPropertiesQuery later collects these entities by type.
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
    internal class Solution_R16_MigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {

        public Solution_R16_MigrationHandler(string name, string description) :base(name, description, PersistenceScope.Project)
        {
            this.TargetFrameworkVersion = new Version(16, 0, 203, 0);
            this.TargetPersistableModelVersion = new Version(16, 1, 0, 0);
        }

        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // The result is parsed with Int32.Parse below, so version text that is not a plain
            // integer throws.
            string fileVersion = GetPersistedProjectVersionCommand.InvokeAndWait(context.Project.FileManager.GetProjectFilePath());

            // Check if the migration step needs to be performed
            int fileVersionNumber = Int32.Parse(fileVersion);
            // Joins Major and Minor as text. For Version(16, 1, 0, 0) this gives "161", so the
            // value is 161.
            int minVersion = int.Parse(string.Format("{0}{1}",
                this.TargetPersistableModelVersion.Major,
                this.TargetPersistableModelVersion.Minor));
            // A file version below 161 (v16.0 and earlier) needs migration. A file at 161 or above
            // is left unchanged.
            bool needsMigration = fileVersionNumber < minVersion;

            if (needsMigration)
            {
                // The container references are copied into a list before any container is written
                // to.
                List<DataContainerReference> containerList = new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution"));
                foreach(DataContainerReference containerRef in containerList)
                {
                    DataObjectContainer container = (context.Project.GetContainerObject(containerRef, containerKey)) as DataObjectContainer;
                    if (container == null)
                    {
                        // Returning here ends the whole migration, so containers later in the list
                        // are not processed.
                        return;
                    }
                    // Only the first data object of the container is used, and it must be a
                    // Solution.
                    Solution solutionObject = Melmedex.Utilities.ListOperations.First(container.GetAllDataObjects()) as Solution;
                    if (solutionObject == null)
                    {
                        return;
                    }
                    // The write lock is held while the new entity is created and its prefix is
                    // written.
                    using (context.CommandContext.ContainerWriteLock(container.ContainerReference))
                    {
                        // A new entity is created each time the step runs on a container; no
                        // existing one is looked up first.
                        SolutionOptionsDataEntity solutionOptions = new SolutionOptionsDataEntity("SolutionOptionsDataEntity", container);
                        solutionOptions.ExpressionPrefix = solutionObject.GetSystemID(context.CommandContext);
                    }
                }
            }
        }
    }
}
