/*
 * Handles the simulation addin's persistence hooks: per-container setup on load, migration of
 * older saved projects to current entity and property names, saving of model containers, and the
 * lists of files to leave out when a project is duplicated, a design point is duplicated or a
 * project is archived. Loading re-keys each container, then adds model-only setup. Migration work
 * only registers handlers with the load context's migration manager, and each handler carries its
 * own target persistable-model and framework versions. The data-transfer type renames are
 * registered before the property renames keyed by the new type names. State shared with other
 * parts of the class goes through StaticHelper: the saved flag, the save lock and the root command
 * context.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melviren.Simulation.RemoteItf;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using Melmedex.Addins.Infrastructure.DataTransfer;

namespace Melmedex.Simulation.Core
{
    public partial class Addin : PersistableAddinBase
    {
        /// <summary>
        /// Called for each loaded container. Every container is re-keyed and marks the project as
        /// saved. Only model containers go on to application-manager setup, the
        /// OutputsGeneratedManager check and the solver settings update.
        /// </summary>
        public override void OnContainerLoad(
            IDataContainer container,
            DataContainerReference reference,
            PersistenceContext context)
        {
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Addin.IPersistableAddin: OnContainerLoad Called");
            // Runs for every container type, before the type test below, so setup, solution and
            // results containers are re-keyed too.
            context.ReKeyContainer(reference, SimulationStringConstants.szMagicKey);
            // Set for any container that loads, so after loading one container the shared helper
            // reports the project as saved.
            Addin.StaticHelper.ProjectEverSaved = true;

            // Only model containers take this branch. Setup, solution and results containers stop
            // after the re-key and the flag.
            if (context.CommandContext.Project.GetContainerType(reference) == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                //Initialize the application that will handle the project management on EditorDisplay or interactive mode
                if (ShouldUseApplicationManager(context.CommandContext))
                {
                    // Done only when ShouldUseApplicationManager approves the current command
                    // context. Otherwise the rest of the model setup still runs.
                    InitializeApplicationManager(context.CommandContext);
                }

                // Create OutputsGeneratedManager data entity if it is not already present
                var dataEntities = container.GetDataEntitiesByType("OutputsGeneratedManagerDataEntityType");
                // Creates the entity only when none exists, so reloading the same container does
                // not add a second one. When several already exist, none is added or removed.
                if (dataEntities.IsEmpty())
                {
                    // The cast throws InvalidCastException if the container is an IDataContainer
                    // that is not a DataObjectContainer.
                    SimDataModelHelper.CreateDataObject<OutputsGeneratedManager>(context.CommandContext, "OutputsGeneratedManagerObject", (DataObjectContainer)container);
                }

                // The cell reference is looked up with a null third argument, and the solver
                // manager and queue settings are then applied for that cell.
                DataReference cellReference = ProjectHierarchyHelpers.GetCellReference(context.CommandContext, reference, null);
                UpdateSolverManagerAndQueueBasedOnUserSettings(context.CommandContext, cellReference);
            }
        }

        /// <summary>
        /// Contains all the migration functionality for the Mechanical addin to transform existing persistence into the format expected by the latest version.
        /// </summary>
        private void RegisterEntityMigrationHandlers(AddinLoadContext context)
        {
            // These two versions are shared by the four entity type renames below. The
            // data-transfer renames further down use their own, later versions.
            Version MigrationPersistableModelVersion = new Version(3, 0, 0, 0);
            Version MigrationFrameworkVersion = new Version(12, 1, 106, 0);

            //rename SimulationSystemType and dependent migration types
            {
                // The system type rename applies to all four simulation container types. The mesh,
                // model and mesh-file renames below apply to model containers only.
                string migrationId = "Melmedex.Simulation.Core.Addin:MechanicalSystemEntityMigration";
                string oldEntityType = "SimulationSystemType";
                string newEntityType = "MechanicalSystemType";

                // Each handler maps one old entity type name to one new name within the listed
                // container types. Each migration id is a distinct literal, so the four
                // registrations stay separate.
                MigrationHandlerForEntityTypeRename mechSysTypeMigration = new MigrationHandlerForEntityTypeRename(migrationId, PersistenceScope.Container, new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel", "Melmedex.Simulation.Core.Addin:SimulationSetup", "Melmedex.Simulation.Core.Addin:SimulationSolution", "Melmedex.Simulation.Core.Addin:SimulationResults" }, oldEntityType, newEntityType);
                mechSysTypeMigration.TargetPersistableModelVersion = MigrationPersistableModelVersion;
                mechSysTypeMigration.TargetFrameworkVersion = MigrationFrameworkVersion;
                context.MigrationManager.RegisterMigrationHandler(mechSysTypeMigration);
            }
            {
                string migrationId = "Melmedex.Simulation.Core.Addin:MechanicalMeshEntityMigration";
                string oldEntityType = "SimulationMesh";
                string newEntityType = "MechanicalMesh";

                MigrationHandlerForEntityTypeRename mechMeshTypeMigration = new MigrationHandlerForEntityTypeRename(migrationId, PersistenceScope.Container, new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, oldEntityType, newEntityType);
                mechMeshTypeMigration.TargetPersistableModelVersion = MigrationPersistableModelVersion;
                mechMeshTypeMigration.TargetFrameworkVersion = MigrationFrameworkVersion;
                context.MigrationManager.RegisterMigrationHandler(mechMeshTypeMigration);
            }
            {
                string migrationId = "Melmedex.Simulation.Core.Addin:MechanicalModelEntityMigration";
                string oldEntityType = "SimulationModel";
                string newEntityType = "MechanicalModel";

            MigrationHandlerForEntityTypeRename mechModelTypeMigration = new MigrationHandlerForEntityTypeRename(migrationId, PersistenceScope.Container, new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, oldEntityType, newEntityType);
                mechModelTypeMigration.TargetPersistableModelVersion = MigrationPersistableModelVersion;
                mechModelTypeMigration.TargetFrameworkVersion = MigrationFrameworkVersion;
                context.MigrationManager.RegisterMigrationHandler(mechModelTypeMigration);
            }
            {
                string migrationId = "Melmedex.Simulation.Core.Addin:MechanicalMeshFileEntityMigration";
                string oldEntityType = "SimulationGeneralMesh";
                string newEntityType = "MechanicalMeshFile";

            MigrationHandlerForEntityTypeRename mechGMTypeMigration = new MigrationHandlerForEntityTypeRename(migrationId, PersistenceScope.Container, new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, oldEntityType, newEntityType);
                mechGMTypeMigration.TargetPersistableModelVersion = MigrationPersistableModelVersion;
                mechGMTypeMigration.TargetFrameworkVersion = MigrationFrameworkVersion;
                context.MigrationManager.RegisterMigrationHandler(mechGMTypeMigration);
            }
            // Renames the setup, solution and results data-transfer entity types. It must come
            // before the property renames below, because their keys are the new names produced
            // here.
            RenameDataTransferEntityTypes(context, new List<Pair<string, string>>()
            {
                new Pair<string, string>("SimulationSetupData","MechanicalSetup"),
                new Pair<string, string>("SimulationSolutionData","MechanicalSolution"),
                new Pair<string, string>("SimulationResultData","MechanicalResults"),
            });

            // Keyed by entity type name. MechanicalSetup, MechanicalSolution and MechanicalResults
            // are the names produced by the call above. Dictionary.Add throws on a repeated key,
            // so each type can appear only once.
            var entityTypePropertiesToRename = new Dictionary<string, List<Pair<string, string>>>();
            entityTypePropertiesToRename.Add("MechanicalSetup", new List<Pair<string, string>>()
            {
                new Pair<string, string>("File","TransferFile"),
                new Pair<string, string>("Files","AuxiliaryFiles")
            });
            entityTypePropertiesToRename.Add("MechanicalSolution", new List<Pair<string, string>>()
            {
                new Pair<string, string>("File","TransferFile"),
                new Pair<string, string>("Files","AuxiliaryFiles")
            });
            entityTypePropertiesToRename.Add("MechanicalResults", new List<Pair<string, string>>()
            {
                new Pair<string, string>("File","TransferFile"),
                new Pair<string, string>("Files","AuxiliaryFiles")
            });
            // Unlike the other entries, the setup file type renames ReferenceFiles rather than
            // Files to AuxiliaryFiles.
            entityTypePropertiesToRename.Add("SimulationSetupFile", new List<Pair<string, string>>()
            {
                new Pair<string, string>("File","TransferFile"),
                new Pair<string, string>("ReferenceFiles","AuxiliaryFiles")
            });
            entityTypePropertiesToRename.Add("SimulationResultFile", new List<Pair<string, string>>()
            {
                new Pair<string, string>("File","TransferFile"),
                new Pair<string, string>("Files","AuxiliaryFiles")
            });
            // Produces one handler per dictionary key, each carrying all of that key's property
            // pairs.
            RenameDataTransferPropertyNames(context, entityTypePropertiesToRename);
        }

        private void RenameDataTransferEntityTypes(AddinLoadContext context, IEnumerable<Pair<string, string>> entityTypes)
        {
            Version migrationPersistableModelVersion = new Version(3, 0, 10, 0);
            Version migrationFrameworkVersion = new Version(13, 0, 128, 0);
            foreach (Pair<string, string> entityType in entityTypes)
            {
                //entity Object rename hierarchy type
                string migrationId = Owned.By<Addin>(string.Format(CultureInfo.InvariantCulture, "RenameEntityType{0}To{1}", entityType.First, entityType.Second));
                var entityDataRenameMigHandler = new MigrationHandlerForEntityTypeRenameOfDynamicDataObject(migrationId, PersistenceScope.Container, new string[] { "Melmedex.Simulation.Core.Addin:SimulationSetup", "Melmedex.Simulation.Core.Addin:SimulationSolution", "Melmedex.Simulation.Core.Addin:SimulationResults" }, entityType.First, entityType.Second);
                entityDataRenameMigHandler.TargetPersistableModelVersion = migrationPersistableModelVersion;
                entityDataRenameMigHandler.TargetFrameworkVersion = migrationFrameworkVersion;
                context.MigrationManager.RegisterMigrationHandler(entityDataRenameMigHandler);

                //we need to modify the system hierarchy since the rename only worked for data model
                string entityTypeSName = null;
                // Chooses the hierarchy property that holds the entity type value. Any first name
                // other than the setup or solution name falls through to ResultsDataEntityType, so
                // an unexpected pair would be treated as results.
                if (entityType.First == "SimulationSetupData")
                {
                    entityTypeSName = "SetupDataEntityType";
                }
                else if (entityType.First == "SimulationSolutionData")
                {
                    entityTypeSName = "SolutionDataEntityType";
                }
                else
                {
                    entityTypeSName = "ResultsDataEntityType";
                }
                //entity property Object rename hierarchy value
                string migrationIdProperty = Owned.By<Addin>(string.Format(CultureInfo.InvariantCulture, "RenameValueOfEntityTypeProperty{0}To{1}", entityType.First, entityType.Second));
                //"MechanicalSystemType" is the key of the hierarchy location
                var entityPropertyRenameMigHandler = new EntityPropertyValueMigrationHandler(migrationIdProperty, PersistenceScope.Container, new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel", "Melmedex.Simulation.Core.Addin:SimulationSetup", "Melmedex.Simulation.Core.Addin:SimulationSolution", "Melmedex.Simulation.Core.Addin:SimulationResults" }, "MechanicalSystemType", entityTypeSName, entityType.First, entityType.Second);
                entityPropertyRenameMigHandler.TargetPersistableModelVersion = migrationPersistableModelVersion;
                entityPropertyRenameMigHandler.TargetFrameworkVersion = migrationFrameworkVersion;
                context.MigrationManager.RegisterMigrationHandler(entityPropertyRenameMigHandler);
            }
        }

        private void RegisterPropertyRenameMigrationHandlers(AddinLoadContext context)
        {
            // Register a migration that will rename the MeshFile property to TransferFile on the MechanicalMeshFile data entity
            {
                var migrationHandler = new EntityPropertyMigrationHandler("Melmedex.Simulation.Core.Addin:RenameMeshFileProperty", "Rename the MeshFile property to TransferFile on the MechanicalMeshFile data entity", PersistenceScope.Container,
                new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, "MechanicalMeshFile");
                migrationHandler.TargetPersistableModelVersion = new Version(3, 0, 9, 0);
                migrationHandler.TargetFrameworkVersion = new Version(13, 0, 128, 0);
                // The old name MeshFile is replaced by TransferFile when a stored
                // MechanicalMeshFile entity is migrated.
                migrationHandler.AddPropertyToRename("MeshFile", "TransferFile");
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            // Register a migration that will rename the MeshConversionOptions property to CreateGeometryFaceComponents on the MeshConversionOptions data entity
            {
                var migrationHandler = new EntityPropertyMigrationHandler("Melmedex.Simulation.Core.Addin:RenameMeshConversionOptionsProperty", "Rename the MeshConversionOptions property to CreateGeometryFaceComponents on the MeshConversionOptions data entity", PersistenceScope.Container,
                new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, "MeshConversionOptionsEntity");
                // This block renames two properties on MeshConversionOptionsEntity under one id:
                // ProcessNodalComponents becomes CreateGeometryFaceComponents and
                // NodalComponentKey becomes ComponentKey.
                migrationHandler.TargetPersistableModelVersion = new Version(17, 2, 0, 0);
                migrationHandler.TargetFrameworkVersion = new Version(17, 0, 227, 0);
                migrationHandler.AddPropertyToRename("ProcessNodalComponents", "CreateGeometryFaceComponents");
                migrationHandler.AddPropertyToRename("NodalComponentKey", "ComponentKey");
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }

            //Rename the ProcessCoordinateSystems property to ProcessModelData on SimulationSolutionOutput data entity
            {
                var migrationHandler = new EntityPropertyMigrationHandler("Melmedex.Simulation.Core.Addin:RenameSimulationSolutionOutputProperty",
                    "Rename the ProcessCoordinateSystems property to ProcessModelData on the SimulationSolutionOutput data entity",
                    PersistenceScope.Container,
                    new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, "SimulationSolutionOutput");
                migrationHandler.TargetPersistableModelVersion = new Version(18, 0, 0, 0);
                migrationHandler.TargetFrameworkVersion = new Version(18, 0, 224, 0);
                migrationHandler.AddPropertyToRename("ProcessCoordinateSystems", "ProcessModelData");
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }
            //Rename the ProcessCoordinateSystems property to ProcessModelData on StaticUpdateOptionsForCdbTransfer data entity
            {
                var migrationHandler = new EntityPropertyMigrationHandler("Melmedex.Simulation.Core.Addin:RenameStaticUpdateOptionsForCdbTransferProperty",
                    "Rename the ProcessCoordinateSystems property to ProcessModelData on the SimulationSolutionOutput data entity",
                    PersistenceScope.Container,
                    new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, "StaticUpdateOptionsForCdbTransfer");
                migrationHandler.TargetPersistableModelVersion = new Version(18, 0, 0, 0);
                migrationHandler.TargetFrameworkVersion = new Version(18, 0, 224, 0);
                migrationHandler.AddPropertyToRename("ProcessCoordinateSystems", "ProcessModelData");
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }
            //Rename the ProcessCoordinateSystems property to ProcessModelData on ModalUpdateOptionsForCdbTransfer data entity
            {
                var migrationHandler = new EntityPropertyMigrationHandler("Melmedex.Simulation.Core.Addin:RenameModalUpdateOptionsForCdbTransferProperty",
                    "Rename the ProcessCoordinateSystems property to ProcessModelData on the SimulationSolutionOutput data entity",
                    PersistenceScope.Container,
                    new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, "ModalUpdateOptionsForCdbTransfer");
                migrationHandler.TargetPersistableModelVersion = new Version(18, 0, 0, 0);
                migrationHandler.TargetFrameworkVersion = new Version(18, 0, 224, 0);
                migrationHandler.AddPropertyToRename("ProcessCoordinateSystems", "ProcessModelData");
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }
            //Rename the ProcessCoordinateSystems property to ProcessModelData on RBDSimulationSolutionOutput data entity
            {
                var migrationHandler = new EntityPropertyMigrationHandler("Melmedex.Simulation.Core.Addin:RenameRBDSimulationSolutionOutputProperty",
                    "Rename the ProcessCoordinateSystems property to ProcessModelData on the RBDSimulationSolutionOutput data entity",
                    PersistenceScope.Container,
                    new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, "RBDSimulationSolutionOutput");
                migrationHandler.TargetPersistableModelVersion = new Version(18, 0, 0, 0);
                migrationHandler.TargetFrameworkVersion = new Version(18, 0, 224, 0);
                migrationHandler.AddPropertyToRename("ProcessCoordinateSystems", "ProcessModelData");
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }
            //Rename the ProcessCoordinateSystems property to ProcessModelData on UnconsumedChangesForModelAssembly data entity
            {
                // The entity type matched here is UnconsumedModelAssemblyChanges, the string
                // passed as the last constructor argument.
                var migrationHandler = new EntityPropertyMigrationHandler("Melmedex.Simulation.Core.Addin:RenameUnconsumedChangesForModelAssemblyProperty",
                    "Rename the ProcessCoordinateSystems property to ProcessModelData on the UnconsumedModelAssemblyChanges data entity",
                    PersistenceScope.Container,
                    new string[] { "Melmedex.Simulation.Core.Addin:SimulationModel" }, "UnconsumedModelAssemblyChanges");
                migrationHandler.TargetPersistableModelVersion = new Version(18, 0, 0, 0);
                migrationHandler.TargetFrameworkVersion = new Version(18, 0, 224, 0);
                migrationHandler.AddPropertyToRename("ProcessCoordinateSystems", "ProcessModelData");
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }
        }

        /// <summary>
        /// Builds one handler per entity type key, scoped to setup, solution and results containers
        /// but not model containers. For the key MechanicalSetup the id text is
        /// "RenamePropertiesOfEntitiesOfTypeMechanicalSetupForDataTransfer", and the handler
        /// renames File to TransferFile and Files to AuxiliaryFiles.
        /// </summary>
        private void RenameDataTransferPropertyNames(AddinLoadContext context, Dictionary<string, List<Pair<string, string>>> enitityTypePropertiesToRename)
        {
            Version migrationPersistableModelVersion = new Version(3, 0, 10, 0);
            Version migrationFrameworkVersion = new Version(13, 0, 128, 0);
            foreach (var entityType in enitityTypePropertiesToRename.Keys)
            {
                string migrationId = Owned.By<Addin>(string.Format(CultureInfo.InvariantCulture, "RenamePropertiesOfEntitiesOfType{0}ForDataTransfer", entityType));
                string migrationDisplayName = string.Format(CultureInfo.InvariantCulture, "Rename the properties of enitites of type {0} for data transfer", entityType);
                var migrationHandler = new EntityPropertyMigrationHandler(migrationId, migrationDisplayName, PersistenceScope.Container,
                    new string[] { "Melmedex.Simulation.Core.Addin:SimulationSetup", "Melmedex.Simulation.Core.Addin:SimulationSolution", "Melmedex.Simulation.Core.Addin:SimulationResults" }, entityType);
                migrationHandler.TargetPersistableModelVersion = migrationPersistableModelVersion;
                migrationHandler.TargetFrameworkVersion = migrationFrameworkVersion;
                // All pairs for one type go onto the same handler, so a type's renames are
                // registered together under one id.
                foreach(var propertyToRename in enitityTypePropertiesToRename[entityType])
                {
                    migrationHandler.AddPropertyToRename(propertyToRename.First, propertyToRename.Second);
                }               
                context.MigrationManager.RegisterMigrationHandler(migrationHandler);
            }
        }

        /// <summary>
        /// Does nothing for any scope.
        /// </summary>
        public override void Clear(PersistenceContext context, PersistenceScope scope)
        {

        }

        /// <summary>
        /// Reads the root command context through StaticHelper._context. For every results
        /// container it adds all file names from the MECH addin directory of that container's
        /// system. It returns an empty list when there are no results containers.
        /// </summary>
        public IEnumerable<string> FilesToSkipForProjectDuplication
        {
            get
            {
                List<string> fileNamesToSkip = new List<string>();

                var containerReferences = StaticHelper._context.CommandManager.RootContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults");
                foreach (DataContainerReference res in containerReferences)
                {
                    var systemIDForContainer = ProjectHierarchyHelpers.GetSystemIDForContainer(StaticHelper._context.CommandManager.RootContext, res);
                    string m_addinDirectoryPath = StaticHelper._context.CommandManager.RootContext.Project.FileManager.GetActiveAddinDirectoryPath(systemIDForContainer, "MECH");
                    DirectoryInfo multipleLoadcaseDP = new DirectoryInfo(m_addinDirectoryPath);
                    // List.AddRange keeps duplicates, so two results containers resolving to the
                    // same directory would list its files twice. The true argument differs from
                    // the false passed for design point duplication.
                    fileNamesToSkip.AddRange(GetAllFileNamesInDirectory(multipleLoadcaseDP, true));
                }
                return fileNamesToSkip;
            }
        }

        /// <summary>
        /// Any container type that starts with the addin prefix is persisted at container scope,
        /// which covers model, setup, solution and results. The engineering data type is matched
        /// exactly. Every other type gets None.
        /// </summary>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            if (containerType.StartsWith("Melmedex.Simulation.Core.Addin") || (containerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data"))
                return PersistenceScope.Container;
            else
                return PersistenceScope.None;
        }

        /// <summary>
        /// Only traces. The per-container load work happens in OnContainerLoad.
        /// </summary>
        public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope)
        {
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Addin.IPersistableAddin: Load Called");
        }

        /// <summary>
        /// Work is done only for Container scope. The trace line at the end is written for every
        /// scope.
        /// </summary>
        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {
            if (scope == PersistenceScope.Container)
            {
                //Lock mutex for save to prevent ImportMeshFile/UpdateMeshFile
                lock (StaticHelper.MechanicalHideLock)
                {
                    // Editor locks for every model container are taken before any save starts. The
                    // finally block disposes each one even if a save throws, and the outer lock is
                    // held throughout.
                    List<EditorLocker> editorLocks = new List<EditorLocker>();
                    try
                    {
                        var containers = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel");
                        foreach (var container in containers)
                        {
                            var locker = new EditorLocker(context.CommandContext, container);
                            editorLocks.Add(locker);
                        }
                        foreach (var container in containers)
                        {
                            var mechanicalModels = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, container, "MechanicalModel");
                            foreach (var mechanicalModel in mechanicalModels)
                            {
                                string fileName = null;
                                // A MechanicalModel without a File reference leaves fileName null,
                                // and an empty string is then passed to the save command.
                                var fileRef = DataModelHelper.GetProperty<DataReference>(context.CommandContext, mechanicalModel, "File");
                                if (fileRef != null)
                                {
                                    fileName = DataModelHelper.GetProperty<string>(context.CommandContext, fileRef, "Location");
                                }

                                Output<DataReference> resultRef = new Output<DataReference>();
                                // Invoked once per MechanicalModel entity, with the model
                                // container as the target. Wait blocks until it finishes, so saves
                                // run one after another while the lock is held.
                                CommandAsyncResult saveResult = Commands.SaveInvoker.InvokeAsync(context.CommandContext, container, (fileName ?? string.Empty), false, resultRef);
                                saveResult.Wait();
                            }
                        }
                    }
                    finally
                    {
                        foreach (var editorLock in editorLocks)
                        {
                            editorLock.Dispose();
                        }
                    }
                }
            }
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Addin.IPersistableAddin: Save Called");
        }

        /// <summary>
        /// Builds a new Version from the four components of DataModelVersion.version each time it
        /// is read.
        /// </summary>
        public override Version Version => new Version(DataModelVersion.version.Major, DataModelVersion.version.Minor, DataModelVersion.version.Build, DataModelVersion.version.Revision);

        /// <summary>
        /// Lists files in results directories that should not be copied for a duplicated design
        /// point. A results folder is listed only when its system has both a setup and a model
        /// container and at least one of them is affected by a changed parameter.
        /// </summary>
        public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, GetFilesToSkipArgs args)
        {
            List<string> fileNamesToSkip = new List<string>();
            // early return if there is no information which containers should be skipped
            if (args.ContainersNotAffectedByAnyChangedParameter == null)
            {
                return fileNamesToSkip;            
            }
            
            // early return if the expert preference to enable this functionality in ACD / Legacy DP Mode is not enabled
            if (!GetPreferenceForEnableLegacyDpSwitch(context))
            {
                 return fileNamesToSkip;            
            }
            
            var containerReferences = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults");
            foreach (DataContainerReference resultContainerReference in containerReferences)
            {
                var systemReference        = ProjectHierarchyHelpers.GetSystemForContainer(context, resultContainerReference);
                var correspondingSetupRef  = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSetup", context, systemReference);
                var correspondingModelRef  = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, systemReference);
                
                bool skipResultsContainerFolder = false;
                // If either the setup or the model container is missing for the system, the folder
                // is not skipped and the else branch below applies.
                if(correspondingSetupRef != null && correspondingModelRef != null)
                {
                    // check if both of the corresponding containers are in the excluded containers
                    if(args.ContainersNotAffectedByAnyChangedParameter.Contains(correspondingSetupRef) && args.ContainersNotAffectedByAnyChangedParameter.Contains(correspondingModelRef))
                    {
                        skipResultsContainerFolder = true;
                    }
                } 
                else
                {
                    // A system without both input containers never has its results files listed.
                    skipResultsContainerFolder = true;
                }
                
                if(!skipResultsContainerFolder)
                {
                    var systemIDForContainer = ProjectHierarchyHelpers.GetSystemIDForContainer(context, resultContainerReference);
                    string m_addinDirectoryPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemIDForContainer, "MECH");
                    DirectoryInfo multipleLoadcaseDP = new DirectoryInfo(m_addinDirectoryPath);
                    // False is passed here, whereas FilesToSkipForProjectDuplication passes true.
                    fileNamesToSkip.AddRange(GetAllFileNamesInDirectory(multipleLoadcaseDP, false));
                }
            }
            return fileNamesToSkip;
        }
        /// <summary>
        /// Returns files to leave out of an archive, but only when fileKind includes the ROSources
        /// flag. The bitwise test also matches combined flags. For every other category the list is
        /// empty.
        /// </summary>
        public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context, FileCategory fileKind, string sourceRootDirectory)
        {
            // We need filter out any of the DOE temp files since they should not be part of the archive
            List<string> filesToSkip = new List<string>();

            // we are only interested in the Readonly Source directories that we can not see from the hydra as they are not referenced anywhere in the data model
            if ((fileKind & FileCategory.ROSources) == FileCategory.ROSources)
            {
                // ProcessDirectory fills filesToSkip from the source root, using the addin working
                // path.
                var addinWorkingDirectory = GetAddinWorkingPathAfterBasePath();
                ProcessDirectory(sourceRootDirectory, filesToSkip, addinWorkingDirectory);
                // do not pack the unreferenced files in the bundle directories in RO Sources for the containers of type MechanicalModel
                // because the actual path cannot be obtained from RemoteItf and the ones that are referenced are packed by using the file manager

                // modify the result from above by iterating over the containers of type "MechanicalModel" and first removing any referenced file from the result and then afterwards add/overwrite the regular referenced files
                // this then result in an exact list of all Readonly Source files which should not land in the archive for this addins

                // The order the following operations are used, ensures, that any referenced file is at the end added (remain) and any file which is not referenced get's removed
                // the result in the set could potentially contain duplicates but since this in the right order it still resolves to only one entity (the file referenced)
                Set<string> aggregatedWorkingDirectoryFilesToSkip = new Set<string>(filesToSkip);

                // get the container references for all original "MechanicalModel" containers
                var modelContainerRefs = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel");

                // For each model container, the cached source paths of every MechanicalModel
                // entity are removed from the skip set, so those referenced files are kept in the
                // archive.
                foreach (var containerRef in modelContainerRefs)
                {
                    // get all "MechanicalModel" data entities from the model container
                    IEnumerable<DataReference> dataRefs;
                    // The read lock covers only the entity query. The source path lookups below
                    // run after it is released.
                    using (context.ContainerReadLock(containerRef))
                    {
                        dataRefs = context.Project.GetDataReferencesByType(containerRef, "MechanicalModel");
                    }
                    foreach (var dataRef in dataRefs)
                    {
                        var allSourcePaths = ModelSourceHelper.GetAllCachedSourcesPaths(context, dataRef);

                        // The difference result replaces the set, so removals accumulate across
                        // all entities and containers.
                        aggregatedWorkingDirectoryFilesToSkip = aggregatedWorkingDirectoryFilesToSkip.Difference(allSourcePaths);
                    }

                    // we have to update the container in the global set and since we have already a local one we pass it along
                    UpdateFilesInGlobalToSkipSet(context, containerRef, aggregatedWorkingDirectoryFilesToSkip);
                }
                // The returned list is the set contents after all removals.
                filesToSkip = aggregatedWorkingDirectoryFilesToSkip.ToList();
            }

            return filesToSkip;
        }
    }
}
