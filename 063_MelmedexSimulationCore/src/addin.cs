/*
 * Load registers everything this partial Addin class contributes when the host loads it, in one
 * pass. It sets up tracing, features, translations and commands, then keys three applicability
 * evaluators by scope strings such as "Melmedex.Simulation.Core.Addin:SimulationSolution" that
 * later migration handlers reuse as their scopes. Next it creates the event handlers and registers
 * a long sequence of persistence migration handlers, each tagged with a target persistable-model
 * version and framework version. Last it loads preferences, analysis templates, the preference map
 * and solve handlers. Shared results go into static fields on StaticHelper, so other code reaches
 * them through that class rather than through this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference;
using Melmedex.Core.Addins;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.Addins.Infrastructure.Migration;

using Melmedex.ProjectSchematic.Commands;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.ProjectSchematic;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Defines the mandatory entry point class for loading this Addin. This class name must be an unchanging
    /// constant for this Addin to be loaded.
    /// </summary>
    public partial class Addin : PersistableAddinBase
    {
        /// <summary>
        /// Runs the whole registration sequence inside one MethodTracer scope and one try block.
        /// Nothing is caught for recovery: any exception from any step is traced and rethrown, so
        /// the host sees a failed load. Every step after a failing one is skipped, which can leave
        /// handlers registered for the first part of the sequence only.
        /// </summary>
        public override void Load(AddinLoadContext context)
        {
            // Installs the trace handler before the MethodTracer is created and before the first
            // WriteLineIf, so every tracing call in this method comes after it.
            AddinTracing.SetTraceHandler();

            // The using block disposes the tracer when Load leaves, whether it returns normally or
            // through the rethrow in the catch block.
            using (MethodTracer mt = new MethodTracer())
            {
                // The try wraps every registration step, so a failure at any point reaches the
                // single catch at the end.
                try
                {
                    // Written only when verbose message tracing is on; paired with the "Load
                    // Finished" message near the end of the try block.
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Verbose, "Melmedex.Simulation.Core.Commands: Load Started");

                    // Scans this executing assembly itself, so only features defined in the same
                    // assembly as this class are picked up here.
                    FeatureAssemblyHelper.LoadFeatures(System.Reflection.Assembly.GetExecutingAssembly());

                    // Setup the Mechanical deprecated namespaces.
                    context.CommandManager.RegisterDeprecatedNamespaceAlias("Simulation", "Mechanical");

                    // Loads translations from the "Addins/Simulation" module path, the same module
                    // path later used to find AnalysisTemplates.xml and PreferenceMap.xml.
                    TranslationFile.LoadTranslation("Addins/Simulation");

                    // Stores the load context in a shared static field. A second call to Load
                    // replaces the stored context instead of adding to it.
                    StaticHelper._context = context;

                    // Registers commands found in the executing assembly. The next two calls then
                    // run the shared load-time initializer for commands, queries and translation.
                    context.CommandManager.RegisterAllFromExecutingAssembly();
                    // Runs after RegisterAllFromExecutingAssembly, so the commands from this
                    // assembly are already registered when the shared initializer runs.
                    Melmedex.Core.Addins.LoadTimeInitializer.RegisterCommandsAndQueries(context);
                    Melmedex.Core.Addins.LoadTimeInitializer.LoadTranslation();
                

                    // These keys match the migration scope strings used throughout this method,
                    // for example "Melmedex.Simulation.Core.Addin:SimulationSolution". Renaming
                    // one side without the other would break the match.
                    Melmedex.Utilities.Factory<Melmedex.Core.DataSpecs.IApplicabilityEvaluator>.RegisterType(typeof(Simulation.Core.SolutionApplicabilityFilterEvaluator), "Melmedex.Simulation.Core.Addin:SimulationSolution");
                    // Registers the model evaluator under the "SimulationModel" key. This is the
                    // same string used as a scope in many migration handlers below.
                    Melmedex.Utilities.Factory<Melmedex.Core.DataSpecs.IApplicabilityEvaluator>.RegisterType(typeof(ModelApplicabilityFilterEvaluator), "Melmedex.Simulation.Core.Addin:SimulationModel");
                    // Registers the results evaluator under the "SimulationResults" key. There is
                    // no evaluator here for "SimulationSetup", although that scope appears in
                    // several migration lists.
                    Melmedex.Utilities.Factory<Melmedex.Core.DataSpecs.IApplicabilityEvaluator>.RegisterType(typeof(ResultApplicabilityFilterEvaluator), "Melmedex.Simulation.Core.Addin:SimulationResults");
                    // Registers file types through a helper defined elsewhere in this partial
                    // class, using the same context.
                    RegisterFileTypes(context);

                    // Each handler and observer is kept in a field so it stays referenced for as
                    // long as the addin instance lives. The design-point handler is the exception:
                    // it goes into a StaticHelper static field instead.
                    _entEvtHandler = new EntityEventHandler();
                    StaticHelper._designPointEvtHandler = new DesignPointEventHandler();
                    _aboutToEvtHandler = new AboutToEventHandler();
                    _projectSavedEvtHandler = new ProjectSavedEventHandler();
                    _sessionExitingEvtHandler = new SessionExitingEventHandler();
                    _systemReplaceEventObserver = new SystemReplaceEventObserver();
                    // Last of the observers created before migration registration. The
                    // system-rename observer is created much later, after preferences are read.
                    _sourcesChangedEventObserver = new SourcesChangedEventObserver();

                    // Instantiate a WBDBMigrate class to have Mechanical be in charge of triggering addin-related WBDB
                    //migrations on projec load
                    _wbdbMigrateHandler = new WBDBMigrate();

                    // Register migration handlers
                    // Must be called during the load method of each addin that requires a migration to support SaveAs
                    context.MigrationManager.RegisterMigrationHandler(
                        new MeshingMigrationHandler(
                            Owned.By<Addin>("MeshingMigration"),
                            Message.Format("This migration handler is used for converting v120 Mesh systems to V121 Mesh systems", new object[0]),
                            PersistenceScope.Project,
                            new Version(2, 0, 0, 0),
                            new Version(12, 1, 30, 0)));
                    // Entity migrations and property-rename migrations come from helpers in this
                    // partial class. They are registered between the meshing handler and the
                    // Mechanical handler.
                    RegisterEntityMigrationHandlers(context);
                    // Same context is passed to the property-rename helper, so its handlers go to
                    // the same MigrationManager as every other handler in this method.
                    RegisterPropertyRenameMigrationHandlers(context);
                    // The two Version arguments follow the pattern of the object-initializer
                    // blocks further down: a small 3.x persistable-model version first, then the
                    // larger 12.x framework version.
                    context.MigrationManager.RegisterMigrationHandler(
                        new MechanicalMigrationHandler(
                            Owned.By<Addin>("MechanicalMigration"),
                            PersistenceScope.Project,
                            new Version(3, 0, 0, 0),
                            new Version(12, 1, 106, 0)));
                    // Converts the SystemTypeName system property to SystemName. It covers both
                    // session and project scope, whereas the Mechanical handler above covers
                    // project scope only.
                    context.MigrationManager.RegisterMigrationHandler(
                        new SystemTypeNameSystemPropertyMigrationHandler(
                            Owned.By<Addin>("SystemTypeNameToSystemNameMigration"),
                            Message.Format("Convert the SystemTypeName system property to be SystemName", new object[0]),
                            PersistenceScope.SessionAndProject,
                            new Version(3, 0, 3, 0),
                            new Version(12, 1, 106, 0)));
                    context.MigrationManager.RegisterMigrationHandler(
                        new SolveHandlerToSolveProcessSettingPropertyNameMigrationHandler(
                            Owned.By<Addin>("SolveHandlerToSolveProcessSettingPropertyNameMigration"),
                            Message.Format("Convert the SolveHandler property of the SimulationSolutionSettingsEntity object to be SolveProcessSetting", new object[0]),
                            PersistenceScope.SessionAndProject,
                            new Version(3, 0, 3, 0),
                            new Version(12, 1, 106, 0)));
                    context.MigrationManager.RegisterMigrationHandler(
                        new MultiphysicsCouplingParticipantUnitSystemMigrationHandler(
                            Owned.By<Addin>("MultiphysicsCouplingParticipantUnitSystemMigration"),
                            Message.Format("Convert the unit system from a string to an enum in the MPC participants", new object[0]),
                            PersistenceScope.SessionAndProject,
                            new Version(3, 0, 8, 0),
                            new Version(12, 1, 106, 0)));
                    // Renames the entity type "SimulationSolutionSettingsType" to
                    // "SimulationSolutionSettings", only within the SimulationSolution scope. The
                    // owner name string is used exactly as written.
                    context.MigrationManager.RegisterMigrationHandler(
                        new MigrationHandlerForEntityTypeRename(
                            Owned.By<Addin>("SimulationSolutionSettintsTypeRename"),
                            "Migrate SolutionSettingsEntityType to SolutionSettingsEntity",
                            PersistenceScope.Project,
                            ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationSolution" }),
                            "SimulationSolutionSettingsType",
                            "SimulationSolutionSettings")
                    {
                        TargetFrameworkVersion = new Version(13, 0, 169, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 12, 0),
                    });

                    // Applies parameter access and type migration across all four simulation
                    // scopes at model version 3.0.13.0. The scope list order matches the other
                    // four-scope lists in this method.
                    context.MigrationManager.RegisterMigrationHandler(
                        new ParameterAccessAndTypeMigrationHandler(
                            Owned.By<Addin>("ParameterAccessAndTypeMigration"),
                            PersistenceScope.Project,
                            ListOperations.Create(new string[] {"Melmedex.Simulation.Core.Addin:SimulationModel",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSetup",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSolution",
                                                                "Melmedex.Simulation.Core.Addin:SimulationResults"}),
                            new Version(3, 0, 13, 0),
                            new Version(13, 0, 189, 0)));

                    // Renames "MultiphysicsCouplingSetupData" entities to
                    // "SystemCouplingSetupData", limited to the SimulationSetup scope.
                    context.MigrationManager.RegisterMigrationHandler(
                        new MigrationHandlerForEntityTypeRename(
                            Owned.By<Addin>("MultiphysicsCouplingSetupDataToSystemCouplingSetupDataMigration"),
                            PersistenceScope.Project,
                            ListOperations.Create(new string[] {"Melmedex.Simulation.Core.Addin:SimulationSetup"}),
                            "MultiphysicsCouplingSetupData",
                            "SystemCouplingSetupData")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 14, 0),
                    });
                    // A helper registers several object-removal handlers in one call, all for the
                    // SimulationSetup scope at model version 3.0.15.0.
                    SystemCouplingObjectMigrationHandlers.RegisterObjectRemovalMigrationHandlers(
                        context.MigrationManager,
                        Owned.By<Addin>(string.Empty),
                        migrationScope: "Melmedex.Simulation.Core.Addin:SimulationSetup",
                        migrationVersion: new Version(3, 0, 15, 0));

                    SystemCouplingObjectMigrationHandlers.RegisterTopologyTypeAndNumberOfComponentsMigrationHandlers(
                        context.MigrationManager,
                        Owned.By<Addin>(string.Empty),
                        migrationScope: "Melmedex.Simulation.Core.Addin:SimulationSetup",
                        migrationVersion: new Version(3, 0, 16, 0));

                    context.MigrationManager.RegisterMigrationHandler(
                        new EntityPropertyValueMigrationHandler(
                            Owned.By<Addin>("ChangeSolverTypeToRBD"),
                            PersistenceScope.Project,
                            ListOperations.Create(new string[] {"Melmedex.Simulation.Core.Addin:SimulationModel",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSetup",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSolution",
                                                                "Melmedex.Simulation.Core.Addin:SimulationResults" }),
                                                                "MechanicalSystemType",
                                                                null,
                                                                "SolverType",
                                                                "MBD",
                                                                "RBD")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    });

                    EntityPropertyValueMigrationHandler systemTypeMigrator = new EntityPropertyValueMigrationHandler(
                          Owned.By<Addin>("ChangeSystemNameToRBD"),
                          PersistenceScope.Project,
                          ListOperations.Create(new string[] {"Melmedex.Simulation.Core.Addin:SimulationModel",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSetup",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSolution",
                                                                "Melmedex.Simulation.Core.Addin:SimulationResults" }),
                      "MechanicalSystemType",
                      null,
                      "Name",
                      "Transient Structural (MBD)",
                      "Rigid Dynamics")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Each handler is built into a local variable and registered on a separate
                    // call, rather than passed inline as the earlier handlers were.
                    context.MigrationManager.RegisterMigrationHandler(systemTypeMigrator);

                    // Rewrites the SystemTypeCombination value "StructuralTransientMBD" to
                    // "StructuralTransientRBD" on MechanicalSystemType.
                    EntityPropertyValueMigrationHandler systemTypeCombinationMigrator = new EntityPropertyValueMigrationHandler(
                        Owned.By<Addin>("ChangeSystemTypeCombinationToRBD"),
                        PersistenceScope.Project,
                        ListOperations.Create(new string[] {"Melmedex.Simulation.Core.Addin:SimulationModel",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSetup",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSolution",
                                                                "Melmedex.Simulation.Core.Addin:SimulationResults" }),
                        "MechanicalSystemType",
                        null,
                        "SystemTypeCombination",
                        "StructuralTransientMBD",
                        "StructuralTransientRBD")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Registers the combination handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(systemTypeCombinationMigrator);

                    // Pipe-delimited form of the same combination as the previous handler:
                    // "Structural|Transient|MBD" becomes "Structural|Transient|RBD". Both forms
                    // are rewritten, and each only when its stored text matches exactly.
                    EntityPropertyValueMigrationHandler delimitedSystemTypeCombinationMigrator = new EntityPropertyValueMigrationHandler(
                       Owned.By<Addin>("ChangeDelimitedSystemTypeCombinationToRBD"),
                       PersistenceScope.Project,
                       ListOperations.Create(new string[] {"Melmedex.Simulation.Core.Addin:SimulationModel",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSetup",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSolution",
                                                                "Melmedex.Simulation.Core.Addin:SimulationResults" }),
                       "MechanicalSystemType",
                       null,
                       "DelimitedSystemTypeCombination",
                       "Structural|Transient|MBD",
                       "Structural|Transient|RBD")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Registers the delimited-combination handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(delimitedSystemTypeCombinationMigrator);

                    // From here the RBD handlers act on the project schematic's "Default" scope
                    // and on "System" entities, not on this addin's four simulation scopes. They
                    // also use SessionAndProject persistence.
                    EntityPropertyValueMigrationHandler systemEntrySolverTypeMigrator = new EntityPropertyValueMigrationHandler(
                       Owned.By<Addin>("ChangeSystemEntrySolverTypeToRBD"),
                       PersistenceScope.SessionAndProject,
                       ListOperations.Create(new string[] {"Melmedex.ProjectSchematic.ProjectSchematicAddin:Default" } ),
                       "System",
                       null,
                       "SolverType",
                       "MBD",
                       "RBD")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Registers the schematic SolverType handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(systemEntrySolverTypeMigrator);

                    // Maps the schematic System entity's SystemType from "Transient Structural
                    // (MBD)" to "Rigid Dynamics". These are the same strings used for the
                    // simulation-side Name property.
                    EntityPropertyValueMigrationHandler systemEntrySystemTypeMigrator = new EntityPropertyValueMigrationHandler(
                       Owned.By<Addin>("ChangeSystemEntrySystemTypeToRBD"),
                       PersistenceScope.SessionAndProject,
                       ListOperations.Create(new string[] { "Melmedex.ProjectSchematic.ProjectSchematicAddin:Default" }),
                       "System",
                       null,
                       "SystemType",
                       "Transient Structural (MBD)",
                       "Rigid Dynamics")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Registers the schematic SystemType handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(systemEntrySystemTypeMigrator);

                    // Same string mapping, applied this time to the SystemName property of
                    // schematic System entities.
                    EntityPropertyValueMigrationHandler systemEntrySystemNameMigrator = new EntityPropertyValueMigrationHandler(
                       Owned.By<Addin>("ChangeSystemEntrySystemNameToRBD"),
                       PersistenceScope.SessionAndProject,
                       ListOperations.Create(new string[] { "Melmedex.ProjectSchematic.ProjectSchematicAddin:Default" }),
                       "System",
                       null,
                       "SystemName",
                       "Transient Structural (MBD)",
                       "Rigid Dynamics")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Registers the schematic SystemName handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(systemEntrySystemNameMigrator);

                    // Targets schematic "Component" entities and their "Solver" property, mapping
                    // "MBD" to "RBD".
                    EntityPropertyValueMigrationHandler componentEntrySolverMigrator = new EntityPropertyValueMigrationHandler(
                     Owned.By<Addin>("ChangeComponentEntrySolverToRBD"),
                     PersistenceScope.SessionAndProject,
                     ListOperations.Create(new string[] { "Melmedex.ProjectSchematic.ProjectSchematicAddin:Default" }),
                     "Component",
                     null,
                     "Solver",
                     "MBD",
                     "RBD")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Registers the schematic Component handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(componentEntrySolverMigrator);

                    // Renames template instances using the same "Transient Structural (MBD)" to
                    // "Rigid Dynamics" pair as the property handlers. The template name and the
                    // stored property values therefore end up matching.
                    var templateMigrator = new MigrationHandlerForTemplateInstanceChange(
                        Owned.By<Addin>("ChangeTemplateToRBD"),
                        "Transient Structural (MBD)",
                        "Rigid Dynamics")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };
                        
                    // Registers the template-instance handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(templateMigrator);

                    // Component template names carry the combination as a suffix. This one maps
                    // the setup cell template from the StructuralTransientMBD suffix to the
                    // StructuralTransientRBD suffix.
                    var sourceComponentMigrator = new MigrationHandlerForComponentTemplateInstanceNameChange(
                        Owned.By<Addin>("ChangeSetupComponentTemplateToRBD"),
                        "SimulationSetupCellTemplate_StructuralTransientMBD",
                        "SimulationSetupCellTemplate_StructuralTransientRBD") 
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Registers the setup component template handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(sourceComponentMigrator);

                    // Same suffix change for the solution cell template.
                    var solutionComponentMigrator = new MigrationHandlerForComponentTemplateInstanceNameChange(
                        Owned.By<Addin>("ChangeSolutionComponentTemplateToRBD"),
                        "SimulationSolutionCellTemplate_StructuralTransientMBD",
                        "SimulationSolutionCellTemplate_StructuralTransientRBD")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    // Registers the solution component template handler built just above.
                    context.MigrationManager.RegisterMigrationHandler(solutionComponentMigrator);

                    // Same suffix change for the results cell template. Setup, solution and
                    // results templates are each covered by their own handler.
                    var resultsComponentMigrator = new MigrationHandlerForComponentTemplateInstanceNameChange(
                        Owned.By<Addin>("ChangeResultsComponentTemplateToRBD"),
                        "SimulationResultsCellTemplate_StructuralTransientMBD",
                        "SimulationResultsCellTemplate_StructuralTransientRBD")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 17, 0),
                    };

                    context.MigrationManager.RegisterMigrationHandler(resultsComponentMigrator);

                    // Targets SimulationConnection entities in the SimulationModel scope. The
                    // property to remove is added after construction, through AddPropertyToDelete.
                    var connectionMigratorHandlerForRemovingGUIDProperty = new EntityPropertyMigrationHandler(
                        Owned.By<Addin>("RemoveConnectionGUIDProperty"),
                        "Remove the ConnectionGUID property",
                        PersistenceScope.Project,
                        ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }),
                        "SimulationConnection")
                    {
                        TargetFrameworkVersion = new Version(14, 0, 1, 0),
                        TargetPersistableModelVersion = new Version(3, 0, 18, 0)
                    };

                    // The handler is configured with its property before it is passed to
                    // RegisterMigrationHandler.
                    connectionMigratorHandlerForRemovingGUIDProperty.AddPropertyToDelete("ConnectionGUID");

                    context.MigrationManager.RegisterMigrationHandler(connectionMigratorHandlerForRemovingGUIDProperty);

                    // The helper registers the coupling entity-type migrations for SimulationSetup
                    // at model version 3.0.21.0.
                    SystemCouplingObjectMigrationHandlers.RegisterEntityTypeMigrationsHandlers(
                        context.MigrationManager,
                        Owned.By<Addin>(string.Empty),
                        migrationScope: "Melmedex.Simulation.Core.Addin:SimulationSetup",
                        migrationVersion: new System.Version(3, 0, 21, 0));

                    // Removes ForbidCloseComponents from entities still named
                    // "CDBImportSettingsEntity". That name holds at this step because the rename
                    // to MeshConversionOptionsEntity only happens at model 3.12.0.0.
                    var cdbMigratorHandlerForRemovingForbidCloseComponentsProperty = new EntityPropertyMigrationHandler(
                        Owned.By<Addin>("RemoveForbidCloseComponentsProperty"),
                        "Remove ForbidCloseComponents",
                        PersistenceScope.SessionAndProject,
                        ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }),
                        "CDBImportSettingsEntity")
                    {
                        TargetFrameworkVersion = new Version(15, 0, 0, 0),
                        TargetPersistableModelVersion = new Version(3, 4, 0, 0),
                    };

                    // One property per handler: CutAngle is removed by a second handler with the
                    // same entity type and versions.
                    cdbMigratorHandlerForRemovingForbidCloseComponentsProperty.AddPropertyToDelete("ForbidCloseComponents");
                    // Registers the ForbidCloseComponents removal.
                    context.MigrationManager.RegisterMigrationHandler(cdbMigratorHandlerForRemovingForbidCloseComponentsProperty);

                    // Second removal handler for CDBImportSettingsEntity, with the same scope and
                    // target versions as the one above.
                    var cdbMigratorHandlerForRemovingCutAngleProperty = new EntityPropertyMigrationHandler(
                        Owned.By<Addin>("RemoveCutAngleProperty"),
                        "Remove CutAngle",
                        PersistenceScope.SessionAndProject,
                        ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }),
                        "CDBImportSettingsEntity")
                    {
                        TargetFrameworkVersion = new Version(15, 0, 0, 0),
                        TargetPersistableModelVersion = new Version(3, 4, 0, 0),
                    };

                    // Configures the handler to delete CutAngle.
                    cdbMigratorHandlerForRemovingCutAngleProperty.AddPropertyToDelete("CutAngle");
                    // Registers the CutAngle removal.
                    context.MigrationManager.RegisterMigrationHandler(cdbMigratorHandlerForRemovingCutAngleProperty);

                    // Migration handler for renaming name property to Id
                    var migationHandlerForRenameSystemTypeNameProperty = new EntityPropertyMigrationHandler(
                        "Melmedex.Simulation.Core.Addin:RenameNameProperty",
                        "Rename the Name property to Id on the SystemTypeObject data entity",
                        PersistenceScope.SessionAndProject,
                        ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel", 
                                                             "Melmedex.Simulation.Core.Addin:SimulationSetup", 
                                                             "Melmedex.Simulation.Core.Addin:SimulationSolution",
                                                             "Melmedex.Simulation.Core.Addin:SimulationResults" }),
                        "MechanicalSystemType")
                    {
                        // The owner here is a plain string in the "Addin:Name" form rather than an
                        // Owned.By call. The handler acts on MechanicalSystemType entities in all
                        // four simulation scopes.
                        TargetPersistableModelVersion = new Version(3, 8, 0, 0),
                        TargetFrameworkVersion = new Version(16, 0, 20, 0)
                    };

                    migationHandlerForRenameSystemTypeNameProperty.AddPropertyToRename("Name", "Id");
                    context.MigrationManager.RegisterMigrationHandler(migationHandlerForRenameSystemTypeNameProperty);

                    // Migration handler for moving GeneralModelAssembly properties. 
                    var generalModelAssemblyPropertiesMigrator = new MigrationHandlerToModifyEntityProperties(
                        Owned.By<Addin>("MigrateGeneralModelAssemblyProperties"),
                        PersistenceScope.Project,
                        new Version(3, 9, 0, 0),
                        new Version(16, 0, 20, 0))
                    {
                        ClassType = "GeneralModelAssemblyProperties",
                        Properties = new string[] { "ObjectRenaming", "ObjectRenamingEnabled", "GroupObjectsBySource" },
                        Values = new object[] { GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical.Off,
                                                false,
                                                false }
                    };

                    // Properties and Values are paired by index: ObjectRenaming is set to Off,
                    // ObjectRenamingEnabled to false and GroupObjectsBySource to false on
                    // GeneralModelAssemblyProperties. Both arrays must keep the same length and
                    // order.
                    context.MigrationManager.RegisterMigrationHandler(generalModelAssemblyPropertiesMigrator);

                    var rigidTransformMigrator = new MigrationHandlerToRegroupRigidTransform(
                        Owned.By<Addin>("RegroupRigidTransform"),
                        PersistenceScope.Project,
                        new Version(3, 9, 0, 0),
                        new Version(16, 0, 20, 0));

                    // Registers the rigid-transform handler.
                    context.MigrationManager.RegisterMigrationHandler(rigidTransformMigrator);

                    var lba2eigenMigrator = new LinearBucklingToEigenBucklingMigrationHandler(
                        Owned.By<Addin>("LinearToEigenBucklingRename"),
                        "Rename Linear Buckling to Eigen Buckling",
                        PersistenceScope.SessionAndProject,
                        new Version(3, 10, 0, 0),
                        new Version(16, 0, 50, 0));

                    // Registers the buckling rename handler.
                    context.MigrationManager.RegisterMigrationHandler(lba2eigenMigrator);

                    // Sets LastAssemblyVersion on SimulationImportOptions to the boxed integer 0,
                    // at model version 3.11.0.0.
                    var importerVersionMigrator = new MigrationHandlerToModifyEntityProperties(
                          Owned.By<Addin>("LastAssemblyVersion"),
                          PersistenceScope.Project,
                          new Version(3, 11, 0, 0),
                          new Version(16, 0, 50, 0))
                    {
                        ClassType = "SimulationImportOptions",
                        Properties = new string[] { "LastAssemblyVersion" },
                        Values = new object[] { 0 }
                    };

                    // Registers the LastAssemblyVersion handler.
                    context.MigrationManager.RegisterMigrationHandler(importerVersionMigrator);

                    // Migration handler for CDBImportSettingsEntity type rename to MeshConversionOptionsEntity
                    var cdbMigratorHandlerForTypeRename = new MigrationHandlerForEntityTypeRename(
                        Owned.By<Addin>("CDBImportSettingsEntityToMeshConversionOptionsEntity"),
                        PersistenceScope.SessionAndProject,
                        ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }),
                        "CDBImportSettingsEntity",
                        "MeshConversionOptionsEntity")
                    {
                        // Renames CDBImportSettingsEntity to MeshConversionOptionsEntity at model
                        // 3.12.0.0. Handlers with later targets must use the new name, as the
                        // vertex insertion angle handler below does.
                        TargetFrameworkVersion = new Version(16, 0, 191, 0),
                        TargetPersistableModelVersion = new Version(3, 12, 0, 0)
                    };

                    // Registers the type rename handler.
                    context.MigrationManager.RegisterMigrationHandler(cdbMigratorHandlerForTypeRename);

                    // A fresh dictionary goes into the static field, and the same instance is
                    // given to the handler through AllowRenumberingMap. Entries the handler adds
                    // can therefore be read through StaticHelper. Each Load call starts a new,
                    // empty map.
                    Addin.StaticHelper.ACPAllowRenumberingMapForMigration = new Dictionary<string, bool>();
                    var allowRenumberingMigrator = new ACPAllowRenumberingMigrationHandler(
                        Owned.By<Addin>("ACPAllowRenumbering"),
                        PersistenceScope.Project,
                        new Version(16, 0, 192, 0),
                        new Version(17, 0, 0, 0))
                    { AllowRenumberingMap = Addin.StaticHelper.ACPAllowRenumberingMapForMigration };
                    // Registers the renumbering handler, whose target framework version is
                    // 17.0.0.0.
                    context.MigrationManager.RegisterMigrationHandler(allowRenumberingMigrator);

                    // Converts the stored Vertex Insertion Angle of older projects to 180 deg minus the stored value.
                    var vertexInsertionAngleValueMigrator = new EntityPropertyValueProjectMigrationHandler(
                      Owned.By<Addin>("ChangeVertexInsertionAngleValue"),
                      "Change Vertex Insertion Angle from value to 180 deg - value", 
                      PersistenceScope.SessionAndProject,
                      ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" } ),
                      "MeshConversionOptionsEntity")
                    {
                        TargetPersistableModelVersion = new Version(17, 2, 0, 2),
                        TargetFrameworkVersion = new Version(17, 2, 186, 0),
                    };

                    // The delegate gets the stored value for VertexInsertionAngle and returns the
                    // migration info, changed or not.
                    vertexInsertionAngleValueMigrator.RegisterPropertyValueChange("VertexInsertionAngle",
                    (Melmedex.Core.Persistence.Migration.EntityPropertyValueMigrationInfo migrationInfo) =>
                    {
                        // Double quotes are stripped before parsing. If the text does not parse as
                        // a Quantity, the value is left as it was and still returned.
                        if (Quantity.TryParse(migrationInfo.PropertyValue.Replace("\"", ""), out var historicVIA))
                        {
                            // Subtracts the stored angle from 180 degrees: a stored 30 degrees
                            // becomes 150 degrees, and 120 becomes 60.
                            var correctedVertexInsertionAngle = new Quantity(180.0, "degree") - historicVIA;
                            // Converts the result to "deg" and writes it back as its string form
                            // through interpolation.
                            migrationInfo.PropertyValue = $"{correctedVertexInsertionAngle.ConvertUnit("deg")}";
                        }
                        // Returned on both paths. When parsing fails this is the unchanged info.
                        return migrationInfo;
                    }

                    );

                    // Registers the vertex insertion angle handler after its value change has been
                    // added.
                    context.MigrationManager.RegisterMigrationHandler(vertexInsertionAngleValueMigrator);

                    // Deletes PhysicsType entities in the setup, solution and results scopes.
                    // SimulationModel is not in this list, unlike the four-scope handlers.
                    var physicsTypeObjectDeletionMigrator = new MigrationHandlerForEntityDeletion(
                        Owned.By<Addin>("DeletePhysicsTypeObject"),
                        "Delete Physics Type Object",
                        PersistenceScope.SessionAndProject,
                        ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationSetup", 
                                                             "Melmedex.Simulation.Core.Addin:SimulationSolution",
                                                             "Melmedex.Simulation.Core.Addin:SimulationResults" }),
                        "PhysicsType")
                    {
                        TargetPersistableModelVersion = new Version(18, 0, 1, 0),
                        TargetFrameworkVersion = new Version(18, 0, 257, 0),
                    };

                    // Registers the PhysicsType deletion handler.
                    context.MigrationManager.RegisterMigrationHandler(physicsTypeObjectDeletionMigrator);

                    // Unlike the deletion above, this changes the PhysicsType property value on
                    // MechanicalSystemType from "Multiphysics" to "MechanicalMultiphysics" in all
                    // four scopes.
                    var internalPhysicsTypeMigratorMechanical = new EntityPropertyValueMigrationHandler(
                      Owned.By<Addin>("ChangeInternalPhysicsTypeValue"),
                      PersistenceScope.SessionAndProject,
                      ListOperations.Create(new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSetup",
                                                                "Melmedex.Simulation.Core.Addin:SimulationSolution",
                                                                "Melmedex.Simulation.Core.Addin:SimulationResults" }),
                    "MechanicalSystemType",
                      null,
                      "PhysicsType",
                      "Multiphysics",
                      "MechanicalMultiphysics")
                    {
                        TargetPersistableModelVersion = new Version(18, 0, 2, 0),
                        TargetFrameworkVersion = new Version(18, 0, 309, 0)
                    };

                    // Registers the simulation-side physics type value handler.
                    context.MigrationManager.RegisterMigrationHandler(internalPhysicsTypeMigratorMechanical);

                    
                    // The schematic counterpart of the handler above. It is owned by
                    // ProjectSchematicAddin rather than Addin and passes "SYS" where the other
                    // value handlers pass null.
                    var internalPhysicsTypeMigratorSchematic = new EntityPropertyValueMigrationHandler(
                      Owned.By<Melmedex.ProjectSchematic.ProjectSchematicAddin>("ChangeInternalPhysicsTypeForSchematicValue"),
                      PersistenceScope.SessionAndProject,
                      ListOperations.Create(new string[] { "Melmedex.ProjectSchematic.ProjectSchematicAddin:Default" }),
                      "System",
                      "SYS",
                      "PhysicsType",
                      "Multiphysics",
                      "MechanicalMultiphysics")
                    {
                        TargetPersistableModelVersion = new Version(9, 1, 0, 0),
                        TargetFrameworkVersion = new Version(18, 0, 309, 0)
                    };

                    // Last migration handler registered. Everything after this concerns callbacks,
                    // preferences, templates and solve handlers.
                    context.MigrationManager.RegisterMigrationHandler(internalPhysicsTypeMigratorSchematic);



                   
                    // Register WBDB migration callback functions
                    Melmedex.WBDBMigrate.Addin.Manager.RegisterCallback(
                        new Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate(_wbdbMigrateHandler.doWBDBMigrate));

                    // Blocks until the "MechanicalPreferences" preferences are loaded, before
                    // templates and the preference map are read.
                    Melmedex.Core.Preference.Commands.LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "MechanicalPreferences");

                    // Loads AnalysisTemplates.xml from the "Addins/Simulation" module root without
                    // schema validation. AddinIsRegistered is passed along, and the returned
                    // handler is stored in StaticHelper.
                    StaticHelper._systemHandler = TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(
                        context, 
                        Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/Simulation"), "AnalysisTemplates.xml"),
                        AddinIsRegistered);

                    // Runs after the analysis templates have been registered.
                    CreateStandAloneComponentTemplates(context);

                    // A new PreferenceHandler replaces any previous one in the static field.
                    StaticHelper.prefHandler = new PreferenceHandler();
                    // Resolves the same module root as the template path above.
                    string root = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/Simulation");
                    // Builds the path to PreferenceMap.xml under that module root.
                    string fname = Path.Combine(root, "PreferenceMap.xml");
                    // Loads the preference map before subscribing to changes.
                    StaticHelper.prefHandler.Load(fname);
                    // Subscribed after Load, so any PreferencesChanged raised while the map loads
                    // does not reach prefHandler_PreferencesChanged.
                    StaticHelper.prefHandler.PreferencesChanged += new EventHandler<PreferencesChangedEventArgs>(prefHandler_PreferencesChanged);

                    //Preference Show Beta Items
                    StaticHelper.ShowBetaOptions = (bool)(Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions"));
                    // Created after ShowBetaOptions has been read from the preference query.
                    _systemRenameEventObserver = new SystamRenameEventObserver();

                    // Parsing happens under SolveHandlersLock, so code that takes the same lock
                    // never sees the solve handlers half parsed.
                    lock (StaticHelper.SolveHandlersLock)
                    {
                        StaticHelper.SolveHandlers.ParseSolveHandlers();
                    }

                    // Adds the static handler to a singleton event with +=, so each call to Load
                    // adds one more subscription.
                    SourceChangedEvent.Instance().ModelAssemblySourceModified += ModelSourceHelper.ModelAssemblySourceModifiedHandler;

                    // Reached only when every step above succeeded; a failure skips this message
                    // and goes to the catch.
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Verbose, "Melmedex.Simulation.Core.Commands: Load Finished");
                }
                catch (Exception ex)
                {
                    // The exception text is written only when exception tracing is enabled.
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // Load still fails for the caller after tracing.
                    throw;
                }
            }
        }
    }
}
