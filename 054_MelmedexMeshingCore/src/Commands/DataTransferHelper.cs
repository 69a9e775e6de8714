/*
 * Turns a meshing container's transfer data into project data that other systems can consume.
 * DataTransferHelper finds the generated-mesh data object and its transfer map for a container,
 * and converts that map to and from primitive dictionaries. Generation first sends each stale map
 * entry, then the type string of each connected DataTransferProvider, to
 * MeshDataCreator.CreateData. CreateData takes a mesh file from an imported-file reference, or has
 * the simulation connection's meshing API write one inside a batch-mode helper. It then finds or
 * creates a mesh data object, registers the file and attaches it. Two provider type strings skip
 * file registration and instead store assembly or mesh outputs on provider objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelvirenDataModel = Melmedex.Core.DataModel;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.ProjectSchematic;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.AssemblyMeshing;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Holds only static members and keeps no state, so callers pass the context and container into
    /// every call.
    /// </summary>
    internal class DataTransferHelper
    {
        /// <summary>
        /// Looks up data references of type "SimulationGeneratedMesh" in the container and returns
        /// the binding of the first one only.
        /// </summary>
        internal static GeneratedMeshDataObject FindGeneratedMeshDataObject(IFullContext context,
                                                                            DataContainerReference container)
        {
            var meshDataObjectRefs = context.GetDataReferencesByType(container, "SimulationGeneratedMesh");
            foreach ( var meshDataObjectRef in meshDataObjectRefs )
            {
                // The return sits inside the loop, so any later references are ignored; null comes
                // back when there are no references or when TryBind yields null.
                return context.TryBind<GeneratedMeshDataObject>(meshDataObjectRef);
            }
            return null;
        }

        /// <summary>
        /// Builds a new dictionary with the same keys, each value replaced by its TransferData's
        /// primitive form; ConvertToTransferDataMapFromPrimitives reverses it.
        /// </summary>
        internal static Dictionary<string, object> ConvertTransferDataMapToPrimitives( IProtectedContext context, 
                                                                    Dictionary<string, TransferData> transferDataMap )
        {
            var convertedDataMaps = new Dictionary<string, object>();
            foreach ( var dataPair in transferDataMap )
            {
                var dataMap = dataPair.Value.ConvertToDictionaryOfPrimitives( context );
                convertedDataMaps.Add( dataPair.Key, dataMap );
            }
            return convertedDataMaps;
        }

        /// <summary>
        /// Rebuilds TransferData entries from their primitive form and adds them to the caller's
        /// map; nothing is returned.
        /// </summary>
        internal static void ConvertToTransferDataMapFromPrimitives( IProtectedContext context,
                                                                     Dictionary<string, object> convertedDataMap,
                                                                     Dictionary<string, TransferData> transferDataMap )
        {
            foreach ( KeyValuePair<string, object> dataMap in convertedDataMap )
            {
                // Each entry is named after its key, so a map key "A" yields TransferData("A").
                var convertedData = new TransferData( dataMap.Key );
                try
                {
                    convertedData.ConvertFromDictionaryOfPrimitives( context, dataMap.Value );
                }
                catch ( PersistentDataNotFoundException exception )
                {
                    // Only a missing persistent object is caught and traced; any other exception
                    // stops the loop and leaves the entries added so far in transferDataMap.
                    AddinTracing.WriteLineIf( AddinTracing.ExceptionTracing.TraceExceptions, 
                        string.Format( "Exception encountered while resuming an object in the transfer data map: {0}", exception ));
                }
                // The entry is added even after a traced failure, and Dictionary.Add throws if
                // transferDataMap already has this key, so callers should pass a map without these
                // keys.
                transferDataMap.Add( dataMap.Key, convertedData );
            }
        }

        /// <summary>
        /// Chooses the creator and the transfer map from the container type string; only the
        /// simulation model container type is supported.
        /// </summary>
        internal static DataTransferCreator GetDataTransferCreatorAndMap( IFullContext context,
                                                                          DataContainerReference container,
                                                                          out Dictionary<string, TransferData> transferDataMap )
        {
            transferDataMap = null;
            DataTransferCreator creator = null;
            string containerType = context.Project.GetContainerType( container );
            switch ( containerType )
            {
                case "Melmedex.Meshing.Core.Addin:SimulationModel":
                    var generatedMeshDataObject = DataTransferHelper.FindGeneratedMeshDataObject( context, container );
                    creator = new MeshDataCreator();
                    // The out parameter is set to the mesh data object's own dictionary rather
                    // than a copy, so marking entries up to date later changes that object's map.
                    transferDataMap = generatedMeshDataObject.transferDataMap;
                    break;
                default:
                    // Any other container type throws here, and transferDataMap remains null.
                    throw new Exception( "Exception encountered: type of container could not be determined." );
            }
            return creator;
        }

        /// <summary>
        /// Public entry point: resolves the creator and map for the container, then runs the
        /// two-pass private overload.
        /// </summary>
        internal static void GenerateTransferData( IFullContext context, DataContainerReference container )
        {
            Dictionary<string, TransferData> transferDataMap;
            DataTransferCreator creator = GetDataTransferCreatorAndMap( context, container, out transferDataMap );
            GenerateTransferData( context, container, creator, transferDataMap );
        }

        /// <summary>
        /// Same first-match lookup as FindGeneratedMeshDataObject, but for the generated-mesh
        /// output provider type string.
        /// </summary>
        internal static MeshingGeneratedMeshOutputProvider FindGeneratedMeshOutputProvider( IFullContext context,
                                                                                            DataContainerReference container )
        {
            var outputProviderRefs = context.GetDataReferencesByType( container, MeshingGeneratedMeshOutputProviderEntityReader.TypeString );
            foreach ( var outputProviderRef in outputProviderRefs )
            {
                return context.TryBind<MeshingGeneratedMeshOutputProvider>( outputProviderRef );
            }
            return null;
        }

        /// <summary>
        /// Returns true only for the two imported-load setup type strings; dataTransferType must
        /// not be null, since Equals is called on it.
        /// </summary>
        internal static bool IsExternalConnectionWithImportedLoadInMechanical( string dataTransferType )
        {
            if ( dataTransferType.Equals( ImportedLoads.DataTypeExternalDataSetup ) ||
                 dataTransferType.Equals( ImportedLoads.DataTypeExternalDataTraceSetup ) )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// First pass builds data for stale map entries. Second pass builds data for every provider
        /// that has connections, whether or not anything changed.
        /// </summary>
        private static void GenerateTransferData( IFullContext context,
                                          DataContainerReference container,
                                          DataTransferCreator creator,
                                          Dictionary<string, TransferData> transferDataMap )
        {
            foreach (var dataPair in transferDataMap)
            {
                var transferData = dataPair.Value;
                // Entries already flagged UpToDate are skipped, so only stale ones call
                // CreateData.
                if (!transferData.UpToDate)
                {
                    var dataReference = creator.CreateData(context, container, transferData);
                    if (dataReference == null)
                    {
                        // A null reference aborts generation; entries handled earlier in this loop
                        // stay marked UpToDate.
                        throw new Exception("Exception encountered: transfer data could not be created.");
                    }
                    transferData.Data = dataReference;
                    transferData.UpToDate = true;
                }
            }

            // Providers are keyed by TypeString rather than by TransferData, which selects the
            // string overload of CreateData.
            var providerRefs = context.GetDataReferencesByType(container, DataTransferProviderType.ReferenceType);
            foreach ( var providerRef in providerRefs )
            {
                var provider = context.Project.Bind<DataTransferProvider>( providerRef );
                // Providers without data connections are left unchanged, and their
                // TransferDataObject property is not touched.
                if ( provider.DataConnections.Count != 0 )
                {
                    var dataRef = creator.CreateData( context, container, provider.TypeString );
                    context.SetProperty( providerRef, DataTransferProvider.PropertyKey_TransferDataObject, dataRef );
                }
            }
        }

        /// <summary>
        /// Collects the same output names that GenerateTransferData would produce: every map entry
        /// name, regardless of UpToDate, plus the type string of each connected provider.
        /// </summary>
        public static Set<string> GetRequiredOutputTypes( IFullContext context, DataContainerReference container )
        {
            var requiredOutputs = new Set<string>();
            Dictionary<string, TransferData> transferDataMap;
            // Only the out map is used; it also throws for unsupported container types, just as
            // generation does.
            GetDataTransferCreatorAndMap( context, container, out transferDataMap );
            foreach ( var dataPair in transferDataMap )
                requiredOutputs.Add( dataPair.Value.Name );

            var providerRefs = context.GetDataReferencesByType( container, DataTransferProviderType.ReferenceType );
            foreach ( var providerRef in providerRefs )
            {
                var provider = context.Project.Bind<DataTransferProvider>( providerRef );
                if ( provider.DataConnections.Count != 0 )
                    requiredOutputs.Add( provider.TypeString );
            }
            return requiredOutputs;
        }

        /// <summary>
        /// True only when the type equals the generated-mesh output provider type string; null
        /// input throws.
        /// </summary>
        internal static bool IsExternalConnectionWithImportedMesh( string dataTransferType )
        {
            return dataTransferType.Equals( MeshingGeneratedMeshOutputProviderEntityReader.TypeString );
        }

        /// <summary>
        /// True if any source of the model container has a key that is the generated-mesh output
        /// provider type; no sources give false.
        /// </summary>
        internal static bool IsComponentAssembledMesh( IFullContext context, DataContainerReference modelReference )
        {
            return ProjectHierarchyHelpers.GetSourcesForContainer( context, modelReference ).Any(
                source => DataTransferHelper.IsExternalConnectionWithImportedMesh( source.Key ) );
        }
    }

    /// <summary>
    /// The creator used for simulation model containers; each overload returns a reference to the
    /// data produced for one mesh type.
    /// </summary>
    internal class MeshDataCreator : DataTransferCreator
    {
        /// <summary>
        /// The transfer entry's name is the mesh type, so the map key chain runs Name to meshType.
        /// </summary>
        public override DataReference CreateData( IFullContext context,
                                                  DataContainerReference container,
                                                  TransferData transferData )
        {
            return CreateData( context, container, transferData.Name );
        }

        /// <summary>
        /// Finds the mesh file (imported or freshly written) and records the output as generated.
        /// It then picks or creates a data object whose name starts with meshType, swaps out an
        /// older transfer file in the same design point directory, and registers and attaches the
        /// new file.
        /// </summary>
        public override DataReference CreateData( IFullContext context,
                                                  DataContainerReference container,
                                                  string meshType )
        {
            string fileName = null;
            var sourceHelper = new DataSourceHelper( context );
            bool isImportedMesh = false;
            // The meshing mesh entity can carry an imported-file reference; when set, its location
            // becomes fileName and generation is skipped.
            var meshRef = sourceHelper.GetEntity( container, "MeshingMesh" );
            var refFile =
                context.GetProperty<DataReference>( meshRef, "ImportedMeshFile" );
            if (refFile != null)
            {
                fileName = context.GetProperty<string>(refFile, FileDataReference.PropertyKey_Location);
                // isImportedMesh stays true even if the location is empty, which later changes the
                // flags used to unregister the old file.
                isImportedMesh = true;
            }
            // Generation runs only when no usable imported file name was found.
            if ( string.IsNullOrEmpty( fileName ) )
            {
                var sim = sourceHelper.GetEntity( container, "MechanicalModel" );
                // The simulation connection is found through the mechanical model's container, not
                // the meshing container.
                var simRef = sourceHelper.GetEntity( sim.Container, SimulationConnectionEntityReader.TypeString );
                SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject( context, simRef );
                string exceptionMessage = null;
                // All meshing API calls below run while this helper is alive; it is disposed
                // before output is recorded or any file is registered.
                using ( var innerTrace = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(
                    context, container, true ) )
                {
                    if ( meshType == MeshTypes.CMDBMesh )
                    {
                        // For the CMDB type with an assembly mesh, an assembly mesh file is
                        // written instead. meshType is renamed, so the data object lookup and the
                        // file-type query below use the new string.
                        if ( simulationConnection.MeshingApplicationApi.GetAssemblyMesh() )
                        {
                            string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer( context, container );
                            string transferDataFolderPathMech = context.Project.FileManager.
                                GetActiveAddinDirectoryPath( systemID, "MECH" );
                            fileName = simulationConnection.MeshingApplicationApi.WriteMeshFile(
                                            transferDataFolderPathMech, MeshTypes.AssemblyFluentMesh, 0 );
                            meshType = "Imported FLUENT Mesh File Type";
                        }
                        else
                        {
                            // Without an assembly mesh, the CMDB file is saved through the process
                            // handler for the simulation connection reference.
                            fileName = ExternalProcessHandlers.SaveCMDBFile( context, simRef );
                        }
                    }
                    else if ( meshType == MeshTypes.CAERepresentation )
                    {
                        string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer( context, container );
                        string transferDataFolderPathMech = context.Project.FileManager.
                            GetActiveAddinDirectoryPath( systemID, "MECH" );
                        fileName = simulationConnection.MeshingApplicationApi.WriteMeshFile( 
                                   transferDataFolderPathMech, meshType, 0 );
                    }
                    else if ( meshType == "MeshingGeneratedMeshOutputProvider" )
                    {
                        // These two provider types return a provider reference from inside the
                        // using block, so they skip output recording and file registration.
                        return WriteModelGeneratedModelAssemblyFiles( context, container, sim, simulationConnection );
                    }
                    else if ( meshType == "GeneratedMeshOutputForAQWAModelProvider" )
                    {
                        return WriteModelGeneratedMeshFiles( context, container, sim, simulationConnection );
                    }
                    else
                    {
                        string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer( context, container );
                        string transferDataFolderPathMech = context.Project.FileManager.
                            GetActiveAddinDirectoryPath( systemID, "MECH" );
                        fileName = simulationConnection.MeshingApplicationApi.WriteMeshFile(
                                   transferDataFolderPathMech, meshType, 0 );
                    }
                    // The API's error text is read only while the helper is still open and only
                    // when no file name came back.
                    if ( string.IsNullOrEmpty( fileName ) )
                    {
                        exceptionMessage = simulationConnection.MeshingApplicationApi.GetMeshGenerationErrorString( meshType );
                    }
                }

                // Make sure that fileName is updated.
                if ( string.IsNullOrEmpty( fileName ) )
                {
                    // The API message is preferred; a generic message is used when it is empty.
                    if ( string.IsNullOrEmpty( exceptionMessage ) == false )
                    {
                        throw new InvalidOperationException( exceptionMessage );
                    }
                    else
                    {
                        throw new InvalidOperationException( Message.Format( "Unable to generate mesh." ) );
                    }
                }

                // Recording happens under the container write lock and only on the generation
                // path, not for imported files.
                using ( context.ContainerWriteLock( container ) )
                {
                    OutputsGeneratedManager.RecordOutputGenerated( container, meshType );
                }
            }

            // Search out the existing generated data object, if present from a previous run.
            var existingMeshRefs = context.GetDataReferencesByType( container, "MechanicalMeshFile" );
            DataReference dataRef = null;
            // ListOperations.Count is checked along with null, so an empty result leaves dataRef
            // null and a new object is created.
            if (existingMeshRefs != null && ListOperations.Count( existingMeshRefs ) != 0)
            {
                foreach ( var currentDataRef in existingMeshRefs )
                {
                    // There is no break, so if several names start with meshType the last one
                    // wins.
                    if (currentDataRef.Name.StartsWith(meshType))
                    {
                        dataRef = currentDataRef;
                    }
                }
            }

            // Create the generated data object.
            if ( dataRef == null )
            {
                // The data object container is fetched by the meshing magic key and cast with as,
                // and the new GeneralMesh is named after meshType.
                var dataObjectContainer = context.Project.GetContainerObject( container,
                                                                            MeshingStringConstants.szMagicKey ) as DataObjectContainer;
                var meshObject = SimDataModelHelper.CreateDataObject<GeneralMesh>( context, meshType, dataObjectContainer );
                dataRef = meshObject.GetDataReference();
            }
            // Every other type gets a suffix before the file-type query: a mesh type "X" looks up
            // "XFileType", while the renamed assembly type is used as it stands.
            if ( meshType != "Imported FLUENT Mesh File Type" )
            {
                    meshType += "FileType";
            }
            // A missing file type throws before any existing file is unregistered.
            var fileType = GetFileTypeQuery.InvokeAndWait( context, meshType );
            if ( fileType == null )
            {
                throw new InvalidOperationException( Message.Format( "Unable to get file type reference for {0} file type.", meshType ) );
            }
            // An old transfer file is dropped only if it exists on disk, differs from the new path
            // and sits in the same design point directory as the new file.
            var existingRef = context.GetProperty<DataReference>( dataRef, "TransferFile" );
            if (existingRef != null)
            {
                var existingFileName = context.GetProperty<string>(existingRef, FileDataReference.PropertyKey_Location);
                if (!string.IsNullOrEmpty(existingFileName) &&
                    File.Exists(existingFileName) &&
                    existingFileName != fileName &&
                    context.Project.FileManager.GetDesignPointDirectoryFromFile(existingFileName) ==
                    context.Project.FileManager.GetDesignPointDirectoryFromFile(fileName))
                {
                    // Imported meshes are unregistered with both flags false, generated ones with
                    // both true.
                    if (isImportedMesh)
                    {
                        UnregisterFileCommand.InvokeAndWait(context, existingRef, false, false);
                    }
                    else
                    {
                        UnregisterFileCommand.InvokeAndWait(context, existingRef, true, true);
                    }
                    // Clearing the property also happens only inside the condition; otherwise it
                    // is overwritten just below.
                    context.SetProperty(dataRef, "TransferFile", null);
                }
            }

            // The new file is always registered, associated with the container and stored as
            // TransferFile, even when the path did not change.
            existingRef = RegisterFileCommand.InvokeAndWait( context, fileName, null, fileType );
            AssociateFileWithContainerCommand.InvokeAndWait( context, existingRef, container );
            context.SetProperty( dataRef, "TransferFile", existingRef );
            return dataRef;
        }

        /// <summary>
        /// Saves the mechanical model database as an assembly input and stores it on the
        /// generated-mesh output provider, returning that provider's reference instead of a file
        /// reference.
        /// </summary>
        public static DataReference WriteModelGeneratedModelAssemblyFiles(IFullContext context, DataContainerReference container, DataReference modelRef, SimulationConnection connectionObject )
        {
            string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer( context, container );
            string transferDataFolderPathGlobal = context.Project.FileManager
                .GetActiveGlobalAddinDirectoryPath( "MECH" );
            // The folder is the global addin directory joined with systemID. For systemID "S" the
            // backups cover S\S.pmdb, S\S.acmo and S\S.pmdb.xml under that folder.
            string transferDataFolderPathMech = Path.Combine( transferDataFolderPathGlobal, systemID );
            string pmdbFilePath = Path.ChangeExtension( Path.Combine( transferDataFolderPathMech, systemID ), ".pmdb" );
            string acmoFilePath = Path.ChangeExtension( Path.Combine( transferDataFolderPathMech, systemID ), ".acmo" );
            string xmlFilePath = pmdbFilePath + ".xml";
            var backupMoveHelper = new BackupMoveHelper( context, container, null, null );
            // Existing files at these three paths are handed to the backup helper before the
            // database is prepared and saved.
            backupMoveHelper.BackupFiles( new System.Collections.Generic.List<string>() { pmdbFilePath, acmoFilePath, xmlFilePath } );
            var standardMeshFileType = "StandardMeshFileType";
            // Both file-type lookups throw if the type is not registered, which stops the method
            // before anything is saved.
            var standardMeshFileReference = GetFileTypeQuery.InvokeAndWait( context, standardMeshFileType );
            if ( standardMeshFileReference == null )
            {
                throw new InvalidOperationException( Message.Format( "Unable to get file type reference for {0} FileType", standardMeshFileType ) );
            }
            var geometryFileType = "GeometryFileType";
            var geometryFileReference = GetFileTypeQuery.InvokeAndWait( context, geometryFileType );
            if ( geometryFileReference == null )
            {
                throw new InvalidOperationException( Message.Format( "Unable to get file type reference for {0} FileType", geometryFileType ) );
            }

            // The provider is searched in the model's container, which can differ from the meshing
            // container passed in.
            var provider = DataTransferHelper.FindGeneratedMeshOutputProvider( context, modelRef.Container );
            // An empty system file is passed when the mechanical database reports changes;
            // otherwise the model's simulation file name is used.
            var systemFile = !connectionObject.MeshingApplicationApi.IsMechanicalDatabaseModified()
                                     ? Addin.GetSimFileName( context, modelRef, null )
                                     : String.Empty;
            var dummyAssembly = connectionObject.MeshingApplicationApi.PrepareDatabaseForModelAssembly(systemFile);
            var outputRef = new Output<DataReference>();
            // The save result comes through an Output holder; when it holds null, the model's
            // existing File property is used instead.
            Save.InvokeAndWait( context, modelRef.Container, String.Empty, dummyAssembly, outputRef );
            var savedDataRef = outputRef.Get();
            if ( savedDataRef == null )
            {
                savedDataRef = context.GetProperty<DataReference>( modelRef, ModelLevelDataObjectEntityProperties.File );
            }

            context.SetProperty( provider.GetDataReference(), "Mechdb", savedDataRef );
            // The provider receives both the saved database reference and a version number of 2.
            context.SetProperty( provider.GetDataReference(), "VersionNumber", 2 );

            return provider.GetDataReference();
        }

        /// <summary>
        /// Writes the pmdb and acmo files into the per-system addin directory, registers both and
        /// links them to the container. It then stores the two file references on the provider
        /// found in the model container.
        /// </summary>
        public static DataReference WriteModelGeneratedMeshFiles( IFullContext context, DataContainerReference container, DataReference modelRef, SimulationConnection connectionObject )
        {
            string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer( context, container );
            string transferDataFolderPathMech = context.Project.FileManager
                .GetActiveAddinDirectoryPath( systemID, "MECH" );
            // Both names derive from systemID through ChangeExtension, so "S" gives S.pmdb and
            // S.acmo in the same folder.
            string pmdbFilePath = Path.ChangeExtension( Path.Combine( transferDataFolderPathMech, systemID ), ".pmdb" );
            string acmoFilePath = Path.ChangeExtension( Path.Combine( transferDataFolderPathMech, systemID ), ".acmo" );
            // The meshing API writes both files before any file-type lookup, so a missing file
            // type throws after the files exist on disk.
            connectionObject.MeshingApplicationApi.GenerateModelAssemblyOutput( pmdbFilePath, acmoFilePath );

            var standardMeshFileType = "StandardMeshFileType";
            var standardMeshFileReference = GetFileTypeQuery.InvokeAndWait( context, standardMeshFileType );
            if ( standardMeshFileReference == null )
            {
                throw new InvalidOperationException( Message.Format( "Unable to get file type reference for {0} FileType", standardMeshFileType ) );
            }
            var geometryFileType = "GeometryFileType";
            var geometryFileReference = GetFileTypeQuery.InvokeAndWait( context, geometryFileType );
            if ( geometryFileReference == null )
            {
                throw new InvalidOperationException( Message.Format( "Unable to get file type reference for {0} FileType", geometryFileType ) );
            }
            // First throws InvalidOperationException when the model container has no reference of
            // this provider type.
            var provider = context.Project.TryBind<GeneratedMeshOutputForAQWAModelProvider>( context.GetDataReferencesByType( modelRef.Container, GeneratedMeshOutputForAQWAModelProvider.ReferenceType ).First() );
            // The pmdb file is registered under the geometry file type and the acmo file under the
            // standard mesh file type.
            var newPmdbFileRef = RegisterFileCommand.InvokeAndWait( context, pmdbFilePath, null, geometryFileReference );
            AssociateFileWithContainerCommand.InvokeAndWait( context, newPmdbFileRef, container );
            var newAcmoFileRef = RegisterFileCommand.InvokeAndWait( context, acmoFilePath, null, standardMeshFileReference );
            AssociateFileWithContainerCommand.InvokeAndWait( context, newAcmoFileRef, container );
            context.SetProperty( provider.GetDataReference(), GeneratedMeshOutputForAQWAModelProvider.PropertyKey_PMDBFile, newPmdbFileRef );
            context.SetProperty( provider.GetDataReference(), GeneratedMeshOutputForAQWAModelProvider.PropertyKey_ACMOFile, newAcmoFileRef );
            return provider.GetDataReference();
        }
    }
}
