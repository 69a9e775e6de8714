/*
 * Acts as the AUTODYN add-in's entry point and as a static hub for its commands. Load registers
 * commands, translations, file types, a WBDB migration callback and an outputs listener, and
 * creates the shared static state the other members rely on, so most helpers assume Load has
 * already run. AUTODYNIPC channels are cached in a static dictionary keyed by the UniqueIdentifier
 * of the AutodynSetup object reached from a data reference, so cells of one setup share one
 * channel until RemoveIPCForReference or RemoveAllIPC drops it. Solution and results cell states
 * are read and written on data objects found from a container, and path helpers derive the AUTODYN
 * executable location from configuration and environment variables.
 */
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.AUTODYN.Commands;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager;
using System.Reflection;
using Melviren.Program;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using System.Diagnostics;
using Melmedex.UI.Toolkit;
using Melmedex.UI;
using Melmedex.WBDBMigrate;

using AD = Melmedex.AUTODYN;
using ADDM = Melmedex.AUTODYN.DataModel;
using DM = Melmedex.Core.DataModel;

namespace Melmedex.AUTODYN.Commands
{
    //--------------------------------------------------------------------------------------
    public class Addin : Melmedex.Core.Addins.AddinBase
    {
        // member variables

        static private Dictionary<String, DataReference> _FileTypesDict;

        /// <summary>
        /// Filled by the first GetMeshFileRef call and reused for the rest of the process; null
        /// until then.
        /// </summary>
        static DataReference _meshFileRef;

        /// <summary>
        /// These three are created with State.Attention in Load and are separate from the
        /// per-data-object states that SetSolutionState and GetCellState read and write.
        /// </summary>
        static private ComponentState _remapState;
        static private ComponentState _solutionState;
        static private ComponentState _resultsState;

        /// <summary>
        /// Its doWBDBMigrate is registered with the WBDBMigrate manager during Load.
        /// </summary>
        internal WBDBMigrateHandler _wbdbMigrateHandler = null;

        /// <summary>
        /// Maps an AutodynSetup UniqueIdentifier to its AUTODYNIPC; null until Load creates it, so
        /// the IPC helpers throw NullReferenceException if called earlier.
        /// </summary>
        static Dictionary<String, AUTODYNIPC> _ipcInstances = null;
        /// <summary>
        /// Subscription made at the end of Load and disposed in Unload.
        /// </summary>
        private Melmedex.Addins.Infrastructure.DataTransfer.OutputsGeneratedListener outputsGeneratedListener = null;
        /// <summary>
        /// Created in Load; the Acle helpers check it for null and do nothing before then.
        /// </summary>
        static FrameworkEventHandler _frameworkEvents = null;
        /// <summary>
        /// Returned as is by GetMaterialFile; null unless other code assigns it.
        /// </summary>
        public static string _MaterialFileName;
        public static bool bQueryMCSent = false;
        static internal Process _AUTODYNProcess = null;

        /// <summary>
        /// Copies the params arrays into a new array with the same length and order as the
        /// arguments.
        /// </summary>
        static IEnumerable<string>[] typeSets(params IEnumerable<string>[] sets)
        {
            var typedsets = new List<IEnumerable<string>>();
            typedsets.AddRange(sets);
            return typedsets.ToArray();
        }

        /// <summary>
        /// Resolves the setup in two stages: first an AutodynSetup object in dref's own container,
        /// then, if none, the first container listed under "AutodynSetup" by
        /// GetSourcesForContainerQuery. Its UniqueIdentifier is the cache key, so two references
        /// that reach the same setup get the same AUTODYNIPC, and the first request for a setup
        /// creates and stores a new instance.
        /// </summary>
        public static AUTODYNIPC GetIPCForReference(IQueryContext context, DataReference dref)
        {
            DataReference adSetupDref = null;
            // The read lock covers only this lookup and is released before the source query runs.
            using (context.ContainerReadLock(dref.Container))
            {
                IEnumerable<DataReference> dataRefs = context.Project.GetDataReferencesByType(dref.Container, "AutodynSetup");
                if (!ListOperations.IsEmpty(dataRefs))
                {
                    adSetupDref = ListOperations.First(dataRefs);
                }
            }

            if (adSetupDref == null)
            {   // need to find container reference
                // The result groups source container references by type; when several AutodynSetup
                // sources exist only index 0 is used.
                var references = GetSourcesForContainerQuery.InvokeAndWait(context, dref.Container);
                List<DataContainerReference> list;
                references.TryGetValue("AutodynSetup", out list);
                if (list!= null && list.Count >= 1)
                {
                    DataContainerReference containerRef = list[0];
                    using (context.ContainerReadLock(containerRef))
                    {
                        
                        adSetupDref = ListOperations.First(context.Project.GetDataReferencesByType(containerRef, "AutodynSetup"));
                    }
                }
            }
            // Reached when neither dref's container nor any source container yields an
            // AutodynSetup object.
            if (adSetupDref == null)
                throw new Exception("Unable to locate AutodynSetup data object.");

           string SetupUniqueID = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, adSetupDref, "UniqueIdentifier");
           // For example, a second call for the same setup ID returns the instance stored by the
           // first call instead of creating another.
           if (_ipcInstances.ContainsKey(SetupUniqueID))
            {
                AUTODYNIPC ipc;
                _ipcInstances.TryGetValue(SetupUniqueID, out ipc);
                return ipc;
            }
            else
            {
                AUTODYNIPC ipc = new AUTODYNIPC();
                _ipcInstances.Add(SetupUniqueID, ipc);              
                return ipc;
            }
        }
        /// <summary>
        /// Uses the same two-stage setup lookup as GetIPCForReference and throws the same exception
        /// when no AutodynSetup is found. It only drops the cache entry: unlike RemoveAllIPC it
        /// does not call StopIPC on the removed instance, and an ID that is not cached is ignored.
        /// </summary>
        public static void RemoveIPCForReference(IFullContext context, DataReference dref)
        {
            DataReference adSetupDref = null;
            using (context.ContainerReadLock(dref.Container))
            {
                IEnumerable<DataReference> dataRefs = context.Project.GetDataReferencesByType(dref.Container, "AutodynSetup");
                if (!ListOperations.IsEmpty(dataRefs))
                {
                    adSetupDref = ListOperations.First(dataRefs);
                }
            }

            if (adSetupDref == null)
            {   // need to find container reference
                var references = GetSourcesForContainerQuery.InvokeAndWait(context, dref.Container);
                List<DataContainerReference> list;
                references.TryGetValue("AutodynSetup", out list);
                if (list != null && list.Count >= 1)
                {
                    DataContainerReference containerRef = list[0];
                    using (context.ContainerReadLock(containerRef))
                    {

                        adSetupDref = ListOperations.First(context.Project.GetDataReferencesByType(containerRef, "AutodynSetup"));
                    }
                }
            }
            if (adSetupDref == null)
                throw new Exception("Unable to locate AutodynSetup data object.");

            string SetupUniqueID = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, adSetupDref, "UniqueIdentifier");
            if (_ipcInstances.ContainsKey(SetupUniqueID))
            { 
                _ipcInstances.Remove(SetupUniqueID);
            }            
        }

        /// <summary>
        /// Stops every cached channel before clearing, so later GetIPCForReference calls create
        /// fresh instances; an exception from StopIPC ends the loop and leaves the dictionary
        /// uncleared.
        /// </summary>
        public static void RemoveAllIPC()
        {
            Dictionary<String, AUTODYNIPC>.Enumerator it = _ipcInstances.GetEnumerator();

            while (it.MoveNext())
            {
                it.Current.Value.StopIPC();
            }
            _ipcInstances.Clear();
        }

        /// <summary>
        /// Writes st onto the state held by the data object found from Container, not onto the
        /// static state fields. When that object is missing, or type is neither of the two handled
        /// values, nothing changes.
        /// </summary>
        public static void SetSolutionState(IProtectedContext context, SolutionStateType type, State st, DataContainerReference Container)
        {
            switch (type)
            {

                case SolutionStateType.eSolutionState:
                    {
                        ADDM.AUTODYNSolutionDataObject SolverDefinition = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);
                        if (SolverDefinition != null)
                        {
                            SolverDefinition._solutionState.State = st;
                        }
                        break;
                    }

                case SolutionStateType.eResultsState:
                    {
                        // Get the results cell
                        ADDM.AUTODYNResultsDataObject ResultsDataObject = Utilities.GetResultsDataObjectFromContainerRef(context.Project, Container);

                        if (ResultsDataObject != null)
                        {
                            ResultsDataObject._resultsState.State = st;
                        }
                        break;
                    }
            } // end switch

        } // Set Solution state
        /// <summary>
        /// Same behaviour as the IProtectedContext overload above; only the context type differs.
        /// </summary>
        public static void SetSolutionState(IQueryContext context, SolutionStateType type, State st, DataContainerReference Container)
        {
            switch (type)
            {

                case SolutionStateType.eSolutionState:
                    {
                        ADDM.AUTODYNSolutionDataObject SolverDefinition = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);
                        if (SolverDefinition != null)
                        {
                            SolverDefinition._solutionState.State = st;
                        }
                        break;
                    }

                case SolutionStateType.eResultsState:
                    {
                        // Get the results cell
                        ADDM.AUTODYNResultsDataObject ResultsDataObject = Utilities.GetResultsDataObjectFromContainerRef(context.Project, Container);

                        if (ResultsDataObject != null)
                        {
                            ResultsDataObject._resultsState.State = st;
                        }
                        break;
                    }
            } // end switch

        } // Set Solution state

        /// <summary>
        /// iCell 1 reads the solution data object's state, 2 the results data object's state, and
        /// any other value gives State.Unknown. If the data object for 1 or 2 is missing, the
        /// result is whatever a newly constructed ComponentState holds.
        /// </summary>
        public static State GetCellState(IProtectedContext context, int iCell, DataContainerReference Container)
        {
            ComponentState componentState = new ComponentState();

            switch (iCell)
            {
                case 1:
                    {
                        ADDM.AUTODYNSolutionDataObject SolverDefinition = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);
                        if (SolverDefinition != null)
                        {
                            componentState.State = SolverDefinition._solutionState.State;
                        }
                    }
                    break;

                case 2:
                    {
                        // Get the results cell
                        ADDM.AUTODYNResultsDataObject ResultsDataObject = Utilities.GetResultsDataObjectFromContainerRef(context.Project, Container);

                        if (ResultsDataObject != null)
                        {
                            componentState.State = ResultsDataObject._resultsState.State;
                        }
                    }
                    break;
                default:
                    {
                        componentState.State = State.Unknown;
                    }
                    break;

            } // end switch

            return componentState.State;

        } // GetCellState
        /// <summary>
        /// IQueryContext twin of the method above, with the same cell numbering: 1 solution, 2
        /// results, anything else Unknown.
        /// </summary>
        public static State GetCellState(IQueryContext context, int iCell, DataContainerReference Container)
        {
            ComponentState componentState = new ComponentState();

            switch (iCell)
            {
                case 1:
                    {
                        ADDM.AUTODYNSolutionDataObject SolverDefinition = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);
                        if (SolverDefinition != null)
                        {
                            componentState.State = SolverDefinition._solutionState.State;
                        }
                    }
                    break;

                case 2:
                    {
                        // Get the results cell
                        ADDM.AUTODYNResultsDataObject ResultsDataObject = Utilities.GetResultsDataObjectFromContainerRef(context.Project, Container);

                        if (ResultsDataObject != null)
                        {
                            componentState.State = ResultsDataObject._resultsState.State;
                        }
                    }
                    break;
                default:
                    {
                        componentState.State = State.Unknown;
                    }
                    break;

            } // end switch

            return componentState.State;

        } // GetCellState

        //-------------------------------------------------------------------------------
        public override void Load(AddinLoadContext context)
        {
            // Commands are registered only when an AUTODYN executable is found; if none is found
            // Load continues without them.
            try
            {
                if (Melmedex.AUTODYN.Commands.Addin.IsAppInstalled())
                {
                    context.CommandManager.RegisterAllFromExecutingAssembly();
                }
            }
            catch (System.Exception exc)
            {
                // The exception is logged and rethrown, so any failure in this block aborts the
                // whole add-in load.
                System.Console.WriteLine("Melmedex.AUTODYN:Load:AUTODYN Not Installed");
                throw;
            }

            Melmedex.Core.Locale.TranslationFile.LoadTranslation("Addins/AUTODYN");


            // These statics are created only after command registration succeeds, so helpers that
            // use them are valid only once Load has reached this point.
            _FileTypesDict = new Dictionary<string, DataReference>();
            _remapState = new ComponentState(State.Attention, "");
            _resultsState = new ComponentState(State.Attention, "");
            _solutionState = new ComponentState(State.Attention, "");
            _ipcInstances = new Dictionary<string, AUTODYNIPC>();
            _frameworkEvents = new FrameworkEventHandler();
            // The same installed check gates file-type registration; a throw here still aborts
            // Load, after the statics above already exist.
            try
            {
                if (Melmedex.AUTODYN.Commands.Addin.IsAppInstalled())
                {
                    RegisterFileTypes(context);
                }
            }
            catch (System.Exception exc)
            {
                System.Console.WriteLine("Melmedex.AUTODYN:Load:AUTODYN Not Installed");
                throw;
            }
            _wbdbMigrateHandler = new WBDBMigrateHandler();
            Melmedex.WBDBMigrate.Addin.Manager.RegisterCallback(_wbdbMigrateHandler.doWBDBMigrate);

            // Melmedex Workbench IPC Subscription, for listening of a mesh being generated by a upsrteam component
            outputsGeneratedListener = OutputsGeneratedListener.Subscribe("SimulationGeneratedMesh", "CAERepresentation", "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");

        }  // Load()
        //-------------------------------------------------------------------------------
        public override void Unload(AddinUnloadContext context)
        {
            // Melmedex Workbench IPC Unsubscribing for this addin
            if (outputsGeneratedListener != null)
            {
                // Setting the field to null after Dispose makes a repeated Unload skip this block.
                outputsGeneratedListener.Dispose();
                outputsGeneratedListener = null;
            }
            context.CommandManager.UnregisterAllFromExecutingAssembly();

        }  // Unload()
        //---------------------------------------------------------------------------------------------------------
        public static void PauseAcle()
        {
            // The null checks make these Acle helpers no-ops when called before Load has created
            // the handler.
            if( _frameworkEvents != null )
                _frameworkEvents.Suspend();
        }
        //---------------------------------------------------------------------------------------------------------
        public static void ResumeAcle()
        {
            if (_frameworkEvents != null)
                _frameworkEvents.Resume();
        }
        //---------------------------------------------------------------------------------------------------------
        public static void SetAcleContext(IFullContext context)
        {
            if (_frameworkEvents != null)
                _frameworkEvents.SetCallbackContextForRunningAUTODYNApplications(context);
        }
        //---------------------------------------------------------------------------------------------------------
        public static void SetAcleCaller(DataContainerReference reference)
        {
            if (_frameworkEvents != null)
                _frameworkEvents.SetCaller(reference);
        }
        //---------------------------------------------------------------------------------------------------------
        public static void CloseAllEditors()
        {
            // Each cached channel is asked to exit in turn; entries are not removed from
            // _ipcInstances here.
            System.Collections.Generic.Dictionary<String, AUTODYNIPC>.Enumerator it = _ipcInstances.GetEnumerator();
            while (it.MoveNext())
            {
                try
                {
                    // A fresh unsignalled event is created before Exit is sent, so the wait below
                    // can only end on a signal set after this point.
                    it.Current.Value._mreExitComplete = new ManualResetEvent(false);
                    it.Current.Value.SendMessageToAd("AD:", "Exit");
                    it.Current.Value.StopIPC();

                    it.Current.Value._directoryMonitor.KillWatcher();
                    // The wait is capped at 10000 ms per instance, so with three open editors the
                    // call can block for up to 30 seconds.
                    it.Current.Value._mreExitComplete.WaitOne(10000);
                }
                catch (Exception)
                {
                }
            }

        } // CloseAllEditors

        /// <summary>
        /// Registers the "Setup File" template for .fedb only on the first call, then looks it up
        /// and caches it; later calls return the cached reference without touching the repository.
        /// </summary>
        internal static DataReference GetMeshFileRef(IFullContext context)
        {
            if (_meshFileRef == null)
            {
                context.Session.FileTypeRepository.RegisterFileTypeTemplate("Setup File", typeof(Melmedex.Core.FileManagement.Commands.OpenFileCommand), "Setup File", null, null, new[] { "fedb" });
                _meshFileRef = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, "Setup File");
            }


            return _meshFileRef;

        } // GetMeshFileRef

        internal static DataReference GetAUTODYNFileTypeRef(IFullContext context, string extension)
        {
            DataReference fileTypeRef = null;
            // The type name is built from the extension, e.g. "adres" gives "AUTODYN adres File",
            // and the template opens files with OpenFileCommand.
            string sFileType = "AUTODYN " + extension + " File";
            try
            {
                context.Session.FileTypeRepository.RegisterFileTypeTemplate(sFileType, typeof(Melmedex.Core.FileManagement.Commands.OpenFileCommand), sFileType, null, null, new[] { extension });
            }
            catch (Exception) // Catch for if the file type already exists
            {
            }

            return fileTypeRef;

        } // GetAUTODYNFileTypeRef


        public static string GetMaterialFile()
        {
            return _MaterialFileName;
        }

        public static string AUTODYNInstallDirectory
        {
            get
            {
                // Is AWP_ROOT{n} set?
                string autodynroot = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue + Path.DirectorySeparatorChar + "aisol" + Path.DirectorySeparatorChar + "AUTODYN";
                // Appends aisol and AUTODYN to the configured AWP root, then MELMEDEX_SYSDIR; e.g.
                // root C:\R with MELMEDEX_SYSDIR winx64 gives C:\R\aisol\AUTODYN\winx64. If
                // MELMEDEX_SYSDIR is unset, Path.Combine receives null and throws
                // ArgumentNullException.
                return Path.Combine(autodynroot, Environment.GetEnvironmentVariable("MELMEDEX_SYSDIR"));
            }
        }

        //---------------------------------------------------------------------------------------------------------
        public static string AUTODYNAppDataDirectory
        {
            get
            {
                return Path.Combine(ApplicationConfiguration.DefaultConfiguration.MelmedexApplicationDataDirectoryPath, "AUTODYN");
            }

        }
        //---------------------------------------------------------------------------------------------------------
        public static string GetADExeFilePath(bool bUseDoublePrecision)
        {
            // A non-empty AUTODYN_DEBUG_LOCATION is taken as the full executable path and returned
            // without checking that the file exists, ahead of any install-directory lookup.
            string adroot = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand("$(AUTODYN_DEBUG_LOCATION)");
            if (adroot != "")
            {
                return adroot;
            }


            string ADExeFilePath = String.Empty;

            if (bUseDoublePrecision)
                ADExeFilePath = Path.Combine(AUTODYNInstallDirectory, "autodyn.exe");
            else
                ADExeFilePath = Path.Combine(AUTODYNInstallDirectory, "autodyn.exe");

            return ADExeFilePath;
        }

        //---------------------------------------------------------------------------------------------------------
        public static string GetADDebugExeFilePath()
        {
            // Returns the expansion as is; GetADExeFilePath and IsAppInstalled treat an empty
            // result as no override.
            string adroot = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand("$(AUTODYN_DEBUG_LOCATION)");
            return adroot;
        }
        //---------------------------------------------------------------------------------------------------------
        public static bool IsAppInstalled()
        {
            // Installed means either the debug location names an existing file or autodyn.exe
            // exists under AUTODYNInstallDirectory. The install-directory check runs even after a
            // debug match, so an exception from AUTODYNInstallDirectory still propagates in that
            // case.
            bool bInstalled = false;

            string ADExeFilePath = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand("$(AUTODYN_DEBUG_LOCATION)");
            if (ADExeFilePath != "" && File.Exists(ADExeFilePath))
            {
                bInstalled = true;
            }

            ADExeFilePath = System.IO.Path.Combine(AUTODYNInstallDirectory, "autodyn.exe");
            if ( File.Exists(ADExeFilePath) ) 
            { 
                return true;
            }


            if (bInstalled)
                return true;
            else
                return false;
        }

        //----------------------------------------------------------------------------------
        public static DataReference GetSystemReferenceFromAUTODYNContainerReference(IFullContext context, DataContainerReference DataContainerRef)
        {
            // Scans every System in the schematic's static container and returns the first one
            // whose contained containers include one of type AUTODYN_Solution, or null when none
            // does.
            var ContainerRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systemReferenceList = null;
            using (context.ContainerReadLock(ContainerRef))
            {
                systemReferenceList = context.Project.GetDataReferencesByType(ContainerRef, "System");
            }
            foreach (DataReference systemReference in systemReferenceList)
            {
                SystemEntity systemEntity = null;

                // The read lock is taken again for each system, and returning from inside the
                // using block still releases it.
                using (context.ContainerReadLock(ContainerRef))
                {
                    // References that do not implement SystemEntity are skipped.
                    if (context.Project.Implements<SystemEntity>(systemReference))
                    {
                        systemEntity = context.Project.Bind<SystemEntity>(systemReference);
                        foreach (DataContainerReference childDataContainer in systemEntity.ContainsContainers)
                        {
                            if (context.Project.GetContainerType(childDataContainer) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
                            {
                                    return systemReference;                             
                            }
                        }
                    }
                } // Release read lock
            }
            return null;
        }

        //----------------------------------------------------------------------------------
        public static ADDM.UpstreamConnectionsObject GetUpstreamConnections(IQueryContext context,
                                                                DataContainerReference adDataContainer)
        {
            // Binds the first child of type
            // MelvirenAUTODYNDataModelConnectionsUpstreamConnections. It never returns null: it
            // throws if no such child exists or if that child does not implement
            // UpstreamConnectionsObject.
            ADDM.UpstreamConnectionsObject upstreamConnections = null;
            IEnumerable<DataReference> containerChildren = null;
            using (context.ContainerReadLock(adDataContainer))
            {
                // The children are read under the container's lock; the bind below takes a
                // separate lock on the child's own container.
                containerChildren = context.Project.GetAllDataReferences(adDataContainer);
            }
            foreach (DataReference childDataRef in containerChildren)
            {
                if (childDataRef.Type == "MelvirenAUTODYNDataModelConnectionsUpstreamConnections")
                {
                    using (context.ContainerReadLock(childDataRef.Container))
                    {
                        if (context.Project.Implements<ADDM.UpstreamConnectionsObject>(childDataRef))
                        {
                            upstreamConnections = context.Project.Bind<ADDM.UpstreamConnectionsObject>(childDataRef);
                            break;
                        }
                        else
                        {
                            throw new Exception("The Upstream connections object does not implement the UpstreamConnectionsObject class");
                        }
                    }
                }
            }
            if (upstreamConnections == null)
            {
                throw new Exception("We could not find the UpstreamConnections data object in the container");
            }

            return upstreamConnections;
        }


        public static bool IsFromTestbench()
        {
            // True when TESTBENCH_RUN is defined at all, whatever its value.
            if (Environment.GetEnvironmentVariable("TESTBENCH_RUN") != null)
                return true;
            return false;
        }

        private static void RegisterFileTypes(AddinLoadContext context)
        {
            // The two arrays pair by index, each type name with its description passed through
            // Message.Format.
            String[] oFileTypes = new String[] { "AUTODYNSaveFile", "AUTODYNResultsFile", "AUTODYNBaseFile", "AUTODYNPrintFile", "AUTODYNSummaryFile", "AUTODYNCommandLog", "AUTODYNLogFile" };
            String[] oFileDescription = new String[] { Message.Format("AUTODYN Save File"), Message.Format("AUTODYN Results File"), Message.Format("AUTODYN Base File"), Message.Format("AUTODYN Print File"), Message.Format("AUTODYN Summary File"), Message.Format("AUTODYN Command Log"), Message.Format("AUTODYN Log File") };

            // The save file (.ad) is the only type given ImportLegacyDatabase as a type argument;
            // the others pass null there and use "result" or "file" as the fourth argument, for
            // .adres, .ad_base, .prt, .sum and .adc.
            context.FileTypeRepository.RegisterFileTypeTemplate(oFileTypes[0], null, oFileDescription[0], "Autodyn", typeof(ImportLegacyDatabase), new[] { "ad" });
            context.FileTypeRepository.RegisterFileTypeTemplate(oFileTypes[1], null, oFileDescription[1], "result", null, new[] { "adres" });
            context.FileTypeRepository.RegisterFileTypeTemplate(oFileTypes[2], null, oFileDescription[2], "result", null, new[] { "ad_base" });
            context.FileTypeRepository.RegisterFileTypeTemplate(oFileTypes[3], null, oFileDescription[3], "file", null, new[] { "prt" });
            context.FileTypeRepository.RegisterFileTypeTemplate(oFileTypes[4], null, oFileDescription[4], "file", null, new[] { "sum" });
            context.FileTypeRepository.RegisterFileTypeTemplate(oFileTypes[5], null, oFileDescription[5], "file", null, new[] { "adc" });
        }  // registerFileTypes

    }  // class Addin

}  // module Melmedex.Autodyn.Commands
