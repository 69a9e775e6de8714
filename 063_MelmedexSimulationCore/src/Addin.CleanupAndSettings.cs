using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Core.Preference.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.Registry;
using Melmedex.SolverManager.ServerLib.ClientApi;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.SolverManager.ServerLib;
using Melmedex.Core.ProjectSchematic;
using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melmedex.Addins.Infrastructure.Units;
using System.Security.Cryptography;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;
using StringConstants = Melmedex.Simulation.Core.DataModel.StringConstants;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Class representing the MELMEDEX Structural solver
    /// </summary>
    public partial class Addin : PersistableAddinBase
    {

        /// <summary>
        /// Checks if mechanical application has any pending Jobs submission. Throws exception if true else will move forward with the update of the current context.
        /// Function checks if a simulation connection exists for the given context and then checks with coupling utils on remote side.
        /// </summary>
        /// <param name="context"> context within which this function is to be run .eg "Lock"</param>
        /// <returns>Throws exception if there are pending jobs</returns>
        internal static void ThrowBusyExceptionIfMechanicalHasPendingUpload(IProtectedContext context)
        {
            // A null context means nothing can be checked, so the caller is allowed to proceed
            // rather than blocked.
            if (context == null)
            {
                return;
            }

            var helper = new DataSourceHelper(context);
            foreach (var curModelContainer in context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                ThrowBusyExceptionIfMechanicalHasPendingUpload(context, helper, curModelContainer);
            }
        }

        /// <summary>
        /// Containers without a SimulationConnection entity have no remote side to ask and are
        /// skipped silently.
        /// </summary>
        static private void ThrowBusyExceptionIfMechanicalHasPendingUpload(IQueryContext context, DataSourceHelper helper, DataContainerReference curModelContainer)
        {
            var dataEntity = helper.GetEntity(curModelContainer, "SimulationConnection");
            if (dataEntity == null)
                return;

            // Get dataModel side Simulation Connection from the SimCon container ref

            var simulationConnection = GetSimulationConnectionObject(context, dataEntity);
            // The connection must report running before the remote API is queried; querying a
            // stopped connection would error instead of answering.
            var isCouplingUtilitiesRunning = simulationConnection.IsRunning();

            // simCon needs to be running before pending uploads can be checked, otherwise it will error, no need to
            // check at all if simCon isn't running as we don't allow exits in that case if pending upload
            if (!isCouplingUtilitiesRunning)
                return;
            // Throwing here stops the whole check, so the first model with pending jobs aborts the
            // exit and later containers are not checked.
            if (simulationConnection.MechanicalApplicationApi.AreTherePendingRsmJobs())
            {
                throw new ApplicationBusyException(Message.Format("Mechanical is busy with a pending job upload, If you would like to Exit, please cancel the pending upload by closing Mechanical first."));
            }

        }

        /// <summary>
        /// Returns true if a shared model's container.
        /// </summary>
        /// <param name="context">The Melmedex.Core.Commands.IFullContext.</param>
        /// <param name="container">The container to check.</param>
        internal static bool IsSharedModelContainer(IFullContext context, DataContainerReference container)
        {
            if (container != null && context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                // The query result may be null, in which case the container is treated as not
                // shared.
                ReadOnlyCollection<DataReference> data = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, container, true);
                if (data != null)
                {
                    // A model container counts as shared only when more than one component uses
                    // it; exactly one component means it is private to that system.
                    return data.Count > 1;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the bool flag _bReplaceOccured in the static class
        /// and must be valid through the lifespan of mechanical app.
        /// This is set true if a ReplaceWith operation is performed.
        /// </summary>
        internal static void SetReplaceWithOccurred(bool bReplaceOccurred)
        {
            StaticHelper._bReplaceOccured = bReplaceOccurred;
        }

        /// <summary>
        /// Gets the bool flag _bReplaceOccured in the static class
        /// and must be valid through the lifespan of mechanical app.
        /// This is set true if a ReplaceWith operation is performed.
        /// </summary>
        internal static bool HasReplaceWithOccurred()
        {
            return StaticHelper._bReplaceOccured;
        }

        /// <summary>
        /// Delete all files referenced by the ACPRenumberingInformation and clear
        /// the ACPRenumberingInformation member.
        /// </summary>
        /// <param name="context">
        /// Context.
        /// </param>
        /// <param name="containerObject">
        /// Data object containing files and renumbering information.
        /// </param>
        internal static void ClearAcpRenumberingInformation(IFullContext context, DataObjectContainer containerObject)
        {
            ModelLevelDataObject ModelLevelDataObject = GetDataObject<ModelLevelDataObject>(containerObject);
            if (ModelLevelDataObject == null || ModelLevelDataObject.AcpRenumberingInformation == null)
            {
                return;
            }

            // remove files
            foreach (var renumberingInformation in ModelLevelDataObject.AcpRenumberingInformation)
            {
                foreach (var acpRenumberingDataObject in renumberingInformation.Value)
                {
                    // Each file is disassociated from the container before it is unregistered, so
                    // the container never keeps a reference to an unregistered file.
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, acpRenumberingDataObject, containerObject.ContainerReference);
                    // Active copies are kept while the working directory copy is cleaned up.
                    UnregisterFileCommand.InvokeAndWait(context, acpRenumberingDataObject, retainActiveCopies: true, cleanupWorkingDir: true);
                }
            }
            // The member is cleared only after every file in every renumbering entry has been
            // released.
            ModelLevelDataObject.AcpRenumberingInformation = null;
        }

        /// <summary>
        /// Delete all files referenced by the TransferFiles reference and set TransferFiles
        /// to null.
        /// </summary>
        /// <param name="context">
        /// Context.
        /// </param>
        /// <param name="containerObject">
        /// Model data object containing files.
        /// </param>
        /// <remarks>Shared library model DB file isn't deleted from container upon Clear Generated Data.</remarks>
        internal static void ClearModelAssemblyFiles(IFullContext context, DataObjectContainer containerObject)
        {
            SimulationModelGeneratedMeshDataObject SimulationModelGeneratedMeshDataObject = GetDataObject<SimulationModelGeneratedMeshDataObject>(containerObject);
            if (SimulationModelGeneratedMeshDataObject == null || SimulationModelGeneratedMeshDataObject.TransferFiles == null)
            {
                return;
            }

            // remove files
            foreach (var transferFile in SimulationModelGeneratedMeshDataObject.TransferFiles)
            {
                if (transferFile != null)
                {
                    var transFileLocation = DataModelHelper.GetProperty<string>(context, transferFile, "Location");

                    // Files whose location is empty or no longer on disk are skipped but are still
                    // dropped from TransferFiles below.
                    if (!(String.IsNullOrEmpty(transFileLocation)) && (File.Exists(transFileLocation)))
                    {
                        var extn = Path.GetExtension(transFileLocation);
                        // Files with the .mechdb extension stay registered with the container;
                        // only the other transfer files are released. A null extension is treated
                        // as not .mechdb.
                        if (extn == null || !extn.Equals(".mechdb"))
                        {
                            //Delete files  other than .mechdb and clear the property
                            DisassociateFileWithContainerCommand.InvokeAndWait(context, transferFile, containerObject.ContainerReference);
                            UnregisterFileCommand.InvokeAndWait(context, transferFile, retainActiveCopies: true, cleanupWorkingDir: true);
                        }
                    }
                }
            }
            // TransferFiles is cleared and the mesh marked out of date regardless of how many
            // files were actually released.
            SimulationModelGeneratedMeshDataObject.TransferFiles = null;
            SimulationModelGeneratedMeshDataObject.UptoDate = false;
        }

        /// <summary>
        /// Delete all data objects referenced by the transfer map, set the transfer data map to an empty map, and
        /// signal that outputs have been reset.
        /// </summary>
        /// <param name="containerObject">
        /// Data object containing data.
        /// </param>
        /// <param name="context">
        /// Context.
        /// </param>
        internal static void ClearMeshData(DataObjectContainer containerObject, IFullContext context)
        {
            if (containerObject == null)
            {
                return;
            }
            GeneratedMeshDataObject dataObject = GetDataObject<GeneratedMeshDataObject>(containerObject);
            if (dataObject == null)
            {
                return;
            }

            // delete transfer files
            foreach (KeyValuePair<string, TransferData> kvp in dataObject.transferDataMap)
            {
                DataReference meshDataRef = kvp.Value.Data;
                if (meshDataRef != null)
                {
                    DataReference transferFileRef =
                        DataModelHelper.GetProperty<DataReference>(context, meshDataRef, "TransferFile");

                    if (transferFileRef != null)
                    {
                        var location = DataModelHelper.GetProperty<string>(context, transferFileRef, "Location");
                        if (!(String.IsNullOrEmpty(location)) && (File.Exists(location)))
                        {
                            // remove files
                            DisassociateFileWithContainerCommand.InvokeAndWait(context, transferFileRef, containerObject.ContainerReference);
                            UnregisterFileCommand.InvokeAndWait(context, transferFileRef, retainActiveCopies: true, cleanupWorkingDir: true);
                            // The TransferFile link is cleared only when the file existed and was
                            // released; a missing file leaves the reference in place.
                            DataModelHelper.SetProperty<DataReference>(context, meshDataRef, "TransferFile", null);
                        }
                    }
                }
            }
            // Signalling an output reset requires a write lock on the container; the lock is
            // released before the generated-on-internal-types signal is sent.
            using (context.ContainerWriteLock(containerObject.ContainerReference))
            {
                context.Project.SignalOutputsReset(containerObject.ContainerReference);
            }
            StateHelper.SignalOutputsGeneratedOnInternalTypes(context, containerObject.ContainerReference);
        }

        /// <summary>
        /// Copy files related to imported loads from one directory to another. 
        /// </summary>
        /// <param name="addinPathDest">Destination directory.</param>
        /// <param name="addinPathSource">Source directory.</param>
        internal static void CopyImportLoadFiles(string addinPathDest, string addinPathSource)
        {
            // An empty source directory copies nothing and leaves the destination untouched.
            if (!(FileSystem.IsDirectoryEmpty(new DirectoryInfo(addinPathSource))))
            {
                string[] subDir = Directory.GetDirectories(addinPathSource);
                foreach (string subDirFile in subDir)
                {
                    var directoryInfo = new DirectoryInfo(subDirFile);
                    // For example, destination "D" and subfolder "S\Run1" give target "D" +
                    // separator + "Run1".
                    string dirTargetPath = addinPathDest + Path.DirectorySeparatorChar + directoryInfo.Name;

                    // Subfolders are copied recursively, and existing files at the target are
                    // overwritten.
                    FileSystem.CopyDirectory(new DirectoryInfo(subDirFile),
                        new DirectoryInfo(dirTargetPath), true, DuplicateFileResolvePolicy.Overwrite);
                }
                
                DirectoryInfo sourceFolder = new DirectoryInfo(addinPathSource);
                // Only top-level files matching Import_Output_*.xml are copied; other loose files
                // stay behind.
                FileInfo[] xmlList = sourceFolder.GetFiles("Import_Output_*.xml");
                foreach (FileInfo fileXml in xmlList)
                {
                    string filXmlTargetPath = addinPathDest + Path.DirectorySeparatorChar + fileXml.Name;
                    fileXml.CopyTo(filXmlTargetPath, true);
                }
            }
        }

        /// <summary>
        /// Copy Design Assessment files from one directory to another. 
        /// </summary>
        /// <param name="addinPathDest">Destination directory.</param>
        /// <param name="addinPathSource">Source directory.</param>
        internal static void CopyDesignAssessmentFiles(string addinPathDest, string addinPathSource)
        {
            if (!(FileSystem.IsDirectoryEmpty(new DirectoryInfo(addinPathSource))))
            {
                string[] subDir = Directory.GetDirectories(addinPathSource);
                foreach (string subDirFile in subDir)
                {
                    var directoryInfo = new DirectoryInfo(subDirFile);
                    string dirTargetPath = addinPathDest + Path.DirectorySeparatorChar + directoryInfo.Name;

                    FileSystem.CopyDirectory(new DirectoryInfo(subDirFile),
                        new DirectoryInfo(dirTargetPath), true, DuplicateFileResolvePolicy.Overwrite);
                }
                
                DirectoryInfo sourceFolder = new DirectoryInfo(addinPathSource);
                // Unlike imported loads, every top-level .xml file is copied here.
                FileInfo[] xmlList = sourceFolder.GetFiles("*.xml");
                foreach (FileInfo fileXml in xmlList)
                {
                    string filXmlTargetPath = addinPathDest + Path.DirectorySeparatorChar + fileXml.Name;
                    fileXml.CopyTo(filXmlTargetPath, true);
                }
            }
        }

        /// <summary>
        /// Get shared MechanicalModel container which has created this container
        /// </summary>
        internal static DataContainerReference GetModelContainer(IQueryContext context, DataContainerReference container)
        {
            DataSourceHelper dataHelper = new DataSourceHelper(context);
            DataReference dataEntity = dataHelper.GetEntity(container, "SimulationConnection");
            if (dataEntity != null)
            {
                // The model container is the one that owns the SimulationConnection entity, which
                // need not be the container passed in.
                return dataEntity.Container;
            }
            return null;
        }

        /// <summary>
        /// Delete any Model.SEC files from the container on cleanup
        /// </summary>
        internal static void CleanSecFiles(IFullContext context, DataContainerReference container)
        {
            CleanSecFiles(context, container, false);
        }

        /// <summary>
        /// Delete any Model.SEC files from the container on cleanup, and optionally
        /// the files left from a previous update
        /// </summary>
        internal static void CleanSecFiles(IFullContext context, DataContainerReference container, bool cleanAllFiles)
        {
            // Don't clean SEC files when Legacy Solve is enabled
            if (GetPreferenceForEnableLegacySolve(context))
            {
                return;
            }
            
            // The root path is the active MECH add-in directory of the system that owns the
            // container.
            var rootPath = context.Project.FileManager.GetActiveAddinDirectoryPath(ProjectHierarchyHelpers.GetSystemIDForContainer(context, container), "MECH");
            if (cleanAllFiles)
            {
                // Files left from a previous update are removed first, then the container's own
                // SEC files below.
                StandaloneSecBootstrapper.CleanUpFilesLeftFromPreviousUpdate(rootPath);
            }
            var cleanFilesHandler = new StandaloneSecCleanupHandler(container, rootPath);
            cleanFilesHandler.Clean();
        }

        /// <summary>
        /// Updates the IOMappingDictionary in the data object for the custom
        /// import tool with the most recent context, so the journaling function has
        /// access to the most recent context.
        /// </summary>
        internal static void UpdateParentContextForJournal(IFullContext context, DataContainerReference container)
        {
            DataContainerReference modelContainer = GetModelContainer(context, container);
            if (modelContainer != null)
            {
                // The map keeps one parent context per model container; a later call replaces the
                // earlier entry.
                if (StaticHelper._modelToParentContext.ContainsKey(modelContainer)) 
                {
                    StaticHelper._modelToParentContext[modelContainer] = context.ParentContext;
                }
                else
                {
                    StaticHelper._modelToParentContext.Add(modelContainer, context.ParentContext);
                }
            }
        }

        /// <summary>
        /// Method sets Physics Type/Analysis type/Solver Type display string on each refresh.
        /// </summary>
        [SkipMessagesForUpdateDictionary]
        internal static void UpdateDisplayStrings(TemplatesLoader.SystemClass systemClass, SystemTypeObject systemTypeObject)
        {
            string physicsTypeDisplayString = systemClass.Property("PhysicsTypeDisplayString");
            string analysisTypeDisplayString = systemClass.Property("AnalysisTypeDisplayString");
            string solverTypeDisplayString = systemClass.Property("SolverTypeDisplayString");

            // Each display string is formatted only when the system class defines the property; a
            // missing property leaves the current value on the system type object.
            if (physicsTypeDisplayString != null)
            {
                physicsTypeDisplayString = Message.Format(physicsTypeDisplayString);
            }

            if (analysisTypeDisplayString != null)
            {
                analysisTypeDisplayString = Message.Format(analysisTypeDisplayString);
            }

            if (solverTypeDisplayString != null)
            {
                solverTypeDisplayString = Message.Format(solverTypeDisplayString);
            }

            if (physicsTypeDisplayString != null)
            {
                systemTypeObject.PhysicsTypeDisplayString = physicsTypeDisplayString;
            }

            if (analysisTypeDisplayString != null)
            {
                systemTypeObject.AnalysisTypeDisplayString = analysisTypeDisplayString;
            }

            if (solverTypeDisplayString != null)
            {
                systemTypeObject.SolverTypeDisplayString = solverTypeDisplayString;
            }
        }

        /// <summary>
        /// To update CAD file path in container for LiveContainer when resumed.
        /// </summary>
        /// <param name="context">The Melmedex.Core.Commands.IFullContext context.</param>
        /// <param name="containerRef">The container to update CAD file path.</param>
        internal static void UpdateCADFilePath(IFullContext context, DataContainerReference containerRef)
        {
            DataContainerReference sharedMechModelContainer = null;
            if (context.Project.GetContainerType(containerRef) == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                sharedMechModelContainer = containerRef;
            }
            else
            {
                // If the source model container cannot be resolved, the CAD path update is
                // abandoned without error.
                try
                {
                    var helper = new DataSourceHelper(context);
                    sharedMechModelContainer = helper.GetSourceContainer(containerRef, "Melmedex.Simulation.Core.Addin:SimulationModel");
                }
                catch (Exception)
                {
                    return;
                }
            }

            // Only the first ContainerConnections reference of the model container is used; none
            // means there is nothing to update.
            DataReference transferDataRef = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context, sharedMechModelContainer, "ContainerConnections"));
            var containerConnections = DataModelHelper.TryBind<ContainerConnections>(context, transferDataRef);
            if (containerConnections == null)
            {
                return;
            }

            // To get the containers which has source container as meshGeneratedContainer.
            Set<Connection> responseConnections = containerConnections.BuildConnectionSet();
            DataSourceHelper helperRef;
            DataReference simulationConnection;
            foreach (var eachConnection in responseConnections)
            {
                // Only geometry connections can carry a CAD path; other data types are ignored.
                if (eachConnection.dataType != "Geometry")
                    continue;
                // for design modeler-FEM workflow
                helperRef = new DataSourceHelper(context);
                simulationConnection = helperRef.GetEntity(containerRef, "SimulationConnection");
                DataReference fluentGeometryDataRef = TransferDataHelper.RetrieveData(context, eachConnection.upstreamEntity, eachConnection.connectionGuid);
                string geometryName = string.Empty;
                // The method returns after the first successful update, so at most one geometry
                // path is sent per call.
                if (fluentGeometryDataRef.BaseName.Equals("GeometryDataObject"))
                {
                    string sicPath = GetLatestGeometryFromDesignModeler(context, fluentGeometryDataRef.Container, out geometryName);
                    // A geometry source with no usable path moves on to the next connection
                    // instead of ending the search.
                    if (string.IsNullOrEmpty(sicPath))
                        continue;
                    var simulationConnectionObject = GetSimulationConnectionObject(context, simulationConnection);
                    simulationConnectionObject.MechanicalApplicationApi.UpdateCADFilePath(sicPath, geometryName);
                    return;
                }
                // for FEM only workflow
                else if (fluentGeometryDataRef.BaseName.Equals("FEMGeometryDataObject"))
                {
                    DataReference facetedGeometryRef = DataModelHelper.GetProperty<DataReference>(context, fluentGeometryDataRef, "FacetedGeometry");
                    string facetedGeometryLocation = DataModelHelper.GetProperty<string>(context, facetedGeometryRef, "Location");
                    // A faceted geometry file that is not on disk gives no update, and the loop
                    // continues with the next connection.
                    if (File.Exists(facetedGeometryLocation))
                    {
                        var simulationConnectionObject = GetSimulationConnectionObject(context, simulationConnection);
                        // The faceted path is sent with an empty geometry name.
                        simulationConnectionObject.MechanicalApplicationApi.UpdateCADFilePath(facetedGeometryLocation, string.Empty);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Convert unit system name from mechanical to system coupling.
        /// Launcher only supports certain unit system
        /// </summary>
        internal static List<string> ConvertUnitSystemType(UnitSystemType unitSystemType)
        {
            switch (unitSystemType)
            {
                case UnitSystemType.MMKS:
                    // MMKS maps to two coupling names, so the reverse mapping below sends both
                    // back to MMKS and is not a one-to-one inverse.
                    return ListOperations.Create("WBUST_StandardMKS",
                                                 "WBUST_ConsistentMKS");
                case UnitSystemType.CGS:
                    return ListOperations.Create("WBUST_StandardCGS");
                case UnitSystemType.NMM:
                    return ListOperations.Create("WBUST_StandardNMM");
                case UnitSystemType.MIBFT:
                    return ListOperations.Create("WBUST_StandardBFT");
                case UnitSystemType.MIBPS:
                    return ListOperations.Create("WBUST_StandardBIN");
                case UnitSystemType.TONNEMMSE:
                    return ListOperations.Create("WBUST_StandardNMMton");
                case UnitSystemType.DAT:
                    return ListOperations.Create("WBUST_StandardNMMdat");
                case UnitSystemType.UMKS:
                    return ListOperations.Create("WBUST_StandardUMKS");
                case UnitSystemType.cmks:
                    return ListOperations.Create("WBUST_ConsistentCGS");
                case UnitSystemType.MCMKS:
                    return ListOperations.Create("WBUST_ConsistentNMM");
                case UnitSystemType.BFT:
                    return ListOperations.Create("WBUST_ConsistentBFT");
                case UnitSystemType.BIN:
                    return ListOperations.Create("WBUST_ConsistentBIN");
                case UnitSystemType.BSAE:
                    return ListOperations.Create("WBUST_ConsistentUMKS");
                // Unsupported unit systems give an empty list, not null, so callers can iterate
                // without a null check.
                default:
                    return new List<string>();
            }
        }

        /// <summary>
        /// Convert unit system name from system coupling to mechanical.
        /// Launcher only supports certain unit system
        /// </summary>
        internal static UnitSystemType ConvertUnitSystemName(string unitSystemName)
        {
            switch (unitSystemName)
            {
                case "WBUST_StandardMKS":
                    return UnitSystemType.MMKS;
                case "WBUST_StandardCGS":
                    return UnitSystemType.CGS;
                case "WBUST_StandardNMM":
                    return UnitSystemType.NMM;
                case "WBUST_StandardBFT":
                    return UnitSystemType.MIBFT;
                case "WBUST_StandardBIN":
                    return UnitSystemType.MIBPS;
                case "WBUST_StandardNMMton":
                    return UnitSystemType.TONNEMMSE;
                case "WBUST_StandardNMMdat":
                    return UnitSystemType.DAT;
                case "WBUST_StandardUMKS":
                    return UnitSystemType.UMKS;
                case "WBUST_ConsistentCGS":
                    return UnitSystemType.cmks;
                case "WBUST_ConsistentNMM":
                    return UnitSystemType.MCMKS;
                case "WBUST_ConsistentBFT":
                    return UnitSystemType.BFT;
                case "WBUST_ConsistentBIN":
                    return UnitSystemType.BIN;
                case "WBUST_ConsistentUMKS":
                    return UnitSystemType.BSAE;
                case "WBUST_ConsistentMKS":
                    return UnitSystemType.MMKS;
                default:
                    // Any name not in this list, including null, maps to Unknown.
                    return UnitSystemType.Unknown;
            }
        }

        /// <summary>
        /// For default unit system (WBUS_CurrentActive), get appropriate lenght unit bases on unit system.
        /// For exmaple, MMKS-mm. CGS-cm. BFT-ft.
        /// </summary>
        internal static string GetLengthUnitForUnitSystem(string unitSystem)
        {
            // Null, empty or unknown unit system names give an empty string rather than throwing.
            if (!string.IsNullOrEmpty(unitSystem) && StringConstants.ApplicationUnits.unitSystemToLengthUnitMap.ContainsKey(unitSystem))
            {
                return StringConstants.ApplicationUnits.unitSystemToLengthUnitMap[unitSystem];
            }
            return string.Empty;
        }

        /// <summary>
        /// Based on selected length unit, get unit system. For example, mm-WBUS_StandardMKS. cm-WBUS_StandardCGS.
        /// </summary>
        internal static string GetUnitSystemForLengthUnit(string lengthUnit)
        {
            // Null, empty or unknown length units give an empty string rather than throwing.
            if (!string.IsNullOrEmpty(lengthUnit) && StringConstants.ApplicationUnits.unitToUnitSystemMap.ContainsKey(lengthUnit))
            {
                return StringConstants.ApplicationUnits.unitToUnitSystemMap[lengthUnit];
            }
            return string.Empty;
        }

        /// <summary>
        /// Determine whether selected solver is registered and will
        /// be visible in the workbench UI.
        /// </summary>
        private bool AddinIsRegistered(TemplatesLoader.SystemClass system)
        {
            // This system is never shown on Unix, before the solver manager or registry is
            // consulted.
            if (system.Id == "Topology Optimization (MELMEDEX)" && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return false; // IQODIGO-6491
            }

            var solverManager = SolverManagerClient.Instance;
            // An unreachable solver manager only raises a warning; the checks below go on with a
            // null client.
            if (solverManager == null)
            {
                ErrorHelper.PublishWarningMessage(Message.Format("Unable to connect to Solver Manager."));
            }
            var addinRegistryName = system.Property("AddinRegistryName");

            // Note that this case covers MELMEDEX FM addins like Mechanical. Alternatively, version 4.0 and later addins
            // will not specify an addin registry name, since the registry is not used - they can always be shown in the
            // UI. This check needs to come first, because getting the solver manager registry path requires catching
            // "solver manager not found", which explicitly checks for no addin registry name.
            if (string.IsNullOrEmpty(addinRegistryName))
            {
                return true;
            }

            // Standalone addins will have their registry entries in solver manager, see AD-32126.
            if (solverManager != null && solverManager.Inventory.ContainsProxy(addinRegistryName))
            {
                return true;
            }
           
            // Finally, MELMEDEX FM addins are still in the registry (and will possibly stay that way), so check there.
            RegistryKey addInSub = Melmedex.Utilities.Registry.Registry.OpenKey(
                "/SOFTWARE/MELMEDEX, Inc./v" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + "/APFramework/AddIns/");
            // Subkey names are compared exactly, so case differences do not match.
            for (int i = 0; i < addInSub.SubKeyCount; i++)
            {
                if (addInSub.GetSubKeyNameAtIndex(i) == addinRegistryName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Return if Abort Solution is enabled for the container passed and context
        /// This is a path which will not work in the future as we need more path for within mechanical
        /// side as well
        /// </summary>
        /// <param name="context">Context of mechanical container</param>
        /// <param name="container">CDB container</param>
        /// <returns>whether Abort Solution is enabled or not</returns>
        internal static bool IsInterruptAllowed(IProtectedContext context, DataContainerReference container)
        {
            // Any exception while inspecting the container disables abort and is reported as
            // false.
            try
            {
                if (context == null || container == null)
                {
                    return false;
                }

                // check for simulation solution container
                if (context.Project.GetContainerType(container) != "Melmedex.Simulation.Core.Addin:SimulationSolution")
                {
                    return false;
                }

                // Solutions that can use the remote solve manager never allow abort through this
                // path.
                if (CanUseRemoteSolveManager(context, container))
                {
                    return false;
                }

                // Get system type from setup
                DataReferenceSet results = Queries.GetSystemTypeInvoker.InvokeAndWait(context, container);
                // IQODIGO-6102 - if SystemType query result set is empty, it means we don't have
                // the right configuration (i.e. Mechanical Model / Setup / Solution chain)
                if (results.Count() == 0)
                {
                    return false;
                }
                DataReference systemType = ListOperations.TryFirst<DataReference>(results);
                string analysisType = DataModelHelper.GetProperty<string>(context, systemType, "AnalysisType");
                string physicsType = DataModelHelper.GetProperty<string>(context, systemType, "PhysicsType");
                string solverType = DataModelHelper.GetProperty<string>(context, systemType, "SolverType");

                // Abort is allowed only for structural static or transient analyses on this
                // solver; all other combinations return false.
                if (solverType == "MELMEDEX" && physicsType == "Structural")
                {
                    if (analysisType == "Static" || analysisType == "Transient")
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        internal static bool CanUseRemoteSolveManager(IProtectedContext context, DataContainerReference container)
        {
            if (context == null || container == null)
            {
                return false;
            }

            // check for simulation solution container
            if (context.Project.GetContainerType(container) != "Melmedex.Simulation.Core.Addin:SimulationSolution")
            {
                return false;
            }

            // Get system type from setup
            DataSourceHelper dataHelper = new DataSourceHelper(context);
            var solutionDataEntity = dataHelper.GetEntity(container, dataHelper.GetSimulationSetupEntityType(container));
            string solveHandlerName = DataModelHelper.GetProperty<string>(context, solutionDataEntity, "SolveHandlerName");

            // When the setup entity names no handler, the solution settings process setting is
            // used instead.
            if (String.IsNullOrEmpty(solveHandlerName))
            {
                var solutionSettingsDataEntity = dataHelper.GetEntity(container, "SimulationSolutionSettings");
                if (solutionSettingsDataEntity != null)
                {
                    solveHandlerName = DataModelHelper.GetProperty<string>(context, solutionSettingsDataEntity, "SolveProcessSetting");
                }
            }

            // With no handler name from either source, remote solve is not used.
            if (String.IsNullOrEmpty(solveHandlerName))
            {
                return false;
            }
            return StaticHelper.SolveHandlers.CanUseRemoteSolveManager(solveHandlerName);
        }

        internal static bool ShouldUseApplicationManager(IQueryContext context)
        {
            return false;
        }

        internal static void InitializeApplicationManager(IFullContext context)
		{
			// Initialization happens only once; repeated calls keep the existing manager and
			// client.
			if (StaticHelper.ApplicationManager == null)
			{
				StaticHelper.ApplicationClient = new MechanicalApplicationClient(context.CreateCallbackContext());
				StaticHelper.ApplicationManager = new ApplicationManagerService();
				StaticHelper.ApplicationManager.InitializeApplication(StaticHelper.ApplicationClient, 1);
			}
		}

        internal static void DisposeApplicationManager()
        {
            // The client is cleared together with the manager, so a later initialize creates both
            // again.
            if (StaticHelper.ApplicationManager != null)
            {
                StaticHelper.ApplicationManager.Dispose();
                StaticHelper.ApplicationManager = null;
                StaticHelper.ApplicationClient = null;
            }
        }
        
        internal static void MechanicalWantsToHide(DataContainerReference containerReference)
        {
            // Needs InitializeApplicationManager to have run first; after dispose the client is
            // null.
            StaticHelper.ApplicationClient.MechanicalWantsToHide(containerReference);
        }

        internal static string GetPreferenceForReleasingLicenseForPendingJobs()
        {
            // Falls back to "On Demand" when the preference query throws or its value is not a
            // string array, so callers always get a non-null frequency.
            string frequency = "On Demand";
            try
            {
                string[] preferenceVal = (string[])GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, "Mechanical_ReleaseLicenseforPendingJobs");
                // Only the first entry of the preference array is used; an empty array throws here
                // and the default above is kept.
                frequency = preferenceVal[0];
            }
            catch (Exception)
            {

            }

            return frequency;
        }

        internal static bool GetPreferenceForEnableLegacySolve(IQueryContext context)
        {
			// The double cast unboxes the query result; a null or non-bool value throws
			// InvalidCastException or NullReferenceException rather than defaulting to false.
			return (bool)((object)GetPreferenceValueQuery.InvokeAndWait(context, "Mechanical_LegacySolve"));
        }

        internal static bool GetPreferenceForEnableLegacyDpSwitch(IQueryContext context)
        {
            // Same unboxing rule as the legacy solve preference: the query must return a boxed
            // bool.
            return (bool)((object)GetPreferenceValueQuery.InvokeAndWait(context, "Mechanical_MaximizeDesignPointPerformance"));
        }

    }
}
