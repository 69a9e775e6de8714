using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Melviren.CCL;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Messaging;
using Melmedex.CFX.CFXCore.App;
using Melmedex.CFX.CFXCore.Utils;
using Melmedex.CFX.CFXCore.Rsm;
using Melmedex.CFX.CFXCore.Commands;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Commands;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.DataTransfer;
using Melmedex.CFX.Foundation.Events;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.JobManager;
using Melmedex.JobManager.Data;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Update;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Inquiring;
using Melmedex.Addins.Infrastructure.Solving.Updating;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Addins.Infrastructure.Solving.Xml;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// CFX Solution datatype.
    /// </summary>
    [DataEntity(
        "CFXSolutionProperties",
        Exposure = ExposureLevel.All,
        JournalVariableName = "cfxSolutionProperties",
        ContainerTypes = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer",
        MemberApplicabilityHandler = typeof(SolutionMemberApplicabilityHandler))]
    public partial class CFXSolutionSource : CUESourceDataObject, IPreImportableMesh, ISingleEntityModifiedEventHandler, 
                                     ISolvableDataObject, ISolverErrorProvider, ICanStartSolverRsmTask, ICanStartSolverBackgroundTask, ICanStartSolverTask, ISandboxHookDataObject, IDataModelObject, ICustomizeSecInput
    {
        #region Members

        /// <summary>
        /// Define the options for the Solver Command Mode.
        /// <summary>
        [SpecAttribute(
            OptionLabels = new string[] { "Foreground Task", "Background Task" })]
        public enum SolverCommandModeEnum
        {
            /// <summary>
            /// Select the solver mode to Foreground.
            /// <summary>
            Foreground,

            /// <summary>
            /// Select the solver mode to Background.
            /// <summary>
            Background
        }

        /// <summary>
        /// Define the options for the Activity State.
        /// <summary>
        [SpecAttribute(
            OptionLabels = new string[] { "Inactive", "Foreground Solution in progress", "Background Solution in progress" })]
        public enum ActivityEnum
        {
            /// <summary>
            /// Select the solution state to inactive.
            /// <summary>
            Inactive,

            /// <summary>
            /// Select the solution state to foreground.
            /// <summary>
            ForegroundProgress,

            /// <summary>
            /// Select the solution state to background.
            /// <summary>
            BackgroundProgress
        }

        /// <summary>
        /// Define the options for the Execution control source
        /// <summary>
        [SpecAttribute(
            OptionLabels = new string[] { "Warn", "Use Setup Cell Execution Control", "Use Solution Cell Execution Control" })]
        public enum ExecutionControlSourceEnum
        {
            /// <summary>
            /// Select the Execution control source to issue a warning.
            /// <summary>
            IssueWarning,
            /// <summary>
            /// Select the Execution control source to the one in the Setup cell.
            /// <summary>
            UseExecutionControlFromSetup,
            /// <summary>
            /// Select the Execution control source to the one in the Solution cell.
            /// <summary>
            UseExecutionControlFromSolution
        }

        /// <summary>
        /// Define the options for the Initialization Option.
        /// <summary>
        [SpecAttribute(
            OptionLabels = new string[] { "Automatic", "Update from cached solution data if possible", "Update from current solution data if possible", "Update from initial conditions" },
            OptionFeatureFlags = new String[] { "CFX.CacheSolutionData", "CFX.CacheSolutionData", null, null })]
        public enum InitializationOptionEnum
        {
            /// <summary>
            /// Select Initialization Option to Automatic.
            /// <summary>
            Automatic,

            /// <summary>
            /// Select Initialization Option to use cached solution data.
            /// <summary>
            CachedSolutionData,

            /// <summary>
            /// Select Initialization Option to use current cached data.
            /// <summary>
            CurrentSolutionData,

            /// <summary>
            /// Select Initialization Option to use initial conditions data.
            /// <summary>
            InitialConditions
        }

        /// <summary>
        /// Define the options for the MRES Option.
        /// <summary>
        [SpecAttribute(
            OptionLabels = new string[] { "Complete History as a Single Case", "Complete History as Separate Cases", "Last Results Only" })]
        public enum MResOptionsEnum
        {
            /// <summary>
            /// Select the MRES Option to use all configurations as a single case.
            /// <summary>
            AllConfigsSingleCase,

            /// <summary>
            /// Select the MRES Option to use all configurations as separate cases.
            /// <summary>
            AllConfigsSeparateCases,

            /// <summary>
            /// Select the MRES Option to use the last configuration only.
            /// <summary>
            LastConfigOnly
        }

        /// <summary>
        /// Reference to CFX results file. Used to find data to transfer to downstream systems.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Required)]
        public DataReference CurrentResultsRef;

        /// <summary>
        /// Execution control CCL defined in upstream system..
        /// </summary>
        [Spec(Default = "", Usage = SpecUsage.Required, Exposure = ExposureLevel.Hidden)]
        public String UpstreamExecutionControlCCL;

        /// <summary>
        /// Initialization Option
        /// </summary>
        [Spec(Label = "Initialization Option", Default = InitializationOptionEnum.CurrentSolutionData, Usage = SpecUsage.Required, Exposure = ExposureLevel.All)]
        public InitializationOptionEnum InitializationOption;

        /// <summary>
        /// Instructs the Solver to automatically cache the solution data.
        /// </summary>
        [Spec(Label = "Cache Solution Data", Feature = "CFX.CacheSolutionData", Exposure = ExposureLevel.All, Default = false, Usage = SpecUsage.Required)]
        public bool CacheSolutionData;

        /// <summary>
        /// If true, the solution component will throw away old results after
        /// a successful run.
        /// </summary>
        [Spec(Label = "Keep Latest Solution Data Only", Feature = "CFX.KeepLatestSolutionOnly", Exposure = ExposureLevel.All, Default = true, Usage = SpecUsage.Required)]
        public bool KeepLatestSolutionOnly;

        /// <summary>
        /// Indicates solver command mode: Foreground or background
        /// </summary>
        private SolverCommandModeEnum _solverCommandMode = SolverCommandModeEnum.Foreground;
        [Spec(Label = "Update Option", Default = SolverCommandModeEnum.Foreground, Access = SpecAccess.ReadWrite, Usage = SpecUsage.Required, Exposure = ExposureLevel.Hidden)]
        [Obsolete("Supported only for backward compatibility. Not used")]
        public SolverCommandModeEnum SolverCommandMode
        {
            get
            {
                return _solverCommandMode;
            }
            set
            {
                _solverCommandMode = value;

                // The setter is used (by journaling) only if everything required for it was provided by the user journal.
                // Only for backward compatibility.
                if (CurrentContext.IsWriteContext && (Container != null))
                {
                    IFullContext context = CurrentContext.AsWriteContext;
                    string allContext = context.ToString();

                    // The legacy property reaches ComponentSolveSettings only when it comes from a
                    // journaled SetEntityProperty; other writes just store the field.
                    if (allContext.Contains("SetEntityProperty"))
                    {
                        ComponentSolveSettingsEntity componentSolveSettings = null;
                        try
                        {
                            componentSolveSettings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(CurrentContext.AsQueryContext, Container);
                            if (value == SolverCommandModeEnum.Background)
                            {
                                 componentSolveSettings.UpdateOption = JobRunMode.Background;
                            }
                            else
                            {
                                componentSolveSettings.UpdateOption = JobRunMode.Foreground;
                            }
                        }
                        catch(Exception ex)
                        {
                            String what = "Setting SolverCommandMode";
                            String msg = Message.Format("Could not set the 'UpdateOption' using legacy SolverCommandMode. Reason :") + " " + ex.Message;
                            String diag = Message.Format("Please modify the journal to set the 'UpdateOption' of the ComponentSolveSettings based on the 'SolverCommandMode'.");
                            ErrorMessage.showMessage(context, MessageType.Error, what, msg, diag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicates: MRES option for loading multiconfiguration results file
        /// </summary>
        [Spec(Label = "Load Option", Group = "Multi-configuration Post Processor File Load Options", Default = MResOptionsEnum.LastConfigOnly, Usage = SpecUsage.Required, Exposure = ExposureLevel.All)]
        public MResOptionsEnum LoadMResOptions;

        /// <summary>
        /// The MRES Load Option
        /// </summary>
        [Spec(Label = "MRES Load Option", Usage = SpecUsage.Required, Access = SpecAccess.Computed, Exposure = ExposureLevel.Hidden, IsPersistent=false)]
        public string MResLoadOption
        {
            get
            {
                if (LoadMResOptions == MResOptionsEnum.AllConfigsSingleCase)
                {
                    return "MRES = Single Case";
                }
                else if (LoadMResOptions == MResOptionsEnum.AllConfigsSeparateCases)
                {
                    return "MRES = Separate Cases";
                }
                return "MRES = Last Case";
            }
        }

        /// <summary>
        /// Reference to CFX results file that would contain failure info.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Usage = SpecUsage.Required, Exposure = ExposureLevel.Hidden)]
        public DataReference FailedRun;

        /// <summary>
        /// Path of a custom solver executable.
        /// </summary>
        [Spec(SpecType = typeof(FilePathSpec), Exposure = ExposureLevel.All, Label = "Custom Solver Executable", Default = "", IsOptional = true)]
        public string SolverPath;

        /// <summary>
        /// Additional solver arguments.
        /// </summary>
        [Spec(Exposure = ExposureLevel.All, Label = "Solver Arguments", Default = "", IsOptional = true)]
        public string SolverArguments;

        /// <summary>
        /// Get the failed CFX run, if any.
        /// </summary>
        public CFXSolverRun FailedCFXRun
        {
            get
            {
                if (FailedRun == null)
                {
                    return null;
                }

                try
                {
                    // A dangling reference is reported as no run instead of an exception.
                    return Container.GetDataObject(FailedRun.DataIdentifier.GetTypeNamePair()) as CFXSolverRun;
                }
                catch (DataEntityNotFoundException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Get the CFX results file from the current completed run ,if any.
        /// </summary>
        public CFXSolverRun CurrentResults
        {
            get
            {
                if (CurrentResultsRef == null)
                {
                    return null;
                }

                try
                {
                    return Container.GetDataObject(CurrentResultsRef.DataIdentifier.GetTypeNamePair()) as CFXSolverRun;
                }
                catch (DataEntityNotFoundException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Execution control CCL defined in this system..
        /// </summary>
        [Spec(Label = "Execution Control", Default = "", Usage = SpecUsage.Required, Exposure = ExposureLevel.Hidden)]
        public String ExecutionControlCCL { get; set; }

        /// <summary>
        /// Execution control source to use when there is a conflict.
        /// </summary>
        [Spec(Label = "Execution Control Conflict Option", Default = ExecutionControlSourceEnum.IssueWarning, Usage = SpecUsage.Required, Exposure = ExposureLevel.All)]
        public ExecutionControlSourceEnum ExecutionControlOption;

        /// <summary>
        /// Is there a conflict?
        /// </summary>
        [Spec(Usage = SpecUsage.Required, Exposure = ExposureLevel.Hidden, Default = false)]
        public bool HaveExecutionControlConflict;

        /// <summary>
        /// True indicates run in progress is marked for MonitorRun.
        /// </summary>
        private Boolean _autoMonitor = false;

        /// <summary>
        /// Returns true once after a solve request, so that the run in progress is monitored.
        /// </summary>
        public Boolean AutoMonitor
        {
            get
            {
                // The flag is consumed on read; a second read returns false until RequestSolve
                // sets it again.
                if (_autoMonitor)
                {
                    _autoMonitor = false;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The full path of the run directory of the current or last run in this cell. This directory exists if and only if the run is currently in progress.
        /// </summary>
        [Spec(Usage = SpecUsage.Required, Exposure = ExposureLevel.Hidden, Access = SpecAccess.ReadOnly)]
        public String RunDirectory = "";

        /// <summary>
        /// Output file of the current run.
        /// </summary>
        public string CFXSolutionCurrentRunOutFile = null;

        private CommandEditorManager _commandEditorManager = new CommandEditorManager();
        public bool ContinueFromBakFile = false;
        private SingleEntityModifiedObserver _selfModifiedObserver = null;

        private Boolean _defineRunIsContinuation = false;

        #endregion //Members

        #region Constructors

        ///<summary></summary>
        public CFXSolutionSource(String p_name, DataObjectContainer p_container, IFullContext p_context, ReadOnlyCollection<DataContainerReference> upstreamContainers)
            : this(p_name, p_container)
        {
        }

        ///<summary></summary>
        public CFXSolutionSource(String p_name, DataObjectContainer p_container)
            : base(p_name, p_container)
        {
            ClearExecutionControlCCL();
            init();
        }

        /// <summary>
        /// Initialize state and subscribe to modification events of this object.
        /// </summary>
        private void init()
        {
            State = ProjectSchematic.State.UP_TO_DATE;
            _selfModifiedObserver = new SingleEntityModifiedObserver(this);
            EventManager.FrameworkInstance.Subscribe(_selfModifiedObserver, new SingleEntityModifiedFilter(GetDataReference()));
        }

        /// <summary>
        /// Returns the data link referring to the upstream setup, if any.
        /// </summary>
        public DataReference GetSetupLink()
        {
            foreach (DataReference linkRef in DataLinks.Values)
            {
                DataObject linkObject = this.Container.GetDataObject(linkRef);
                if (linkObject is CFXSetupDataLink)
                {
                    return linkRef;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the data link referring to the upstream initial conditions, if any.
        /// </summary>
        public DataReference GetInitialConditionsLink()
        {
            foreach (DataReference linkRef in DataLinks.Values)
            {
                DataObject linkObject = this.Container.GetDataObject(linkRef);
                if (linkObject is SolutionDataLink)
                {
                    return linkRef;
                }
            }
            return null;
        }

        /// <summary>
        /// initializes the CFX specific solution properties from Preference values
        /// </summary>
        public void InitPropertiesFromPreferences(IFullContext context)
        {
            // Initialization option
            string[] val = (string[])GetPreferenceValueQuery.InvokeAndWait(context, "CFXSolutionInitializationOption");
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                if (val[0] == InitializationOptionEnum.Automatic.ToString())
                {
                    InitializationOption = InitializationOptionEnum.Automatic;
                }
                else if (val[0] == InitializationOptionEnum.CachedSolutionData.ToString())
                {
                    InitializationOption = InitializationOptionEnum.CachedSolutionData;
                }
                else if (val[0] == InitializationOptionEnum.CurrentSolutionData.ToString())
                {
                    InitializationOption = InitializationOptionEnum.CurrentSolutionData;
                }
                else if (val[0] == InitializationOptionEnum.InitialConditions.ToString())
                {
                    InitializationOption = InitializationOptionEnum.InitialConditions;
                }
            }

            // EC conflict handling
            string[] val2 = (string[])GetPreferenceValueQuery.InvokeAndWait(context, "CFXSolutionECConflictOption");
            if (val2[0] == ExecutionControlSourceEnum.IssueWarning.ToString())
            {
                ExecutionControlOption = ExecutionControlSourceEnum.IssueWarning;
            }
            else if (val2[0] == ExecutionControlSourceEnum.UseExecutionControlFromSetup.ToString())
            {
                ExecutionControlOption = ExecutionControlSourceEnum.UseExecutionControlFromSetup;
            }
            else if (val2[0] == ExecutionControlSourceEnum.UseExecutionControlFromSolution.ToString())
            {
                ExecutionControlOption = ExecutionControlSourceEnum.UseExecutionControlFromSolution;
            }

            // Keep Latest Solution Data Only
            KeepLatestSolutionOnly = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "CFXSolutionKeepLatestSolutionOnly");

            // Solution caching
            CacheSolutionData = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "CFXSolutionCacheSolutionData");
        }


        /// <summary>
        /// Creates a new SolutionDataLink to the CFXSetup container (if none existed),
        /// and releases the connection if the setup component is not current.
        /// </summary>
        /// <param name="context"></param>
        public void findUpstreamDependencies(IFullContext context)
        {
            // look for setup file
            List<DataReference> sources;
            sources = GetSourceReferences("CFXSetup", context);
            // Exactly zero or one setup is allowed; more than one stops the update.
            if (sources.Count > 1)
            {
                throw new UserReadableFailureException(Message.Format("CFX Solution component must depend on exactly one CFX Setup component.")).SetDataContainerReference(Container.ContainerReference);
            }
            DataReference setupDataReference = null;

            if (sources.Count > 0)
            {
                setupDataReference = ListOperations.First(sources);
            }

            // If there is current data reference, make sure it is still valid
            DataReference setupLink = GetSetupLink();
            if (setupLink != null)
            {
                CFXSetupDataLink link;
                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    link = context.Project.Bind<CFXSetupDataLink>(setupLink);
                }
                if (link == null)
                {
                    throw (new InvalidOperationException("Setup Link must refer to a CFXSetupDataLink object."));
                }
                // References are compared; a change of upstream, including its removal, drops the
                // link, and a link is rebuilt below only if a setup remains.
                if (link.Entity != setupDataReference) // if the upstream setup has changed, release (and later,re-establish) connection
                {
                    ReleaseSetup(context);
                    setupLink = null;
                }
            }

            // Re-establish connection if needed.
            if (setupLink == null && setupDataReference != null)
            {
                CFXSetupDataLink link;
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    link = new CFXSetupDataLink(setupDataReference.Name, Container, setupDataReference);
                    // The link is registered under the upstream entity reference, the key that
                    // ReleaseSetup later removes.
                    DataLinks.Add(setupDataReference, link.GetDataReference());
                }
                // The connection is acquired outside the write lock.
                link.AcquireDataConnection(context);
            }

            //look for initial guess file (type CFXSolution)
            DataReference initialSolutionDataReference = null;
            String typeName = "CFXSolution";
            sources = GetSourceReferences(typeName, context);
            if (sources.Count > 1)
            {
                throw new UserReadableFailureException(Message.Format("Cannot use multiple Initial Conditions Files.")).SetDataContainerReference(Container.ContainerReference);
            }
            if (sources.Count > 0)
            {
                initialSolutionDataReference = ListOperations.First(sources);
            }
            // If there is current data reference, make sure it is still valid
            DataReference initialSolutionLink = GetInitialConditionsLink();
            if (initialSolutionLink != null)
            {
                SolutionDataLink link;

                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    link = this.Container.GetDataObject(initialSolutionLink) as SolutionDataLink;
                }
                if (link == null)
                {
                    throw (new InvalidOperationException("InitialConditionsLink must refer to a SolutionDataLink object."));
                }
                if (link.Entity != initialSolutionDataReference) // if the upstream solution has changed, release (and later,re-establish) connection
                {
                    ReleaseInitialConditions(context);
                    initialSolutionLink = null;
                }
            }

            // Re-establish connection.
            if (initialSolutionDataReference != null && initialSolutionLink == null)
            {
                SolutionDataLink link;
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    link = new SolutionDataLink(initialSolutionDataReference.Name, Container, initialSolutionDataReference, typeName);
                    DataLinks.Add(initialSolutionDataReference, link.GetDataReference());
                }
                link.AcquireDataConnection(context);
            }
        }

        /// <summary>
        /// Get the CFX results file from the current completed run, if any.
        /// </summary>
        [Spec(Label = "CFX Results File", Usage = SpecUsage.Required, Access = SpecAccess.Computed, Exposure = ExposureLevel.Basic, IsPersistent = false)]
        public DataReference ResultsFile
        {
            get
            {
                CFXSolverRun run = CurrentResults;
                if (run == null)
                {
                    return null;
                }
                return run.ResultsFile;
            }
        }

        #endregion //Constructors

        #region PreImportableMesh

        DataReference IPreImportableMesh.FileName
        {
            get
            {
                return null;
            }
        }

        string IPreImportableMesh.PreFileType
        {
            get
            {
                return "GtmDirect";
            }
        }
        #endregion
        
        #region Methods

        internal String CacheFile(DataContainerReference container, DataReference designPoint)
        {
            string cachedFile = null;
            
            string cachedContainerManagedDirectory = GetContainerManagedDirectoryQuery.InvokeAndWait(CurrentContext.AsQueryContext, "misc", container, "CFX", designPoint);
            // A missing directory or one with no .res files returns null; with several files the
            // first listed is returned, in no guaranteed order.
            if (Directory.Exists(cachedContainerManagedDirectory))
            {
                List < string> results = new List<string>(Directory.GetFiles(cachedContainerManagedDirectory, "*.res", SearchOption.TopDirectoryOnly));
                if (results.Count > 0)
                {
                    cachedFile = results[0];
                }
            }
            return cachedFile;
        }
        /// <summary>
        /// The stored CCL is refreshed first so that redirected external file paths are returned.
        /// </summary>
        internal String GetExecutionControlCCL()
        {
            RefreshExternalFilePathsInCCL();
            return ExecutionControlCCL;
        }
        /// <summary>
        /// The execution control text and every initial-values or partition file entry are blanked
        /// together; entries are set to an empty path rather than removed.
        /// </summary>
        internal void ClearExecutionControlCCL()
        {
            ExecutionControlCCL = "";

            const string initialPartitionFilePath = "SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Initial Partition File";
            if (ExternalFileMap.ContainsKey(initialPartitionFilePath))
            {
                UpdateExternalFileMap(initialPartitionFilePath, new ExternalPathRegistrationInfo { Path = string.Empty });
            }

            // remove all initial values entries. They are all restored when the setup data is picked up.
            List<string> initialFiles = ExternalFileMap.Keys.Where(ExternalFileMapPredicates.IsExternalInitialFileKey).ToList();
            foreach (string initialValuesFilePath in initialFiles)
            {
                UpdateExternalFileMap(initialValuesFilePath, new ExternalPathRegistrationInfo { Path = string.Empty });
            }
        }

        ///<summary></summary>
        public override void PopulateProviders(IProtectedContext context)
        {
            // find upstream providers
            CFXSolutionProvider solutionProvider = null;
            CFXSolutionDataProvider dataProvider = null;
            foreach (DataObject dataobj in this.Container.GetDataObjectsByType("CFXSolution"))
            {
                if (dataobj is CFXSolutionProvider)
                {
                    solutionProvider = (CFXSolutionProvider)dataobj;
                }
                else if (dataobj is CFXSolutionDataProvider)
                {
                    dataProvider = (CFXSolutionDataProvider)dataobj;
                }
            }

            // instantiate providers if needed

            IFullContext fullContext = null;
            // Writing is required because missing providers are created here; a read-only context
            // throws.
            if(context.AllowDataWrite) {
                fullContext = context as IFullContext;
            } else {
                throw new System.Exception("PopulateProviders passed a context without write permissions.");
            }

            if (solutionProvider == null)
            {
                using (fullContext.ContainerWriteLock(this.Container.ContainerReference))
                {
                    solutionProvider = new CFXSolutionProvider(this.GetDataReference(), this.Container);
                }
            }
            if (dataProvider == null)
            {
                using (fullContext.ContainerWriteLock(this.Container.ContainerReference))
                {
                    dataProvider = new CFXSolutionDataProvider(this.GetDataReference(), this.Container);
                }
            }
        }


        ///<summary>
        /// Retrieves DataReference to Setup
        ///</summary>
        private DataReference GetUpstreamSetup(IFullContext context)
        {
            DataReference setupLink = GetSetupLink();
            if (setupLink == null)
            {
                return null;
            }

            DataLink link;
            using (context.ContainerReadLock(setupLink.Container))
            {
                link = context.Project.Bind<DataLink>(setupLink);
            }
            // A link that exists but yields no data is an error, unlike a missing link, which
            // returns null.
            DataReference setupDataReference = link.RetrieveData(context);
            if (setupDataReference == null)
            {
                throw (new ApplicationException(Message.Format("Could not retrieve upstream Setup data.")));
            }
            return setupDataReference;
        }  

        /// <summary>
        /// Returns the execution control of the solver input file.
        /// </summary>
        private static String GetUpstreamExecutionControl(string defFilepath)
        {
            // A missing solver input file gives empty text, which the conflict check reads as no
            // upstream execution control.
            if (!File.Exists(defFilepath))
            {
                return string.Empty;
            }

            // Extract the EC from the definition file.
            // We don't want to form a ccl document, because this data may make it invalid (missing EOF, missing attributes, etc).
            Melviren.CCL.CCLAPI solverInputApi = new Melviren.CCL.CCLAPI();
            string upstreamExecCcl = string.Empty;
            try
            {
                // The CCL is read through the API without building a document, so incomplete data
                // does not fail parsing.
                CclApiHelpers.LoadCCLFromSolverInputFile(solverInputApi, defFilepath);

                // Note: in the past, GetExecutionControlCCL included the Solution File path, unfortunately.
                // For back compatibility, remove it now.
                const string exCtlSolFilePath = "/SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Solver Input File";
                if (solverInputApi.HavePath(exCtlSolFilePath))
                {
                    solverInputApi.DeleteParam(exCtlSolFilePath);
                }

                // Get the execution control.
                upstreamExecCcl = solverInputApi.GetObjectCCL("/SIMULATION CONTROL", 0);
            }
            catch (CCLAPIException)
            {
                // Defensive.
            }
            return upstreamExecCcl;
        }

        /// <summary>
        ///  Check for EC conflict between upsteam setup & this solution
        /// </summary>
        /// <param name="context"></param>
        private void CheckForExecutionControlConflict(IFullContext context)
        {
            CheckForExecutionControlConflict(context, this.ExecutionControlOption);
        }

        /// <summary>
        ///  Check for EC conflict between upsteam setup & this solution
        /// </summary>
        /// <param name="context"></param>
        private void CheckForExecutionControlConflict(IFullContext context, ExecutionControlSourceEnum option)
        {
            DataReference setupData = GetUpstreamSetup(context);

            string myECcl, upstreamECcl;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                myECcl = GetExecutionControlCCL();
                upstreamECcl = UpstreamExecutionControlCCL;
            }

            // If connected to a setup
            if (setupData != null)
            {
                // Obtain the upstream solverInputFile.
                DataReference solverInputFile;
                using (context.ContainerReadLock(setupData.Container))
                {
                    solverInputFile = (DataReference)context.Project.GetProperty(setupData, "CFXSolverInputFile");
                }
                // A setup that provides no solver input file is a user-visible failure.
                if (solverInputFile == null)
                {
                    throw new UserReadableFailureException(Message.Format("Upstream component did not provide a Solver input file.")).SetDataContainerReference(Container.ContainerReference);
                }

                string solverInputFilepath;
                using (context.ContainerReadLock(solverInputFile.Container))
                {
                    solverInputFilepath = context.Project.GetProperty(solverInputFile, "Location") as string;
                }

                // Get upstream data
                string upstreamSolverInputExecCtl = GetUpstreamExecutionControl(solverInputFilepath);

                // determine conflict
                bool haveMine = !String.IsNullOrEmpty(myECcl);
                bool hadUpstream = !String.IsNullOrEmpty(upstreamECcl);
                bool upstreamHas = !String.IsNullOrEmpty(upstreamSolverInputExecCtl);
                // A conflict is only possible when the setup's solver input now carries execution
                // control that differs from what was last recorded. Either it is new (nothing was
                // recorded before) or it changed text. The next line adds the case where control
                // was recorded before but has since vanished upstream.
                bool IDHasUpstream = upstreamHas && (!hadUpstream || upstreamSolverInputExecCtl != upstreamECcl);
                // Example: recorded "A", upstream now "" gives true; recorded "A", upstream "A"
                // gives false; recorded "", upstream "B" gives true.
                IDHasUpstream = IDHasUpstream || (hadUpstream && !upstreamHas);

                // handle conflicting values
                if (haveMine)
                {
                    if (IDHasUpstream)
                    {
                        switch (option)
                        {
                            case ExecutionControlSourceEnum.UseExecutionControlFromSolution:
                                //nop ec from solution, so skip clear
                                break;
                            case ExecutionControlSourceEnum.IssueWarning:
                                // With IssueWarning, a conflict is raised only if an upstream
                                // value had been recorded before. The first time upstream control
                                // appears, this falls through and the upstream text is simply
                                // loaded below.
                                if (hadUpstream)
                                {
                                    using (context.ContainerWriteLock(Container.ContainerReference))
                                    {
                                        // The flag and OUTPUTS_NEED_REIMPORT are set under the
                                        // write lock before throwing, so the cell stays marked
                                        // until the user picks a resolution through Edit Run
                                        // Definition.
                                        HaveExecutionControlConflict = true;
                                        State = State.OUTPUTS_NEED_REIMPORT;
                                    }
                                    throw new UserReadableFailureException(Message.Format("A conflict exists between the execution control in this component and the upstream component.  This can be resolved by right-clicking on the Solution cell and choosing an option from the Edit Run Definition menu.")).SetDataContainerReference(Container.ContainerReference);
                                }
                                break;
                            case ExecutionControlSourceEnum.UseExecutionControlFromSetup:
                                // Dropping this cell's control lets the upstream control be used;
                                // the initial-values and partition file entries are blanked too
                                // and are refilled from the upstream CCL below.
                                ClearExecutionControlCCL();
                                break;
                        }
                    }
                }

                // load upstream data
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    // Reached on every path that did not throw, including
                    // UseExecutionControlFromSolution. The recorded upstream text is always
                    // refreshed, so the next comparison is made against the latest setup.
                    HaveExecutionControlConflict = false;
                    UpstreamExecutionControlCCL = upstreamSolverInputExecCtl;

                    // Back from the issues.
                    if (State == State.OUTPUTS_NEED_REIMPORT)
                    {
                        State = State.FILES_NEED_UPDATE;
                    }
                }

                // Update the external files from the upstream
                UpdateExternalFilesFromCCL(upstreamSolverInputExecCtl);
            }
        }

        public ProjectSchematic.UpdateState Update(IFullContext context, UpdateOptions updateOptions, String couplingServiceHost, int couplingServicePort,
                                                                                                     String couplingLicensingId, String couplingLicensingHost, int couplingLicensingPort)
        {
            // check for upstream changes
            ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(context, Container.ContainerReference, false);
            if (components.Count == 0)
            {
                throw (new InvalidOperationException("Cannot find component for container."));
            }
            ComponentState state = GetComponentStateQuery.InvokeAndWait(context, components[0]);
            // The short-cut is taken only when all three hold: no meaningful upstream change, a
            // state that is neither UP_TO_DATE nor FILES_NEED_UPDATE, and existing results.
            // Otherwise the solver always runs.
            if (meaningfulUpstreamChanges(context) == false && state.State != State.UP_TO_DATE && state.State != State.FILES_NEED_UPDATE && CurrentResultsRef != null) // state not dirty, but output exist
            {
                // Signalling refreshed may let the framework move the cell to UP_TO_DATE. The
                // state is read again afterwards to see whether a solve is still needed.
                IssueSignalRefreshed(context, false);
                state = GetComponentStateQuery.InvokeAndWait(context, components[0]);
                // If the state is still not up to date after the refresh, this falls through and
                // the solver runs.
                if (state.State == State.UP_TO_DATE)
                {
                    ErrorHelper.PublishInfoMessage("Initial conditions provided by an upstream system have changed, but the component is not configured to use them at this time. The current results have been declared up to date.", "Update", "CFXAddin", Container.ContainerReference);
                    return new UpdateState() { State = UpdateState.StateCode.Succeeded };
                }
            }

            return RunSolver(context, updateOptions, couplingServiceHost, couplingServicePort, couplingLicensingId, couplingLicensingHost, couplingLicensingPort);
        }

        /// <summary>
        /// Refresh the component
        /// </summary>
        public void Refresh(IFullContext context)
        {
            // If there are anything dirty upstream then need to mark this component dirty as well
            if (meaningfulUpstreamChanges(context))
            {
                State = State.FILES_NEED_UPDATE;
            }

            // refresh the running editor if required
            DataReference setupData = GetUpstreamSetup(context);
            // The editor is refreshed only when a setup is linked.
            if (EditorOpen() && setupData != null) // update Exec Ctrl File Path
            {
                DataReference inputFile;
                using (context.ContainerReadLock(setupData.Container))
                {
                    inputFile = (DataReference)context.Project.GetProperty(setupData, "CFXSolverInputFile");
                }

                string solverInputFile;
                using (context.ContainerReadLock(inputFile.Container))
                {
                    solverInputFile = context.Project.GetProperty(inputFile, "Location") as string;
                }

                ((CFXSolverManagerProxy)Proxy).RefreshSolverInputFile(solverInputFile);
            }

            // when done with everything, issue signal refreshed in case downstream component is waiting.
            IssueSignalRefreshed(context, false);
        }

        /// <summary>
        /// Check if upstream change require editing of this component
        /// </summary>
        private bool meaningfulUpstreamChanges(IFullContext context)
        {

            bool meaningfulChange = false;

            // if there is no upstream setup file, then there can't be any meaningful changes.
            ReadOnlyCollection<DataContainerReference> sourceContainers = GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container.ContainerReference);
            if (sourceContainers.Count == 0)
            {
                return meaningfulChange;
            }
            // Click Update with initial condition unchanged: Update
            // Click Update when initial condition is changed, Update if using Initial conditions, HaveChanges-> if using cache/Sol
            DataReference localInitSolutionDataRef = GetInitialConditionsLink();


            if (sourceContainers.Count > 0)
            {
                // No initial-conditions link while some upstream container changed means the
                // change must come from the setup, so it counts.
                if (localInitSolutionDataRef == null)   //There are upstream containers and (also) empty initial conditions
                {
                    meaningfulChange = true;
                }
                else if (InitializationOption == InitializationOptionEnum.InitialConditions)    //There are upstream containers and initial conditions as initialization source
                {
                    meaningfulChange = true;
                }
                else
                {
                    // Otherwise only changes in containers other than the one feeding the initial
                    // conditions count. A changed initial-conditions source alone does not dirty
                    // the cell while cached or current data is used.
                    DataReference dataRefLocIC;
                    using (context.ContainerReadLock(this.Container.ContainerReference))
                    {
                        dataRefLocIC = context.Project.GetProperty(localInitSolutionDataRef, "Entity") as DataReference;
                    }

                    foreach (DataContainerReference container in sourceContainers)
                    {
                        // A null entity is treated as meaningful, so a broken link never hides a
                        // change.
                        if (dataRefLocIC == null || dataRefLocIC.Container != container)
                        {
                            meaningfulChange = true;
                            break;
                        }
                    }
                }
            }

            return meaningfulChange;
        }

        /// <summary>
        /// Run the solver
        /// </summary>
        private ProjectSchematic.UpdateState RunSolver(IFullContext context, UpdateOptions updateOptions, String couplingServiceHost, int couplingServicePort,
                                                                                                         String couplingLicensingId, String couplingLicensingHost, int couplingLicensingPort)
        {
            context.ProgressMonitor.TaskDetails = (Message.Format("Backing up files"));

            // Ensure the source data objects are up to date
            context.ProgressMonitor.TaskDetails = (Message.Format("Preparing input data"));

            findUpstreamDependencies(context);

            // make sure that this gets set in the container, since that is what the task uses
            ComponentSolveSettingsEntity settingsEntity = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                settingsEntity = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context, this.Container);
            }

            // create & start the task
            var setupDataReference = GetUpstreamSetup(context);
            // Continuation is decided before the state is forced to FILES_NEED_UPDATE on the next
            // line; afterwards the cell state could no longer show UP_TO_DATE or INTERRUPTED.
            var isContinueRun = IsContinueRun(context, setupDataReference);

            // The cell is marked out of date before the run starts, so an abandoned or failed run
            // never leaves earlier results looking current.
            State = State.FILES_NEED_UPDATE;
            IssueSignalRefreshed(context, false);

            // This may throw for an unresolved conflict. In that case nothing has been started and
            // the state stays FILES_NEED_UPDATE.
            CheckForExecutionControlConflict(context);
            // The external file map is gathered now, after the conflict check may have cleared or
            // reloaded file entries, so the run sees the reconciled set.
            var startAssistent = new CFXRunStartAssistant(setupDataReference, this, settingsEntity, isContinueRun, GetExternalFileMapFromSetupAndSolution(), updateOptions.IsProjectOrDpUpdateViaRsm, 
                couplingServiceHost, couplingServicePort, couplingLicensingId, couplingLicensingHost, couplingLicensingPort);
            // Kept so the output file of the run in progress can be found while it runs.
            CFXSolutionCurrentRunOutFile = Path.Combine(startAssistent.CellDirectory, startAssistent.OutputFile);

            ProjectSchematic.UpdateState retVal = RunSolverWithSolverTask(settingsEntity, startAssistent, updateOptions);
            return retVal;
        }

        /// <summary>
        /// Run the solver using the SolverTask
        /// </summary>
        private UpdateState RunSolverWithSolverTask(ComponentSolveSettingsEntity componentSolveSettings, CFXRunStartAssistant runStartAssistant, UpdateOptions updateOptions)
        {
            SolverTaskUpdateStarter starter = new SolverTaskUpdateStarter(new CfxSolverTaskCreator(this, runStartAssistant));
            return starter.StartUpdate(this, componentSolveSettings, updateOptions);
        }

        /// <summary>
        /// Register the new results file
        /// </summary>
        /// <param name="context"></param>
        /// <param name="localFile"></param>
        /// <param name="imported"></param>
        /// <returns></returns>
        private CFXSolverRun RegisterNewResults(IFullContext context, string localFile, DataReference repoFile, bool imported)
        {
            // Determine the run status.
            CFXSolverRun.RunStatusEnum status = CFXSolverRun.RunStatusEnum.Normal;
            ResultsFileHelper helper = new ResultsFileHelper(localFile);
            // Imported files are always recorded as Normal; only runs produced here have their
            // status read from the results file.
            if (!imported)
            {
                status = helper.GetRunStatus();
            }

            string[] sourceFiles;
            List<String> extendedSandboxFiles;
            SolutionSandboxHelper.FindSolutionAssociatedFiles(context, helper, out sourceFiles, out extendedSandboxFiles);

            DataReference fileType = GetFileTypeQuery.InvokeAndWait(context, "CFXSolverResults");
            DataReference outputFileTypeDef = GetFileTypeQuery.InvokeAndWait(context, "CFXSolverOutput");

            DataReference resultsFile = null;
            // sourceFiles is read by position: 0 results, 1 output, 2 and 3 further result files.
            // A missing entry leaves that reference null on the run.
            if (!String.IsNullOrEmpty(sourceFiles[0]))
            {
                if (repoFile != null)
                {
                    // The repository file is registered only when a results file exists beside it;
                    // otherwise repoFile is stored on the run unregistered.
                    repoFile = RegisterFileCommand.InvokeAndWait(context, null, repoFile, fileType);
                    // Association is asynchronous here. Extended files below are associated
                    // synchronously.
                    AssociateFileWithContainerCommand.InvokeAsync(context, repoFile, this.Container.ContainerReference);
                }
                resultsFile = RegisterFileCommand.InvokeAndWait(context, localFile, null, fileType);
                AssociateFileWithContainerCommand.InvokeAsync(context, resultsFile, this.Container.ContainerReference);
            }

            DataReference outputFile = null;
            if (!String.IsNullOrEmpty(sourceFiles[1]))
            {
                outputFile = RegisterFileCommand.InvokeAndWait(context, sourceFiles[1], null, outputFileTypeDef);
                AssociateFileWithContainerCommand.InvokeAsync(context, outputFile, this.Container.ContainerReference);
            }

            DataReference melmedexFile = null;
            DataReference melmedexFileRestartDB = null;
            if (!String.IsNullOrEmpty(sourceFiles[2]))
            {
                DataReference melmedexFileDef = GetFileTypeQuery.InvokeAndWait(context, "MelmedexResultFileType");
                melmedexFile = RegisterFileCommand.InvokeAndWait(context, sourceFiles[2], null, melmedexFileDef);
                AssociateFileWithContainerCommand.InvokeAsync(context, melmedexFile, this.Container.ContainerReference);
            }
            if (!String.IsNullOrEmpty(sourceFiles[3]))
            {
                melmedexFileRestartDB = RegisterFileCommand.InvokeAndWait(context, sourceFiles[3], null, null);
                AssociateFileWithContainerCommand.InvokeAsync(context, melmedexFileRestartDB, this.Container.ContainerReference);
            }

            //
            // Register BAK/TRN files, and determine which of those files was the last to result
            // as the file that is newest isn't necessarily the last one written (at the end of a run).
            //
            int extIndex = -1;
            DataReference bakTrnFile = null;
            List<DataReference> extendedFiles = new List<DataReference>();
            foreach (string file in extendedSandboxFiles)
            {
                // Backup or transient files may be removed by the solver between discovery and
                // registration; those are skipped rather than failing the whole registration.
                if (!File.Exists(file))
                {
                    Console.WriteLine("File disappeared before registering, or was not found: " + file);
                    continue;
                }

                DataReference extendedFile = RegisterFileCommand.InvokeAndWait(context, file, null, null);
                AssociateFileWithContainerCommand.InvokeAndWait(context, extendedFile, this.Container.ContainerReference);
                extendedFiles.Add(extendedFile);

                string name = Path.GetFileName(file);
                // The newest file on disk is not necessarily the last one written, so the numeric
                // prefix before the first underscore picks the last. Example: "12_full.bak" beats
                // "9_ess.trn" because 12 > 9.
                if (name.EndsWith("_full.bak") || name.EndsWith("_full.trn") || name.EndsWith("_ess.bak") || name.EndsWith("_ess.trn"))
                {
                    name = name.Split('_')[0];
                    int n;
                    // An unparsable prefix leaves n at 0. Such a file still wins if no numbered
                    // file was seen, because extIndex starts at -1.
                    int.TryParse(name, out n);
                    if (n > extIndex)
                    {
                        extIndex = n;
                        bakTrnFile = extendedFile;
                    }
                }
            }

            // create data results object         
            CFXSolverRun newRun;

            // The run object is built and filled in one write-locked block so it is never seen
            // half-populated.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                newRun = new CFXSolverRun(Path.GetFileNameWithoutExtension(localFile), Container);
                newRun.ResultsFile = resultsFile;
                newRun.RepositoryFile = repoFile;
                newRun.OutFile = outputFile;
                newRun.MELMEDEXFile = melmedexFile;
                newRun.MELMEDEXRestartDB = melmedexFileRestartDB;
                newRun.ExtendedFiles = new DataReferenceSet(extendedFiles);
                newRun.RunStatus = status;
                newRun.Imported = imported;
                newRun.BakResultsFile = bakTrnFile;
            }
            return newRun;
        }

        /// <summary>
        /// Handle the run failure case.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="run"></param>
        private string HandleRunFailure(IFullContext context, CFXSolverRun run)
        {
            // An empty string, not null, is returned when there is no run or no output file.
            string outFile = "";
            if (run != null)
            {
                if (run.OutFile != null)
                {
                    using (context.ContainerReadLock(run.OutFile.Container))
                    {
                        outFile = context.Project.GetProperty(run.OutFile, "Location") as string;
                    }
                }
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    // Recording the failed run lets MonitorRun show its output even though no
                    // current results are set.
                    FailedRun = run.GetDataReference();
                }
            }
            return outFile;
        }

        /// <summary>
        /// Pops up the define run panel (foreground only)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="ecOption"></param>
        public void DefineRun(IFullContext context, ExecutionControlSourceEnum ecOption)
        {
            if (!UIManager.IsRunningInteractively)
            {
                ErrorMessage.showMessage(context, MessageType.Warning, "MonitorRun", Message.Format("The run definition panel will not be displayed as Workbench is in batch mode."), "");
                return;
            }

            findUpstreamDependencies(context);
            DataReference setupInfo = null;
            ComponentState cellInfo = GetCellState(context);
            DataReference scData = GetUpstreamSetup(context);
            // Same continuation rule as IsContinueRun: an up-to-date or interrupted cell, or no
            // setup at all, with existing results, defines a run that continues from the current
            // results file.
            if ((cellInfo.State == ProjectSchematic.State.UP_TO_DATE || cellInfo.State == ProjectSchematic.State.INTERRUPTED
                || (scData == null)) && CurrentResultsRef != null)
            {
                // In the continuation case the run definition starts from the current results
                // file, not the setup's solver input file.
                setupInfo = CurrentResults.ResultsFile;
                // RequestSolve reads this flag later to refuse a continuation once upstream
                // changes have appeared.
                _defineRunIsContinuation = true;
            }
            else
            {
                if (scData != null)
                {
                    using (context.ContainerReadLock(scData.Container))
                    {
                        setupInfo = (DataReference)context.Project.GetProperty(scData, "CFXSolverInputFile");
                    }
                }
                _defineRunIsContinuation = false;
            }

            bool haveSetupInfo = true;
            if (setupInfo == null)
            {
                haveSetupInfo = false;
            }
            if (haveSetupInfo)
            {
                using (context.ContainerReadLock(setupInfo.Container))
                {
                    // The referenced file must also exist on disk; a reference alone is not enough
                    // to define a run.
                    haveSetupInfo = (bool)context.Project.GetProperty(setupInfo, "Exists");
                }
            }

            //check to see if an input file exists upstream to use
            if (!haveSetupInfo)
            {
                throw new UserReadableFailureException(Message.Format("Cannot Define Run without a valid definition file!")).SetDataContainerReference(Container.ContainerReference);
            }

            // A continuation does not take upstream changes, so the cell state is only
            // re-evaluated for a fresh definition.
            if (!_defineRunIsContinuation)
            {
                // check for upstream changes
                if (meaningfulUpstreamChanges(context))
                {
                    State = State.FILES_NEED_UPDATE;
                }
                IssueSignalRefreshed(context, false);
            }

            //check for conflicts
            CheckForExecutionControlConflict(context, ecOption);

            // A proxy is created only when no editor is open; an open editor is raised and reused.
            if (!EditorOpen())
            {
                EditorTitleObserver.Attach(context, this);
                Proxy = (CFXSolverManagerProxy)FoundationAddin.AppManager.GetProxy(ProxyName, "", this, context.CreateCallbackContext());
                Proxy.JournalContext = context.RootContext;

            }
            else
            {
                RaiseEditor();
            }

            ((CFXSolverManagerProxy)Proxy).DefineRun(context, setupInfo);
        }

        /// <summary>
        /// Name of app proxy; tells manager what type of proxy to use
        /// </summary>
        public override string ProxyName
        {
            get { return "CFXSM"; }
        }

        /// <summary>
        /// This method is not implemented on this class
        /// </summary>
        protected override void LoadEditorData(IFullContext context, bool interactive, bool dedicated)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Monitor existing or last run.
        /// </summary>
        /// 
        public void MonitorRun(IFullContext context)
        {
            if (!UIManager.IsRunningInteractively)
            {
                ErrorMessage.showMessage(context, MessageType.Warning, "MonitorRun", Message.Format("The solution monitor will not be displayed as Workbench is in batch mode."), "");
                return;
            }

            if (IsRunning())
            {
                // A running task with no run directory means AfterStartSolverTask has not yet
                // recorded it, so there is nothing to monitor.
                if (String.IsNullOrEmpty(RunDirectory))
                {
                    throw new ApplicationException("Unable to display monitors for run in progress. No Run Directory exists.");
                }

                // Start CFX polling if it's not on already
                SolverTask task = SolverTask.GetSolverTaskDataObject(this.Container, false);
                if (task != null)
                {
                    // Polling is started with recording disabled so that opening the monitor is
                    // not written to the journal.
                    using (context.DisableRecording())
                    {
                        StartPollingCommand.InvokeAndWait(context, Container.ContainerReference);
                    }

                    task.StartSynchronizer();
                }

                if (!EditorOpen())
                {
                    EditorTitleObserver.Attach(context, this);
                    Proxy = (CFXSolverManagerProxy)FoundationAddin.AppManager.GetProxy(ProxyName, "", this, context.CreateCallbackContext());
                    Proxy.JournalContext = context.RootContext;
                }

                // Waiting for the run directory happens on its own thread, because the directory
                // may not exist yet and the caller must not block.
                ThreadWrapper t = new ThreadWrapper(new ParameterizedThreadStart(((CFXSolverManagerProxy)Proxy).MonitorRunWaitForDirectory));
                t.Start(RunDirectory);
            }
            else if (FailedRun != null)
            {
                if (!EditorOpen())
                {
                    EditorTitleObserver.Attach(context, this);
                    Proxy = (CFXSolverManagerProxy)FoundationAddin.AppManager.GetProxy(ProxyName, "", this, context.CreateCallbackContext());
                    Proxy.JournalContext = context.RootContext;
                }

                DataReference outDataRef;
                using (context.ContainerReadLock(FailedRun.Container))
                {
                    outDataRef = context.Project.GetProperty(FailedRun, "OutFile") as DataReference;
                }
                ((CFXSolverManagerProxy)Proxy).MonitorFinishedRun(context, outDataRef);
            }
            else
            {
                bool outputExist = false;
                if (ResultsFile != null)
                {
                    using (context.ContainerReadLock(ResultsFile.Container))
                    {
                        outputExist = (bool)context.Project.GetProperty(ResultsFile, "Exists");
                    }
                }

                // Finished results are shown only when the file still exists; otherwise nothing is
                // opened.
                if (outputExist)
                {
                    if (!EditorOpen())
                    {
                        EditorTitleObserver.Attach(context, this);
                        Proxy = (CFXSolverManagerProxy)FoundationAddin.AppManager.GetProxy(ProxyName, "", this, context.CreateCallbackContext());
                        Proxy.JournalContext = context.RootContext;
                    }



                    ((CFXSolverManagerProxy)Proxy).MonitorFinishedRun(context, ResultsFile);
                }
            }
        }

        /// <summary>
        /// indicate a solve request, automatically monitoring
        /// </summary>.
        /// 
        internal void RequestSolve(IFullContext context)
        {
            // Set before anything else. AutoMonitor returns it once, so the run started by this
            // request is monitored.
            _autoMonitor = true;
            Boolean haveChanges = meaningfulUpstreamChanges(context);

            // If defining a continuation run, then the only way to solve is via DefineRun, and its
            // possible that upstream conditions have changed since definition.  You must define the
            // run again if that happens.
            if (_defineRunIsContinuation && haveChanges)
            {
                ErrorMessage.showMessage(context, MessageType.Error, "RequestSolve", Message.Format("The defined run settings specify a continuation.  However, upstream changes have occurred and require a refresh.  Please edit the run settings again before starting the run."), "");

            }
            else
            {
                GuiOperationArgs args = new GuiOperationArgs();
                args["Container"] = Container.ContainerReference;
                ListenerThreadInvoker.InvokeOperation(context, "Update", typeof(UpdateFromSolverManagerGui), args);
            }
        }

        /// <summary>
        /// indicate that DesignDefinition file should be edited in command editor
        /// </summary>
        internal void RequestEditDefFile(IFullContext context, String data)
        {
            GuiOperationArgs args = new GuiOperationArgs();
            args["Container"] = Container.ContainerReference;
            args["FilePath"] = data;
            ListenerThreadInvoker.InvokeOperation(context, "Edit Def File In Command Editor", typeof(EditDefFileInCommandEditorGui), args);
        }

        /// <summary>
        /// indicate an edit Run in Progress
        /// </summary>
        internal void RequestEditRunInProgress(IFullContext Context, bool performBackup, String editRunDirectory)
        {
            GuiOperationArgs args = new GuiOperationArgs();
            args["Container"] = Container.ContainerReference;
            args["PerformBackup"] = performBackup;
            args["DirectoryPath"] = editRunDirectory;
            ListenerThreadInvoker.InvokeOperation(Context, "Edit Run In Progress", typeof(EditRunInProgressGui), args);
        }


        /// <summary>
        /// indicate a backup Run in Progress
        /// </summary>
        internal void RequestBackup(IFullContext context, String backupRunDirectory)
        {
            GuiOperationArgs args = new GuiOperationArgs();
            args["Container"] = Container.ContainerReference;
            args["DirectoryPath"] = backupRunDirectory;
            ListenerThreadInvoker.InvokeOperation(context, "Backup Run", typeof(BackupRunGui), args);
        }



        /// <summary>
        /// indicate an interrupt solution request
        /// </summary>
        internal void RequestInterrupt(IFullContext context)
        {
            GuiOperationArgs args = new GuiOperationArgs();
            args["Container"] = this.Container.ContainerReference;
            // Interrupt through the GUI operation is offered only when the cell is not coupled to
            // a server. Coupled runs are stopped from the progress bar.
            if (GetCoupledServerContainerQuery.InvokeAndWait(context, Container.ContainerReference) == null)
            {
                // PR46063: Change form Gui operation to Invokable Gui operation, let thread wait for operation to finish
                ListenerThreadInvoker.InvokeOperation(context, "Interrupt", typeof(InvokableInterruptSolutionGuiOperation), args);
            }
            else
            {
                // PR46021: Warning Message shown/logged alerting user to use STOP on progress bar to perform interrupt/abort operation
                ErrorHelper.PublishWarningMessage(Message.Format("Please use STOP on the Progress Bar to perform an Interrupt/Abort operation during a System Coupling solve."));
            }
        }

        /// <summary>
        /// When using the Monitor console, an actual Run Directory may be specified. This check ensures the specified run
        /// directory is part of the currently *running* CFX addin solution update.
        /// </summary>
        /// <param name="specifiedRunDirectory">A specified run directory. Note this may be from a previous update, on update or from a restored project.</param>
        /// <returns>true if the specified run directory is part of the currently running CFX addin solution update..</returns>
        private Boolean RunDirectoryBelongsToCurrentSolutionUpdate(String specifiedRunDirectory)
        {
            // Both sides go through GetFullPath so relative and absolute forms compare alike. The
            // comparison is a prefix test, so any subdirectory of the run directory matches.
            return IsRunning() && Path.GetFullPath(specifiedRunDirectory).StartsWith(Path.GetFullPath(this.RunDirectory));
        }

        /// <summary>
        /// invoke defineRun gui
        /// </summary>
        /// 
        private void InvokeDefineRun(object parameter)
        {
            String operationName = "Define Run";

            try
            {
                // Since this command is being directly invoked on a new thread, we don't have to worry about deadlocks.
                UIManager.Instance.InvokeOperation(typeof(DefineRunFromSolverManagerGui));
            }
            catch (FrameworkBusyException fbx)
            {
                string message1 = Message.Format("Workbench was busy so the {0} command could not be executed.", operationName);
                ErrorMessage.showMessage(Proxy.Context, MessageType.Error, "RequestDefineRun", message1, fbx.Message);
            }
            catch (Exception ex)
            {
                ErrorMessage.showMessage(Proxy.Context, MessageType.Error, "RequestSolve",
                                            Message.Format("An unexpected error occurred while executing the {0} command.", operationName), ex.Message);
            }
        }

        /// <summary>
        /// request to define Run, must be done in foreground
        /// </summary>
        /// 
        internal void RequestDefineRun(IFullContext context)
        {
            // Before we kick off a thread - and before we allow this GUI operation to return - we have
            // to flag the dedicated-to-us thread as busy.  This way, we get serialized against it until
            // the define-run GUI can take over the dedicated thread (defect 2267).
            DefineRunFromSolverManagerGui.AddUpdateToQueue(Container.ContainerReference);

            ThreadWrapper t = new ThreadWrapper(new ParameterizedThreadStart(InvokeDefineRun));
            t.Start();
        }

        /// <summary>
        /// Save exeution control ccl.
        /// </summary>
        internal void SaveExecutionControl(IFullContext context, String cclData)
        {
            // Clearing first blanks the initial-values and partition entries, so files named only
            // in the old CCL do not stay registered.
            ClearExecutionControlCCL();
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                ExecutionControlCCL = cclData;
            }
            // Files named in the new CCL are registered again from the text just stored.
            UpdateExternalFilesFromCCL(ExecutionControlCCL);
        }

        /// <summary>
        /// Gets the initial cionditions file.
        /// </summary>
        /// 
        internal DataReference GetInitialConditionsFile(IFullContext context)
        {
            DataReference initialConditionsFile = null;

            DataReference initSolutionValLink = GetInitialConditionsLink();
            if (initSolutionValLink != null)
            {
                SolutionDataLink link;

                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    link = this.Container.GetDataObject(initSolutionValLink) as SolutionDataLink;
                }
                if (link == null)
                {
                    throw (new InvalidOperationException("InitialConditionsLink must refer to a SolutionDataLink object."));
                }
                // A link whose upstream data cannot be retrieved gives null, the same as having no
                // link.
                DataReference initSolutionDataRef = link.RetrieveData(context);
                if (initSolutionDataRef != null)
                {
                    using (context.ContainerReadLock(initSolutionDataRef.Container))
                    {
                        initialConditionsFile = (DataReference)context.Project.GetProperty(initSolutionDataRef, "ResultsFile");
                    }
                }
            }
            return initialConditionsFile;
        }

        /// <summary>
        /// Set New Results.
        /// </summary>
        /// 
        public void SetNewResults(IFullContext context, CFXSolverRun newRun)
        {
            // A new result always clears the recorded failure, so MonitorRun does not keep showing
            // an older failure.
            if (FailedRun != null)
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    FailedRun = null;
                }
            }
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                CurrentResultsRef = newRun.GetDataReference();
            }
        }

        /// <summary>
        /// Perform any necessary things after setup connection is established
        /// </summary>
        public override void SetDataSources(IFullContext context, Dictionary<string, List<DataContainerReference>> sources)
        {
            base.SetDataSources(context, sources);

            // find the link to the setup file
            findUpstreamDependencies(context);

            // Only a cell that was waiting for a source is promoted; other states are left to the
            // update logic.
            if (State == State.SOURCE_NEEDED && GetUpstreamSetup(context) != null)
            {
                State = State.UP_TO_DATE;
            }

            if (Proxy != null)
            {
                // Tolerate Null Proxy - 
                // because there may be a disconnect between the disk state and the listener state.
                ((CFXSolverManagerProxy)Proxy).SendWBNotificationCCL(context);
            }

        }


        /// <summary>
        /// Import an existing CFX results file.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="localFile"></param>
        /// <param name="repoFile"></param>
        public void ImportSolution(IFullContext context, String localFile, DataReference repoFile)
        {
            // A repository reference takes precedence over the path passed in; its local copy is
            // used instead.
            if (repoFile != null)
            {
                localFile = DataModelHelper.GetProperty<string>(context, repoFile, "LocalLocation");
            }
            if (!File.Exists(localFile))
            {
                throw new UserReadableFailureException(Message.Format("Cannot import, file doesn't exist: {0}", localFile)).SetDataContainerReference(Container.ContainerReference);
            }

            // Remove all input files from other systems - importing is mutual exclusive with any other system sources.
            List<string> inputTypes = ParseRequiredInputs.GetAllInputTypes(context, "CFXResultsTemplate");
            try
            {
                // Notify the other systems they must release their input.
                SetInternallyProvidedDataCommand.InvokeAndWait(context, Container.ContainerReference, inputTypes);
            }
            catch(CommandFailedException cfx)
            {
                throw new UserReadableFailureException(Message.Format("A solution cannot be imported if upstream components already contain data."), cfx).SetDataContainerReference(Container.ContainerReference);
            }

            // Refresh downstream.
            IssueSignalRefreshed(context, false);

            // Data transferred so we must also update the sandbox files.
            String localResultsFile = Path.GetFullPath(localFile);
            String localDir = Path.GetDirectoryName(localResultsFile);
            String targetDir = this.GetCellDirectory(context);
            String sandboxResultsFile = Path.Combine(targetDir, Path.GetFileName(localFile));
            ResultsFileHelper helper = new ResultsFileHelper(localResultsFile);
            SolutionSandboxHelper sandboxHelper = new SolutionSandboxHelper(localDir, targetDir);
            string[] sourceFiles;
            List<String> extendedSandboxFiles;
            SolutionSandboxHelper.FindSolutionAssociatedFiles(context, helper, out sourceFiles, out extendedSandboxFiles);
            // The four fixed slots of sourceFiles are copied into the cell directory; empty slots
            // are skipped.
            for (int i = 0; i < 4; i++)
            {
                if (!String.IsNullOrEmpty(sourceFiles[i]))
                {
                    sandboxHelper.AddSourceFile(sourceFiles[i]);
                }
            }
            foreach (String f in extendedSandboxFiles)
            {
                sandboxHelper.AddSourceFile(f);
            }

            // Register new results data object in this system.
            CFXSolverRun newRun = RegisterNewResults(context, sandboxResultsFile, repoFile, true);
            SetNewResults(context, newRun);
            IssueSignalOutputsGenerated(context, false);
            State = State.UP_TO_DATE;
        }

        /// <summary>
        /// Returns the addin directory name.
        /// </summary>
        /// <returns>directory</returns>
        public override String GetAddinDirectory()
        {
            return "CFX";
        }
        #endregion

        #region Link Maintenance
        /// <summary>
        /// Called by DataObject.PrepresForDelete
        /// </summary>
        internal override void PrepareForDeletion(IFullContext context)
        {
            // release links with data providers
            ReleaseSetup(context);
            // Both upstream links are released before the coupling is removed and before the base
            // deletion, while the container still holds them.
            ReleaseInitialConditions(context);

            // If this Solution has a coupled-to a CFX server, something is wrong.)  Delete the coupling.
            DataContainerReference couplingPartnerContainer =
                GetCoupledServerContainerQuery.InvokeAndWait(context, Container.ContainerReference);
            if (couplingPartnerContainer != null)
            {
                DeleteContainerCouplingCommand.InvokeAndWait(context, Container.ContainerReference, couplingPartnerContainer);
            }

            base.PrepareForDeletion(context);
        }

        /// <summary>
        /// Makes this link inactived, and releases the connection
        /// </summary>
        /// <param name="context"></param>
        private void ReleaseSetup(IFullContext context)
        {
            DataReference link = GetSetupLink();
            if (link != null)
            {
                CFXSetupDataLink cl;
                DataReference crc;

                using (context.ContainerReadLock(link.Container))
                {
                    cl = context.Project.Bind<CFXSetupDataLink>(link);
                    crc = cl.Entity;
                }
                // The entity is read under the read lock first, because it is needed as the
                // DataLinks key after the connection has been released.
                Console.WriteLine(Name + ": Releasing Setup data connection.");
                cl.ReleaseDataConnection(context);

                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    // The dictionary is keyed by the upstream entity reference, not by the link
                    // object; see how findUpstreamDependencies adds entries.
                    DataLinks.Remove(crc);
                    Container.DeleteDataObject(cl);
                }
            }
        }


        /// <summary>
        /// Makes this link inactived, and releases the connection
        /// </summary>
        /// <param name="context"></param>
        private void ReleaseInitialConditions(IFullContext context)
        {
            DataReference link = GetInitialConditionsLink();
            if (link != null)
            {
                SolutionDataLink sdl;
                DataReference cr;

                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    sdl = this.Container.GetDataObject(link) as SolutionDataLink;
                    cr = sdl.Entity;
                }
                sdl.ReleaseDataConnection(context);

                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    DataLinks.Remove(cr);
                    Container.DeleteDataObject(sdl);
                }
             }
        }

        #endregion




        #region Convenience methods for RSM clusters


        /// <summary>
        /// Checks if the Solver task is running.
        /// </summary>
        public Boolean IsRunning()
        {
            var task = GetCurrentSolverTaskFromCurrentContext(false);
            return (task != null && task.IsRunning());
        }


        /// <summary>
        /// Checks if solver is running in foreground mode.
        /// </summary>
        public Boolean IsRunningInForeground()
        {
            var task = GetCurrentSolverTaskFromCurrentContext(false);
            return (task != null && !task.IsAsyncSolverTask && task.IsRunning());
        }


        /// <summary>
        /// Checks if solver is running in background mode (but not in RSM).
        /// </summary>
        public Boolean IsRunningInBackground(Boolean containerLocked)
        {
            var task = GetCurrentSolverTaskFromCurrentContext(containerLocked);
            // RSM tasks are also asynchronous, so they are excluded here to keep background and
            // RSM states apart.
            return (task != null && task.IsAsyncSolverTask && !(task is SolverRsmTask) && task.IsRunning());
        }


        /// <summary>
        /// Checks if solver is running in RSM.
        /// </summary>
        public Boolean IsRunningInRSM(Boolean containerLocked)
        {
            var task = GetCurrentSolverTaskFromCurrentContext(containerLocked);
            return (task != null && (task is SolverRsmTask) && task.IsRunning());
        }


        /// <summary>
        /// A convenience method to return the solver task object give the knowledge of the current context.
        /// </summary>
        /// <param name="containerLocked">true if the container write lock is being held (including a project write context)</param>
        /// <returns>the currently associated solver task object</returns>
        private SolverTask GetCurrentSolverTaskFromCurrentContext(Boolean containerLocked)
        {
            // A detached object has no container; it is reported as having no task rather than
            // throwing.
            if (this.Container == null)
            {
                return null;
            }
            return SolverTask.GetSolverTaskDataObject(this.Container, containerLocked);
        }
        #endregion




        #region Other handlers

        /// <summary>
        /// Apply 'block save during a solve-in-progress' rule.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, Object> dataPairs, IProtectedContext context)
        {
            // We have to block the save, or we'll get a stream corruption, resulting when a multi-threaded
            // project save operation opens/uses Mechanical DM* files while Mech solve writes to them in a separate thread. Defect 2123.
            // Firing this exception within the augmentPersistence ensures not only that the progress bar...
            // 1) is displayed while ensuring that we are have dynamic data objects, and 
            // 2) won't be displayed if the progress update happens while we are the GUI thread which is also used
            //    for processing workbench commands; if you throw it directly, you can get a pop-up box saying "CFD: Solution in progress", and you're
            //    left with a pending modal dialog, which blocks user-interaction, and gets wedged if the solve doesn't complete quickly.
            if (IsRunningInForeground())
            {
                throw new ApplicationBusyException(Message.Format("Project cannot be saved while Solution is being updated."));
            }

            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Remove output files for this DataObject
        /// </summary>
        public override void RemoveOutputs(IFullContext context)
        {
            // If we're running, don't let this happen.
            // It's really only "background mode" that's currently an issue.
            // GUI which calls this is making use of this isRunning check.
            // GUI also handles FW busy exception - I don't know that it does anything with it, but it classifies
            // "block solution clear while in progress" as "known failure mode".
            if (IsRunning())
            {
                throw new ApplicationBusyException(Message.Format("Component outputs cannot be cleared while Solution is being updated."));
            }

            if (FailedRun != null)
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    FailedRun = null;
                }
            }

            // extract all the CFX results from the container
            List<CFXSolverRun> solverRuns;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                solverRuns = new List<CFXSolverRun>(this.Container.GetDataObjectsByType<CFXSolverRun>());
            }

            // delete next level
            CurrentResultsRef = null;
            List<CFXSolverRun> toBeDeleted = new List<CFXSolverRun>();
            foreach (CFXSolverRun solverRun in solverRuns)
            {
                // Files are unregistered and the run shut down before deletion, so nothing keeps
                // pointing at deleted files.
                if (!solverRun.Imported)
                {
                    solverRun.UnregisterFiles(context);
                    solverRun.ShutdownSourceDataObject();
                    toBeDeleted.Add(solverRun);
                }
                else
                {
                    CurrentResultsRef = solverRun.GetDataReference();
                }
            }
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                foreach (CFXSolverRun solverRun in toBeDeleted)
                {
                    this.Container.DeleteDataObject(solverRun);
                }
            }

            // set up state
            if (CurrentResultsRef == null)
            {
                State = State.FILES_NEED_UPDATE;
            }
            else
            {
                ErrorMessage.showMessage(MessageType.Warning, "RemoveOutputs", Message.Format("Data generated by the solver run has been cleared.  However, there is imported data, which has been retained."), string.Empty);
            }
            // Cached data is cleared with false; reset uses true.
            ClearCachedSolutionDataCommand.InvokeAndWait(context, this.Container.ContainerReference, false);  // Cached data will be removed when the container is deleted, but in case this command is called, we need to ensure the correct behavoir.
            base.RemoveOutputs(context);
        }

        void ISingleEntityModifiedEventHandler.HandleEvent(IEvent eventInfo)
        {
            // props is enumerated without a null check; every event from the observer filter is
            // expected to carry a "Properties" list.
            IEnumerable<string> props = eventInfo.GetData("Properties") as IEnumerable<string>;
            foreach (string prop in props)
            {
                // Only an open editor needs pushing; with no editor the new option is read at the
                // next run.
                if (prop == "InitializationOption" && this.EditorOpen())
                {
                    Console.WriteLine(this.Name + ": Updating Initialization Option to " + InitializationOption.ToString());
                    ((CFXSolverManagerProxy)Proxy).RefreshInitializationOption(InitializationOption);
                }
            }
        }

        /// <summary>
        /// Perform object removal including data objects
        /// </summary>
        public override void ShutdownSourceDataObject()
        {
            base.ShutdownSourceDataObject();

            // Unsubscribe - this isn't required because of precise subscription filtering, but its nice to clean up.
            if (EventManager.FrameworkInstance != null) EventManager.FrameworkInstance.Unsubscribe(_selfModifiedObserver);
            _commandEditorManager.ShutdownAll();
        }

        /// <summary>
        /// set the the value of property
        /// </summary>
        internal void SetInitializationOption(IFullContext context, InitializationOptionEnum option)
        {
            // Setting the same value is skipped, so no modification event or redundant update
            // results.
            if (option != InitializationOption) // Make it fast out when setting the same value
            {
                // Suspend recording of change, so don't need *two* updates after we're done setting up for the next update
                // (one coming from the journal, and a redundant one from the GUI).
                // Must suspend the observer to avoid the code being executed before Resume is hit.
                EventManager.FrameworkInstance.Suspend(_selfModifiedObserver, SuspendBehavior.Queue);
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    SetProperty("InitializationOption", option);
                }
                EventManager.FrameworkInstance.Resume(_selfModifiedObserver);
            }
        }
        /// <summary>
        /// Persist data if it hasn't been already.
        /// </summary>
        public override void SaveAllData(IFullContext context)
        {
            base.SaveAllData(context);
        }

        /// <summary>
        /// perform any cleanup that is required, primarily killing apps
        /// </summary>
        public override void AbnormalAppExit()
        {
            return;
        }
        
        /// <summary>
        /// Determines if it is possible to open Monitor.
        /// </summary>
        /// <returns>true if it is possible to open Monitor</returns>
        public Boolean CanMonitor()
        {
            return IsRunning() || (CurrentResults != null) || (FailedRun != null);
        }

        protected override bool CanSignalOutputsGeneratedAfterDuplicate(IFullContext context)
        {
            // CurrentResults can be null when the reference points at a deleted object; this
            // relies on PostDuplicate having kept only existing imported runs.
            if (CurrentResultsRef != null && CurrentResults.Imported)
            {
                // If the duplicated container has valid imported results, we still want to
                // propagate outputs downstream.
                return true;
            }
            return false;
        }
        #endregion //Other handlers

        #region Duplicator Methods

        ///<summary>
        ///Succesful duplication of the system. Clear out the outputs.
        /// <param name="context"/>
        /// <param name="sourceContainer">Source container of the component whose duplicate was created.</param>
        /// <param name="upstreamContainerMap">Map of original upstream containers to their duplicated upstream partners.</param>
        /// <param name="systemID">Unique system ID for the created systems duplicated.</param>
        ///</summary>
        public override void PostDuplicate(IFullContext context, DataObjectContainer sourceContainer, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
        {
            List<CFXSolverRun> solverRuns;
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // clear the outputs
                FailedRun = null;
                bool removeData = false;
                solverRuns = new List<CFXSolverRun>(this.Container.GetDataObjectsByType<CFXSolverRun>());
                foreach (CFXSolverRun solverRun in solverRuns)
                {
                    if (!solverRun.Imported)
                    {
                        // The reference is cleared only if it pointed at the run being removed. An
                        // imported run met later in the loop then becomes current.
                        if (CurrentResultsRef == solverRun.GetDataReference())
                        {
                            CurrentResultsRef = null;
                        }
                        solverRun.ShutdownSourceDataObject();
                        solverRun.Container.DeleteDataObject(solverRun);
                        removeData = true;
                    }
                    else
                    {
                        // keep the imported result and whatever was pointed locally
                        CurrentResultsRef = solverRun.GetDataReference();
                    }
                }

                if (CurrentResultsRef == null) // no imported results
                {
                    // Only up-to-date or interrupted cells are downgraded; cells already needing
                    // work keep their state.
                    if ((this.State == ProjectSchematic.State.UP_TO_DATE) || (this.State == ProjectSchematic.State.INTERRUPTED))
                    {
                        this.State = ProjectSchematic.State.FILES_NEED_UPDATE;
                    }
                }
                else if (removeData) // had a non-imported data reference handle it
                {
                    ErrorMessage.showMessage(MessageType.Warning, "PostDuplicate", Message.Format("Data generated by the solver run has been cleared in the duplicated system.  However, there is imported data, which has been retained."), string.Empty);
                }
            }

            // NOTE: Cache file must not be moved or deleted in the PostDuplicate callback, because another
            //       component can use this same file as source of input, so if it is moved by this component
            //       it will no longer be there for the other components PostDuplicate call. Instead, copy the
            //       file.

            // Copy cache file (db).
            DataReferenceSet dpRefs = ParameterManager.Queries.GetAllDesignPointsQuery.InvokeAndWait(CurrentContext.AsQueryContext);
            foreach (DataReference dpRef in dpRefs)
            {
                // This file is a DM file that is written to a container-relative managed directory. 
                // The container should be the first deliverable in the moving chain, but this could change.
                // If reusing a BDM, it is possible that a source container has a copy of the file needed for reference
                // by the dp but is not the primary container holding the cache file. In other words, its not 
                // guaranteed that the managed directory is available in the this.Container.
                String cacheFileOrNull = CacheFile(sourceContainer.ContainerReference, dpRef);

                // File.Exists returns false for null, so design points without a cache file are
                // skipped.
                if (File.Exists(cacheFileOrNull))
                {
                    // copy to the managed directory of the setup container of the duplicated system
                    DataReference systemRef = GetSystemForUniqueSystemDirectoryNameQuery.InvokeAndWait(context, systemID);
                    DataContainerReference setupContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemRef, "Setup");
                    string setupManagedDirectory = GetContainerManagedDirectoryQuery.InvokeAndWait("misc", setupContainer, "CFX", dpRef, true);
                    // File.Copy without overwrite throws if the target name already exists in the
                    // managed directory of the duplicated setup.
                    File.Copy(cacheFileOrNull, Path.Combine(setupManagedDirectory, Path.GetFileName(cacheFileOrNull)));
                }
            }

            base.PostDuplicate(context, sourceContainer, upstreamContainerMap, systemID);
        }

        /// <summary>
        /// Accepts the interrupted solution by undoing transaction on project
        /// that was used for interrupting and then transitioning state
        /// </summary>
        ///<param name="context"> Context used to call the command </param>
        public void AcceptInterruptedSolution(IFullContext context)
        {
            // First point is to make sure solution is in interrupt state
            // Currently table editor and other places were not honoring the interrupted state
            // This resulted in problems when we try to reset data in this container
            if (State == State.INTERRUPTED)
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    SetProperty("State", ProjectSchematic.State.UP_TO_DATE);
                }
            }
            else
            {
                throw new ApplicationException("Cannot clear Interrupted state: another state exists.");
            }
        }

        #endregion //Duplicator Methods

        #region HHC_HelpLink
        public override String HelpIDPrefix
        {
            get
            {
                return "CFX_Solution";
            }
        }
        #endregion //HHC_HelpLink

        #region BackupSupport
        /// <summary>
        /// Is this component currently, asynchronously pending. 
        /// </summary>
        public override bool IsPending
        {
            get
            {
                // Passing true tells the task lookup that the container write lock is already held
                // by the caller.
                return IsRunningInBackground(true) || IsRunningInRSM(true);
            }
        }
        public override void BackupFiles(IFullContext context)
        {
            BackupFilesForContainer(context);
            BackupUnassociatedFiles(context);
        }
        /// <summary>
        /// Command to edit the def file in Command Editor Separete CCL editor unless in Batch
        /// </summary>
        /// <param name="context"></param>
        /// <param name="fileName"></param>
        public void EditDefFileInCommandEditor(IFullContext context, string fileName)
        {
            //Backup def file before proceeding any farther.
            context.Project.FileManager.BackupFile(fileName);
            _commandEditorManager.EditDefFileInCommandEditor(fileName);
        }

        public void EditRunInProgress(IFullContext context, bool performBackup, String editRunDirectory)
        {
            //Don't backup the def file until the app exist (when backing up sandbox).
            // This is now done in the EditRunInProgressCommand.
            if (IsRunning() && RunDirectoryBelongsToCurrentSolutionUpdate(editRunDirectory))
            {
                if (IsRunningInRSM(false))
                {
                    // error message, for effect - but it won't be seen in Monitor console,
                    // since the monitor console is suppressed for rsm runs.
                    String errorMessage = Message.Format("Edit Run in Progress is not supported for updates submitted to RSM.");
                    ErrorMessage.showMessage(Proxy.Context, MessageType.Error, "RequestEditRunInProgress", errorMessage, string.Empty);
                    return;
                }

                // The path passed on is relative to the addin directory, as the sandbox expects.
                _commandEditorManager.EditSandboxRunInProgress(context, GetCurrentSolverTaskFromCurrentContext(false), performBackup, SolutionRunDirectoryPathUtilities.ExtractRunDirectoryPathRelativeToAddinDirectory(RunDirectory, editRunDirectory));
            }
            else
            {
                _commandEditorManager.EditRunInProgress( performBackup, editRunDirectory);
            }
        }

        internal void BackupRun(IFullContext context, String backupRunDirectory)
        {
            // Same split as EditRunInProgress: the live run is backed up through its sandbox, any
            // other directory directly.
            if (IsRunning() && RunDirectoryBelongsToCurrentSolutionUpdate(backupRunDirectory))
            {
                if (IsRunningInRSM(false))
                {
                    // error message, for effect - but it won't be seen in Monitor console,
                    // since the monitor console is suppressed for rsm runs.
                    String errorMessage = Message.Format("Backup is not supported for updates submitted to RSM.");
                    ErrorMessage.showMessage(Proxy.Context, MessageType.Error, "RequestBackup", errorMessage, string.Empty);
                    return;
                }

                BackupRunHelper.BackupRunInSandbox(context, GetCurrentSolverTaskFromCurrentContext(false), SolutionRunDirectoryPathUtilities.ExtractRunDirectoryPathRelativeToAddinDirectory(RunDirectory, backupRunDirectory) );
            }
            else
            {
                BackupRunHelper.BackupRunInDirectory(backupRunDirectory);
            }
        }


        /// <summary>
        /// Change data on Reset command finishes.
        /// </summary>
        /// <param name="context"></param>
        public override void ResetFinished(IFullContext context)
        {
            base.ResetFinished(context);
            // Preferences are reapplied before InitializationOption is written, so the reset value
            // comes from the user's preferences.
            InitPropertiesFromPreferences(context);
            EventManager.FrameworkInstance.Suspend(_selfModifiedObserver, SuspendBehavior.Queue);
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // The property is set through SetProperty, even to the value it already holds, so
                // the change is recorded; the observer is suspended so the editor is not refreshed
                // in between.
                SetProperty("InitializationOption", InitializationOption);
            }
            EventManager.FrameworkInstance.Resume(_selfModifiedObserver);


            List<DataReference> sources = this.GetSourceReferences("CFXSetup", context);
            if (sources.Count == 0)
            {
                // Without a setup source the cell cannot run, so it is marked as needing one.
                State = State.SOURCE_NEEDED;
            }

            // clear the Outputs
            List<String> inputTypes = new List<String>(); // empty list to handle reset generically
            SetInternallyProvidedDataCommand.InvokeAndWait(context, Container.ContainerReference, inputTypes);
            ClearCachedSolutionDataCommand.InvokeAndWait(context, this.Container.ContainerReference, true);
        }

        public override void BackupFilesForActiveApplication()
        {
            // do nothing as we don't maintain the properties in the app
        }
        #endregion //BackupSupport

        ///<summary> CalculateOverrideState </summary>
        public override State CalculateOverrideState()
        {
            //Whenever the current results have no files and the state is better than State.OUTPUTS_NEED_REIMPORT then move it to State.OUTPUTS_NEED_REIMPORT
            State initialState = base.CalculateOverrideState();
            // Results whose files are all gone force reimport, but a state already at or beyond
            // OUTPUTS_NEED_REIMPORT is left as it is.
            if (this.CurrentResults != null && (this.CurrentResults.GetAllFileDataReferences().Count() == 0) &&
                (initialState < State.OUTPUTS_NEED_REIMPORT))
            {
                initialState = State.OUTPUTS_NEED_REIMPORT;
            }

            return initialState;
        }


        #region ISolvableDataObject members for recovery

        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.OnTaskReconnect"/>.
        /// </summary>
        public ReconnectResults OnTaskReconnect(SolverTask task, CommandCancellationStatus interruptStatus)
        {
            try
            {
                // Get write context for what is probably a query now, but we need write later.
                IFullContext context = CurrentContext.AsWriteContext;

                context.ProgressMonitor.TaskDetails = Message.Format("Gathering generated data");
                // The cast throws if the persisted data is not CFX data; there is no fallback.
                CFXPersistedRunData runData = (CFXPersistedRunData)task.TryBindToPersistedTaskDataObject();

                ProjectMonitorFilesHelper.CleanUpProjectRunDirectory(Path.Combine(task.WorkingDirectory, runData.RunDirectoryName));
                string resultFile = null;
                bool hadErrorFile = false;
                // A normal results file is preferred over an error results file.
                if (runData.HasResultFile(task.WorkingDirectory))
                {
                    resultFile = runData.GetFullResultFilePath(task.WorkingDirectory);
                }
                else if (runData.HasErrorResultFile(task.WorkingDirectory))
                {
                    resultFile = runData.GetFullErrorResultFilePath(task.WorkingDirectory);
                    // Throwing is delayed so registration and cleanup still run for the error
                    // file.
                    hadErrorFile = true; // the exception is thrown below after all the cleanup of the storage is performed.
                }

                context.ProgressMonitor.TaskDetails = Message.Format("Finalizing");

                // Assume file name if we didn't find an actual results file.
                if (resultFile == null)
                {
                    // With neither file found, the expected name is still registered, so
                    // RegisterNewResults sees an empty results slot and the run is handled as a
                    // failure.
                    resultFile = Path.Combine(task.WorkingDirectory, runData.ResultFileName);
                }

                // This app still expects the local results file to exist for post processing.
                CFXSolverRun newRun = RegisterNewResults(context, resultFile, null, false);
                string outFile = null;
                // No registered results file means failure; the run goes to FailedRun and
                // CurrentResultsRef stays at its old value.
                if (newRun.ResultsFile == null)
                {
                    outFile = HandleRunFailure(context, newRun);
                }
                else
                {
                    SetNewResults(context, newRun);
                }
                

                // Check if interrupt was processed.
                // One way we know it was processed is if we have no results AND no error results.
                if (newRun.ResultsFile == null)
                {
                    String outFileMessage = Message.Format("No output file is available.");
                    if (!String.IsNullOrEmpty(outFile) && File.Exists(outFile))
                    {
                        outFileMessage = Message.Format("Detailed information can be found in the output file for the run.");
                    }
                    string systemName = FoundationAddin.GetSystemDisplayName(context, Container.ContainerReference);
                    StringBuilder messageBuilder = new StringBuilder();
                    messageBuilder.Append(Message.Format("The CFX Solver for system {0} did not produce a results file.", systemName));
                    messageBuilder.AppendFormat( " {0}", outFileMessage);
                    throw new Melmedex.Addins.Infrastructure.Exceptions.UserReadableUpdateFailureException(messageBuilder.ToString()).SetDataContainerReference(Container.ContainerReference);
                }

                // An error results file is okay in a way.
                if (hadErrorFile)
                {
                    throw new Melmedex.Addins.Infrastructure.Exceptions.UserReadableUpdateFailureException(Message.Format("Update failed.  An error results file is located at {0}.", resultFile));
                }

                // Handle run status.
                if (CurrentResults.RunStatus == CFXSolverRun.RunStatusEnum.Error)
                {
                    string systemName = FoundationAddin.GetSystemDisplayName(context, Container.ContainerReference);
                    StringBuilder messageBuilder = new StringBuilder();
                    messageBuilder.AppendLine(Message.Format("The CFX Solver for system {0} exited with an error. A results file is available.", systemName));
                    messageBuilder.AppendLine(Message.Format("Detailed information can be found in the output file for the run."));
                    throw new Melmedex.Addins.Infrastructure.Exceptions.UserReadableUpdateFailureException(messageBuilder.ToString()).SetDataContainerReference(Container.ContainerReference);
                }

                return new ReconnectResults(true);
            }
            finally
            {
                // The finally block always clears RunDirectory, whatever was thrown, so monitoring
                // and edit-in-progress stop targeting the old run.
                if (Proxy != null)
                {
                    ((CFXSolverManagerProxy)Proxy).SendWBNotificationCCL(CurrentContext.AsWriteContext);
                }
                ResetPropertiesAfterReconnect();
            }
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.OnTaskAbandoned"/>.
        /// </summary>
        public void OnTaskAbandoned(IFullContext context, SolverTask task)
        {
            ResetPropertiesAfterReconnect();
        }
        
        
        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.OnTaskAborted"/>.
        /// </summary>
        public void OnTaskAborted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory)
        {
            // Nothing here.
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.OnTaskInterrupted"/>.
        /// </summary>
        public void OnTaskInterrupted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory)
        {
            task.InterruptSec(activeWorkingDirectory);
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.OnTaskProgress"/>.
        /// </summary>
        public void OnTaskProgress(EventArgs eventArgs, SolverTask task)
        {
            if (task != null)
            {
                RsmInquireCompletedEventArgs e = eventArgs as RsmInquireCompletedEventArgs;
                if (e != null)
                {
                    if (e.JobStatus == JobStatus.Running)
                    {
                        CurrentContext.AsCommandContext.ProgressMonitor.TaskDetails = Message.Format("The RSM Solve is Running");
                    }
                    else if (e.JobStatus == JobStatus.Failed)
                    {
                        CurrentContext.AsCommandContext.ProgressMonitor.TaskDetails = Message.Format("The RSM Solve Failed");
                    }
                }
            }
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.OnSuccessfulUpdate"/>.
        /// </summary>
        public void OnSuccessfulUpdate(SolverTask task, CommandCancellationStatus interruptStatus)
        {
            // Caching
            if (CacheSolutionData)
            {
                string resultFileLocation = null;
                using (CurrentContext.AsQueryContext.ContainerReadLock(CurrentResults.ResultsFile.Container))
                {
                    resultFileLocation = CurrentContext.AsQueryContext.Project.GetProperty(CurrentResults.ResultsFile, "Location") as string;
                }
                // The multi-configuration check relies on the file extension alone.
                bool isMResFile = Path.GetExtension(resultFileLocation) == ".mres"; // Don't have a DataReference property to query this.
                FileInfo resultFile = new FileInfo(resultFileLocation);
                if (!isMResFile)
                {
                    // scrub the Setup misc managed directory
                    ClearContainerManagedDirectoryCommand.InvokeAndWait(CurrentContext.AsCommandContext, "misc", Container.ContainerReference, "CFX");
                    DataReference currentDP = GetActiveDesignPointQuery.InvokeAndWait(CurrentContext.AsQueryContext);
                    String managedLocation = GetContainerManagedDirectoryQuery.InvokeAndWait("misc", Container.ContainerReference, "CFX", currentDP, true);
                    String newResultFilePath = Path.Combine(managedLocation, resultFile.Name);
                    File.Copy(resultFileLocation, newResultFilePath);
                }
                else
                {
                    // not supported
                    string systemName = FoundationAddin.GetSystemDisplayName(CurrentContext.AsQueryContext, Container.ContainerReference);
                    String text = Message.Format("Solution caching is not available for cases with multiple configurations. The solution has not been cached.");
                    ErrorMessage.showMessage(MessageType.Warning, "RunSolver", text, systemName);
                }
            }

            // Cleanup of prior results in background mode, since CFXSolution is only shutdown on Project Close.
            if (KeepLatestSolutionOnly)
            {
                List<CFXSolverRun> solverRuns = new List<CFXSolverRun>(Container.GetDataObjectsByType<CFXSolverRun>());
                // Pruning starts only with two or more runs. A run whose files cannot be
                // unregistered is kept.
                if (solverRuns.Count > 1)
                {
                    foreach (CFXSolverRun solverRun in solverRuns)
                    {
                        if (solverRun != this.CurrentResults)
                        {
                            if (solverRun.UnregisterFiles(CurrentContext.AsWriteContext))
                            {
                                solverRun.ShutdownSourceDataObject();
                                Container.DeleteDataObject(solverRun);
                            }
                        }
                    }
                }
            }

            // A run with Error status leaves the state unchanged; see UpdateSolutionState.
            UpdateSolutionState(CurrentResults.RunStatus);
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.ThrowCannotReconnectException"/>.
        /// </summary>
        public void ThrowCannotReconnectException()
        {
            throw new UserReadableFailureException(Message.Format("The project is not in a valid state to perform a reconnect."));
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.ThrowApplicationBusyException"/>.
        /// </summary>
        public void ThrowApplicationBusyException()
        {
            // We have to block the save, or we'll get a stream corruption, resulting when a multi-threaded
            // project save operation opens/uses Mechanical DM* files while Mech solve writes to them in a separate thread. Defect 2123.
            throw new ApplicationBusyException(Message.Format("Project cannot be saved while Solution is being updated."));
        }

        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.CreateCommandsXmlFile"/>.
        /// </summary>
        public CommandsXmlFileWrapper CreateCommandsXmlFile(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider componentSolveSettings)
        {
            // Our Solver takes a CCL file as argument, and we already create one (with runInput prefix).
            return new EmptyCommandsXmlFile("CFX Solver", componentSolveSettings, true);
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.AfterStartSolverTask"/>.
        /// </summary>
        public void AfterStartSolverTask(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory activeWorkingDirectory)
        {
            CFXSolverTaskStartTag cfxSolverTaskStartTag = startTag as CFXSolverTaskStartTag;
            if (cfxSolverTaskStartTag == null)
            {
                // Every task callback requires the CFX start tag; any other tag means the task was
                // not created by this object.
                throw new ArgumentException("Expected startTag to be non-null and be of type CFXSolverTaskStartTag");
            }

            // Set the RunDirectory on the data object (so monitor console and EditRunInProgress functions work properly).
            // Note: this data object may be compressed/detached, so we have to fetch a persisted version of the data from
            // the solver task until the actual CFXSolverSource has been made available again.
            PersistedTaskData genericRunData = task.TryBindToPersistedTaskDataObject();
            if (genericRunData == null)
            {
                throw new ArgumentException("Expected persistedRunData to be non-null and be of type CFXPersistedRunData");
            }
            CFXPersistedRunData runData = (CFXPersistedRunData)genericRunData;

            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
            {
                // The object may be detached at this point, so the path comes from the persisted
                // task data and not from the run start assistant.
                RunDirectory = runData.GetFullRunDirectoryPath(task.WorkingDirectory);
            }

            var solveSettings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(CurrentContext.AsQueryContext, Container);
            if (solveSettings.EnablePolling)
            {
                task.StartPollingForSpecifiedOutputFiles();
            }

            // AutoMonitor is read first and resets itself. If an editor is open, the request flag
            // is still consumed.
            if (AutoMonitor || EditorOpen())
            {
                MonitorRun(CurrentContext.AsWriteContext);
            }

            CurrentContext.AsCommandContext.ProgressMonitor.TaskDetails = Message.Format("Solving");
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.AutoGetComponentSolveSettingsFromTaskContainer"/>.
        /// </summary>
        public Boolean AutoGetComponentSolveSettingsFromTaskContainer(SolverTask task, SolverTaskStartTag startTag)
        {
            return true;
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.BeforeStartSolverTask"/>.
        /// </summary>
        public void BeforeStartSolverTask(SolverTask task, SolverTaskStartTag startTag)
        {
            CurrentContext.AsCommandContext.ProgressMonitor.TaskDetails = Message.Format("Preparing run");
            if (task is SolverRsmTask)
            {
                CurrentContext.AsCommandContext.ProgressMonitor.TaskDetails = Message.Format("Job submitted to RSM");
            }
            else
            {
                CurrentContext.AsCommandContext.ProgressMonitor.TaskDetails = Message.Format("Launching Solver");
            }

            // Pre-release licensing to new thread B (since the pchdtng.pro wasn't being successfully created
            // during postexit trigger if the release was done on the same thread A). Defect 2144.
            EventManager.FrameworkInstance.PublishAndWait(new RequestAcleReleaseEvent("CFX"));
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.GetComponentSolveSettingsEntity"/>.
        /// </summary>
        public ComponentSolveSettingsEntity GetComponentSolveSettingsEntity(SolverTask task, SolverTaskStartTag startTag)
        {
            throw new NotSupportedException("This method should not be called");
        }


        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.CreateTaskDefinition"/>.
        /// </summary>
        public TaskDefinitionBase CreateTaskDefinition(
            SolverTask task,
            SolverTaskStartTag startTag,
            SandboxMode sandboxModeToBeUsed)
        {
            CFXSolverTaskStartTag cfxSolverTaskStartTag = startTag as CFXSolverTaskStartTag;
            if (cfxSolverTaskStartTag == null)
            {
                throw new ArgumentException("Expected startTag to be non-null and be of type CFXSolverTaskStartTag");
            }

            var inputFileInfos = new List<TaskFileInfo>(cfxSolverTaskStartTag.RunStartAssistant.GetInputFileList(task));
            var outputFileInfos = new List<TaskFileInfo>(cfxSolverTaskStartTag.RunStartAssistant.GetOutputFileList(task));
            var syncFileInfos = new List<TaskFileInfo>(cfxSolverTaskStartTag.RunStartAssistant.GetSynchronizeFileList(task));

            TaskDefinitionBase taskDefinition = new SimpleTaskDefinition(task, "Workbench_CFX", inputFileInfos, outputFileInfos, syncFileInfos);
            return taskDefinition;
        }

        /// <summary>
        /// Implemented from <see cref="ISolvableDataObject.CreateProcessStartInfo"/>.
        /// </summary>
        public ProcessStartInfo CreateProcessStartInfo(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider componentSolveSettings)
        {
            CFXSolverTaskStartTag cfxSolverTaskStartTag = startTag as CFXSolverTaskStartTag;
            if (cfxSolverTaskStartTag == null)
            {
                throw new ArgumentException("Expected startTag to be non-null and be of type CFXSolverTaskStartTag");
            }

            CUEAppRunner cueAppRunner = new CUEAppRunner();
            ProcessStartInfo cfxStartInfo = cueAppRunner.CreateProcessStartInfo(cfxSolverTaskStartTag.RunStartAssistant.Arguments, cfxSolverTaskStartTag.RunStartAssistant.AppRunInfo);

            // Blank out these pieces, since they won't be used by the Sec file based solution.
            cfxStartInfo.FileName = null;
            cfxStartInfo.Arguments = null;

            return cfxStartInfo;
        }



        /// <summary>
        /// Update solution state as appropriate based on the run status of a CFX solver run.
        /// </summary>
        /// <param name="runStatus">a run status value</param>
        private void UpdateSolutionState(CFXSolverRun.RunStatusEnum runStatus)
        {
            switch (runStatus)
            {
                case CFXSolverRun.RunStatusEnum.Interrupted:
                    State = State.INTERRUPTED;
                    break;
                case CFXSolverRun.RunStatusEnum.Normal:
                    State = State.UP_TO_DATE;
                    break;
                // Error deliberately changes no state; the caller reports the failure.
                case CFXSolverRun.RunStatusEnum.Error:
                    break;
            }
        }
        
        
        /// <summary>
        /// Reset properties in this container that should be reset after a successful/interrupted/aborted update/reconnect.
        /// </summary>
        private void ResetPropertiesAfterReconnect()
        {
            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
            {
                // Clear the RunDirectory on the data object (so monitor console and EditRunInProgress function don't attempt to connect).
                SetProperty("RunDirectory", "");
            }
        }

        /// <summary>
        /// Determine whether or not a solution run is a continution.  A continuation is defined
        /// as a refresh operation (ie, re-running the solver without regeneration of the def file).
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="setupDataReference">reference to upstream data object (setup)</param> 
        /// <returns></returns>
        private Boolean IsContinueRun(IFullContext context, DataReference setupDataReference)
        {
            ComponentState cellInfo = GetCellState(context);
            // A continuation needs existing results and a cell that is up to date, interrupted or
            // without setup. Example: with results and state INTERRUPTED the run continues; with
            // state FILES_NEED_UPDATE it does not.
            Boolean isContinuation = ((cellInfo.State == ProjectSchematic.State.UP_TO_DATE || cellInfo.State == ProjectSchematic.State.INTERRUPTED
                || (setupDataReference == null)) && CurrentResultsRef != null);

            return isContinuation;
        }
        
        
        /// <summary>
        /// Collect all external files (from Setup and Solution), and return a workbench independent version of the mapping.
        /// </summary>
        /// <returns>the all-encompassing map</returns>
        private RunStartExternalFileMap GetExternalFileMapFromSetupAndSolution()
        {
            RunStartExternalFileMap externalFileMap = new RunStartExternalFileMap();

            // Query setup first, because input files need to be resolved before executing the solution input file.
            // Unfortunately, there seems to be no deterministic mechanism to order these, and being in the same
            // system container, there are no events flying around... We have to query the input file at the point
            // we actually need it.
            DataReference setupData = GetUpstreamSetup(Melmedex.Core.Commands.CurrentContext.AsWriteContext);
            if (setupData != null)
            {
                // Setup entries are added first. A key present in both maps is added twice, and
                // the outcome depends on RunStartExternalFileMap.Add.
                Dictionary<string, string> setupExtFileMap = GetExternalFileMapFromUpstreamSetup(setupData);
                foreach (KeyValuePair<string, string> pair in setupExtFileMap)
                {
                    externalFileMap.Add(pair.Key, pair.Value);
                }
            }

            Dictionary<string, string> extFileMap = GetExternalFileMapFromSolution();
            foreach (KeyValuePair<string, string> pair in extFileMap)
            {
                externalFileMap.Add(pair.Key, pair.Value);
            }

            return externalFileMap;
        }

        /// <summary>
        /// Collect a local version of the map from upstream setup.
        /// </summary>
        /// <param name="upstreamSetup">reference data reference</param>
        /// <returns>a map</returns>
        private Dictionary<String, String> GetExternalFileMapFromUpstreamSetup(DataReference upstreamSetup)
        {
            using (Melmedex.Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(upstreamSetup.Container))
            {
                CFXSetupProvider setupProvider = Melmedex.Core.Commands.CurrentContext.AsWriteContext.Project.Bind<CFXSetupProvider>(upstreamSetup);
                CFXSetupSource setupSource = (CFXSetupSource)setupProvider.DataSource;
                return ConvertExternalFileMapToStringDictionary(setupSource.ExternalFileMap);
            }
        }


        /// <summary>
        /// Collect the external file map of initial values files for this solution component.
        /// </summary>
        /// <returns></returns>
        private Dictionary<String, String> GetExternalFileMapFromSolution()
        {
            using (Melmedex.Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(this.Container.ContainerReference))
            {
                return ConvertExternalFileMapToStringDictionary(ExternalFileMap);
            }
        }


        /// <summary>
        /// Workbench-free convenience method to convert a DataReferenced Dictionary to a string dictionary.
        /// </summary>
        /// <param name="externalFileMap">original map</param>
        /// <returns></returns>
        private Dictionary<String, String> ConvertExternalFileMapToStringDictionary(Dictionary<String, DataReference> externalFileMap)
        {
            Dictionary<String, String> stringMap = new Dictionary<string, string>();
            foreach (String ccl in externalFileMap.Keys)
            {
                ExternalPathDataObject ddo = 
                    Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ExternalPathDataObject>(externalFileMap[ccl]);

                // Skip non-exported files from the map.
                if (ddo.RequiredForDownstreamInput)
                {
                    if(ddo.GetType() == typeof(ExternalDirectoryDataObject))
                    {
                        bool isRsm = ApplicabilityFunctions.IsUpdateOptionRsm(Container);
                        // Customisation directories are always dropped. Under RSM the user is also
                        // warned, since the solver customisations will not reach the remote
                        // machine.
                        bool isCust = ccl.StartsWith("/CUSTOMISATION");
                        if(isCust)
                        {
                            if (isRsm)
                            {
                                ErrorHelper.PublishWarningMessage(Message.Format("This solver input file references a customization directory ({0}). If these are solver customizations, they will not be sent to the remote machine. Updates with solver customizations are not supported via RSM.", ddo.Path), "CustomizationsNotSupported", "CFXAddin", Container.ContainerReference);
                            }
                        }

                        // Customization directories are not passed on.
                        if (isCust)
                        {
                            continue;
                        }
                    }
                    // Dictionary.Add throws on a duplicate key, but keys come from a dictionary so
                    // they are unique here.
                    stringMap.Add(ccl, ddo.Path);
                }
            }
            return stringMap;
        }


        /// <summary>
        /// Update the local external files map from a CCL.
        /// </summary>
        /// <param name="ccl">the string</param>
        private void UpdateExternalFilesFromCCL(string ccl)
        {
            Melviren.CCL.CCLAPI cclApi = new Melviren.CCL.CCLAPI();
            cclApi.LoadCCLData(ccl);

            const string initialValuesSpecificationPath = "SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITIAL VALUES SPECIFICATION";
            if (cclApi.HavePath(initialValuesSpecificationPath))
            {
                string[] valuesSpecificationObjects = cclApi.GetChildObjects(initialValuesSpecificationPath);
                foreach (string valuesSpecObject in valuesSpecificationObjects)
                {
                    // One map entry per child object. Example: child "Ini1" gives key ".../INITIAL
                    // VALUES SPECIFICATION/Ini1/File Name".
                    string path = string.Format("SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITIAL VALUES SPECIFICATION/{0}/File Name", valuesSpecObject);
                    string value = cclApi.GetStringValue(path);
                    // Registered to be archived with the project and required downstream, so
                    // ConvertExternalFileMapToStringDictionary passes them on.
                    UpdateExternalFileMap(path, new ExternalPathRegistrationInfo(ExternalPathArchiveOption.ArchiveFile, true, false, value));
                }
            }

            const string initialPartitionFilePath = "SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Initial Partition File";
            if (cclApi.HavePath(initialPartitionFilePath))
            {
                String value = cclApi.GetStringValue(initialPartitionFilePath);
                UpdateExternalFileMap(initialPartitionFilePath, new ExternalPathRegistrationInfo(ExternalPathArchiveOption.ArchiveFile, true, false, value));
            }
        }


        /// <summary>
        /// Refresh the paths on execution control data from the external map.
        /// </summary>
        private void RefreshExternalFilePathsInCCL()
        {
            Melviren.CCL.CCLAPI cclApi = new Melviren.CCL.CCLAPI();
            cclApi.LoadCCLData(ExecutionControlCCL);

            // Track if any paths have been redirected.
            Boolean externalPathsWritten = false;

            const string initialValuesSpecificationPath = "SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITIAL VALUES SPECIFICATION";
            if (cclApi.HavePath(initialValuesSpecificationPath))
            {
                string[] valuesSpecificationNames = cclApi.GetChildObjects(initialValuesSpecificationPath);
                foreach (string valuesSpecObject in valuesSpecificationNames)
                {
                    string filePath = string.Format("SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITIAL VALUES SPECIFICATION/{0}/File Name", valuesSpecObject);
                    // Only paths already registered are redirected; CCL entries without a map
                    // entry keep their text.
                    if(ExternalFileMap.ContainsKey(filePath))
                    {
                        ExternalPathDataObject ddo = Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.Bind<ExternalPathDataObject>(ExternalFileMap[filePath]);
                        cclApi.SetStringValue(filePath, ddo.Path);
                        externalPathsWritten= true;
                    }
                }
            }

            const string INITIAL_PARTITION_FILE_EC_PATH = "SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Initial Partition File";
            if (cclApi.HavePath(INITIAL_PARTITION_FILE_EC_PATH))
            {
                if (ExternalFileMap.ContainsKey(INITIAL_PARTITION_FILE_EC_PATH))
                {
                    ExternalPathDataObject ddo = Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.Bind<ExternalPathDataObject>(ExternalFileMap[INITIAL_PARTITION_FILE_EC_PATH]);
                    cclApi.SetStringValue(INITIAL_PARTITION_FILE_EC_PATH, ddo.Path);
                    externalPathsWritten = true;
                }
            }

            // Write the EC CCL to the map only if any path was redirected.
            if (externalPathsWritten)
            {
                ExecutionControlCCL = cclApi.GetExpandedCCL();
            }
        }
        #endregion

        #region ResetData Methods

        public override void ResetData(IFullContext context)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // Everything is removed and recreated inside one write lock, so no caller sees the
                // container without solve settings.
                SolverTask.RemoveSolverTaskFromContainer(Container);
                Container.DeleteDataObject(BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context, Container));
                Container.DeleteDataObject(BaseGetExpertPropertiesQuery.GetExpertPropertiesFromContainer(Container));
                Container.DeleteDataObject(BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateFromContainer(Container));

                new ComponentSolveSettingsEntityFactory().Create("ComponentSolveSettingsForAddin", Container);
                ExpertProperties.NewExpertProperties(Container);
                ComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(Container);
            }
        }

        #endregion //ResetData Methods

        #region ISandboxHookDataObject members

        void ISandboxHookDataObject.AfterCreateSandbox(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory sandboxDirectory)
        {
            // Once the sandbox has been created, the source EC files can be retrieved for copying.
            CFXSolverTaskStartTag cfxSolverTaskStartTag = startTag as CFXSolverTaskStartTag;
            if (cfxSolverTaskStartTag == null)
            {
                throw new ArgumentException("Expected startTag to be non-null and be of type CFXSolverTaskStartTag");
            }
            // Execution control files can be fetched only once the sandbox directory exists.
            cfxSolverTaskStartTag.RunStartAssistant.PopulateExecutionControl(sandboxDirectory);
        }

        void ISandboxHookDataObject.BeforeReconnectSandbox(SolverTask task, IOwnWorkingDirectory sandboxDirectory)
        {
            // Nothing here right now.
        }

        #endregion //ISandboxHookDataObject members

        #region ICustomizeSecInput members
        /// <summary>
        /// Returns true, indicating this DataObject needs this method called.
        /// </summary>
        public Boolean UseDirectArgumentWriting
        {
            get { return true; }
        }

        /// <summary>
        /// Used to directly write solver arguments to the Sec file.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="startTag"></param>
        /// <param name="isComponentRsmUpdate"></param>
        /// <param name="writeArgumentFunction">remote callback function</param>
        public void WriteArguments(
            SolverTask task,
            SolverTaskStartTag startTag,
            Boolean isComponentRsmUpdate,
            Action<string> writeArgumentFunction)
        {
            CFXSolverTaskStartTag cfxSolverTaskStartTag = startTag as CFXSolverTaskStartTag;
            if (cfxSolverTaskStartTag == null)
            {
                throw new ArgumentException("Expected startTag to be non-null and be of type CFXSolverTaskStartTag");
            }
            // RSM updates get only the start-assistant arguments; local runs also append the
            // run-mode arguments of the app info.
            if (isComponentRsmUpdate)
            {
                writeArgumentFunction(cfxSolverTaskStartTag.RunStartAssistant.Arguments.ToString());
            }
            else
            {
                CUEAppArgList args = new CUEAppArgList();
                args.addArg(cfxSolverTaskStartTag.RunStartAssistant.Arguments);
                args.addArg(cfxSolverTaskStartTag.CFXAppInfo.GetRunModeArgs());
                writeArgumentFunction(args.ToString());
            }
        }


        /// <summary>
        /// Used to directly write data to the startup sec file.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="startTag"></param>
        /// <param name="secInputWriter">an object model which simplifies adding data</param>
        /// <param name="componentSolveSettings"></param>
        /// <param name="expertProperties"></param>
        /// <param name="uadpInformation"></param>
        public void AddAdditionalSecInputs(SolverTask task, SolverTaskStartTag startTag, AddinSecInputWriter secInputWriter, ISolutionSettingsEntityProvider componentSolveSettings, ExpertProperties expertProperties, IUadpInformationProvider uadpInformation)
        {
            CFXSolverTaskStartTag cfxSolverTaskStartTag = startTag as CFXSolverTaskStartTag;
            if (cfxSolverTaskStartTag == null)
            {
                throw new ArgumentException("Expected startTag to be non-null and be of type CFXSolverTaskStartTag");
            }

            // Send the case file when needed.  This call decides based on real-time properties if this data should be sent.
            // These string will become obsolete eventually, since its copied every time.  For now, they are needed by the
            // transfer process.
            List<KeyValuePair<string, string>> caseFileChanges = new List<KeyValuePair<string, string>>();
            List<KeyValuePair<string, string>> resultFileChanges = new List<KeyValuePair<string, string>>();
            List<KeyValuePair<string, string>> runInputFileChanges = new List<KeyValuePair<string, string>>();
            List<KeyValuePair<string, string>> runInputFileAdditions = new List<KeyValuePair<string, string>>();

            secInputWriter.WriteInputData("CfxRunDirectoryName", cfxSolverTaskStartTag.RunStartAssistant.RunDirectoryName);
            secInputWriter.WriteInputData("CfxCaseFileName", cfxSolverTaskStartTag.RunStartAssistant.CaseFile.Name);
            secInputWriter.WriteInputData("CfxRunName", cfxSolverTaskStartTag.RunStartAssistant.RunName);
            secInputWriter.WriteInputData("CclFileName", "runInput.ccl");
            secInputWriter.WriteModifier("CfxUseReplaceInCcl", cfxSolverTaskStartTag.RunStartAssistant.UseReplace ? "True" : "False");
            // Coupling data is written only when a coupling host is set; all six keys go together.
            if (cfxSolverTaskStartTag.RunStartAssistant.SystemCouplingHost != null)
            {
                secInputWriter.WriteInputData("CfxSystemCouplingHost", cfxSolverTaskStartTag.RunStartAssistant.SystemCouplingHost);
                secInputWriter.WriteInputData("CfxSystemCouplingPort", cfxSolverTaskStartTag.RunStartAssistant.SystemCouplingPort.ToString());
                secInputWriter.WriteInputData("CfxSystemCouplingName", Container.ContainerReference.Name);
                secInputWriter.WriteInputData("CfxSystemCouplingLicensingId", cfxSolverTaskStartTag.RunStartAssistant.SystemCouplingLicensingId);
                secInputWriter.WriteInputData("CfxSystemCouplingLicensingHost", cfxSolverTaskStartTag.RunStartAssistant.SystemCouplingLicensingHost);
                secInputWriter.WriteInputData("CfxSystemCouplingLicensingPort", cfxSolverTaskStartTag.RunStartAssistant.SystemCouplingLicensingPort.ToString());
            }

            if (cfxSolverTaskStartTag.RunStartAssistant.HasExternalFiles)
            {
                secInputWriter.WriteModifier("CfxEnableExternalFileRemapping", "True");
                secInputWriter.WriteInputData("CfxCaseFileCclToExternalFileMap", cfxSolverTaskStartTag.RunStartAssistant.ExternalReferencesInCaseFile);
                secInputWriter.WriteInputData("CfxRunInputCclToExternalFileMap", cfxSolverTaskStartTag.RunStartAssistant.ExternalReferencesInRunInputCcl);
            }

            if (cfxSolverTaskStartTag.RunStartAssistant.HasMelmedexInputFile || cfxSolverTaskStartTag.RunStartAssistant.HasExternalMelmedexInputFile)
            {
                secInputWriter.WriteModifier("CfxHasMelmedexInputFile", "True");
                secInputWriter.WriteModifier("CfxShouldRemapMelmedexInstallationRoot", cfxSolverTaskStartTag.RunStartAssistant.HasMelmedexInstallationRootInCcl ? "True" : "False");
            }

            secInputWriter.WriteInputData("CfxCaseFileCclChanges", caseFileChanges);
            secInputWriter.WriteInputData("CfxResultFileCclChanges", resultFileChanges);
            secInputWriter.WriteInputData("CfxRunInputFileCclChanges", runInputFileChanges);
            secInputWriter.WriteInputData("CfxRunInputFileCclAdditions", runInputFileAdditions);

            // Hack, needs to have identical files in the RSM job directory for MSCC
            if (uadpInformation != null && 
                uadpInformation.IsRsmUadpUpdate && 
                uadpInformation.ClusterType == "MSCC" && 
                componentSolveSettings.UpdateOption != JobRunMode.Local  && 
                !uadpInformation.ReuseSharedClusterDirectory)
            {
                // In UNC form as required by the RSC/MSCC
                string uncCommonDirectory = RsmPathHelper.CombineClusterSharedDirectoryAndCellDirectory
                     (uadpInformation.PartialUncForWindowsLocalScratch, cfxSolverTaskStartTag.RunStartAssistant.CellDirectory);
                // Example: master "node1" and directory "share\\cell" give
                // "\\\\node1\\share\\cell".
                string uncCommonDirectoryString = "\\\\" + uadpInformation.MasterMachineName + "\\" + uncCommonDirectory;
                secInputWriter.WriteInputData("WorkingDirectory", uncCommonDirectoryString);
                secInputWriter.WriteNotUsingLocalScratch();
            }
        }
        #endregion //ICustomizeSecInput members

        #region ISolverErrorProvider

        /// <summary>
        /// Nonzero exit codes are never ignored.
        /// </summary>
        public bool ShouldIgnoreNonzeroExitCode(SolverErrorProviderShouldIgnoreData data)
        {
            // Every nonzero exit code is treated as a failure.
            return false;
        }

        /// <summary>
        /// Nothing here.
        /// </summary>
        /// <param name="exitCode"></param>
        public void ThrowDescriptiveErrorForExitCode(int exitCode)
        {
        }

        #endregion //ISolverErrorProvider

        #region IDataModelObject

        DataReference IDataModelObject.GetDataReference()
        {
            return base.GetDataReference();
        }

        #endregion //IDataModelObject
    
    } // class CFXSolutionSource
} // namespace Melmedex.CFX.CFXCore.Data
