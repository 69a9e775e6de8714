/*
 * Holds the add-in's process-wide static state, the project queries that simulation commands
 * share, and a small tracing system configured by integer switch levels. StaticHelper is a bag of
 * static fields that other parts of Addin read and write, with several lock objects guarding
 * shared collections. The Addin methods look up containers, entities and connections through
 * ProjectHierarchyHelpers, ProjectSchematicHelper and DataSourceHelper, then either refresh cells,
 * update solver settings, or answer yes/no questions about a model or system type. For tracing,
 * each AddinSwitch subclass reads its level from the "switches" configuration group, clamps it to
 * its own range and turns it into flags. AddinTracing holds one switch of each kind, and
 * SetTraceHandler is called once to attach a console or file listener before WriteLineIf, WriteIf
 * or MethodTracer produce output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel;
using Melviren.Simulation.RemoteItf;
using Melmedex.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melviren.ModelConverter.RemoteLib;
using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core
{
	public partial class Addin : PersistableAddinBase
	{
        /// <summary>
        /// Holds only static members; creating an instance gives no access to separate state, so
        /// every caller shares the same fields.
        /// </summary>
        internal class StaticHelper
        {

            #region Constructor

            public StaticHelper()
            {
                
            }

            #endregion

            /// <summary>
            /// Static fields shared across the add-in; those without an initializer stay null or
            /// false until assigned elsewhere, so readers must handle the unassigned case.
            /// </summary>
            internal static TemplatesLoader.TemplatesData _systemHandler;

            internal static PreferenceHandler prefHandler;

            internal static Addin _addinInstance;

            internal static AddinLoadContext _context;

            internal static DataReference _dsdbRef = null;

            internal static DataReference _mshRef = null;

            internal static DataReference _cadFileRef = null;

            internal static DataReference _externalLoadRef = null;

            internal static DataReference _designAssessmentFileRef = null;

            internal static DesignPointEventHandler _designPointEvtHandler;

            public static string MelmedexWBUCallstackFilePath = null;

            internal static Dictionary<string, bool> ACPAllowRenumberingMapForMigration;

            internal static Dictionary<string, DataContainerReference> _modelProjectDirectories;
            /// <summary>
            /// Starts empty, unlike _modelProjectDirectories above it, which stays null until
            /// something assigns it.
            /// </summary>
            internal static Dictionary<DataContainerReference, IProtectedContext> _modelToParentContext = new Dictionary<DataContainerReference,IProtectedContext>();

            public static bool _filteringUI = false;
            public static bool _deletingSolutionCell = false;

            #region Duplicate type information
            internal static DuplicateType _DuplicateType = DuplicateType.None;
            /// <summary>
            /// Records the new duplicate type locally first, then pushes it as an int under the key
            /// "DuplicateType" to the "Meshing.SetNewDuplicateType" command. Wait blocks the caller
            /// until that asynchronous call finishes, and a failure in the task surfaces here as an
            /// exception from Wait.
            /// </summary>
            internal static void SetDuplicateType(IFullContext context, DuplicateType dt)
            {
                _DuplicateType = dt;
                var args = new ArgumentDictionary();
                args.Add("DuplicateType", (int)dt);
                context.InvokeAsync("Meshing.SetNewDuplicateType", args).Wait();
            }
            internal static TransferType _SwitchingTransferTypeFromACPTo = TransferType.None;
            internal static bool _DuplicateTypeSpecialMeshScenario = false;
            internal static bool _DuplicateTypeSpecialACPScenario = false;
            #endregion Duplicate type information

            internal static WB2ExportDBResult _exportDBResult = null;

            public static bool ProjectEverSaved = false;
            internal static bool _bReplaceOccured = false;

            // Needed to save some information during duplicates 
            // for performance improvement purpose.
            internal static bool _bCachedDataDuringDuplicate = false;
            internal static CachedDuplicateData _cachedDuplicateData = 
                                        new CachedDuplicateData();
            /// <summary>
            /// 1. Duplicated project directories to change.
            /// 2. /wbproj /wbpj project directories to clear the temp directories.
            /// </summary>
            internal static Set<DataContainerReference> _projectDirectoriesToChange = new Set<DataContainerReference>();

            /// <summary>
            /// Lock objects used for mutual exclusion; SolveHandlersLock and the editor queue lock
            /// must be assigned before use, because C# lock on a null reference throws.
            /// </summary>
            public static Object FinishSolutionLock = new Object();

            internal static object _mechanicalEditorMessageQueueLock;
            /// <summary>
            /// Queues of MechanicalEditorMessageInfo keyed by DataReference, meant to be accessed
            /// under _mechanicalEditorMessageQueueLock.
            /// </summary>
            internal static Dictionary<DataReference, Queue<MechanicalEditorMessageInfo>> _mechanicalEditorMessageQueues;

            internal static List<CreateParameterArgs> _listCreateParamArgs = null;

            public static SolveHandlerParser SolveHandlers;
            public static object SolveHandlersLock;
            internal static object MechanicalHideLock;

            internal static List<SimulationEventHandlers> ApplicationToAddinEventHandlers = null;

            internal static bool InBatchModelReplaceWithOperation = false;

            public static bool ShowBetaOptions = false;

            internal static ApplicationManagerService ApplicationManager = null;
            internal static MechanicalApplicationClient ApplicationClient = null;

        }

        /// <summary>
        /// Pairs a container with a design point. With no Equals override, two keys compare equal
        /// under the default struct equality when both fields are equal.
        /// </summary>
        internal struct ResultsDownloadSynchronizerKey
        {
            private DataContainerReference _container;
            private DataReference _designPoint;
            public ResultsDownloadSynchronizerKey(DataContainerReference container,
                                                  DataReference designPoint)
            {
                _container = container;
                _designPoint = designPoint;
            }
        }

        /// <summary>
        /// Refreshes every cell that is in the PreviouslySolved state and has not previously
        /// consumed its upstream data. It does this for all systems linked to the given container
        /// and, when the container is not the model, also for the systems that share that
        /// container's model.
        /// </summary>
        internal static void ForceRefreshIfNotPreviouslyConsumed(IFullContext context, DataContainerReference dcr)
        {
            List<DataReference> systemRefs = ProjectHierarchyHelpers.GetSystemReferencesFromSimulationContainerReference(context, dcr);

            // For a setup, solution or results container, the systems found above may miss systems
            // that reuse the same model, so the model container of the container's own system is
            // found and its systems are appended; duplicates are not removed.
            if (context.Project.GetContainerType(dcr) != "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, dcr);

                DataContainerReference dcrModel = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, systemRef);

                // A null dcrModel means the system has no model cell, and then only the systems
                // found from dcr are processed.
                if (dcrModel != null) systemRefs.AddRange(ProjectHierarchyHelpers.GetSystemReferencesFromSimulationContainerReference(context, dcrModel));
            }

            // Within each system the cells are visited in a fixed order: model, enhanced model,
            // setup, solution, results. Each state check runs after any refresh above it has
            // already been called.
            foreach (DataReference systemRef in systemRefs)
            {
                DataContainerReference dcrModel = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, systemRef);
                
                // All three conditions are needed: the cell exists, its upstream data was not
                // already consumed, and its state is PreviouslySolved. A cell in any other state
                // is left untouched.
                if (dcrModel != null &&
                    !UIHelpers.IsUpstreamDataPreviouslyConsumed(context, dcrModel) &&
                    StateHelper.GetCellState(context, dcrModel) == State.PreviouslySolved)
                {
                    RefreshModel.Call(context, dcrModel, null, true, false);
                }

                DataContainerReference dcrEnhnacedModel = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel", context, systemRef);

                if (dcrEnhnacedModel != null &&
                    !UIHelpers.IsUpstreamDataPreviouslyConsumed(context, dcrEnhnacedModel) &&
                    StateHelper.GetCellState(context, dcrEnhnacedModel) == State.PreviouslySolved)
                {
                    RefreshEnhancedModel.Call(context, dcrEnhnacedModel, null, true, false);
                }

                DataContainerReference dcrSetup = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSetup", context, systemRef);

                if (dcrSetup != null &&
                    !UIHelpers.IsUpstreamDataPreviouslyConsumed(context, dcrSetup) &&
                    StateHelper.GetCellState(context, dcrSetup) == State.PreviouslySolved)
                {
                    RefreshSetup.Call(context, dcrSetup, null, true);
                }

                DataContainerReference dcrSolution = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSolution", context, systemRef);

                if (dcrSolution != null &&
                    !UIHelpers.IsUpstreamDataPreviouslyConsumed(context, dcrSolution) &&
                    StateHelper.GetCellState(context, dcrSolution) == State.PreviouslySolved)
                {
                    RefreshSolution.Call(context, dcrSolution);
                }

                DataContainerReference dcrResults = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationResults", context, systemRef);

                if (dcrResults != null &&
                    !UIHelpers.IsUpstreamDataPreviouslyConsumed(context, dcrResults) &&
                    StateHelper.GetCellState(context, dcrResults) == State.PreviouslySolved)
                {
                    RefreshResults.Call(context, dcrResults, true);
                }
            }
        }

        /// <summary>
        /// Returns every SimulationModel container in the project, whatever system it belongs to.
        /// </summary>
        internal static IEnumerable<DataContainerReference> GetAllModelContainers(IFullContext context)
        {
            return context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel");
        }

        /// <summary>
        /// Matches the data type by exact string equality; an empty sequence gives false.
        /// </summary>
        internal static bool HasDataType(IEnumerable<Connection> connections, string dataType)
        {
            return connections.Any(c => c.dataType == dataType);
        }

        /// <summary>
        /// Counts connections whose data type equals dataType exactly; an empty sequence gives 0.
        /// </summary>
        internal static int GetLinkCount(IEnumerable<Connection> connections, string dataType)
        {
            return connections.Count(c => c.dataType == dataType);
        }

        /// <summary>
        /// This returns true only for the MELMEDEX solver with Structural physics and one of the
        /// listed analysis types. Only the first value of each property is checked, and a missing
        /// key gives false.
        /// </summary>
        internal static bool IsACPSetupToModelLinkAllowed(SystemPropertyDictionary targetSystemProperties)
        {
            if (targetSystemProperties.ContainsKey("PhysicsType") && 
                targetSystemProperties.ContainsKey("AnalysisType") &&
                targetSystemProperties.ContainsKey("SolverType"))
            {
                // Each property holds a list of values, and only index 0 is read, so an empty list
                // under a present key would throw here.
                string physics = targetSystemProperties["PhysicsType"][0];
                string analysis = targetSystemProperties["AnalysisType"][0];
                string solver = targetSystemProperties["SolverType"][0];
                if (solver == "MELMEDEX" && 
                    physics == "Structural")
                {
                    // The comparison is case-sensitive. For example, solver "MELMEDEX", physics
                    // "Structural" and analysis "Modal" give true, while "modal" or "Thermal" fall
                    // through to false.
                    if (analysis == "Harmonic" ||   
                        analysis == "Buckling" ||
                        analysis == "Modal" ||
                        analysis == "RandomVibration" ||
                        analysis == "ResponseSpectrum" ||
                        analysis == "Static" ||
                        analysis == "Transient" ||
                        analysis == "Explicit")
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// First re-reads the solve handler definitions, then pushes the chosen queue and solve
        /// manager into the settings entity of every solution cell fed by the given model. A null
        /// modelReference does only the re-read.
        /// </summary>
        internal static void UpdateSolverManagerAndQueueBasedOnUserSettings(IFullContext context, 
            DataReference modelReference)
        {
            // Need to update for all SIM nodes in the same system.
            lock (StaticHelper.SolveHandlersLock)
            {
                // Runs under SolveHandlersLock so that concurrent callers do not parse into the
                // shared SolveHandlers at the same time; DefaultSolveHandlerName is read below
                // after this refresh.
                StaticHelper.SolveHandlers.ParseSolveHandlers();
            }
            if (modelReference != null)
            {
                DataContainerReference targetContainer = modelReference.Container;
                DataSourceHelper helper = new DataSourceHelper(context);
                // Scans every solution container in the project and keeps those whose
                // SimulationModel source container is the target. This way all solution cells
                // sharing that model are updated, not only one.
                foreach (DataContainerReference sourceContainer in context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution"))
                {
                    if (helper.GetSourceContainer(sourceContainer, "Melmedex.Simulation.Core.Addin:SimulationModel", false) == targetContainer)
                    {
                        DataReference entityRef = helper.GetEntity(
                            sourceContainer, 
                            "SimulationSolutionSettings", 
                            (SourceContainerDictionary)null);
                        SimulationSolutionSettingsEntity entity =
                                context.Project.TryBind<SimulationSolutionSettingsEntity>(entityRef);
                        if (entity != null)
                        {
                            // The literal option text picks the source: "Use application default"
                            // takes the handler parser's default name, and any other value uses
                            // the entity's own SolveProcessSetting.
                            if (entity.UpdateOption == "Use application default")
                            {
                                entity.SetQueueAndSolveManger(StaticHelper.SolveHandlers.DefaultSolveHandlerName);
                            }
                            else
                            {
                                entity.SetQueueAndSolveManger(entity.SolveProcessSetting);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Treats a model as assembled when any ContainerConnections entity in its container holds
        /// a connection of one of five listed data types. The first match returns true; no entities
        /// or no match gives false.
        /// </summary>
        internal static bool IsAssembledModel(IFullContext context,
            DataReference modelContainer)
        {
            IEnumerable<DataReference> dataRefs =
                                ProjectSchematicHelper.GetDataReferencesByType(context,
                                modelContainer.Container, "ContainerConnections");
            if (dataRefs != null)
            {
                foreach (DataReference dataRef in dataRefs)
                {
                    ContainerConnections containerConnections =
                        DataModelHelper.TryBind<ContainerConnections>(context, dataRef);
                    // TryBind may return null; such a reference is skipped.
                    if (containerConnections == null) continue;
                    // BuildConnectionSet is rebuilt for each entity, and the loop stops at the
                    // first qualifying connection.
                    foreach (Connection conn in containerConnections.BuildConnectionSet())
                    {
                        if (conn.dataType == "SimulationModelGeneratedMesh"     || 
                            conn.dataType == "ExternalModelOutputProvider"      ||
                            conn.dataType == "InputFile"                        ||
                            conn.dataType == "SimulationSolutionOutputProvider" ||
                            conn.dataType == "MeshingAssemblyTransferType")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Binds the first MeshConversionOptionsEntity reference in the container and ignores any
        /// further ones. It returns null when the container has none.
        /// </summary>
        internal static MeshConversionOptions GetMeshConversionOptions(IFullContext context,
            DataContainerReference modelContainerReference)
        {
            IEnumerable<DataReference> materialClassesEntities =
                                        ProjectSchematicHelper.GetDataReferencesByType(
                                        context, modelContainerReference,
                                        "MeshConversionOptionsEntity");
            // Any() and ToList() each enumerate the sequence; only index 0 of the list is used.
            if (materialClassesEntities.Any())
            {
                List<DataReference> materialClassesEntitiesList = materialClassesEntities.ToList();
                DataReference entityRef = materialClassesEntitiesList[0];
                MeshConversionOptions entity = context.Project.Bind<MeshConversionOptions>(entityRef);
                if (entity != null) return entity;
            }
            return null;
        }

        /// <summary>
        /// Binds the first MechanicalSystemType entity in the container. It returns null both when
        /// no such reference exists and when Bind yields null.
        /// </summary>
        internal static SystemTypeObject GetSystemType(IQueryContext context, 
            DataContainerReference containerReference)
        {
            IEnumerable<DataReference> entityRefs =
                                        ProjectSchematicHelper.GetDataReferencesByType(
                                        context, containerReference,
                                        "MechanicalSystemType");
            DataReference entityRef = entityRefs.FirstOrDefault();
            if (entityRef == null)
            {
                return null;
            }
            SystemTypeObject systemType = context.Project.Bind<SystemTypeObject>(entityRef);
            if (systemType == null)
            {
                return null;
            }
            return systemType;
        }

        /// <summary>
        /// All five helper predicates are evaluated before the test. The result is true if the
        /// analysis, physics and solver strings match any one of them, and false otherwise. A null
        /// argument throws on the first property read.
        /// </summary>
        internal static bool IsExternalModelOutputProvidingSystem(SystemTypeObject systemTypeObject)
        {
            string analysisType = systemTypeObject.AnalysisType;
            string physicsType = systemTypeObject.PhysicsType;
            string solverType = systemTypeObject.SolverType;

            bool staticStructuralMelmedex = ExternalModelOutputProviderHelper.IsStaticStructuralMelmedex(analysisType,
                physicsType, solverType);
            bool transientStructuralMelmedex = ExternalModelOutputProviderHelper.IsTransientStructuralMelmedex(analysisType,
                physicsType, solverType);
            bool modalStructuralMelmedex = ExternalModelOutputProviderHelper.IsModalStructuralMelmedex(analysisType,
                physicsType, solverType);
            bool modalMultiphysicsMelmedex = ExternalModelOutputProviderHelper.IsModalMultiphysicsMelmedex(analysisType,
                physicsType, solverType);
            bool bucklingStructuralMelmedex = ExternalModelOutputProviderHelper.IsBucklingStructuralMelmedex(analysisType,
                physicsType, solverType);

            // Return false if not from a supported solver configuration.
            if (staticStructuralMelmedex || transientStructuralMelmedex || modalMultiphysicsMelmedex || modalStructuralMelmedex || bucklingStructuralMelmedex)
            {
                return true;
            }

            // default
            return false;
        }

        /// <summary>
        /// Like IsExternalModelOutputProvidingSystem but using
        /// SimulationSolutionOutputProviderHelper. It also accepts explicit Autodyn and rigid-body
        /// dynamics systems, so the two predicates can disagree for the same system type.
        /// </summary>
        internal static bool IsSimulationSolutionOutputProvidingSystem(SystemTypeObject systemTypeObject)
        {
            bool staticStructuralMelmedex = SimulationSolutionOutputProviderHelper.IsStaticStructuralMelmedex(systemTypeObject.AnalysisType,
                systemTypeObject.PhysicsType, systemTypeObject.SolverType);
            bool transientStructuralMelmedex = SimulationSolutionOutputProviderHelper.IsTransientStructuralMelmedex(systemTypeObject.AnalysisType,
                systemTypeObject.PhysicsType, systemTypeObject.SolverType);
            bool modalStructuralMelmedex = SimulationSolutionOutputProviderHelper.IsModalStructuralMelmedex(systemTypeObject.AnalysisType, systemTypeObject.PhysicsType,
                systemTypeObject.SolverType);
            bool modalMultiphysicsMelmedex = SimulationSolutionOutputProviderHelper.IsModalMultiphysicsMelmedex(systemTypeObject.AnalysisType,
                systemTypeObject.PhysicsType,
                systemTypeObject.SolverType);
            bool bucklingStructuralMelmedex = SimulationSolutionOutputProviderHelper.IsBucklingStructuralMelmedex(systemTypeObject.AnalysisType,
                                            systemTypeObject.PhysicsType,
                                            systemTypeObject.SolverType);
            bool explicitStructuralAutodyn = SimulationSolutionOutputProviderHelper.IsExplicitStructuralAutodyn(systemTypeObject.AnalysisType,
                systemTypeObject.PhysicsType, systemTypeObject.SolverType);
            bool isRigidBody = SimulationSolutionOutputProviderHelper.IsRigidBodyDynamics(systemTypeObject.AnalysisType,
                systemTypeObject.PhysicsType, systemTypeObject.SolverType);

            // Rigid-body dynamics is kept out of this test and returned last, so the result is
            // true for any listed configuration or a rigid-body one.
            if (staticStructuralMelmedex ||
                transientStructuralMelmedex ||
                explicitStructuralAutodyn ||
                modalStructuralMelmedex ||
                bucklingStructuralMelmedex ||
                modalMultiphysicsMelmedex)
            {
                return true;
            }

            return isRigidBody;
        }

        /// <summary>
        /// Returns the first data reference of the given type in the container, or null when there
        /// is none. The cast requires context to implement IReadLockContainer, otherwise an
        /// InvalidCastException is thrown.
        /// </summary>
        internal static DataReference GetDataReferenceFromContainerByType(string type,
            IQueryContext context, DataContainerReference container)
        {
            IEnumerable<DataReference> drList;
            // We need a read lock since we are enumerating the list of data refs
            using (((IReadLockContainer)context).ContainerReadLock(container))
            {
                // Both the IsEmpty check and First enumerate drList. Returning inside the using
                // block means the read lock is released only after First has produced its result.
                drList = context.Project.GetDataReferencesByType(container, type);
                if (drList.IsEmpty()) return null;

                return ListOperations.First(drList);
            }
        }

        #region Message Passing

        /// <summary>
        /// Read-only pair of message text and level; values of this type are stored per
        /// DataReference in StaticHelper._mechanicalEditorMessageQueues.
        /// </summary>
        internal struct MechanicalEditorMessageInfo
        {
            private string _message;
            private MessageLevel _level;
            public MechanicalEditorMessageInfo(string message, MessageLevel level)
            {
                _message = message;
                _level = level;
            }
            public string Message { get { return _message; } }
            public MessageLevel Level { get { return _level; } }
        }
        #endregion
      
    }

    /// <summary>
    /// Carries values cached during a duplicate operation; it is held in
    /// StaticHelper._cachedDuplicateData and flagged by _bCachedDataDuringDuplicate.
    /// </summary>
    internal class CachedDuplicateData
    {
        #region Fields
        /// <summary>
        /// -1 is both the initial value and the value Reset restores.
        /// </summary>
        private int _ResultId = -1;
        #endregion

        #region Properties
        public int ResultId
        {
            get { return _ResultId; }
            set { _ResultId = value; }
        }
        #endregion

        #region Methods
        public void Reset()
        {
            _ResultId = -1;
        }
        #endregion
    }

    #region Switches

    /// <summary>
    /// Base class for all add-in switches. These switches are used for trace purposes.
    /// </summary>
    public abstract class AddinSwitch
    {
        /// <summary>
        /// Every switch reads its level from this configuration group, using the switch name as the
        /// key.
        /// </summary>
        private const string _group = "switches";
        private string _name;
        private string _description;
        protected int _level;

        /// <summary>
        /// Maps a raw level onto the subclass's own flags. It is called from the base constructor
        /// before any derived constructor body runs, so overrides must depend only on the value
        /// passed in.
        /// </summary>
        protected abstract void SetSwitchLevel(int level);

        /// <summary>
        /// Reads the level text once at construction. Missing or empty text gives level 0, and
        /// non-numeric text makes int.Parse throw from the constructor.
        /// </summary>
        public AddinSwitch(string name, string description)
        {
            this._name = name;
            this._description = description;

            string levelText = DllConfiguration.GetSetting(_group, _name);

            if (string.IsNullOrEmpty(levelText)) _level = 0;
            else _level = int.Parse(levelText);

            // _level keeps the parsed value unclamped, while the subclass clamps only its derived
            // setting.
            SetSwitchLevel(_level);
        }

        public int Level
        {
            get { return _level; }
            // The subclass applies its clamped form, but the raw value is stored. For example,
            // setting 9 on a MethodTracingSwitch traces as level 3, yet Level reads back 9.
            set { SetSwitchLevel(value); _level = value; }
        }

    }


    /// <summary>
    /// Chooses where AddinTracing sends output; its setting is read by WriteLineIf, WriteIf and
    /// SetTraceHandler.
    /// </summary>
    public class TraceOutputListenerSwitch : AddinSwitch
    {
        private TraceOutputListenerSwitchSetting _outputSetting;

        #region Constructor
        public TraceOutputListenerSwitch(string description) : base(AddinTracing.TraceOutputListenerString, description)
        {
        }
        #endregion

        #region Method Override
        protected override void SetSwitchLevel(int value)
        {
            // Clamps to 0..2 before the cast, so a configured 7 becomes 2 and -1 becomes 0.
            if (value < 0)
                value = 0;
            else if (value > 2)
                value = 2;
            _outputSetting = (TraceOutputListenerSwitchSetting)value;
        }
        #endregion

        public TraceOutputListenerSwitchSetting TraceListenerSwitch
        {
            get { return _outputSetting; }
        }
    }


    /// <summary>
    /// Turns a level into four threshold flags; each flag is true when the level is at or above
    /// that enum member.
    /// </summary>
    public class MessageTracingSwitch : AddinSwitch
    {
        private MessageTracingSwitchLevel _messageLevel;

        #region Constructor

        public MessageTracingSwitch(string description) : base(AddinTracing.MessageTraceString, description)
        {
        }
        #endregion

        #region Method Override

        protected override void SetSwitchLevel(int value)
        {
            // Clamps to 0..4; for example, a configured 10 acts as 4 and -3 as 0.
            if (value < 0)
                value = 0;
            else if (value > 4)
                value = 4;
            _messageLevel = (MessageTracingSwitchLevel)value;

        }
        #endregion

        #region Properties

        public bool Error { get { if (_messageLevel >= MessageTracingSwitchLevel.Error) return true; else return false; } }

        public bool Warning { get { if (_messageLevel >= MessageTracingSwitchLevel.Warning) return true; else return false; } }

        public bool Info { get { if (_messageLevel >= MessageTracingSwitchLevel.Info) return true; else return false; } }

        public bool Verbose { get { if (_messageLevel >= MessageTracingSwitchLevel.Verbose) return true; else return false; } }

        #endregion

    }


    /// <summary>
    /// A two-state switch: after clamping to 0..1, tracing is on only when the value equals
    /// ExceptionTracingSwitchLevel.On.
    /// </summary>
    public class ExceptionTracingSwitch : AddinSwitch
    {
        private bool _on;
        private ExceptionTracingSwitchLevel _exceptionLevel;

        #region Constructor
        public ExceptionTracingSwitch(string description)
            : base(AddinTracing.ExceptionTraceString, description)
        {
        }
        #endregion

        #region Method Override
        protected override void SetSwitchLevel(int value)
        {
            if (value < 0)
                value = 0;
            else if (value > 1)
                value = 1;
            // _on is reset before the test, so a later call with a lower level turns tracing off
            // again.
            _on = false;
            if (value == (int)ExceptionTracingSwitchLevel.On)
                _on = true;

            _exceptionLevel = (ExceptionTracingSwitchLevel)value;
        }
        #endregion

        public bool TraceExceptions
        {
            get { return _on; }
        }
    }


    /// <summary>
    /// Splits a level into separate enter and exit flags used by MethodTracer.
    /// </summary>
    public class MethodTracingSwitch : AddinSwitch
    {
        private bool _enter;
        private bool _exit;
        private MethodTracingSwitchLevel _methodLevel;

        #region Constructor
        public MethodTracingSwitch(string description) : base(AddinTracing.MethodTraceString, description)
        {
        }
        #endregion

        #region Method Override
        protected override void SetSwitchLevel(int value)
        {
            // Clamps to 0..3 so that the comparisons below see only defined levels.
            if (value < 0)
                value = 0;
            else if (value > 3)
                value = 3;

            // Both flags are cleared first, so each call fully replaces the previous enter/exit
            // choice.
            _enter = false;
            _exit = false;

            // Both turns on enter and exit tracing, OnlyEnter only enter, and OnlyExit only exit;
            // any other value leaves both off.
            if (value == (int)MethodTracingSwitchLevel.Both || value == (int)MethodTracingSwitchLevel.OnlyEnter)
                _enter = true;
            if (value == (int)MethodTracingSwitchLevel.Both || value == (int)MethodTracingSwitchLevel.OnlyExit)
                _exit = true;

            this._methodLevel = (MethodTracingSwitchLevel)value;
        }
        #endregion

        public bool TraceEnter
        {
            get { return _enter; }
        }

        public bool TraceExit
        {
            get { return _exit; }
        }
    }
    #endregion

    #region MethodTracing

    /// <summary>
    /// Helper class to setup entering and exiting methods.
    /// </summary>
    public class MethodTracer : IDisposable
    {
        /// <summary>
        /// If the method tracing switch is set we write entering to the trace.
        /// </summary>
        public MethodTracer()
        {
            // Meant for a using block: construction writes the entering line and Dispose writes
            // the exiting line, each only when its flag is on. Touching AddinTracing here also
            // triggers its static switches to load from configuration.
            if (AddinTracing.MethodTracing.TraceEnter)
                AddinTracing.WriteLineIf(true, "Entering " + GetMethodInfo());
        }

        public void Dispose()
        {
            // Output still goes through WriteLineIf, so nothing appears when the output setting is
            // Debug.
            if (AddinTracing.MethodTracing.TraceExit)
                AddinTracing.WriteLineIf(true, "Exiting " + GetMethodInfo());
        }

        /// <summary>
        /// Gets the method name and type. Will write "" if anything fails.
        /// </summary>
        private string GetMethodInfo()
        {
            try
            {
                StackTrace stackTrace = new StackTrace(true);
                // Frame 0 is GetMethodInfo, frame 1 is the constructor or Dispose that called it,
                // and frame 2 is the method being traced.
                StackFrame stackFrame = stackTrace.GetFrame(2);
                // When frame 2 is a constructor, the as-cast yields null and the next line throws;
                // the catch then turns this into an empty string.
                MethodInfo methodInfo = stackFrame.GetMethod() as MethodInfo;

                string paramString = null;
                // Builds a comma-separated parameter list. For a method with no parameters,
                // paramString stays null and concatenation renders it as empty, giving "()".
                foreach (ParameterInfo paramInfo in methodInfo.GetParameters())
                {

                    if (paramString == null)
                        paramString = paramInfo.ToString();
                    else
                        paramString += ", " + paramInfo.ToString();
                }

                // Produces text like "System.Void Namespace.Type.Method(System.Int32 x)" from the
                // return type, reflected type, name and parameters.
                return (methodInfo.ReturnType + " " + methodInfo.ReflectedType + "." + methodInfo.Name + "(" + paramString + ")");
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
    #endregion

    #region Tracing

    /// <summary>
    /// Helper class to trace messages to an output stream. You can change the stream by changing the output setting under the config file section. 
    /// It can be changed to errors or all messages. It can also be outputed to a file or the console window.
    /// By default it outputs both messages and errors out to the console.
    /// </summary>
    public class AddinTracing
    {

        #region Switch Names

        /// <summary>
        /// These names are the configuration keys each switch reads from the "switches" group.
        /// </summary>
        public const string TraceOutputListenerString = "TraceOutputListener";
        public const string MessageTraceString = "MessageTracing";
        public const string ExceptionTraceString = "ExceptionTracing";
        public const string MethodTraceString = "MethodTracing";

        #endregion

        #region Switch and Tracing Setup

        /// <summary>
        /// Static initializers run in this order on first use of AddinTracing, and each one reads
        /// its level from configuration in its constructor.
        /// </summary>
        private static TraceOutputListenerSwitch _traceOutputListenerSwitch = new TraceOutputListenerSwitch("Key to determine which stream to output.");
        private static MethodTracingSwitch _methodTracing = new MethodTracingSwitch("Method tracing switch set from app.config file.");
        private static ExceptionTracingSwitch _exceptionTracing = new ExceptionTracingSwitch("Exception tracing switch set from the app.config file");
        private static MessageTracingSwitch _messageTracing = new MessageTracingSwitch("Message tracing switch set from the app.config file");

        /// <summary>
        /// Empty means the file has not been created yet; TraceFilePath fills it on first access.
        /// </summary>
        private static string _traceFilePath = "";

        #endregion

        /// <summary>
        /// Function to write to the Trace.WriteLine if Condition is true.
        /// This function will determine if tracing is enabled.
        /// </summary>
        public static void WriteLineIf(bool bCondition, string line)
        {
            // When the output setting is Debug, nothing is written through Trace, whatever
            // bCondition is.
            if (_traceOutputListenerSwitch.TraceListenerSwitch == TraceOutputListenerSwitchSetting.Debug)
                return;
            // Trace.WriteLineIf goes to every listener in Trace.Listeners, including those added
            // by SetTraceHandler.
            Trace.WriteLineIf(bCondition, line);
            
        }

        /// <summary>
        /// Function to trace messages to a output stream, does not automatically add newline.
        /// </summary>
        public static void WriteIf(bool bCondition, string line)
        {
            // Same Debug check as WriteLineIf, but no newline is appended.
            if (_traceOutputListenerSwitch.TraceListenerSwitch == TraceOutputListenerSwitchSetting.Debug)
                return;
            Trace.WriteIf(bCondition, line);
        }


        /// <summary>
        /// If the trace output stream is to a file this will return the full path name to the file.
        /// If the stream is not set to write output to a file then an empty string will be returned.
        /// </summary>
        public static string TraceFilePath
        {
            get
            {
                // The first access creates the path and writes a header. Later accesses return the
                // cached path and write nothing more, because nothing clears _traceFilePath.
                if (string.IsNullOrEmpty(_traceFilePath))
                {
                    Assembly thisAssembly = Assembly.GetExecutingAssembly();
                    string assemblyName = thisAssembly.ManifestModule.Name;
                    // Builds the path as temp folder plus module name plus ".trace"; for a module
                    // "X.dll" this gives "X.dll.trace" in the temp folder.
                    _traceFilePath = System.IO.Path.GetTempPath() + assemblyName + ".trace";
                    // Opens the file in append mode, so earlier runs' output is kept and each
                    // process adds a new banner with the current time.
                    System.IO.StreamWriter fOut = new System.IO.StreamWriter(_traceFilePath, true);

                    fOut.WriteLine();
                    fOut.WriteLine("=======================================================");
                    fOut.WriteLine("Tracing " + assemblyName + " run at " + System.DateTime.Now.ToString());
                    fOut.WriteLine("=======================================================");
                    fOut.WriteLine();

                    fOut.Close();
                }

                return _traceFilePath;
            }
        }


        /// <summary>
        /// This is a static function that must be called once to set the
        /// trace handler.
        /// </summary>
        public static void SetTraceHandler()
        {
            // For PrirezaStream, a ConsoleTraceListener is added only if none is present, so
            // repeated calls do not duplicate console output.
            if (_traceOutputListenerSwitch.TraceListenerSwitch == TraceOutputListenerSwitchSetting.PrirezaStream)
            {
                foreach (TraceListener trace in Trace.Listeners)
                    if (trace is ConsoleTraceListener)
                        return;
                Trace.Listeners.Add(new ConsoleTraceListener());
            }
            else if (_traceOutputListenerSwitch.TraceListenerSwitch == TraceOutputListenerSwitchSetting.FileStream)
            {
                // AutoFlush makes each trace write reach the file immediately. No
                // existing-listener check is made in this branch, so each call adds another file
                // listener. Other settings add no listener.
                Trace.AutoFlush = true;
                Trace.Listeners.Add(new TextWriterTraceListener(TraceFilePath));
            }
        }

        /// <summary>
        /// Read-only access to the shared switches so that callers can test their flags before
        /// building trace text.
        /// </summary>
        public static MethodTracingSwitch MethodTracing { get { return AddinTracing._methodTracing; } }

        public static ExceptionTracingSwitch ExceptionTracing { get { return AddinTracing._exceptionTracing; } }

        public static MessageTracingSwitch MessageTracing { get { return AddinTracing._messageTracing; } }
    }
    #endregion
}
