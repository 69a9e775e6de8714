/*
 * Locates the simulation data objects that a schematic container holds and drives the generation
 * of transfer data for downstream consumers. Most lookups query the container's data references by
 * a type string and return the binding of the first match, or null when nothing matches.
 * GenerateTransferData and GetRequiredOutputTypes both start from GetDataTransferCreatorAndMap,
 * which picks a creator and a data object's transfer data map from the container type; the creator
 * then builds each stale map entry and each connected provider's data. Two helpers turn transfer
 * data maps into dictionaries of primitives and back for persistence and resume, and string
 * predicates classify transfer types for drag and drop.
 */
#region Using directives

using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;

using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;

#endregion

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Holds only static members and no fields, so all state lives in the project data model
    /// reached through the context passed to each call.
    /// </summary>
    internal class DataTransferHelper
    {
        #region Public API

        /// <summary>
        /// Finds the generated model pmdb in the given data container
        /// </summary>
        internal static SimulationModelGeneratedPMDBDataObject FindGeneratedPMDBDataObject(IQueryContext context, DataContainerReference container)
        {
            // Only the first reference of the given type is used: the loop returns on its first
            // pass, so further matches are ignored and an empty sequence falls through to null.
            // This type string differs from the "SimulationModelGeneratedPMDB" queried by
            // FindSimulationModelGeneratedPMDBDataObject, though both bind to the same class.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationGeneratedPMDB");
            foreach (DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<SimulationModelGeneratedPMDBDataObject>(context, reference);
            }
            return null;
        }

        /// <summary>
        /// Finds the generated mesh in the given data container
        /// </summary>
        internal static GeneratedMeshDataObject FindGeneratedMeshDataObject(IQueryContext context, DataContainerReference container)
        {
            // Same first-match pattern keyed on the generated mesh type;
            // GetDataTransferCreatorAndMap uses the result for model containers and takes its
            // transfer data map.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationGeneratedMesh");
            foreach (DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<GeneratedMeshDataObject>(context, reference);
            }
            return null;
        }

        /// <summary>
        /// Builds the path without any extension: the active add-in directory for the container's
        /// system joined by Path.Combine with the system's name, spaces turned into hyphens. For
        /// example, a system named "Static Structural" in folder F yields F plus
        /// "Static-Structural".
        /// </summary>
        internal static string GetFilePathAndNameForStlZip(IFullContext context, DataContainerReference container) 
        {
            // Get file path for the stlZip file
            string addinSystemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);
            string stlZipFileFolderPath = context.Project.FileManager.GetActiveAddinDirectoryPath(addinSystemID, "MECH");

            // System reference and name
            DataReference systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, container);
            // Only spaces are replaced; every other character of the system name passes into the
            // file name unchanged.
            string stlZipFileName = systemReference.Name.Replace(" ", "-");

            // combine the folder path and the file name to get the file path and name
            string stlZipFilePathAndName = Path.Combine(stlZipFileFolderPath, stlZipFileName);

            return stlZipFilePathAndName;
        }

        /// <summary>
        /// Finds the Simulation Engineering Data object in the given container.
        /// </summary>
        internal static SimulationEngineeringDataObject FindSimulationEngineeringDataObject(IFullContext context, DataContainerReference container)
        {
            // First-match lookup for the engineering data object; unlike most finders here it
            // takes a full context.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationEngineeringData");
            foreach (DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<SimulationEngineeringDataObject>(context, reference);
            }
            return null;
        }

        /// <summary>
        /// Finds the generated model pmdb in the given data container
        /// </summary>
        internal static SimulationModelGeneratedPMDBDataObject FindSimulationModelGeneratedPMDBDataObject(IQueryContext context, DataContainerReference container)
        {
            // Queries the model-level "SimulationModelGeneratedPMDB" type rather than the
            // "SimulationGeneratedPMDB" type of FindGeneratedPMDBDataObject, while returning the
            // same class.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationModelGeneratedPMDB");
            foreach(DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<SimulationModelGeneratedPMDBDataObject>(context, reference);
            }
            return null;
        }

        /// <summary>
        /// Finds the generated mesh in the given data container
        /// </summary>
        internal static SimulationModelGeneratedMeshDataObject FindSimulationModelGeneratedMeshDataObject(IQueryContext context, DataContainerReference container)
        {
            // Model-level counterpart of FindGeneratedMeshDataObject, bound to
            // SimulationModelGeneratedMeshDataObject instead.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationModelGeneratedMesh");
            foreach (DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<SimulationModelGeneratedMeshDataObject>(context, reference);
            }
            return null;
        }
        
        /// <summary>
        /// Finds the Simulation Results stlZip object in the given container.
        /// </summary>
        internal static SimulationResultsStlZip FindSimulationResultsStlZipDataObject(IQueryContext context, DataContainerReference container)
        {
            // Lookup only; FindOrCreateSimulationResultsStlZipDataObject below repeats this query
            // and adds creation when nothing is found.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationResultsStlZip");
            foreach (DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<SimulationResultsStlZip>(context, reference);
            }
            return null;
        }

        /// <summary>
        /// Returns the binding of the container's existing stlZip object when a reference of that
        /// type exists, otherwise constructs a new one inside the container; it needs a full
        /// context because of the write lock.
        /// </summary>
        internal static SimulationResultsStlZip FindOrCreateSimulationResultsStlZipDataObject(IFullContext context, DataContainerReference container)
        {
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationResultsStlZip");
            foreach (DataReference reference in itemList)
            {
                // An existing reference short-circuits creation, so repeated calls do not
                // construct a second object once a reference of this type is present.
                return DataModelHelper.TryBind<SimulationResultsStlZip>(context, reference);                
            }
            DataObjectContainer doc = null;
            SimulationResultsStlZip newStlZipObject;            
            // The container write lock is held only while the container object is fetched and the
            // new object is constructed with it; the using block releases it before the object is
            // returned.
            using(context.ContainerWriteLock(container))
            {
                doc = (DataObjectContainer)context.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey);
                // Created with an empty name and the fetched container object as its second
                // argument.
                newStlZipObject = new SimulationResultsStlZip("", doc);                        
            }            
            return newStlZipObject;
        }

        /// <summary>
        /// Finds the results level data object in the given container
        /// </summary>
        internal static DynamicResultData FindResultsLevelDataObject(IQueryContext context, DataContainerReference container)
        {
            // Results containers are searched for the "MechanicalResults" type and bound as
            // DynamicResultData; GetDataTransferCreatorAndMap takes the transfer data map of this
            // object.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalResults");
            foreach (DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<DynamicResultData>(context, reference);
            }
            return null;
        }

        /// <summary>
        /// Finds the setup level data object in the given container.
        /// </summary>
        internal static DynamicSetupData FindSetupLevelDataObject(IQueryContext context, DataContainerReference container)
        {
            // Setup containers use the "MechanicalSetup" type, bound as DynamicSetupData for the
            // setup-level creator.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalSetup");
            foreach (DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<DynamicSetupData>(context, reference);
            }
            return null;
        }

        /// <summary>
        /// Finds the solution level data object in the given container.
        /// </summary>
        internal static DynamicSolutionData FindSolutionLevelDataObject(IQueryContext context, DataContainerReference container)
        {
            // Solution containers use the "MechanicalSolution" type, bound as DynamicSolutionData
            // for the solution-level creator.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalSolution");
            foreach (DataReference reference in itemList)
            {
                return DataModelHelper.TryBind<DynamicSolutionData>(context, reference);
            }
            return null;
        }

        /// <summary>
        /// Converts the dictionary containing DataTransferType and TransferData to a dictionary with string datatransferType and a dictionary of primitives.
        /// </summary>
        /// <remarks>This is done to facilitate the serialization inorder to persist. </remarks>
        internal static Dictionary<string, object> ConvertTransferDataMapToPrimitives(IProtectedContext context, Dictionary<string, TransferData> transferDataMap)
        {
            // Keys are copied unchanged and each TransferData becomes its own dictionary of
            // primitives, giving a nested map that can be persisted; an empty input yields an
            // empty map.
            Dictionary<string, object> convertedDataMap = new Dictionary<string, object>();
            foreach (KeyValuePair<String, TransferData> source in transferDataMap)
            {
                // Each value must be non-null, since the conversion is called on it directly.
                Dictionary<string, object> primitivesDictionary = source.Value.ConvertToDictionaryOfPrimitives(context);
                convertedDataMap.Add(source.Key, primitivesDictionary);
            }
            return convertedDataMap;
        }

        /// <summary>
        /// Converts a dictionary of dictionary of primitives to dictionary of DataTransferType and TransferData.
        /// </summary>
        /// <remarks>This is done to facilitate the deserialization inorder to resume. </remarks>
        internal static void ConvertToTransferDataMapFromPrimitives(IProtectedContext context, Dictionary<string, object> convertedDataMap, Dictionary<string, TransferData> transferDataMap)
        {
            // Rebuilds one TransferData per key, named by that key, and adds it to the caller's
            // map, which must not already hold any of these keys because Dictionary.Add throws on
            // duplicates.
            foreach (KeyValuePair<string, object> source in convertedDataMap)
            {
                TransferData currentTransferData = new TransferData(source.Key);
                // A missing persisted object is traced and skipped rather than aborting the
                // resume; other exception types propagate to the caller.
                try
                {                    
                    currentTransferData.ConvertFromDictionaryOfPrimitives(context, source.Value);                    
                }
                catch (PersistentDataNotFoundException e)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, $"Exception encountered while resuming an object in the transfer data map: {e}");
                }
                // The entry is added even when its conversion failed, so the resumed map keeps
                // every key of the persisted data, with whatever state the conversion left.
                transferDataMap.Add(source.Key, currentTransferData);
            }
        }

        /// <summary>
        /// Get the data transfer creator and map based on system type.
        /// </summary>
        internal static List<DataTransferCreator> GetDataTransferCreatorAndMap(IQueryContext context, DataContainerReference container, out List<Dictionary<string, TransferData>> transferDataMap)
        {
            transferDataMap = null;
            if (transferDataMap == null)
            {
                transferDataMap = new List<Dictionary<string, TransferData>>();
            }
            // Fills two lists whose entries match by index: each handled container type adds
            // exactly one creator and the transfer data map of the matching data object, so both
            // lists end with one entry.
            List<DataTransferCreator> creatorList = new List<DataTransferCreator>();
            string containerType = context.Project.GetContainerType(container);
            switch (containerType)
            {
                case "Melmedex.Simulation.Core.Addin:SimulationModel":
                        // Set up the mesh creator
                        var modelObject = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
                        creatorList.Add(new MeshDataCreator());
                        // The map added is the data object's own dictionary instance, so
                        // GenerateTransferData updates the stored entries in place.
                        transferDataMap.Add(modelObject.transferDataMap);
                    break;
                case "Melmedex.Simulation.Core.Addin:SimulationSetup":
                        // Set up the setuplevel creator
                        var currentStateObject = DataTransferHelper.FindSetupLevelDataObject(context, container);
                        creatorList.Add(new SetupDataCreator());
                        transferDataMap.Add(currentStateObject.transferDataMap);
                    break;
                case "Melmedex.Simulation.Core.Addin:SimulationSolution":
                        // Set up the solution level creator
                        var solutionObject = DataTransferHelper.FindSolutionLevelDataObject(context, container);
                        var simulationSolutionCreator = new SimulationSolutionCreator();
                        creatorList.Add(simulationSolutionCreator);
                        transferDataMap.Add(solutionObject.transferDataMap);

                        // Solution containers also record on the creator whether node merge is
                        // present, which IssueNodeMergeWarningForACPPostIfNeeded reads after
                        // generation.
                        SetHasNodeMergePropertyIfACPPostIsConsumingData(context, container, simulationSolutionCreator);
                        break;
                case "Melmedex.Simulation.Core.Addin:SimulationResults":
                        // Set up the results level creator
                        var resultsObject = DataTransferHelper.FindResultsLevelDataObject(context, container);
                        var resultsCreator = new SimulationResultsCreator();
                        creatorList.Add(resultsCreator);
                        transferDataMap.Add(resultsObject.transferDataMap);
                        break;
                default:
                    // Any container type other than the four handled ones stops both generation
                    // and the output-type query with this exception.
                    throw new Exception("Exception encountered: type of container could not be determined.");
            }
            return creatorList;
        }

        /// <summary>
        /// Sets HasNodeMerge only when an ACP results container lies downstream, none of the
        /// model's containing systems is ACP, and the model's connection is running; otherwise the
        /// creator keeps its current value. The cast inside holds because only the solution case,
        /// which builds a SimulationSolutionCreator, calls this.
        /// </summary>
        private static void SetHasNodeMergePropertyIfACPPostIsConsumingData(IQueryContext context, DataContainerReference container, DataTransferCreator creator)
        {
            var acpResultsContainers = ProjectHierarchyHelpers.GetDownstreamContainerOfType(context, container, "ACP.Addin:ResultsContainer");
            if (acpResultsContainers.Count > 0)
            {
                DataSourceHelper helper = new DataSourceHelper(context);
                DataReference modelReference = helper.GetEntity(container, "MechanicalModel");
                // The component data of the model's container is fetched synchronously and passed
                // to AnyContainingSystemIsACP.
                var data = GetComponentsForContainerQuery.InvokeAndWait(context, modelReference.Container, false);
                if (!ModelCanUseTransferData.AnyContainingSystemIsACP(data))
                {
                    // get the DataTransferProvider of model
                    DataReference providerReference = helper.GetEntity(modelReference.Container, "SimulationConnection");
                    SimulationConnection modelProvider = Addin.GetSimulationConnectionObject(context, providerReference);
                    // the node merge state can only be queried from a running application
                    if (modelProvider.IsRunning())
                    {
                        ((SimulationSolutionCreator)creator).HasNodeMerge = modelProvider.MechanicalApplicationApi.HasNodeMergePresent();
                    }
                }
            }
        }

        /// <summary>
        /// Generates appropriate transfer data based on the system.
        /// </summary>
        internal static void GenerateTransferData(IFullContext context, DataContainerReference container)
        {
            List<Dictionary<string, TransferData>> transferDataMap;
            var transferDataCreatorList = GetDataTransferCreatorAndMap(context, container, out transferDataMap);
            // Zip pairs creators and maps by position and stops at the shorter list; here both
            // lists hold one entry.
            var transferDataCreatorAndMap = transferDataCreatorList.Zip(transferDataMap, Tuple.Create);
            foreach (var itemInList in transferDataCreatorAndMap)
            {
                GenerateTransferData(context, container, itemInList.Item1, itemInList.Item2);
                // Runs after generation for each pair; for a solution container it reads the
                // HasNodeMerge flag set while the creator was chosen.
                IssueNodeMergeWarningForACPPostIfNeeded(context, container, itemInList.Item1);
            }
        }

        private static void IssueNodeMergeWarningForACPPostIfNeeded(IFullContext context, DataContainerReference container, DataTransferCreator creator)
        {
            // The && short-circuits, so the cast to SimulationSolutionCreator runs only for
            // solution containers, whose creator GetDataTransferCreatorAndMap made of that type;
            // any other creator type reaching the cast would throw InvalidCastException.
            if(context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationSolution"
                && ((SimulationSolutionCreator)creator).HasNodeMerge)
            {
                ErrorHelper.PublishWarningMessage(Message.Format("Node Merge is present in the model. Results on merged nodes will not be available in ACP Post."), null, null, container);
            }
        }

        /// <summary>
        /// Works in two passes: first the named entries of the map, then the container's data
        /// transfer providers.
        /// </summary>
        private static void GenerateTransferData(IFullContext context, DataContainerReference container, DataTransferCreator creator, Dictionary<string, TransferData> transferDataMap)
        {
            DataReference obj;            
            foreach (KeyValuePair<string, TransferData> kvp in transferDataMap)
            {
                // Only stale entries are rebuilt; entries already marked up to date keep their
                // Data. An entry is marked up to date only after the creator returns a non-null
                // reference, so a null result leaves it stale and the exception stops the
                // remaining entries and the provider pass.
                if (!kvp.Value.UpToDate)
                {
                    obj = creator.CreateData(context, container, kvp.Value.Name);
                    if(obj == null)
                    {
                        throw new Exception("Exception encountered: transfer data could not be created.");
                    }
                    kvp.Value.Data = obj;
                    kvp.Value.UpToDate = true;
                }
            }

            // Second pass: every provider of the container with at least one data connection gets
            // fresh data from the creator for its TypeString, whatever its stored state, and is
            // then marked through the "UptoDate" property; providers without connections are left
            // untouched.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType((IQueryContext)context, container, "DataTransferProviderType");
             
            foreach (DataReference reference in itemList)
            {
                DataTransferProvider dataTransferProvider = context.Project.Bind<DataTransferProvider>(reference);                
                if (dataTransferProvider.DataConnections.Count != 0)
                {
                    DataReference currentTransferData = creator.CreateData(context, container, dataTransferProvider.TypeString);

                    DataModelHelper.SetProperty<DataReference>(context, reference, "TransferDataObject", currentTransferData);
                    DataModelHelper.SetProperty<bool>(context, reference, "UptoDate", true);
                }
            }
        }

        /// <summary>
        /// Gets the required output types required by the dependencies of the container.
        /// </summary>
        internal static Set<string> GetRequiredOutputTypes(IQueryContext context, DataContainerReference container)
        {
            // Collects, without duplicates, every type the container may be asked to produce: the
            // names of all map entries, stale or not, plus the TypeString of each connected
            // provider, matching the two passes of GenerateTransferData.
            Set<string> requiredOutputTypes = new Set<string>();

            List<Dictionary<string, TransferData>> transferDataMap;
            // Throws for container types outside the four handled ones, just as generation does.
            var creator = GetDataTransferCreatorAndMap(context, container, out transferDataMap);

            foreach (var currentMap in transferDataMap)
            {
                foreach (var kvp in currentMap)
                {
                    requiredOutputTypes.Add(kvp.Value.Name);
                }
            }

            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "DataTransferProviderType");
            foreach (DataReference reference in itemList)
            {
                DataTransferProvider dataTransferProvider = context.Project.Bind<DataTransferProvider>(reference);
                if (dataTransferProvider.DataConnections.Count != 0)
                {
                    requiredOutputTypes.Add(dataTransferProvider.TypeString);
                }
            }

            return requiredOutputTypes;
        }

        /// <summary>
        /// To check whether the DataTransferType should be copied into a CopiedExternalConnection object, for drag and drop.
        /// These copied CECs would act as an IExternalProvider to the mechanical model.
        /// </summary>
        internal static bool IsExternalConnectionWithImportedLoadInMechanical(string dataTransferType)
        {
            // Exact, case-sensitive match against a fixed list of load-style types; a null
            // argument throws NullReferenceException rather than returning false.
            if (dataTransferType.Equals("CFXSolution") ||
                   dataTransferType.Equals("IcePakResults") ||
                   dataTransferType.Equals("FluentSolution") ||
                   dataTransferType.Equals("MechanicalSolution") ||
                   dataTransferType.Equals("ExternalDataSetup") ||
                   dataTransferType.Equals("PrirezaHeatLossDataObject") ||
                   dataTransferType.Equals("PrirezaForceDataObject") ||
                   dataTransferType.Equals("PrirezaForceAndMomentDataObject") ||
                   dataTransferType.Equals("ExternalTraceDataSetup") ||
                   dataTransferType.Equals("ExternalMaterialFieldDataSetup") ||
                   dataTransferType.Equals("ExternalDataSetupForAqwa")
               )
                return true;
            else
                return false;
        }

        /// <summary>
        /// To check whether the DataTransferType should be copied into a CopiedExternalConnection object, for drag and drop with imported model.
        /// These copied CECs would act as an IExternalProvider to the mechanical model.
        /// </summary>
        internal static bool IsExternalConnectionWithImportedModelMechanical(string dataTransferType)
        {
            // Same exact-match test, against the list of model-style types used for drag and drop
            // with an imported model.
            if (  dataTransferType.Equals("ExternalModelOutputProvider") 
                  || dataTransferType.Equals("SimulationModelGeneratedMesh")
                  || dataTransferType.Equals("InputFile")
                  || dataTransferType.Equals("SolidSectionData") 
                  || dataTransferType.Equals("SimulationSolutionOutputProvider")
                  || dataTransferType.Equals("Modeler") 
                  || dataTransferType.Equals("AIMGeometryMeshOutputProvider")
                  || dataTransferType.Equals("AIMMechanicalPhysicsDefinitionOutputProvider")
                  || dataTransferType.Equals("MeshingAssemblyTransferType")
                )
                return true;
            else
                return false;
        }

        internal static bool IsComponentAssembledModel(IFullContext context, DataContainerReference modelReference)
        {
            // Each source key is tested as a transfer type; the model counts as
            // component-assembled when any key is in the imported-model list, and a container with
            // no sources yields false.
            var data = ProjectHierarchyHelpers.GetSourcesForContainer(context, modelReference);
            return data.Any(source => IsExternalConnectionWithImportedModelMechanical(source.Key));
        }

        internal static bool IsExternalConnectionWithImportedLoadInMechanicalToModel(string dataTransferType)
        {
            // Narrower than IsExternalConnectionWithImportedLoadInMechanical: only
            // "ExternalDataSetup", one of that method's types, qualifies.
            return dataTransferType.Equals("ExternalDataSetup");
        }

        #endregion
    }
}
