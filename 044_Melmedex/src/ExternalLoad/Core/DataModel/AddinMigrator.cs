/*
 * Registers two project-scope migration handlers when the add-in loads. One is an
 * ExternalLoadOutputMigrationHandler. The other renames a persisted property on the
 * ExternalModelFileDataProperty entity. Each handler is passed to the context's migration manager
 * and also added to the inherited MigrationHandlers collection.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Utilities;
using System;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The FileMigrator to register a migration handler in the migration template.
    /// </summary>
    public class AddinMigrator : AddinMigratorBase
    {
        /// <inheritdoc />
        public override void RegisterMigrationHandlers(AddinLoadContext context)
        {
            // The owner, scope, setup key and two version numbers are fixed in the constructor
            // call; nothing is set on the handler afterwards.
            var migrationHandler = new ExternalLoadOutputMigrationHandler(
                Owned.By<Addin>("MoveExternalLoadOutputToInfrastructureAssembly"),
                PersistenceScope.Project,
                "Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup",
                new Version(14, 0, 0, 0),
                new Version(1, 0, 1, 0));
            context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            MigrationHandlers.Add(migrationHandler);

            // The rename handler names ExternalModelFileDataProperty as the entity whose property
            // is renamed, and its target model and framework versions are set in the initializer.
            var handler = new EntityPropertyMigrationHandler(
                "Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup:RenameExternalModelFileDataProperty",
                "Rename the ProcessCoordinateSystems property to ProcessModelData " +
                "on the ExternalModelFileDataProperty data entity",
                PersistenceScope.Project,
                ListOperations.Create(
                    "Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"),
                    "ExternalModelFileDataProperty")
            {
                TargetPersistableModelVersion = new Version(18, 0, 0, 0),
                TargetFrameworkVersion = new Version(18, 0, 224, 0),
            };

            // The rename pair is added before the handler is registered, so it is registered with
            // its mapping already in place.
            handler.AddPropertyToRename("ProcessCoordinateSystems", "ProcessModelData");
            context.MigrationManager.RegisterMigrationHandler(handler);

            // This adds the rename handler to MigrationHandlers as well.
            MigrationHandlers.Add(handler);
        }
    }
}
