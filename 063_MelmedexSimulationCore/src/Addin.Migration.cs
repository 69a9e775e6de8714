/*
 * Brings an older saved project's data model up to date by adding data objects that its setup,
 * solution, model and results containers lack, then running further migration handlers in a fixed
 * order. Most checks look up the first object of a type name with
 * GetDataReferencesByType(...).TryFirst() and create that object only when the lookup gives null.
 * Model containers also get stale up-to-date flags set, import options built from upstream
 * connections, cached source files tied to the container and GeometryHash seeded from ModelHash.
 * Creating ACP import options reads the shared StaticHelper renumbering map, which is cleared once
 * every model container is done. Solution containers then lose their SolutionRSMTask objects
 * before the separate migrator classes run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.Solving;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Persistence;

using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Simulation.Core
{
   /// <summary>
   /// Addin defines a Simulation Addin
   /// </summary>
   public partial class Addin : PersistableAddinBase
   {
      #region Public Overrides

      #region Migration

      /// <summary>
      /// For performing migration on data model artifacts
      /// </summary>
      public override void Migrate(PersistenceContext context, PersistenceScope scope)
      {
         // pContext is the command context that most queries below use; some calls reach the same
         // project through context.CommandContext or context.Project instead.
         IFullContext pContext = context.CommandContext;

         // WBSO-04402 - Migration code for container's physicsType - Fall back to correct value
         foreach (DataContainerReference container in pContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSetup"))
         {
            // The container object is fetched with the shared key and then cast directly to
            // DataObjectContainer wherever it is used, so an object of another type raises
            // InvalidCastException rather than passing null along.
            IDataContainer iDataContainer = context.CommandContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as IDataContainer;
            // System coupling migration runs for every setup container before any missing setup
            // object is added.
            SystemCouplingOnContainerLoadMigrator.Migrate(context, (DataObjectContainer)iDataContainer);

            // Only the first reference of the type matters; TryFirst yields null when the
            // container holds none, and that is the case handled here.
            DataReference designAssessmentSetupSettingsRef = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "DesignAssessmentSetupSettingsType").TryFirst();
            if (designAssessmentSetupSettingsRef == null)
            {
               // The new settings object gets empty strings, not null, for solver target and user
               // attribute file.
               DesignAssessmentSetupSettingsEntity setupSettingsEntity = SimDataModelHelper.CreateDataObject<DesignAssessmentSetupSettingsEntity>(pContext, "DesignAssessmentSetupSettingsType", (DataObjectContainer)iDataContainer);
               setupSettingsEntity.SolverTarget = "";
               setupSettingsEntity.UserAttributeFile = "";
            }

            // A setup with no PhysicsType object gets one only when its system is found and
            // reports MechanicalMultiphysics; in every other case it is left without one.
            DataReference physicsTypeRef = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "PhysicsType").TryFirst();
            if (physicsTypeRef == null)
            {
               // Bad session file, add decent physicsType value
               var systemProperties = Melmedex.ProjectSchematic.Queries.GetSystemPropertiesForContainerQuery.InvokeAndWait(pContext, container, null);
               if (systemProperties != null)
               {
                  List<string> systemNames;
                  // The property map holds a list of strings per key; a missing key leaves
                  // systemNames null, and only the first name in the list is used.
                  systemProperties.TryGetValue("SystemName", out systemNames);
                  if (systemNames != null && systemNames.Count != 0)
                  {
                     // GetSystem can return null for an unknown name, which the next check
                     // tolerates.
                     SystemClass element = Addin.SystemHandler.GetSystem(systemNames[0]);

                     if (element != null && element.PhysicsType == "MechanicalMultiphysics")
                     {
                        using (pContext.ContainerWriteLock(container))
                        {
                           // The new instance is not stored, so any link to the container comes
                           // from its constructor; the constructor receives the system's
                           // DefaultPhysicsType, the name and the setup container, and runs inside
                           // the write lock on that container.
                           new DynamicPhysicsTypeObject(element.DefaultPhysicsType, "PhysicsType", (DataObjectContainer)iDataContainer);
                        }
                     }
                  }
               }
            }
         }

         // Solution containers are checked for three objects independently: solution settings, an
         // output provider and remote update storage, each created only if absent.
         foreach (DataContainerReference container in pContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution"))
         {
            DataReference dr = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "SimulationSolutionSettings").TryFirst();

            if (dr == null)
            {
               IDataContainer solutionContainer = context.CommandContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey);
               SimulationSolutionSettingsEntity solutionEntity = SimDataModelHelper.CreateDataObject<SimulationSolutionSettingsEntity>(pContext, "SimulationSolutionSettingsEntity", (DataObjectContainer)solutionContainer);
               // Values for the new settings come from the current preferences, since the saved
               // project has none to copy.
               CreateSolutionContainer.InitializeSolutionSettingsFromPreferences(pContext, solutionEntity);
            }

            DataReference simulationSolutionOutputProviderReference = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "SimulationSolutionOutputProvider").TryFirst();
            if (simulationSolutionOutputProviderReference == null)
            {
               IDataContainer solutionContainer = context.CommandContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey);
               // The container reaches the helper through an "as" cast, so the helper receives
               // null if the object is not a DataObjectContainer.
               SimulationSolutionOutputProviderHelper.CreateSimulationSolutionOutputProvider(pContext, solutionContainer as DataObjectContainer);
            }

            DataReference remoteUpdateInformationStorageReference = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "RemoteUpdateInformationStorage").TryFirst();
            if (remoteUpdateInformationStorageReference == null)
            {
               IDataContainer solutionContainer = context.CommandContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey);
               SimDataModelHelper.CreateDataObject<RemoteUpdateInformationStorage>(pContext, "RemoteUpdateInformationStorage", (DataObjectContainer)solutionContainer);
            }
         }

         // Apply migration in linked containers as well, otherwise model shows as modified when upgrading from previous version.
         foreach (DataContainerReference container in pContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
         {
            // This reference stays in scope for the whole iteration; the ACP output settings,
            // assembly properties, cached-source and hash steps only do their unit or hash work
            // when it is non-null.
            DataReference mechanicalModelReference = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "MechanicalModel").TryFirst();
            if (mechanicalModelReference != null)
            {
               DataReference engineeringDataReference = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "SimulationEngineeringData").TryFirst();
               if (engineeringDataReference == null)
               {
                  DataObjectContainer modelContainer = pContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
                  SimulationEngineeringDataObject engineeringDataObject = SimDataModelHelper.CreateDataObject<SimulationEngineeringDataObject>(pContext, "SimulationEngineeringDataObject", modelContainer);
                  // A freshly created engineering data object is followed by an update of the
                  // engineering data transfer for the same container.
                  MeshDataCreator.UpdateEngineeringDataTransfer(pContext, container);
               }
               else
               {
                  SimulationEngineeringDataObject engineeringData = DataModelHelper.TryBind<SimulationEngineeringDataObject>(pContext, engineeringDataReference);
                  // An existing object that is not up to date is marked up to date only when it
                  // already has at least one data connection; with zero connections the flag stays
                  // false.
                  if (!engineeringData.UptoDate)
                  {
                     if (engineeringData.DataConnections.Count > 0)
                     {
                        engineeringData.UptoDate = true;
                     }
                  }
               }
            }

            // The generated mesh object follows the same create-or-mark rule as engineering data,
            // but it runs whether or not a mechanical model exists.
            DataReference generatedMeshReference = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "SimulationModelGeneratedMesh").TryFirst();
            if (generatedMeshReference == null)
            {
               DataObjectContainer modelContainer = pContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
               SimulationModelGeneratedMeshDataObject meshDataObject = SimDataModelHelper.CreateDataObject<SimulationModelGeneratedMeshDataObject>(pContext, "SimulationModelGeneratedMesh", modelContainer);
            }
            else
            {
               SimulationModelGeneratedMeshDataObject generatedMesh = DataModelHelper.TryBind<SimulationModelGeneratedMeshDataObject>(pContext, generatedMeshReference);
               if (!generatedMesh.UptoDate)
               {
                  if (generatedMesh.DataConnections.Count > 0)
                  {
                     generatedMesh.UptoDate = true;
                  }
               }
            }

            // The PMDB object is only created when missing; an existing one is left untouched.
            DataReference generatedPmdbReference = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "SimulationModelGeneratedPMDB").TryFirst();
            if (generatedPmdbReference == null)
            {
               DataObjectContainer modelContainer = pContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
               SimulationModelGeneratedPMDBDataObject meshDataObject = SimDataModelHelper.CreateDataObject<SimulationModelGeneratedPMDBDataObject>(pContext, "SimulationModelGeneratedPMDB", modelContainer);
            }

            DataReference importOptionsRef = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "SimulationImportOptions").TryFirst();
            if (importOptionsRef == null)
            {
               // Among the container's sources only the key "SimulationModelGeneratedMesh" is
               // used; if no source has that key, no import options are created.
               foreach (KeyValuePair<string, List<DataContainerReference>> containers in ProjectHierarchyHelpers.GetSourcesForContainer(pContext, container))
               {
                  if (containers.Key != "SimulationModelGeneratedMesh")
                  {
                     continue;
                  }

                  // One SimulationImportOptions object is created for each upstream container
                  // under that key, so two upstream mesh containers give two options objects.
                  foreach (DataContainerReference cref in containers.Value)
                  {
                     DataObjectContainer modelContainer;
                     using (pContext.ContainerReadLock(container))
                     {
                        modelContainer = context.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
                     }

                     // This is the upstream container's first generated mesh; it may be null and
                     // is stored as Source unchanged.
                     DataReference generatedMeshRef = ProjectSchematicHelper.GetDataReferencesByType(pContext, cref, "SimulationModelGeneratedMesh").TryFirst();

                     var importOptions = SimDataModelHelper.CreateDataObject<SimulationImportOptions>(pContext, "SimulationImportOptions", modelContainer);
                     DataModelHelper.SetProperty<DataReference>(pContext, importOptions.GetDataReference(), "Source", generatedMeshRef);
                     // LastAssemblyVersion starts at 0 for every migrated options object.
                     DataModelHelper.SetProperty<int>(pContext, importOptions.GetDataReference(), "LastAssemblyVersion", 0);
                  }
               }
            }

            // ACP import options are built only when no ACPImportOptions exists and the model
            // container holds a ContainerConnections object; without one this step does nothing.
            DataReference acpImportOptionsRef = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "ACPImportOptions").TryFirst();
            if (acpImportOptionsRef == null)
            {
               var containerConnectionsReference = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "ContainerConnections").TryFirst();

               var containerConnections = containerConnectionsReference == null ? null : DataModelHelper.TryBind<ContainerConnections>(pContext, containerConnectionsReference);

               if (containerConnections != null)
               {
                  DataObjectContainer modelContainer = null;

                  // Parse connections ,check if external connection with ACP Pre and if so get the forcecopy property once per project
                  var connSet = containerConnections.BuildConnectionSet();
                  // Each connection whose dataType is "InputFile" gets its own ACPImportOptions;
                  // the model container is fetched under a read lock on the first match and reused
                  // for the rest.
                  foreach (var c in connSet)
                  {
                     if (c.dataType == "InputFile")
                     {
                        if (modelContainer == null)
                        {
                           using (pContext.ContainerReadLock(container))
                           {
                              modelContainer = context.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
                           }
                        }

                        bool allowRenumberingValue = false;
                        // The map key is the upstream entity's DataIdentifier as a string; a
                        // missing key leaves the flag false because TryGetValue sets the out value
                        // to the bool default.
                        StaticHelper.ACPAllowRenumberingMapForMigration.TryGetValue($"{c.upstreamEntity.DataIdentifier}", out allowRenumberingValue);

                        var acpImportOptions = SimDataModelHelper.CreateDataObject<ACPImportOptions>(pContext, "ACPImportOptions", modelContainer);
                        var dr = acpImportOptions.GetDataReference();
                        DataModelHelper.SetProperty<DataReference>(pContext, dr, "Source", c.upstreamEntity);
                        DataModelHelper.SetProperty<int>(pContext, dr, "LastAssemblyVersion", 0);
                        // Every migrated ACP entry gets LastAssemblyVersion 0 and
                        // TransferType.Solid; only Source and the renumbering flag differ between
                        // entries.
                        DataModelHelper.SetProperty<TransferType>(pContext, dr, "TransferType", TransferType.Solid);
                        DataModelHelper.SetProperty<bool>(pContext, dr, "RenumberMeshElementsAutomatically", allowRenumberingValue);
                     }
                  }
               }
            }

            // The ACP output settings object is always created when missing, but LengthUnit and
            // mesh file units are only set when a mechanical model exists.
            DataReference outputSettingsForACPRef = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "ModelOutputSettingsForACP").TryFirst();
            if (outputSettingsForACPRef == null)
            {
               DataObjectContainer modelContainer = pContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
               ModelOutputSettingsForACP outputSettingsForACP = SimDataModelHelper.CreateDataObject<ModelOutputSettingsForACP>(pContext, "ModelOutputSettingsForACP", modelContainer);
               if (mechanicalModelReference != null)
               {
                  var lengthUnit = string.Empty;
                  string protoTypeUnitSystem = DataModelHelper.GetProperty<string>(pContext, mechanicalModelReference, "PrototypeUnitSystem");

                  if (!string.IsNullOrEmpty(protoTypeUnitSystem))
                  {
                     // LengthUnit stays an empty string when PrototypeUnitSystem is null or empty;
                     // otherwise GetLengthUnitForUnitSystem maps the unit system name.
                     lengthUnit = GetLengthUnitForUnitSystem(protoTypeUnitSystem);
                  }
                  DataModelHelper.SetProperty<string>(pContext, outputSettingsForACP.GetDataReference(), "LengthUnit", lengthUnit);

                  // These mesh file references are read through context.CommandContext, the same
                  // context as pContext.
                  var meshFileRefs = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, container, "MechanicalMeshFile");
                  if (meshFileRefs != null && ListOperations.Count(meshFileRefs) > 0)
                  {
                     foreach (var meshFile in meshFileRefs)
                     {
                        // Only mesh files whose name starts with "ANSYSHDF5Model" receive
                        // UnitSystem, copied as read from PrototypeUnitSystem, including when that
                        // value was empty.
                        if (meshFile.Name.StartsWith("ANSYSHDF5Model"))
                        {
                           DataModelHelper.SetProperty<string>(pContext, meshFile, "UnitSystem", protoTypeUnitSystem);
                        }
                     }
                  }
               }
            }

            // Assembly properties are created for the first source key that
            // IsExternalConnectionWithImportedModelMechanical accepts; if no key matches, none are
            // created.
            DataReference genAssemblyPropertiesRef = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "GeneralModelAssemblyProperties").TryFirst();
            if (genAssemblyPropertiesRef == null)
            {
               foreach (KeyValuePair<string, List<DataContainerReference>> containers in ProjectHierarchyHelpers.GetSourcesForContainer(pContext, container))
               {
                  if (DataTransferHelper.IsExternalConnectionWithImportedModelMechanical(containers.Key))
                  {
                     DataObjectContainer modelContainer = pContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
                     GeneralModelAssemblyProperties generalModelAssemblyProperties = SimDataModelHelper.CreateDataObject<GeneralModelAssemblyProperties>(pContext, "GeneralModelAssemblyProperties", modelContainer);
                     if (mechanicalModelReference != null)
                     {
                        var lengthUnit = string.Empty;
                        string protoTypeUnitSystem = DataModelHelper.GetProperty<string>(pContext, mechanicalModelReference, "PrototypeUnitSystem");

                        if (!string.IsNullOrEmpty(protoTypeUnitSystem))
                        {
                           // The length unit is derived exactly as for the ACP output settings
                           // above: empty unless PrototypeUnitSystem is set.
                           lengthUnit = GetLengthUnitForUnitSystem(protoTypeUnitSystem);
                        }

                        DataModelHelper.SetProperty<string>(pContext, generalModelAssemblyProperties.GetDataReference(),
                                                            "LengthUnit",
                                                            lengthUnit);
                     }
                     // Leaving the loop here keeps the object count at one even when several
                     // sources match.
                     break;
                  }
               }
            }

            // Hash for cached file distinguishes between geometry and options, so set initial cached value to hash for geometry only
            AssociateCachedSourceWithContainer(context.CommandContext, mechanicalModelReference, container);
            // GeometryHash is seeded from ModelHash only when GeometryHash is empty and ModelHash
            // is not; for example GeometryHash "" with ModelHash "abc" becomes "abc", while an
            // existing GeometryHash is never overwritten.
            if (mechanicalModelReference != null)
            {
               string modelHash = DataModelHelper.GetProperty<string>(pContext, mechanicalModelReference, "GeometryHash");
               if (string.IsNullOrEmpty(modelHash))
               {
                  modelHash = DataModelHelper.GetProperty<string>(pContext, mechanicalModelReference, "ModelHash");
                  if (!string.IsNullOrEmpty(modelHash))
                  {
                     DataModelHelper.SetProperty<string>(pContext, mechanicalModelReference, "GeometryHash", modelHash);
                  }
               }
            }
         }
         // Clearing the map once every model container has been processed means its entries serve
         // this single run, and later lookups find it empty.
         StaticHelper.ACPAllowRenumberingMapForMigration.Clear();

         // remove solution RSM tasks
         foreach (DataContainerReference solutionContainer in context.CommandContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution"))
         {
            // Each solution container's object is fetched once so its SolutionRSMTask objects can
            // be deleted from it.
            DataObjectContainer iDataContainer = (DataObjectContainer)context.Project.GetContainerObject(solutionContainer, SimulationStringConstants.szMagicKey);

            IEnumerable<DataReference> solutionRSMTaskRefs = ProjectSchematicHelper.GetDataReferencesByType(pContext, solutionContainer, "SolutionRSMTask");
            lock (solutionContainer)
            {
               foreach (DataReference solutionRSMTaskref in solutionRSMTaskRefs)
               {
                  var solutionRSMTask = context.Project.Bind<SolutionRSMTask>(solutionRSMTaskref);
                  // A reference that does not bind to a SolutionRSMTask gives null and is skipped
                  // rather than deleted.
                  if (solutionRSMTask != null)
                  {
                     iDataContainer.DeleteDataObject(solutionRSMTask);
                  }
               }
            }
         }

         // Put a new Stl compress format to SimulationResults container
         foreach (DataContainerReference container in pContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults"))
         {
            // Every results container gets a SimulationResultsStlZip object if it has none.
            DataReference dr = ProjectSchematicHelper.GetDataReferencesByType(pContext, container, "SimulationResultsStlZip").TryFirst();

            if (dr == null)
            {
               DataObjectContainer resultsContainer = context.CommandContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
               SimulationResultsStlZip simulationResultsStlZip = SimDataModelHelper.CreateDataObject<SimulationResultsStlZip>(pContext, "SimulationResultsStlZip", resultsContainer);
            }
         }

         // Migration for ExpertProperties
         {
            // The three handlers all target solution containers with this addin and the shared
            // key, and run in the order expert properties, component settings, then extended
            // component settings.
            var migrateActionForPreferenceOption = new AddExpertPropertiesToContainerMigrationHandler("Melmedex.Simulation.Core.Addin:SimulationSolution");
            migrateActionForPreferenceOption.Migrate(context, scope, this, SimulationStringConstants.szMagicKey);
         }
         // Migration for ComponentSettingForRsmDpUpdate
         {
            var postMigrateAction = new AddComponentSettingsForRsmDpUpdateToContainer("Melmedex.Simulation.Core.Addin:SimulationSolution");
            postMigrateAction.Migrate(context, scope, this, SimulationStringConstants.szMagicKey);
         }
         // Migration for ExtendedComponentSettingForRsmDpUpdate
         {
            var migratePostAction = new AddExtendedComponentSettingsForRsmDpUpdateToContainer("Melmedex.Simulation.Core.Addin:SimulationSolution");
            migratePostAction.Migrate(context, scope, this, SimulationStringConstants.szMagicKey);
         }
         // Migration for MeshConversionOptions
         MeshConversionOptionsMigrator.Migrate(context, this);
         // Migration for ExternalModelOutputProviderResults
         ExternalModelOutputProviderForResultMigrator.Migrate(context, this);
         // These handlers run last, after every object created above already exists in the
         // project.
         MeshPropertyForModelMigrationHandler.Migrate(context, this);
         UnconsumedModelAssemblyChangesMigrationHandler.Migrate(context, this);
         UnconsumedModelAssemblyChangesProcessFaceComponentsMigrationHandler.Migrate(context, this);
      }

      /// <summary>
      /// Links the files behind a model's cached sources to the model container, skipping files it
      /// already has, and for .cdb files also links sibling .pmdb, .dat and .acmo files found on
      /// disk; nothing happens when the model reference is null.
      /// </summary>
      private static void AssociateCachedSourceWithContainer(IProtectedContext context, DataReference modelReference, DataContainerReference modelContainerReference)
      {
         if (modelReference != null)
         {
            // drSet is the container's file set read once at the start, so files associated during
            // this call are not in it.
            DataReferenceSet drSet = Melmedex.Core.FileManagement.Queries.GetFilesForContainerQuery.InvokeAndWait(context, modelContainerReference);
            // The outer dictionary keys are never read; only the per-container lists of file
            // references are walked.
            Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> allCachedSources = ModelSourceHelper.GetAllCachedSources(context, modelReference);
            if (allCachedSources == null)
            {
               return;
            }
            foreach (var cacheData in allCachedSources.Values)
            {
               foreach (var source in cacheData.Values)
               {
                  if (source == null)
                  {
                     continue;
                  }
                  foreach (var fileRef in source)
                  {
                     // Null or no-longer-alive file references are skipped before their Location
                     // is read.
                     if (fileRef == null || !fileRef.IsAlive)
                     {
                        continue;
                     }
                     var fileName = DataModelHelper.GetProperty<string>(context, fileRef, "Location");

                     if (!drSet.Contains(fileRef))
                     {
                        AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, modelContainerReference);
                     }

                     string extension = Path.GetExtension(fileName);

                     // The extension test is exact and case-sensitive, so "model.cdb" triggers
                     // sibling registration but "model.CDB" does not.
                     if (extension == ".cdb")
                     {
                        RegisterIfNotRegistered(context, modelContainerReference, fileName, drSet, ".pmdb");
                        RegisterIfNotRegistered(context, modelContainerReference, fileName, drSet, ".dat");
                        RegisterIfNotRegistered(context, modelContainerReference, fileName, drSet, ".acmo");
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Replaces the file's extension with Path.ChangeExtension, for example "run/model.cdb" with
      /// ".dat" becomes "run/model.dat", and acts only if that file exists on disk.
      /// </summary>
      private static void RegisterIfNotRegistered(IProtectedContext context, DataContainerReference modelContainerReference, string fileName, DataReferenceSet drSet, string extensionToLookFor)
      {
         string externalFile = Path.ChangeExtension(fileName, extensionToLookFor);
         if (File.Exists(externalFile))
         {
            // Add the file as dependent file
            DataReference dr = GetRegisteredFileQuery.InvokeAndWait(context, externalFile);
            if (dr == null)
            {
               // An existing registration for the path is reused; only an unregistered file is
               // registered anew.
               dr = RegisterFileCommand.InvokeAndWait(context, externalFile);
            }

            // The association is skipped when the container's starting file set already holds the
            // reference.
            if (!drSet.Contains(dr))
            {
               AssociateFileWithContainerCommand.InvokeAndWait(context, dr, modelContainerReference);
            }
         }
      }
      #endregion

      #endregion
   }
}
