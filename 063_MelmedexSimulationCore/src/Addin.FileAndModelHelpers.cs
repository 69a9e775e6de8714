using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure.Solving;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider;
using Melmedex.ProjectSchematic.Events;
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.SolverManager.ServerLib;

using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;

using Melmedex.Core.Locale;
using Message = Melmedex.Core.Locale.Message;
using Melmedex.Core;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// The Addin class for Melmedex.Simulation.Core
    /// </summary>
    public partial class Addin : Melmedex.Core.Addins.PersistableAddinBase
    {
        private static void UpdateFilesInGlobalToSkipSet( IQueryContext context,
            DataContainerReference modelContainer, Set<string> filesToSkipSet )
        {
            //We need to exclude files in the directories in the Geometry MECH directory or 
            //any files in the Contact Tool directory. We need to add all these to the filesToSkip list.
            string globalMECHFolder = context.Project.FileManager
              .GetGlobalAddinWorkDirectoryPath( "MECH" );
            // The system id names the per-system subfolder under the global MECH directory. That
            // subfolder holds the condensed geometry and contact tool folders.
            string geomDataRefSystemId = ProjectHierarchyHelpers.GetSystemIDForContainer(
              context, modelContainer );
            string globalMECHFolderForGeometry = Path.Combine( globalMECHFolder,
              geomDataRefSystemId );
            //exclude the condensed geometry and contact tool files
            AddFilesToSkipSet( filesToSkipSet, globalMECHFolderForGeometry,
              "Condensed Geometry" );
            AddFilesToSkipSet( filesToSkipSet, globalMECHFolderForGeometry, "Contact Tool" );
        }
        private static void AddFilesToSkipSet( Set<string> filesToSkipSet,
            string mechGlobalSysDir, string dirToSkip )
        {
            string condensedGeomDir = Path.Combine( mechGlobalSysDir, dirToSkip );
            if ( Directory.Exists( condensedGeomDir ) )
            {
                // Every file under the folder, in all subfolders, is added so that none of them is
                // transferred. A missing folder adds nothing.
                filesToSkipSet.AddMany( Directory.GetFiles( condensedGeomDir, "*.*",
                  SearchOption.AllDirectories ) );
            }
        }

        /// <summary>
        /// Returns the globally stored files that need to be retained after
        /// a design point update operation. These files must not be overwritten
        /// when a design point is updated.
        /// </summary>
        /// <param name="context">Command Context</param>
        /// <param name="designPointDirectoryName">Name of the directory relative to
        /// the project that files will be copied from (e.g. dp0)</param>
        /// <param name="forContainers">Data Containers to which the files are associated.</param>
        /// <returns>An IEnumerable (of strings) containing the file paths</returns>
        public override IEnumerable<string> GetGlobalFilesToRetain( IQueryContext context,
          string designPointDirectoryName, IEnumerable<DataContainerReference> forContainers )
        {
            List<string> filesToRetain = new List<string>();
            // A missing target design point name means there is nowhere to map the files to, so an
            // empty list is returned instead of an exception.
            if ( string.IsNullOrEmpty( designPointDirectoryName ) )
            {
                return filesToRetain;
            }
            string globalFilesFolder = context.Project.FileManager
              .GetGlobalAddinWorkDirectoryPath( "MECH" );
            string activeDPFolder = context.Project.FileManager.GetActiveDesignPointDirectoryPath();
            // With no active design point there is no folder name to locate in the MECH path, so
            // nothing can be retained.
            if ( string.IsNullOrEmpty( activeDPFolder ) )
            {
                return filesToRetain;
            }
            string dpString = Path.GetFileName( activeDPFolder );
            if ( string.IsNullOrEmpty( dpString ) )
            {
                return filesToRetain;
            }
            //get the component dir
            string pathRoot = Directory.GetDirectoryRoot( globalFilesFolder );
            string componentDir = globalFilesFolder;
            // Walks up from the MECH folder one parent at a time until it reaches the folder named
            // like the active design point. For example, from <proj>\dp0\global\MECH it stops at
            // <proj>\dp0. If the root is reached first, no files are retained.
            while ( Path.GetFileName( componentDir = Directory.GetParent( componentDir )
              .FullName ) != dpString )
            {
                if ( componentDir == pathRoot )
                {
                    return filesToRetain;
                }
            }
            // Swaps only the last path segment for the requested design point name. For example,
            // with dpString "dp0" and designPointDirectoryName "dp3", "<proj>\dp0" becomes
            // "<proj>\dp3".
            string newComponentDir = componentDir.Substring( 0, componentDir.Length
              - dpString.Length ) + designPointDirectoryName;
            // String.Replace swaps every occurrence of componentDir in the path, not only the
            // prefix.
            globalFilesFolder = globalFilesFolder.Replace( componentDir, newComponentDir );
            foreach ( DataContainerReference dataRef in forContainers )
            {
                // Only model containers own the .mechdb, .acmo and .engd files and the per-system
                // folder, so every other container type is skipped.
                if ( context.Project.GetContainerType( dataRef ) !=
                  "Melmedex.Simulation.Core.Addin:SimulationModel" )
                {
                    continue;
                }
                string systemIDForContainer = context.Project
                  .GetUniqueSystemDirectoryName( dataRef );
                // AddFile adds a path only if the file exists and is not already listed, so the
                // same system seen twice gives no duplicates.
                filesToRetain = AddFile( filesToRetain, globalFilesFolder, systemIDForContainer,
                  ".mechdb" );
                filesToRetain = AddFile( filesToRetain, globalFilesFolder, systemIDForContainer,
                  ".mechdb.acmo" );
                filesToRetain = AddFile( filesToRetain, globalFilesFolder, systemIDForContainer,
                  ".engd" );
                // The per-system folder under MECH holds the condensed geometry. All of its files,
                // including those in subfolders, are kept together with the database files.
                string condensedGeomDir = Path.Combine( globalFilesFolder, systemIDForContainer );
                //add condensed geometry for this system
                if ( Directory.Exists( condensedGeomDir ) )
                {
                    // Unlike AddFile, this adds files without a duplicate check, so the same
                    // system passed twice lists these files twice.
                    filesToRetain.AddRange( Directory.GetFiles( condensedGeomDir, "*.*",
                      SearchOption.AllDirectories ) );
                }
            }
            return filesToRetain;
        }


        /// <summary>
        /// Appends the file to the same list instance and returns it. Callers reassign the result,
        /// but the list is changed in place.
        /// </summary>
        private static List<string> AddFile( List<string> files, string globalAddinPath,
          string systemId, string extension )
        {
            string modelDBFilePath = Path.Combine( globalAddinPath, systemId + extension );
            if ( File.Exists( modelDBFilePath ) && !files.Contains( modelDBFilePath ) )
            {
                files.Add( modelDBFilePath );
            }
            return files;
        }

        /// <summary>
        /// Returns the files that need to be retained after a partial design point update operation. 
        /// These files (like the .mechdb files in this instance) must not be overwritten.
        /// </summary>
        /// <param name="context">Query Context</param>
        /// <param name="sourceRootDirectory">Directory relative to the project 
        /// that files will be copied to (e.g. dp1)</param>
        /// <returns>An IEnumerable (of strings) containing the file paths</returns>
        public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(
          IQueryContext context, string sourceRootDirectory )
        {
            //return the paths to the .mechdb.
            List<string> filesToRetain = new List<string>();
            // Directory.GetFiles throws if sourceRootDirectory does not exist, so the caller has
            // to pass an existing folder.
            filesToRetain.AddRange( Directory.GetFiles( sourceRootDirectory, "*.mechdb",
              SearchOption.AllDirectories ) );
            // "*.mechdb" on its own does not match files ending in ".mechdb.acmo", so the
            // companion files need this second search.
            filesToRetain.AddRange( Directory.GetFiles( sourceRootDirectory, "*.mechdb.acmo",
              SearchOption.AllDirectories ) );
            return filesToRetain;
        }

        /// <summary>
        /// Returns the files that need to be retained after a partial design point update operation
        /// associated with the specified data containers. These files (like the .mechdb files 
        /// in this instance) must not be overwritten.
        /// </summary>
        /// <param name="context">Query Context</param>
        /// <param name="designPointDirectoryName">Directory relative to the project 
        /// that files will be copied to (e.g. dp1)</param>
        /// <param name="forContainers">IEnumerable of DataContainerReference instances.
        /// This is deemed to be the set of containers that files are to be identified for.</param>
        /// <returns>An IEnumerable (of strings) containing the file paths</returns>
        public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(
          IQueryContext context, string designPointDirectoryName,
          IEnumerable<DataContainerReference> forContainers )
        {
            string globalFilesFolder = context.Project.FileManager
              .GetDesignPointDirectoryPath( designPointDirectoryName, false );
            //global item so container(s) pass down only used for filtering which we do not
            //do for this option
            if ( forContainers == null )
            {
                // A null container list means no filtering, so every .mechdb under the design
                // point folder is retained.
                return GetFilesToRetainAfterPartialDesignPointUpdate( context, globalFilesFolder );
            }
            //return the paths to the .mechdb for the containers passed in only
            List<string> filesToRetain = new List<string>();
            foreach ( DataContainerReference dataRef in forContainers )
            {
                // Any of the four simulation container types points to the same system's .mechdb,
                // so several containers from one system resolve to one file.
                switch ( dataRef.Type )
                {
                    case "Melmedex.Simulation.Core.Addin:SimulationSolution":
                    case "Melmedex.Simulation.Core.Addin:SimulationModel":
                    case "Melmedex.Simulation.Core.Addin:SimulationResults":
                    case "Melmedex.Simulation.Core.Addin:SimulationSetup":
                        //find the .mechdb files
                        string systemIDForContainer = context.Project
                          .GetUniqueSystemDirectoryName( dataRef );
                        // Searches subfolders for an exact file name. The Contains check stops the
                        // same file from being added again when several containers share a system.
                        foreach ( string file in Directory.GetFiles( globalFilesFolder,
                          systemIDForContainer + ".mechdb", SearchOption.AllDirectories ) )
                        {
                            if ( !filesToRetain.Contains( file ) )
                            {
                                filesToRetain.Add( file );
                            }
                        }
                        break;

                    default:
                        //no files live here
                        break;
                }
            }
            return filesToRetain;
        }
        /// <summary>
        /// Recurses through the source tree. A folder in addinWorkingDirectories is skipped as a
        /// whole, including all its files, and any other folder is searched for such folders
        /// further down.
        /// </summary>
        private void ProcessDirectory( string sourceRootDirectory, List<string> filesToSkip,
          List<string> addinWorkingDirectories )
        {
            DirectoryInfo sourceRootDirectoryInfo = new DirectoryInfo( sourceRootDirectory );
            // First, process all the directories in the source root directory directory
            foreach ( DirectoryInfo childDirectory in sourceRootDirectoryInfo.GetDirectories() )
            {
                //It is an addin directory whose contents needs to be left alone. Scan all its
                //files and add them to the list of files to skipTransfer.
                if ( addinWorkingDirectories.Contains( childDirectory.FullName ) )
                {
                    DirectoryInfo addinWorkingDirectoryInfo = new DirectoryInfo(
                      childDirectory.FullName );
                    filesToSkip.AddRange( GetAllFileNamesInDirectory(
                      addinWorkingDirectoryInfo, true ) );
                }
                else //It is not an addin directory; so look for addin directories inside it
                {
                    ProcessDirectory( childDirectory.FullName, filesToSkip, addinWorkingDirectories );
                }
            }
        }
        /// <summary>
        /// With bRecurse set, returns the full paths of the files in this folder and in every
        /// subfolder, depth first.
        /// </summary>
        private IEnumerable<string> GetAllFileNamesInDirectory( DirectoryInfo di,
          bool bRecurse )
        {
            List<string> retList = new List<string>();

            //Find files in this directory
            foreach ( FileInfo aFile in di.GetFiles() )
            {
                retList.Add( aFile.FullName );
            }

            //if we need to recurse, find files in subdirectories
            if ( bRecurse )
            {
                foreach ( DirectoryInfo subdi in di.GetDirectories() )
                {
                    retList.AddRange( GetAllFileNamesInDirectory( subdi, true ) );
                }
            }

            return retList;
        }
        /// <summary>
        /// Returns the model hash for a given model Entity
        /// <param name="context">Query Context.</param>
        /// <param name="modelDataRef">DataReference for the model data</param>
        /// </summary>
        public static string GetModelHash( IProtectedContext context, DataReference modelDataRef )
        {
            return DataModelHelper.GetProperty<string>( context, modelDataRef, "ModelHash" );
        }
        /// <summary>
        /// Returns the model hash for from the model container.
        /// </summary>
        /// <param name="context">Query Context.</param>
        /// <param name="modelContainer">Container of the model data</param>
        /// <returns></returns>
        public static string GetModelHash( IProtectedContext context, DataContainerReference modelContainer )
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper( context );
            DataReference modelDataRef = dataSourceHelper.GetEntity( modelContainer, "MechanicalModel" );
            if ( modelDataRef != null )
            {
                return DataModelHelper.GetProperty<string>( context, modelDataRef, "ModelHash" );
            }
            // An empty string means no MechanicalModel entity was found. The overload that takes a
            // system returns null in the same case instead.
            return string.Empty;
        }
        /// <summary>
        /// Get model hash from given system data rference
        /// </summary>
        /// <param name="context">Query context.</param>
        /// <param name="system">Data reference of the system.</param>
        /// <returns></returns>
        public static string GetModelHashFromDataRef( IFullContext context, DataReference system )
        {
            DataReference modelDataRef = ProjectHierarchyHelpers.GetSimulationDataReference( "MechanicalModel", context, system );
            if ( modelDataRef != null )
            {
                return DataModelHelper.GetProperty<string>( context, modelDataRef, "ModelHash" );
            }
            // Returns null when no MechanicalModel exists, not string.Empty as the overload that
            // takes a container does.
            return null;
        }
        /// <summary>
        /// Sets the result ID in the solution entity and register in Adbfile
        /// <param name="context">Command Context.</param>
        /// <param name="setupRef">the current setup data reference.</param>
        /// <param name="resultId">ID to set.</param>
        /// <param name="connectionObject">connection object to register in adbfile.</param>
        /// </summary>
        internal static void SetResultId( IFullContext context, DataReference setupRef, int resultId, SimulationConnection connectionObject )
        {
            DataContainerReference solutionContainer = null;
            // find the solver container
            DataReference system = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference( context, setupRef.Container );
            if ( system != null )
            {
                // The ResultId is kept on the solution entity of the same system as the setup. If
                // no system or solution container is found, nothing is stored or registered.
                solutionContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType(
                    "Melmedex.Simulation.Core.Addin:SimulationSolution", context, system );
            }
            if ( solutionContainer != null )
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper( context );
                DataReference solutionDataRef = dataSourceHelper.GetEntity( solutionContainer,
                    dataSourceHelper.GetSimulationSolutionEntityType( solutionContainer ) );
                DataModelHelper.SetProperty<int>( context, solutionDataRef, "ResultId", resultId );
                // Register in ADB.
                connectionObject.CellRegisterDSId( resultId, WB2CellType.SolverCell, solutionDataRef );
            }
        }
        /// <summary>
        /// Returns true if there is external data which has been changed in upstream Datacontainers
        ///  and not consumed in the given container.
        ///<param name="context">Query context.</param>
        /// <param name="container">Container to be checked for consumption of external data.</param>
        /// </summary>
        public static bool UnconsumedUpstreamExternalDataExists( IProtectedContext context, DataContainerReference container )
        {
            SourceContainerDictionary modifiedUpstreamContainers = ProjectSchematicHelper.GetModifiedUpstreamContainers( context, container );
            // Upstream connections are only checked when some upstream container has changed. The
            // imported-load check below runs either way.
            if ( modifiedUpstreamContainers.Count > 0 )
            {
                // if Model container has external data, refesh should work on all Mechanical systems.
                if ( context.Project.GetContainerType( container ) == "Melmedex.Simulation.Core.Addin:SimulationModel" )
                {
                    return true;
                }

                DataSourceHelper datasourceHelper = new DataSourceHelper( context );
                if ( datasourceHelper.CheckExternalSources( container, modifiedUpstreamContainers ) )
                {
                    IEnumerable<DataReference> containerConnections = ProjectSchematicHelper.GetDataReferencesByType( context, container, "ContainerConnections" );
                    // get the data connections for the given container.
                    if ( containerConnections != null )
                    {
                        foreach ( DataReference r in containerConnections )
                        {
                            // TryBind may return null, and c is used on the next line without a
                            // check.
                            ContainerConnections c = DataModelHelper.TryBind<ContainerConnections>( context, r );
                            IEnumerable<Connection> dataConnections = c.BuildConnectionSet();
                            // Evaluate if there is any external data where the source uses an upstream geometry which was
                            // changed and should be reflected in the current container.
                            foreach ( Connection conn in dataConnections )
                            {
                                // Only a connection whose data type is external and also a key
                                // among the modified upstream containers counts as unconsumed
                                // data.
                                if ( datasourceHelper.IsExternal( conn.dataType ) &&
                                    modifiedUpstreamContainers.ContainsKey( conn.dataType ) )
                                {
                                    // Someone upstream had external data source rooted in us.
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            // Load imported is also a kind of external that does not create connection nodes.
            // First, get the cell reference,
            DataReference cellRef = ProjectHierarchyHelpers.GetCellReference( context, container, null );
            if ( cellRef != null )
            {
                // then get the attributes of the cell.
                Dictionary<string, List<string>> attributes =
                    DataModelHelper.GetProperty<Dictionary<string, List<string>>>( context, cellRef, "Attributes" );
                if ( attributes != null && attributes.ContainsKey( "DeleteImportedLoad" ) )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Get the path of the latest geometry file from DesignModeler for given geom container.
        /// </summary>
        /// <param name="context">Query context.</param>
        /// <param name="geomContainer">Geometry container.</param>
        /// <param name="strPlugInName">updated with name of plugin that provided the job</param>
        /// <returns></returns>
        public static string GetLatestGeometryFromDesignModeler( IProtectedContext context, DataContainerReference geomContainer, out string strPlugInName )
        {
            // A null container sets the out parameter to null and returns null without calling the
            // command.
            if ( geomContainer == null )
            {
                strPlugInName = null;
                return null;
            }

            // Go get geometry file path from current DM.
            Output<string> geometryPath = new Output<string>();
            Output<string> geometryPlugInName = new Output<string>();

            ArgumentDictionary argumentDictionary = new ArgumentDictionary();
            argumentDictionary.Add( "Container", geomContainer );
            argumentDictionary.Add( "GeometryFilePath", geometryPath );
            argumentDictionary.Add( "GeometryPlugInName", geometryPlugInName );
            // The command fills the Output holders, and Wait blocks until it finishes, so they are
            // not read before the command has run.
            CommandAsyncResult result = context.InvokeAsync( "DesignModeler.GetGeometryFile", argumentDictionary );
            result.Wait();

            strPlugInName = geometryPlugInName.Get();
            return geometryPath.Get();
        }
        /// <summary>
        /// returns the path to the directory containing the assembled model
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="currentSystemId">System Id.</param>
        /// <returns></returns>
        internal static string GetAssembledModelDirForSystemId( IFullContext context, string currentSystemId )
        {
            // Uses the active global MECH folder. For example, a system id "SYS" gives
            // <MECH>\SYS\AssembledModel.
            string masterWorkingFolder = context.Project.FileManager.GetActiveGlobalAddinDirectoryPath( "MECH" );
            string mechFolder = Path.Combine( masterWorkingFolder, currentSystemId );
            string assembledModelFolder = Path.Combine( mechFolder, "AssembledModel" );
            return assembledModelFolder;
        }
        /// <summary>
        /// Returns the name of the model file based on the context.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="modelRef">Data reference of the model.</param>
        /// <param name="systemId">System Id of the containing system.</param>
        /// <returns></returns>
        internal static string GenerateSimFileName( IFullContext context, DataReference modelRef, string systemId )
        {            
            string extension = null;
            string modelFileName = null;
            {
                extension = ".mechdb";
                modelFileName = GetUniqueFileName( context, modelRef.Container, systemId, extension );
            }
            return modelFileName;
        }
        /// <summary>
        /// Prefers the Location stored on the model's File entity and only builds a name when there
        /// is no location.
        /// </summary>
        internal static string GetSimFileName( IFullContext context, DataReference modelRef, string systemId )
        {
            string modelFileName = "";
            DataReference modelFile = DataModelHelper.GetProperty<DataReference>( context, modelRef, "File" );
            if ( modelFile != null )
            {
                modelFileName = DataModelHelper.GetProperty<string>( context, modelFile, "Location" );
            }
            if ( string.IsNullOrEmpty( modelFileName ) )
            {
                modelFileName = GenerateSimFileName( context, modelRef, systemId );
            }
            return modelFileName;
        }

        /// <summary>
        /// modelRef may be null, in which case the name is built from the container. For example,
        /// with no stored location and system "SYS" the result is &lt;MECH&gt;\SYS.engd.
        /// </summary>
        internal static string GetResourcesFileName( IFullContext context, DataReference modelRef, DataContainerReference modelContainer, string systemId )
        {
            string modelFileName = "";
            DataReference modelFile = null;
            if ( modelRef != null )
            {
                modelFile = DataModelHelper.GetProperty<DataReference>( context, modelRef, "File" );
                if ( modelFile != null )
                {
                    modelFileName = DataModelHelper.GetProperty<string>( context, modelFile, "Location" );
                }
            }

            string resourceFile = "";
            if ( string.IsNullOrEmpty( modelFileName ) )
            {
                string extension = ".engd";
                resourceFile = GetUniqueFileName( context, modelContainer, systemId, extension );
            }
            else
            {
                // use the model .mechdb to determine the geom directory.
                string modelDirectory = Path.GetDirectoryName( modelFileName );
                resourceFile = modelDirectory + Path.DirectorySeparatorChar +
                    Path.GetFileNameWithoutExtension( modelFileName ) + ".engd";
            }
            return resourceFile;
        }
        /// <summary>
        /// Get a unique file name for a simulation model container.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="modelContainer">Model container.</param>
        /// <param name="systemId">System Id of contianer</param>
        /// <param name="extension">file extension</param>
        /// <returns>A unique file name.</returns>
        internal static string GetUniqueFileName( IFullContext context, DataContainerReference modelContainer, string systemId, string extension )
        {
            string geomDataRefSystemID = systemId;
            // The system id is looked up from the container only when none is given. If the lookup
            // returns null, the given id is used again, which may still be null or empty.
            if ( string.IsNullOrEmpty( systemId ) )
            {
                geomDataRefSystemID = ProjectHierarchyHelpers.GetSystemIDForContainer( context, modelContainer );
            }
            if ( geomDataRefSystemID == null )
            {
                geomDataRefSystemID = systemId;
            }
            // Get MECH global folder path
            string globalMECHFolderPath = context.Project.FileManager
              .GetGlobalAddinWorkDirectoryPath( "MECH" );
            // The name is joined to the global MECH folder for the whole project, so the result
            // does not depend on the active design point path.
            string modelFileName = globalMECHFolderPath + Path.DirectorySeparatorChar + geomDataRefSystemID + extension;
            
            return modelFileName;
        }
        /// <summary>
        /// Create the data container of the specified type
        /// </summary>
        /// <param name="typeToCreate">Data container type to create</param>
        /// <returns></returns>
        public static DataObjectContainer CreateDataContainer( string typeToCreate )
        {

            // Only these five simulation container types are accepted. Any other type throws
            // InvalidOperationException.
            if ( typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationModel"
                || typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationSolution"
                || typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationSetup"
                || typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationResults"
                || typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel" )
            {
                DataObjectContainer simulationContainer = new DataObjectContainer( typeToCreate );

                // Entity types are loaded from the assembly of a type matching the container.
                // SimulationEnhancedModel gets no extra types.
                if ( typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationSetup" )
                {
                    simulationContainer.AddEntityTypesFromAssembly( Assembly.GetAssembly( typeof( SystemCouplingSetupDataTransferProvider ) ) );
                }
                else if ( typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationModel" )
                {
                    simulationContainer.AddEntityTypesFromAssembly( Assembly.GetAssembly( typeof( OutputsGeneratedManager ) ) );
                }
                else if ( typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationSolution" )
                {
                    simulationContainer.AddEntityTypesFromAssembly( Assembly.GetAssembly( typeof( ExpertProperties ) ) );
                }
                else if ( typeToCreate == "Melmedex.Simulation.Core.Addin:SimulationResults" )
                {
                    simulationContainer.AddEntityTypesFromAssembly( Assembly.GetAssembly( typeof( ExternalModelOutputProvider ) ) );
                }

                return simulationContainer;
            }

            throw new InvalidOperationException( Message.Format( "Unknown Type {0}", typeToCreate ) );
        }
        /// <summary>
        /// returns whether a design point update operation is 
        /// taking place for the associated container
        /// </summary>
        /// <param name="context">Query Context.</param>
        /// <param name="container">DataContainerReference instance.</param>
        /// <returns>Returns a boolean indicating whether a design point update operation is in progress.</returns>
        internal static bool IsRunningDesignPointUpdate( IQueryContext context, DataContainerReference container )
        {
            DataContainerReference simulationModelContainer = null;
            //get the Simulation Model Container
            if ( context.Project.GetContainerType( container ) == "Melmedex.Simulation.Core.Addin:SimulationModel" )
            {
                simulationModelContainer = container;
            }
            else
            {
                DataReference system = ProjectHierarchyHelpers.GetSystemForContainer( context, container );
                if ( system != null )
                {
                    simulationModelContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType(
                        "Melmedex.Simulation.Core.Addin:SimulationModel", context, system );
                }
            }
            if ( simulationModelContainer != null )
            {
                DataReference connectionDataRef = ListOperations.TryFirst( ProjectSchematicHelper.GetDataReferencesByType( context,
                    simulationModelContainer, "SimulationConnection" ) );
                if ( connectionDataRef != null )
                {
                    // The design point update flag is read from the SimulationConnection of the
                    // model. With no connection, the result is false.
                    SimulationConnection connectionObject = GetSimulationConnectionObject( context, connectionDataRef );
                    return connectionObject.IsInDesignPointUpdate;
                }
            }
            return false;
        }

        /// <summary>
        /// returns whether the MechanicalModel in a system has valid geometry associated with it,
        /// i.e. a MechanicalModel exists and its ModelId is not -1. If the model container
        /// cannot be found, no valid geometry is reported.
        /// </summary>
        /// <param name="context">Command Context.</param>
        /// <param name="containerRef">Data Container of the containing system.</param>
        internal static bool HasValidGeometry( IFullContext context, DataContainerReference containerRef )
        {
            DataContainerReference modelContainer = null;
            if ( context.Project.GetContainerType( containerRef ) == "Melmedex.Simulation.Core.Addin:SimulationModel" )
            {
                modelContainer = containerRef;
            }
            else
            {
                // If the upstream model container cannot be found, the exception is treated as
                // having no valid geometry.
                try
                {
                    DataSourceHelper dataSourceHelper = new DataSourceHelper( context );
                    modelContainer = dataSourceHelper.GetSourceContainer( containerRef,
                                "Melmedex.Simulation.Core.Addin:SimulationModel", false );
                }
                catch ( Exception )
                {
                    return false;
                }
            }

            // Get MechanicalModel for the current system.
            IEnumerable<DataReference> dataRefs = ProjectSchematicHelper.GetDataReferencesByType( context, modelContainer,
                "MechanicalModel" );

            // Get the model reference for the current system.
            DataReference modelRef = ListOperations.TryFirst( dataRefs );

            if ( modelRef == null )
            {
                return false;
            }
            int modelId = DataModelHelper.GetProperty<int>( context, modelRef, "ModelId" );
            // A ModelId of -1 means no geometry is loaded, even though the MechanicalModel entity
            // exists.
            if ( modelId == -1 )
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// returns whether geometry is attached to the MechanicalModel in a system.
        /// </summary>
        /// <param name="context">Query Context.</param>
        /// <param name="system">Data reference of the system.</param>
        /// <returns></returns>
        internal static bool IsGeometryAttached( IQueryContext context, DataReference system )
        {
            DataReference modelRef =
                ProjectHierarchyHelpers.GetSimulationDataReference( "MechanicalModel", context, system );
            // This checks PrototypeId, not ModelId, so it can differ from HasValidGeometry.
            return ( ( modelRef != null ) &&
                 ( DataModelHelper.GetProperty<int>( context, modelRef, "PrototypeId" ) != -1 ) );
        }

        /// <summary>
        /// Event handler used to update the system captions for a Mech system
        /// </summary>
        /// <param name="context">Query Context</param>
        /// <param name="eventInfo">Event Information</param>
        public static void UpdateSystemCaption( IProtectedContext context, IEvent eventInfo )
        {
            // Leaves quietly on a null context or on any event that is not a StandardDataEvent.
            if ( context == null )
            {
                return;
            }
            //get the standard data event
            StandardDataEvent standardDataEvent = eventInfo as StandardDataEvent;
            if ( standardDataEvent == null )
            {
                return;
            }

            DataReference entity = standardDataEvent.GetData( "Entity" ) as DataReference;

            DataContainerReference geometryContainer = null;
            DataContainerReference mechContainerRef = null;
            DataContainerReference simContainerRef = null;

            List<DataReference> components = DataModelHelper.GetProperty<List<DataReference>>( context, entity,
                "Components" );

            if ( components == null )
            {
                return;
            }
            // If there are several setup or model components, the last one of each type wins, and
            // only those two containers get their captions updated.
            foreach ( DataReference component in components )
            {
                geometryContainer = DataModelHelper.GetProperty<DataContainerReference>( context, component,
                    "DataContainer" );
                if ( context.Project.GetContainerType( geometryContainer ) ==
                    "Melmedex.Simulation.Core.Addin:SimulationSetup" )
                {
                    simContainerRef = geometryContainer;
                }
                else if ( context.Project.GetContainerType( geometryContainer )
                    == "Melmedex.Simulation.Core.Addin:SimulationModel" )
                {
                    mechContainerRef = geometryContainer;
                }
            }

            if ( mechContainerRef != null )
            {
                CellUIDisplayHelper.UpdateSystemCaptionInModel( context, mechContainerRef );
            }

            if ( simContainerRef != null )
            {
                CellUIDisplayHelper.UpdateSystemCaptionInEnvironment( context, simContainerRef );
            }
        }

        /// <summary>
        /// Return the Data object of specified type from the Data Object container .
        /// </summary>
        /// <typeparam name="ObjectType">Type of object to find.</typeparam>
        /// <param name="container">DataObjectContainer to search </param>
        /// <returns>Data Object of specified type</returns>
        public static ObjectType GetDataObject<ObjectType>( DataObjectContainer container )
            where ObjectType : DataObject
        {
            // Returns the first object of the type in the order of the container, or null when
            // none matches.
            foreach ( DataObject dataObject in container.GetAllDataObjects() )
            {
                if ( dataObject is ObjectType )
                {
                    return dataObject as ObjectType;
                }
            }
            return default( ObjectType );
        }

        /// <summary>
        /// Return the Data object of specified type from the Data Object container .
        /// </summary>
        /// <typeparam name="ObjectType">Type of object to find.</typeparam>
        /// <param name="container">DataObjectContainer to search </param>
        /// <param name="strName">DataObject to look for.</param>
        /// <returns>Data Object of specified type</returns>
        public static ObjectType GetDataObject<ObjectType>( DataObjectContainer container, string strName )
            where ObjectType : DataObject
        {
            foreach ( DataObject dataObject in container.GetAllDataObjects() )
            {
                // Needs both the type and an exact, case-sensitive Name match.
                if ( dataObject is ObjectType && dataObject.Name == strName )
                {
                    return dataObject as ObjectType;
                }
            }
            return default( ObjectType );
        }
        /// <summary>
        ///  Returns the EnvironmentID for a Mech system and returns -1 if its an untied system.
        /// </summary>
        /// <param name="context">Command Context.</param>
        /// <param name="UpstreamContainerMap"> Upstreaam container map.</param>
        /// <param name="bFromSource">whether the upstream container map is source or target.</param>
        /// <returns></returns>
        internal static int GetEnvironmentId( IFullContext context, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool bFromSource )
        {

            // Only the key side or only the value side of each pair is checked, depending on
            // bFromSource. The first setup container found decides the result.
            foreach ( KeyValuePair<DataContainerReference, DataContainerReference> pair in UpstreamContainerMap )
            {
                DataContainerReference comp = null;
                if ( bFromSource )
                {
                    comp = pair.Key;
                }
                else
                {
                    comp = pair.Value;
                }

                if ( context.Project.GetContainerType( comp ) == "Melmedex.Simulation.Core.Addin:SimulationSetup" )
                {
                    return GetEnvironmentId( (IQueryContext)context, comp );
                }
            }

            // -1 means no setup container was found in the map.
            return -1;
        }
        /// <summary>
        /// Returns the EnvironmentID for a Mech system and returns -1 if its an untied system.
        /// </summary>
        /// <param name="context">Query Context.</param>
        /// <param name="containerRef">Data container of the containing system.</param>
        /// <returns></returns>
        internal static int GetEnvironmentId( IQueryContext context, DataContainerReference containerRef )
        {
            //Default value when retrieving value is unsuccessful.
            int retVal = -1;

            //Get the system for the given container
            DataReference system = ListOperations.TryFirst( Queries.GetSystemTypeInvoker.InvokeAndWait( context, containerRef ) );

            //Get the setup type which is something like SimulationSetup
            string setupType = DataModelHelper.GetProperty<string>( context, system, "SetupEntityType" );

            //Get the setup entity
            IEnumerable<DataReference> setupDataRefs = ProjectSchematicHelper.GetDataReferencesByType( context, containerRef, setupType );

            //Get the environment Id from the setup entity
            if ( setupDataRefs != null )
            {
                // Only the first setup entity is read. With none found, the result stays -1.
                if ( !ListOperations.IsEmpty( setupDataRefs ) )
                {
                    DataReference setupDataRef = ListOperations.First( setupDataRefs );
                    if ( setupDataRef != null )
                    {
                        retVal = DataModelHelper.GetProperty<int>( context, setupDataRef, "EnvironmentId" );
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Initializes SystemType from SystemHandler by System Types case-sensitive.
        /// </summary>
        /// <param name="AllSystemProperties">containing System Types</param>
        /// <returns></returns>
        internal static SystemClass GetSystemType2( Dictionary<string, List<string>> AllSystemProperties )
        {
            SystemClass systemClass = null;
            List<string> systemNamesList = null;
            // The first SystemName entry is looked up in the system handler first. If the name is
            // missing or unknown, the template properties are used instead.
            AllSystemProperties.TryGetValue( "SystemName", out systemNamesList );

            if ( systemNamesList != null )
            {
                if ( systemNamesList.Count > 0 )
                {
                    systemClass = StaticHelper._systemHandler.GetSystem( systemNamesList[0] );
                }
            }


            if ( systemClass == null )
            {
                systemClass = TemplatePropertyRetriever.GetSystemType( AllSystemProperties );
            }


            return systemClass;
        }

        /// <summary>
        /// Initializes SystemType object.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="systemClass">to initialize.</param>
        /// <param name="delimitedSystemTypeCominbation">SystemTypeCombination.</param>
        /// <param name="systemTypeObject">Initialized SystemType Object</param>
        /// <param name="name">Name of the system.</param>
        /// <param name="systemID">System Id of the system.</param>
        internal static void InitSystemTypeObject( IFullContext context, SystemClass systemClass, string delimitedSystemTypeCominbation, SystemTypeObject systemTypeObject, string name, string systemID )
        {
            // Initialize system type objects.
            string SystemTypeCombination = TemplatePropertyRetriever.GetSystemTypeCombination( systemClass );

            systemTypeObject.AnalysisType = systemClass.Property( "AnalysisType" );
            systemTypeObject.PhysicsType = systemClass.Property( "PhysicsType" );
            systemTypeObject.SolverType = systemClass.Property( "SolverType" );


            // Display strings are only used when all three are set. If any one is empty, all three
            // fall back to the raw property values, so the labels stay consistent.
            if ( ( String.IsNullOrEmpty( systemClass.Property( "PhysicsTypeDisplayString" ) )
                || ( String.IsNullOrEmpty( systemClass.Property( "AnalysisTypeDisplayString" ) ) )
                || ( String.IsNullOrEmpty( systemClass.Property( "SolverTypeDisplayString" ) ) ) ) )
            {
                systemTypeObject.AnalysisTypeDisplayString = systemClass.Property( "AnalysisType" );
                systemTypeObject.PhysicsTypeDisplayString = systemClass.Property( "PhysicsType" );
                systemTypeObject.SolverTypeDisplayString = systemClass.Property( "SolverType" );
            }
            else
                UpdateDisplayStrings( systemClass, systemTypeObject );

            systemTypeObject.Id = name;
            systemTypeObject.SystemTypeCombination = SystemTypeCombination;
            systemTypeObject.DelimitedSystemTypeCominbation = delimitedSystemTypeCominbation;
            systemTypeObject.SetupEntityType = "SimulationSetup";
            systemTypeObject.SolutionEntityType = "SimulationSolution";
            systemTypeObject.ResultsEntityType = "SimulationResults";
            systemTypeObject.SetupDataEntityType = "MechanicalSetup";
            systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
            systemTypeObject.ResultsDataEntityType = "MechanicalResults";
            // By default, use component name as the system name.
            systemTypeObject.SystemName = systemID;
            systemTypeObject.SystemID = systemID;
        }



        /// <summary>
        /// Copies only the three display strings. All other fields of the destination are left as
        /// they are.
        /// </summary>
        internal static void DuplicateDisplayStrings( SystemTypeObject systemTypeObjectDest, SystemTypeObject systemTypeObjectSource )
        {
            systemTypeObjectDest.AnalysisTypeDisplayString = systemTypeObjectSource.AnalysisTypeDisplayString;
            systemTypeObjectDest.PhysicsTypeDisplayString = systemTypeObjectSource.PhysicsTypeDisplayString;
            systemTypeObjectDest.SolverTypeDisplayString = systemTypeObjectSource.SolverTypeDisplayString;
        }
    }
}
