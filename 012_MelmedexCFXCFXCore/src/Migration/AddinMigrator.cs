/*
 * Registers the CFX core add-in's persistence migration handlers so that project files saved by
 * older versions can be brought up to the current data model. Each handler names the container
 * types it touches (mostly the CFXSolutionContainer or CFXSetupContainer type strings) and carries
 * a target framework version and a target persistable model version. Most handlers are passed to
 * context.MigrationManager.RegisterMigrationHandler. Some are also, or only, added to the
 * inherited MigrationHandlers list, among them the two handlers that implement IPostMigrationStep.
 * The handlers include entity and property renames, entity removals, new members, value changes
 * and the CFX-specific handlers defined in the neighbouring files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using Melmedex.JobManager.Data;

namespace Melmedex.CFX.CFXCore.Migration
{
    public class AddinMigrator : AddinMigratorBase
    {
        /// <summary>
        /// Builds every handler and registers it in one pass. Where versions are set through an
        /// object initializer, they are in place before the handler is handed to the migration
        /// manager on the following statement.
        /// </summary>
        public override void RegisterMigrationHandlers(AddinLoadContext context)
        {
            // Handler for renaming CFXSetupImplementation entity name to
            // a unique name. This is required when Solutions are migrating
            // from 12.0 to 12.1 Solution data
            var migrationHandlerCFXSetupImpl = new MigrationHandlerForEntityTypeRename(
                "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupPropertiesHandler.12.1.0.0",
                "Migrate v120 CFXSetupImplementation entity name to v121 CFXSetupProperties",
                PersistenceScope.FILE,
                new List<String>()
                {
                    "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer"
                },
                "CFXSetupImplementation",
                "CFXSetupProperties")
            {
                // Both version tags are assigned in the initializer, so the rename of
                // CFXSetupImplementation to CFXSetupProperties inside CFXSetupContainer is tagged
                // with framework 12.1.103 and model 12.1 when it is registered.
                TargetFrameworkVersion = new Version(12, 1, 103, 00),
                TargetPersistableModelVersion = new Version(12, 1, 00, 00)
            };
            context.MigrationManager.RegisterMigrationHandler(migrationHandlerCFXSetupImpl);

            // Handler for renaming CFXSolutionImplementation entity name to
            // a unique name. This is required when Solutions are migrating
            // from 12.0 to 12.1 Solution data
            var migrationHandlerSoltnImpl = new MigrationHandlerForEntityTypeRename(
                "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionPropertiesHandler.12.1.0.0",
                "Migrate v120 CFXSolutionImplementation entity name to v121 CFXSolutionProperties",
                PersistenceScope.FILE,
                new List<String>()
                {
                    "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"
                },
                "CFXSolutionImplementation",
                "CFXSolutionProperties")
            {
                // Same version pair as the setup rename above, applied to the
                // CFXSolutionImplementation to CFXSolutionProperties rename in
                // CFXSolutionContainer.
                TargetFrameworkVersion = new Version(12, 1, 103, 00),
                TargetPersistableModelVersion = new Version(12, 1, 00, 00)
            };
            context.MigrationManager.RegisterMigrationHandler(migrationHandlerSoltnImpl);

            // Removes entities named SolverBackgroundTask from CFXSolutionContainer data at model
            // 13.0. Unlike the two renames above, the description argument is null.
            var migrationHandlerBackgroundSolverTask = new MigrationHandlerForEntityDeletion(
                Owned.By<CFXCoreAddin>("DeleteTheOldBackgroundSolverTaskEntity"),
                null,
                PersistenceScope.FILE,
                ListOperations.Create(
                    "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"
                ),
                "SolverBackgroundTask")
            {
                TargetFrameworkVersion = new Version(13, 0, 0, 0),
                TargetPersistableModelVersion = new Version(13, 0, 0, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migrationHandlerBackgroundSolverTask);

            // The handler defined in CFXComponentSolveSettingsMigrationHandler.cs reads each
            // solution container's SolverCommandMode during the XML pass. Later, as a
            // post-migration step, it creates a ComponentSolveSettingsForAddin entity through the
            // supplied factory.
            var migrationHandlerComponentSolveSettingsEntity = new CFXComponentSolveSettingsMigrationHandler(
                "Melmedex.CFX.CFXCore.CFXCoreAddin:ComponentSolveSettingsEntityHandler.13.0.0.0",
                "ComponentSolveSettingsForAddin",
                "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer",
                new ComponentSolveSettingsEntityFactory())
            {
                TargetFrameworkVersion = new Version(13, 0, 43, 0),
                TargetPersistableModelVersion = new Version(13, 0, 0, 0)
            };

            context.MigrationManager.RegisterMigrationHandler(migrationHandlerComponentSolveSettingsEntity);
            // Besides the manager registration above, the same instance is added to
            // MigrationHandlers, so both collections hold one shared object and its recorded run
            // modes.
            MigrationHandlers.Add(migrationHandlerComponentSolveSettingsEntity);

            // Solution Settings migration changes - add the new entities (ExposeExecutionMode, JobPolling, and JobPollingPersistence)
            var copyContainerTypes = new List<string>
            {
                "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"
            };
            // Delegates the job polling property handlers to a shared helper, passing the add-in
            // name prefix, file scope, the single solution container type and version 13.0.1.0.
            SolutionSettingsMigration.RegisterMigrationHandlersForJobPollingProperties(context, "Melmedex.CFX.CFXCore.CFXCoreAddin",
                                                                                       PersistenceScope.FILE, copyContainerTypes, new Version(13, 0, 01, 00));

            //The new-name name we want for Simulation Setup data - which is what the UI is calling it.
            // This migrates the name of the dynamic object used to store the SimulationSetup data in the file.
            var migrationHandlerRenameSimulationSetupData = new SimulationSetupDataMigrationHandler(
                Owned.By<CFXCoreAddin>("RenameSimulationSetupDataToMechanicalSetup"),
                PersistenceScope.BOTH)
            {
                TargetFrameworkVersion = new Version(13, 0, 128, 0),
                // Indicate that this handler was introduced in Model Version 13.0.1.
                TargetPersistableModelVersion = new Version(13, 0, 1, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migrationHandlerRenameSimulationSetupData);

            // Owned by AddinBase rather than CFXCoreAddin. It targets the CFXSetup entity in
            // CFXSetupContainer with the same version pair as the solution data handler below.
            var migrationHandlerRenameCFXSetupPropertyNames = new EntityPropertyMigrationHandler(
                Owned.By<AddinBase>("RenamePropertiesOfCFXSetupProviderForDataTransfer"),
                null,
                PersistenceScope.FILE,
                ListOperations.Create("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer"),
                "CFXSetup")
            {
                TargetPersistableModelVersion = new Version(13, 0, 2, 0),
                TargetFrameworkVersion = new Version(13, 0, 128, 0)
            };
            // Each call maps an old property name to its new name on that entity. Both renames are
            // added before the handler is registered two lines further on.
            migrationHandlerRenameCFXSetupPropertyNames.AddPropertyToRename("SolverInputFile", "CFXSolverInputFile");
            migrationHandlerRenameCFXSetupPropertyNames.AddPropertyToRename("MELMEDEXInputFile", "MAPDLSolverInputFile");
            context.MigrationManager.RegisterMigrationHandler(migrationHandlerRenameCFXSetupPropertyNames);

            // The handler in CFXSolutionDataMigrationHandler.cs rewrites CFXSolutionContainer
            // member data so that links and connections point at CFXSolution instead of
            // CFXSolutionData. Its constructor fixes the scope to FILE.
            var migrationHandlerCFXSolutionDataConversion = new CFXSolutionDataMigrationHandler(Owned.By<CFXCoreAddin>("ChangeUpstreamCFXSolutionDataLinksToUseCFXSolution"))
            {
                TargetPersistableModelVersion = new Version(13, 0, 2, 0),
                TargetFrameworkVersion = new Version(13, 0, 128, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migrationHandlerCFXSolutionDataConversion);

            // Add ExposeExecutionMode to SolutionSettingsEntity
            context.MigrationManager.RegisterMigrationHandler(ReplacementExposeExecutionModeForSolutionSettingsEntity.NewInstance<CFXCoreAddin>(
                "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer",
                new Version(14, 0, 1, 0),
                new Version(14, 0, 0, 0),
                true));

			//add ValueQuantityName property to DynamicDataObject
			var migrationHandlerCFXSetupRunDataCleansing = new MigrationHandlerForAddingNewMemberToDynamicDataObjectOrUsingExistingMember(
				Owned.By<CFXCoreAddin>("AddValueQuantityNameProperty"),
				null,
				PersistenceScope.FILE,
				ListOperations.Create(
					"Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer"
					),
				"Melmedex.Core.DataModel.DataObjects.DynamicDataObject, Melviren.Core")
			{
				TargetFrameworkVersion = new Version(14, 1, 103, 0),
				TargetPersistableModelVersion = new Version(14, 0, 1, 0),
			};
			// Adds a ValueQuantityName member described by a StringSpec to the DynamicDataObject
			// type in CFXSetupContainer, with null passed as the third argument.
			migrationHandlerCFXSetupRunDataCleansing.AddMember("ValueQuantityName", new Melmedex.Core.DataSpecs.StringSpec(), null);
			context.MigrationManager.RegisterMigrationHandler(migrationHandlerCFXSetupRunDataCleansing);

			// this migration handler adds ExpertProperties to CFXSolutionContainer's CFXSoltuionProperties(Data Provider) 
			// and also to CFXSolutionSource
			MigrationHandlers.Add(new AddExpertPropertiesToContainerMigrationHandler("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"));

			//adds new ComponentSettings (old name: RSMDPUpdateSettingsWrapper) to the Addin data models(data provider, data source) in containers
			// this handles migration and update process of DesignPointUpdateOption
			MigrationHandlers.Add(new AddComponentSettingsForRsmDpUpdateToContainer("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"));

			// Like the two handlers just above it, this one is only added to MigrationHandlers and
			// is not passed to RegisterMigrationHandler here.
			MigrationHandlers.Add(new SolverTaskObjectsRemovalMigrationHandler("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"));

			// Removes the SkipForDuplication property from CFXSolverRun entities. Here the two
			// versions are passed as constructor arguments instead of through an initializer.
			context.MigrationManager.RegisterMigrationHandler(new RemoveEntityPropertyMigrationHandler(
				Owned.By<CFXCoreAddin>("RemoveSkipForDuplicationFromCFXSolverRun"),	PersistenceScope.FILE, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "CFXSolverRun", "SkipForDuplication", new Version(15, 0, 0, 0), new Version(15, 0, 2, 1)));
			
			context.MigrationManager.RegisterMigrationHandler(new AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects(Owned.By<CFXCoreAddin>("AddRsmUserStringSpecoSolutionSettingsAndHiddenPollingObjects"),
					PersistenceScope.FILE, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", new Version(16, 0, 197, 00), new Version(16, 00, 00, 01)));

			// Swaps the older solution settings entity for the component solve settings entity in
			// CFX solution containers, for framework 17.0.184 and model 17.0.1.
			context.MigrationManager.RegisterMigrationHandler(ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity.NewInstance<CFXCoreAddin>(
				"Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer",
				new Version(17, 0, 184, 0),
				new Version(17, 0, 1, 0)));

			// Concatenating a Type with a string uses Type.ToString, so the handler name is the
			// type's full name followed by ":CFXSolutionHandler.17.0.1.0". Its constructor sets
			// the version tags itself.
			var migrationHandlerCFXSolution170 = new CFXSolutionMigrationHandler170((typeof(CFXCoreAddin)) + ":CFXSolutionHandler.17.0.1.0", "Migrate CFX Solution cells to v17.0");
			context.MigrationManager.RegisterMigrationHandler(migrationHandlerCFXSolution170);
			// Registered and also added to MigrationHandlers. It implements IPostMigrationStep,
			// and its work happens in the post-migration Migrate method.
			MigrationHandlers.Add(migrationHandlerCFXSolution170);
            string containerType = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer";
            // Changes ExpertProperties.EnableFileBasedCommunication from "True" to "False" in
            // solution containers. The String.Format call has no placeholders, so it returns the
            // owner name unchanged.
            var migrationhandler = new EntityPropertyBoolValueMigrationHandler(
                Owned.By<CFXCoreAddin>(String.Format(System.Globalization.CultureInfo.InvariantCulture, "ChangeEnableFileBasedCommunicationFromTrueToFalse")),
                PersistenceScope.FILE,
                ListOperations.Create(containerType), "ExpertProperties",
                "EnableFileBasedCommunication", "True", "False")
            {
                // Model version 17.0.2 and framework 17.2.215.
                TargetPersistableModelVersion = new Version(17, 0, 2, 0),
                TargetFrameworkVersion = new Version(17, 2, 215, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migrationhandler);

            //Migration handler to remove SolveManager and Solution Queue from ComponentSolveSettingsForAddin Entity
            SolveSettingsEntityMigrationHelper.RegisterMigrationHandlerToRemoveSolveManagerAndQueue(context, Owned.By<ComponentSolveSettingsEntity>("ComponentSolveSettingsForAddinEntity RemoveSolveManagerAndQueue"),
               "ComponentSolveSettingsForAddin", Melmedex.Core.Persistence.PersistenceScope.FILE, new string[] { "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer" }, new Version(18, 1, 00, 00));
        }
    }
}
