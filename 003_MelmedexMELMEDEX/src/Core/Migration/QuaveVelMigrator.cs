/*
 * Registers the stored-data migrations for MELMEDEXSetup containers with the migration manager,
 * roughly in ascending order of target version from 12.1 to 18.1. Most handlers go only to
 * context.MigrationManager. Some are also, or only, added to the inherited MigrationHandlers list.
 * Two private helpers expand lists of renames into one handler per data-transfer entity type, and
 * both use the same 13.0.x target versions. Several later handlers match names that earlier
 * renames produce, such as MapdlSetup and the MAPDL* entity types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Melmedex.MELMEDEX.Core.DataModel;

using Melmedex.Addins.Infrastructure.Migration;

using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

using Melmedex.Utilities;

namespace Melmedex.MELMEDEX.Core.Migration
{
    public class QuaveVelMigrator : AddinMigratorBase
    {
        /// <summary>
        /// Internal, so only code in this assembly can create the migrator.
        /// </summary>
        internal QuaveVelMigrator()
        {

        }

        /// <summary>
        /// Builds each handler with its target versions before handing it over. Several handlers
        /// repeat the same container type string rather than sharing a variable.
        /// </summary>
        public override void RegisterMigrationHandlers(AddinLoadContext context)
        {
            // The three blocks below follow one pattern: full family type, data-source scope, a
            // list holding only MELMEDEXSetup, the old short name and the new one, and the same
            // 12.1 target versions.
            string inputFileFamilyType = "Melmedex.MELMEDEX.Core.Addin:InputFileData";

            {
                // Renames the stored entity type InputFileData to MapdlInputFile, limited to
                // MELMEDEXSetup containers in the data-source scope.
                var migrationHandler = new MigrationHandlerForEntityTypeRename(
                                    inputFileFamilyType,
                                    PersistenceScope.DataSources,
                                    ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                    "InputFileData",
                                    "MapdlInputFile")
                    {
                        TargetFrameworkVersion = new Version(12, 1, 104, 0),
                        TargetPersistableModelVersion = new Version(12, 1, 0, 0),
                    };

                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            string referenceFileFamilyType = "Melmedex.MELMEDEX.Core.Addin:ReferenceFileData";

            {
                // Renames ReferenceFileData to MapdlReferenceFile, with the same scope, container
                // and versions as the input-file rename.
                var migrationHandler = new MigrationHandlerForEntityTypeRename(
                                    referenceFileFamilyType,
                                    PersistenceScope.DataSources,
                                    ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                    "ReferenceFileData",
                                    "MapdlReferenceFile")
                {
                    TargetFrameworkVersion = new Version(12, 1, 104, 0),
                    TargetPersistableModelVersion = new Version(12, 1, 0, 0)
                };

                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            string setupFileFamilyType = "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetupData";

            {
                // Produces the MapdlSetup name that ProcessorsNonParamMigrationHandler and the
                // MPIType and GPUAccelerator value handlers below test for.
                var migrationHandler = new MigrationHandlerForEntityTypeRename(
                                    setupFileFamilyType,
                                    PersistenceScope.DataSources,
                                    ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                    "MELMEDEXSetupData",
                                    "MapdlSetup")
                {
                    TargetFrameworkVersion = new Version(12, 1, 104, 0),
                    TargetPersistableModelVersion = new Version(12, 1, 0, 0)
                };

                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            // Change the name of setup container type reference
            {
                var migrationHandler = new ComponentSolveSettingsMigrationHandler(
                                                "Melmedex.MELMEDEX.Core.Addin:ComponentSolveSettingsEntityHandler.13.0.0.0",
                                                "HiddenPollingComponentSolveSettings",
                                                "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",
                                                new MapdlComponentSolveSettingsEntityFactory())
                {
                    TargetFrameworkVersion = new Version(13, 0, 48, 0),
                    TargetPersistableModelVersion = new Version(13, 0, 0, 0)
                };

                context.MigrationManager.RegisterMigrationHandler(migrationHandler);

                // This handler goes both to the migration manager and to the inherited
                // MigrationHandlers list. The renames above go only to the manager.
                MigrationHandlers.Add(migrationHandler);
            }

            // Rename the data transfer entity types
            RenameDataTransferEntityTypes(context, ListOperations.Create(
                                                        new Pair<string, string>("ANSYSCDBData", "MAPDLCdb"),
                                                        new Pair<string, string>("MELMEDEXDatabaseData", "MAPDLDatabase"),
                                                        new Pair<string, string>("MELMEDEXSolverData", "MAPDLSolution"),
                                                        new Pair<string, string>("MELMEDEXResultsData", "MAPDLResults")));

            // Rename the properties of data transfer entities
            var entityTypePropertiesToRename = new Dictionary<string, List<Pair<string, string>>>
                {
                    { "MAPDLCdb", ListOperations.Create(new Pair<string, string>("File", "TransferFile"),
                                                                        new Pair<string, string>("Files", "AuxiliaryFiles")) },

                    { "MAPDLDatabase", ListOperations.Create(new Pair<string, string>("File", "TransferFile"),
                                                                        new Pair<string, string>("Files", "AuxiliaryFiles")) },

                    { "MAPDLSolution", ListOperations.Create(new Pair<string, string>("Files", "AuxiliaryFiles")) },

                    { "MAPDLResults", ListOperations.Create(new Pair<string, string>("File", "TransferFile"),
                                                                        new Pair<string, string>("Files", "AuxiliaryFiles")) },
                };

            RenameDataTransferPropertyNames(context, entityTypePropertiesToRename);

            // Both versions passed here are 14.0.0.0.
            context.MigrationManager.RegisterMigrationHandler(new DefaultOrLocalOnlyToHiddenSolutionSettingsMigrationHandlerBeforeRelease15(
                                                        Owned.By<Addin>("ReplaceLocalSolutionSettingsWithHidden"),
                                                        PersistenceScope.DataSources,
                                                        "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",
                                                        new Version(14, 0, 0, 0),
                                                        new Version(14, 0, 0, 0)));

            // Both versions are 14.0.1.0. The handler is created through a generic factory typed
            // on Addin rather than with new.
            context.MigrationManager.RegisterMigrationHandler(ReplacementExposeExecutionModeForSolutionSettingsEntity.NewInstance<Addin>(
                                                        "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",
                                                        new Version(14, 0, 1, 0),
                                                        new Version(14, 0, 1, 0),
                                                        onlyAddIfNoneExists: true));

            // Goes to both the manager and MigrationHandlers. Its VisitObject rewrite and its
            // Migrate step are both defined on this one instance.
            var makeProcessorsNonParamMigrationHandler = new ProcessorsNonParamMigrationHandler(new Version(14, 0, 1, 0), new Version(14, 0, 2, 0));
            context.MigrationManager.RegisterMigrationHandler(makeProcessorsNonParamMigrationHandler);

            MigrationHandlers.Add(makeProcessorsNonParamMigrationHandler);

            {
                var name = Owned.By<Addin>("ChangeHpmpiToPcmpi");

                // Swaps HPMPI for PCMPI in MPIType on MapdlSetup objects at 14.0.3. The handler at
                // 18.0.250 then swaps PCMPI for IBMMPI, so a value passing through both goes
                // HPMPI, then PCMPI, then IBMMPI.
                var migrationHandler = new EntityPropertyValueMigrationHandler(name,
                                                PersistenceScope.DataSources,
                                                ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                                "MapdlSetup",
                                                "MPIType",
                                                "HPMPI",
                                                "PCMPI");
                migrationHandler.TargetFrameworkVersion = new Version(14, 0, 3, 0);
                migrationHandler.TargetPersistableModelVersion = new Version(14, 0, 3, 0);

                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            {
                var name = Owned.By<Addin>("Migrate ATI to Amd");

                // Unlike the other value handlers, this one works in the Parameters scope,
                // replacing ATI with AMD in GPUAccelerator.
                var migrationHandler = new EntityPropertyValueMigrationHandler(name,
                                                PersistenceScope.Parameters,
                                                ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                                "MapdlSetup",
                                                "GPUAccelerator",
                                                "ATI",
                                                "AMD");
                migrationHandler.TargetFrameworkVersion = new Version(15, 0, 0, 0);
                migrationHandler.TargetPersistableModelVersion = new Version(15, 0, 4, 0);

                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            // Added only to MigrationHandlers, with the container type as its only argument; it is
            // not registered with the manager here.
            MigrationHandlers.Add(new AddExpertPropertiesToContainerMigrationHandler(
                                                        "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"));

            context.MigrationManager.RegisterMigrationHandler(new SolutionSettingsNamespaceChangeMigrationHandler(
                                                        Owned.By<Addin>("FixNamespaceChangeOfInfrastructureSolutionSettings"),
                                                        PersistenceScope.DataSources,
                                                        "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",
                                                        new Version(15, 0, 0, 0),
                                                        new Version(15, 0, 1, 0)));

            // These three handlers, like the expert-properties one, are added only to
            // MigrationHandlers.
            MigrationHandlers.Add(new AddComponentSettingsForRsmDpUpdateToContainer("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"));
            MigrationHandlers.Add(new AddExtendedComponentSettingsForRsmDpUpdateToContainer("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"));
            MigrationHandlers.Add(new SolverTaskObjectsRemovalMigrationHandler("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"));

            context.MigrationManager.RegisterMigrationHandler(new AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects(Owned.By<Addin>("AddRsmUserStringSpecoSolutionSettingsAndHiddenPollingObjects"),
                                                        PersistenceScope.DataSources,
                                                        "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",
                                                        new Version(16, 0, 197, 0),
                                                        new Version(16, 0, 0, 1)));

            context.MigrationManager.RegisterMigrationHandler(ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity.NewInstance<Addin>(
                                                        "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",
                                                        new Version(17, 0, 184, 0),
                                                        new Version(17, 0, 1, 0)));

            {
                var name = Owned.By<Addin>(string.Format(CultureInfo.InvariantCulture, "ChangeEnableFileBasedCommunicationFromTrueToFalse"));

                // Uses the bool variant of the value handler on the ExpertProperties object,
                // turning EnableFileBasedCommunication from True to False.
                var migrationHandler = new EntityPropertyBoolValueMigrationHandler(name,
                                                PersistenceScope.DataSources,
                                                ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                                "ExpertProperties",
                                                "EnableFileBasedCommunication",
                                                "True",
                                                "False");
                migrationHandler.TargetPersistableModelVersion = new Version(17, 0, 2, 0);
                migrationHandler.TargetFrameworkVersion = new Version(17, 2, 215, 0);

                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            {
                var name = Owned.By<Addin>("ChangePcmpiToIbmmpi");

                // The second MPIType step: PCMPI, including values set by the 14.0.3 handler,
                // becomes IBMMPI.
                var migrationHandler = new EntityPropertyValueMigrationHandler(name,
                                                PersistenceScope.DataSources,
                                                ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                                "MapdlSetup",
                                                "MPIType",
                                                "PCMPI",
                                                "IBMMPI");
                migrationHandler.TargetFrameworkVersion = new Version(18, 0, 250, 0);
                migrationHandler.TargetPersistableModelVersion = new Version(18, 0, 0, 0);

                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            Melmedex.JobManager.Data.SolveSettingsEntityMigrationHelper.RegisterMigrationHandlerToRemoveSolveManagerAndQueue(
                                                        context,
                                                        Owned.By<Addin>("HiddenPollingComponentSolveSettingsEntity RemoveSolveManagerAndQueue"),
                                                        "HiddenPollingComponentSolveSettings",
                                                        PersistenceScope.DataSources,
                                                        new[] { "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup" },
                                                        new Version(18, 1, 0, 0));
        }

        /// <summary>
        /// Registers one rename handler per pair, where First is the old type name and Second is
        /// the new one. Its name comes from both, so ANSYSCDBData and MAPDLCdb give
        /// RenameEntityTypeANSYSCDBDataToMAPDLCdb. An empty sequence registers nothing.
        /// </summary>
        private static void RenameDataTransferEntityTypes(AddinLoadContext context, IEnumerable<Pair<string, string>> entityTypes)
        {
            // The same pair of versions is used in RenameDataTransferPropertyNames, so the type
            // renames and property renames share their targets.
            var targetPersistableModelVersion = new Version(13, 0, 1, 0);
            var targetFrameworkVersion = new Version(13, 0, 128, 0);

            foreach (var entityType in entityTypes)
            {
                {
                    var migrationHandler = new MigrationHandlerForEntityTypeRename(
                                        Owned.By<Addin>(string.Format(CultureInfo.InvariantCulture, "RenameEntityType{0}To{1}", entityType.First, entityType.Second)),
                                        PersistenceScope.DataSources,
                                        ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                        entityType.First,
                                        entityType.Second)
                    {
                        TargetPersistableModelVersion = targetPersistableModelVersion,
                        TargetFrameworkVersion = targetFrameworkVersion
                    };

                    context.MigrationManager.RegisterMigrationHandler(migrationHandler);
                }
            }
        }

        /// <summary>
        /// Registers one EntityPropertyMigrationHandler per entity type, holding all of that type's
        /// property renames. For example, MAPDLSolution gets only Files to AuxiliaryFiles, while
        /// the other three types also get File to TransferFile.
        /// </summary>
        private static void RenameDataTransferPropertyNames(AddinLoadContext context, Dictionary<string, List<Pair<string, string>>> enitityTypePropertiesToRename)
        {
            var targetPersistableModelVersion = new Version(13, 0, 1, 0);
            var targetFrameworkVersion = new Version(13, 0, 128, 0);

            foreach (var entityType in enitityTypePropertiesToRename.Keys)
            {
                // The entity type appears both in the handler's identity and in its description
                // text.
                var migrationHandler = new Melmedex.Core.Persistence.Migration.EntityPropertyMigrationHandler(
                                    Owned.By<Addin>(string.Format(CultureInfo.InvariantCulture, "RenamePropertiesOfEntitiesOfType{0}ForDataTransfer", entityType)),
                                    string.Format(CultureInfo.InvariantCulture, "Rename the properties of enitites of type {0} for data transfer", entityType),
                                    PersistenceScope.DataSources,
                                    ListOperations.Create("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"),
                                    entityType);

                migrationHandler.TargetPersistableModelVersion = targetPersistableModelVersion;
                migrationHandler.TargetFrameworkVersion = targetFrameworkVersion;

                // Each rename is added before registration, so the handler reaches the manager
                // with its full list.
                foreach (var properties in enitityTypePropertiesToRename[entityType])
                {
                    migrationHandler.AddPropertyToRename(properties.First, properties.Second);
                }

                // Registration happens once per key, so four handlers for the dictionary built in
                // RegisterMigrationHandlers.
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }
        }
    }
}
