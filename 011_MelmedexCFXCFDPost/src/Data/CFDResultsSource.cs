/*
 * Runs a CFD-Post results cell as a project data entity. It tracks upstream solution results as
 * SolutionDataLink objects in DataLinks and drives a CFDPostProxy with CCL text to load those
 * results, an optional saved state file and report templates. It also registers the state file and
 * published report files with the project. findUpstreamResults reconciles the links and queues the
 * IDs of removed links in _deletedResultsIDs, which LoadResultsAndState hands to the proxy for
 * unloading before it loads files again. LoadEditorData, Refresh and Update run similar sequences
 * (load results and state, optional state initialization, parameter update, report load and
 * publish) and then set State and issue refreshed or outputs-generated signals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;     // Directory, File, DirectoryInfo, FileInfo
using System.Xml;
using System.Xml.Schema;  // for xsd validation only
using Msg = Melmedex.Core.Locale.Message;
using System.Text.RegularExpressions;
using System.Text;

using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.DataTransfer;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.CFX.CFDPost.App;
using Melmedex.ParameterManager.Queries;
using Melmedex.Core.DataSpecs;
using static Melmedex.CFX.Foundation.Utils.AppData;
using Melmedex.ParameterManager;

namespace Melmedex.CFX.CFDPost.Data
{
    [DataEntity("CFDResults", MemberApplicabilityHandler = typeof(CFDResultsSourceMemberApplicabilityHandler),
                              Exposure = ExposureLevel.Internal,
                              JournalVariableName = "cfdResults",
                              ContainerTypes = "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer")]
    public class CFDResultsSource : CUESourceDataObject,
                                    CFX.Foundation.Events.ISingleEntityModifiedEventHandler
    {
        /// <summary>
        /// Suffix passed to CheckLastLoadedFileAndUpdate for the second (MAPDL) results file of a
        /// CFX link; the primary file of each link passes an empty suffix instead.
        /// </summary>
        private const string c_rstSuffix = "__RST";

        /// <summary>
        /// Format string for PublishReport: {0} receives "HTML" or "XML" and {1} the report
        /// directory. A CCL PUBLISH block is followed by a "&gt;report save" command line.
        /// </summary>
        private const string c_publishReportString = "#PublishAndWait Report CCL\r\nREPORT:\r\n  PUBLISH:\r\n    Report Format = {0}\r\n    Report Path = {1}\r\n  END\r\nEND\r\n>report save";

        /// <summary>
        /// True only when the session script is enabled and its text is non-empty. LoadEditorData,
        /// Refresh and SignalEditorChange use it to decide whether the cell may be marked Clean,
        /// because the script still has to run in Update.
        /// </summary>
        private bool hasUpdateAction()
        {
            return RunSessionScript && !String.IsNullOrEmpty(UpdateScriptCCL);
        }

        /// <summary>
        /// A report action is either a template to load (any LoadReport value except None) or the
        /// publish flag; Update saves state when this is true.
        /// </summary>
        private bool hasReportAction()
        {
            return LoadReport != PostReportNamesType.None || GenerateReport;
        }

        // Used to determine which ICEM MELMEDEX-local state initialization file should be loaded.
        // This function refers to the 'ICEData' source connection, which would exist in a mesh fluid system.
        private bool needStateInitialization()
        {
            // Set when an upstream source keyed "ICEData" is connected. Any exception from the
            // context or query is swallowed, so a failure just leaves this false.
            bool icemFilled = false;

            Melmedex.Core.Commands.IQueryContext qryctx = null;
            try
            {
                // Only a query context can run the sources query. Otherwise qryctx stays null and
                // relative file names get no user files directory below.
                if (Melmedex.Core.Commands.CurrentContext.IsQueryContext)
                {
                    qryctx = Melmedex.Core.Commands.CurrentContext.AsQueryContext;
                    SourceContainerDictionary listOfSources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(qryctx, Container.ContainerReference);
                    if (listOfSources.ContainsKey("ICEData"))
                    {
                        icemFilled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Either an ICEData source or the environment flag read in init enables the check, and
            // a file name must also be set.
            if (icemFilled || EnableInitializationFile)
            {
                if (!String.IsNullOrEmpty(StateInitializationFile))
                {
                    string fileNameAsString = "";
                    // Environment references are expanded first, so a value such as
                    // "%USERPROFILE%\init.cse" resolves to a concrete path before the directory
                    // test.
                    fileNameAsString = Environment.ExpandEnvironmentVariables(StateInitializationFile);

                    string pathname = Path.GetDirectoryName(fileNameAsString);

                    // A bare file name has an empty directory part and is resolved against the
                    // project user files directory, e.g. "init.cse" becomes "<user
                    // files>\init.cse".
                    if (String.IsNullOrEmpty(pathname))
                    {
                        if (qryctx != null)
                        {
                            pathname = qryctx.Project.FileManager.GetUserFilesDirectoryPath();
                        }
                        fileNameAsString = Path.Combine(pathname, fileNameAsString);
                    }

                    string extension = Path.GetExtension(fileNameAsString);

                    // The extension test is an exact, case-sensitive string comparison:
                    // "state.cse" passes, while "state.CSE" or "state.cst" returns false.
                    return File.Exists(fileNameAsString) && ".cse" == extension;
                }
            }
            return false;
        }

        // Returns an empty string on failure.
        private string getStateInitializationCCL()
        {
            // Resolves the file the same way as needStateInitialization but without the ICEData or
            // flag test. Both callers call it only after needStateInitialization returned true.
            string fileNameAsString = "";
            string cseString = "";

            Melmedex.Core.Commands.IQueryContext qryctx = null;
            try
            {
                if (Melmedex.Core.Commands.CurrentContext.IsQueryContext)
                {
                    qryctx = Melmedex.Core.Commands.CurrentContext.AsQueryContext;
                }
            }
            catch (Exception)
            {
            }
            if (!String.IsNullOrEmpty(StateInitializationFile))
            {
                fileNameAsString = Environment.ExpandEnvironmentVariables(StateInitializationFile);

                string pathname = Path.GetDirectoryName(fileNameAsString);

                if (String.IsNullOrEmpty(pathname))
                {
                    if (qryctx != null)
                    {
                        pathname = qryctx.Project.FileManager.GetUserFilesDirectoryPath();
                    }
                    fileNameAsString = Path.Combine(pathname, fileNameAsString);
                }

                string extension = Path.GetExtension(fileNameAsString);

                if (File.Exists(fileNameAsString) && ".cse" == extension)
                {
                    // Produces the CCL command ">readsession filename=<resolved path>"; the path
                    // is appended as is, without quoting.
                    cseString = ">readsession filename=" + fileNameAsString;
                }
            }
            return cseString;
        }

        [Spec(Label = "Multi-configuration Load Options", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public String MRESLoadOptionsMsg = Msg.Format("See Solution component properties for multi-configuration options (CFX only).");

        /// <summary>
        /// IDs of loaded results that must be unloaded from the session. findUpstreamResults queues
        /// both IDs of each removed link, and LoadCFXFile queues a SecondID when no MAPDL file
        /// exists. LoadResultsAndState clears the list after each UnloadResults call.
        /// </summary>
        private List<int> _deletedResultsIDs = new List<int>();

        /// <summary>
        /// PublishAllReports sets ReportFormat to XML and then to HTML, and PublishReport uses the
        /// value to choose the CCL format name and which files to register.
        /// </summary>
        public enum PostReportFormatsType
        {
            HTML,
            XML,
            TEXT
        }

        /// <summary>
        /// Looked up by (int)LoadReport in DoLoadReport, so its 18 entries must stay in the same
        /// order as PostReportNamesType; e.g. TurbineReport has value 6 and maps to "Turbine
        /// Report". The Custom entry is never looked up, because Custom reads a template file
        /// instead.
        /// </summary>
        private static string[] c_reportNames = new String[]
        {
            "None",
            "Axial Compressor Report",
            "Axial Compressor Rotor Report",
            "Centrifugal Compressor Report",
            "Centrifugal Compressor Blade Row Report",
            "Centrifugal Compressor Rotor Report",
            "Turbine Report",
            "Turbine Rotor Report",
            "Fan Noise Report",
            "Fan Report",
            "Generic Report",
            "Hydraulic Turbine Report",
            "Hydraulic Turbine Rotor Report",
            "Pump Report",
            "Pump Impeller Report",
            "Stator Report",
            "Turbine Stator Report",
            "Custom"
        };

        /// <summary>
        /// Display labels for the enum values below, in the same order as the members and as
        /// c_reportNames.
        /// </summary>
        [Spec(OptionLabels = new[]
             {
                 "None",
                 "Axial Compressor Report",
                 "Axial Compressor Rotor Report",
                 "Centrifugal Compressor Report",
                 "Centrifugal Compressor Blade Row Report",
                 "Centrifugal Compressor Rotor Report",
                 "Turbine Report",
                 "Turbine Rotor Report",
                 "Fan Noise Report",
                 "Fan Report",
                 "Generic Report",
                 "Hydraulic Turbine Report",
                 "Hydraulic Turbine Rotor Report",
                 "Pump Report",
                 "Pump Impeller Report",
                 "Stator Report",
                 "Turbine Stator Report",
                 "Custom"
             })]
        public enum PostReportNamesType
        {
            // None (0) means no template is loaded; hasReportAction is then true only through
            // GenerateReport.
            None,
            AxialCompressorReport,
            AxialCompressorRotorReport,
            CentrifugalCompressorReport,
            CentrifugalCompressorBladeRowReport,
            CentrifugalCompressorRotorReport,
            TurbineReport,
            TurbineRotorReport,
            FanNoiseReport,
            FanReport,
            GenericReport,
            HydraulicTurbineReport,
            HydraulicTurbineRotorReport,
            PumpReport,
            PumpImpellerReport,
            StatorReport,
            TurbineStatorReport,
            Custom
        }

        /// <summary>
        /// Registered project file of the saved CFD-Post state. It stays null until StateFileSaved
        /// registers one, and ResetData and PrepareForDeletion unregister it and set it back to
        /// null. While it is set, Update and Refresh never take their early Clean exit.
        /// </summary>
        [DesignPointFile(DesignPointMap=true)]
        [Spec(Label = "CFD-Post State File", Usage = SpecUsage.Output, Exposure = ExposureLevel.User, Access = SpecAccess.ReadOnly)]
        public DataReference PostStateFile = null;

        /// <summary>
        /// Files registered from the HTML report directory by PublishReport. RemoveReportFiles
        /// unregisters them and sets this to null, and RemoveOutputs returns early when it is null
        /// or empty.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, Exposure = ExposureLevel.Basic)]
        [DesignPointFile(DesignPointMap=true)]
        public DataReferenceSet _reportFiles = null;

        /// <summary>
        /// Registered "&lt;report dir&gt;/&lt;report name&gt;.html" file from the HTML publish
        /// pass; cleared by RemoveReportFiles and CopyInternals.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, Exposure = ExposureLevel.Basic)]
        [DesignPointFile(DesignPointMap=true)]
        public DataReference _htmlReportFile = null;

        /// <summary>
        /// Registered "&lt;report dir&gt;/&lt;report name&gt;.xml" file from the XML publish pass;
        /// cleared by RemoveReportFiles and CopyInternals.
        /// </summary>
        [DesignPointFile(DesignPointMap=true)]
        [Spec(Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, Exposure = ExposureLevel.Basic)]
        public DataReference _xmlReportFile = null;

        // update options
        [Spec(Label = "Clear State", Group = "Update Options",
              Usage = SpecUsage.Input, Default = false,
              IsPersistent = true,
              Exposure = ExposureLevel.Internal)]
        public bool ClearState = false;

        /// <summary>
        /// Template chosen for loading on each load or update; DoLoadReport sends the matching CCL
        /// unless this is None.
        /// </summary>
        [Spec(Label = "Load Report", Group = "Update Options",
              Usage = SpecUsage.Input,
              IsPersistent = true,
              Exposure = ExposureLevel.Internal,
              Default=PostReportNamesType.None)]
        public PostReportNamesType LoadReport;

        /// <summary>
        /// Used only when LoadReport is Custom. DoLoadReport resolves a name without a directory
        /// against the default custom template directory and may shorten a full path inside that
        /// directory to a bare name.
        /// </summary>
        [Spec(SpecType=typeof(FilePathSpec), Label = "Custom Report Template", Group = "Update Options",
                       Usage = SpecUsage.Input,
                       IsPersistent = true,
                       Exposure = ExposureLevel.Internal,
                       Default = "")]
        public string CustomReportTemplate;

        /// <summary>
        /// Enables sending UpdateScriptCCL verbatim during Update; see hasUpdateAction.
        /// </summary>
        [Spec(Label = "Run Session Script", Group = "Update Options",
              Usage = SpecUsage.Input,
              Default = false,
              IsPersistent = true,
              Exposure = ExposureLevel.User)]
        public bool RunSessionScript;

        /// <summary>
        /// CCL sent as is by Update when RunSessionScript is set and the text is non-empty.
        /// </summary>
        [Spec(Label = "Session Script CCL", Group = "Update Options",
              Usage = SpecUsage.Input,
              Default = "",
              IsPersistent = true,
              Exposure = ExposureLevel.User)]
        public String UpdateScriptCCL;

        /// <summary>
        /// .cse file read into the session when a dirty cell is loaded; may contain environment
        /// references and may be a bare file name (see needStateInitialization).
        /// </summary>
        [Spec(Label = "State Initialization File", Group = "Update Options",
              Usage = SpecUsage.Input,
              Default = "",
              IsPersistent = true,
              Exposure = ExposureLevel.User)]
        public String StateInitializationFile;

        /// <summary>
        /// Not persisted: init recomputes it from the WB_CFX_ENABLE_STATE_INITIALIZATION
        /// environment variable each time the object is created.
        /// </summary>
        [Spec(Label = "Enable State Initialization File", Group = "Update Options",
              Usage = SpecUsage.Output,
              Default = false,
              IsPersistent = false,
              Exposure = ExposureLevel.Basic)]
        public bool EnableInitializationFile = false;

        // report generation
        [Spec(Label = "Publish Report", Group = "Update Options",
              Usage = SpecUsage.Output,
              Default = false,
              IsPersistent = true,
              Exposure = ExposureLevel.Internal)]
        public bool GenerateReport;

        /// <summary>
        /// Base name of the published report; GetReportName strips any directory and extension from
        /// it and falls back to "Report" when it is empty.
        /// </summary>
        [Spec(Label = "Report Output Filename", Group = "Update Options",
              Usage = SpecUsage.Input,
              Default = "Report",
              IsPersistent = true,
              Exposure = ExposureLevel.Internal)]
        public String ReportName;

        /// <summary>
        /// An empty value selects "&lt;cell directory&gt;/Report", which is created on demand. A
        /// non-empty value must name an existing directory, otherwise GetReportDir throws.
        /// </summary>
        [Spec(SpecType=typeof(DirectoryPathSpec), Label = "Report Location", Group = "Update Options",
                       Usage = SpecUsage.Input,
                       Default = "",
                       IsPersistent = true,
                       Exposure = ExposureLevel.Internal)]
        public string ReportLocationDirectory;

        /// <summary>
        /// Not persisted. PublishAllReports leaves it at HTML, and PublishWBReport switches it to
        /// XML only for the duration of its own publish call.
        /// </summary>
        [Spec(Label = "Report Format", Group = "Update Options",
              Usage = SpecUsage.Input,
              IsPersistent = false,
              Exposure = ExposureLevel.Basic,
              Default=PostReportFormatsType.HTML)]
        public PostReportFormatsType ReportFormat;

        /// <summary>
        /// Observer for this object's own modification events; subscribed in init and unsubscribed
        /// in ShutdownSourceDataObject.
        /// </summary>
        private Melmedex.CFX.Foundation.Events.SingleEntityModifiedObserver _selfModifiedObserver;

        /// <summary>
        /// Highest results ID handed out so far; GetNextResultsID pre-increments it and
        /// updateLinkID only raises it.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Basic, Usage = SpecUsage.Output, Default = 0)]
        public int LastResultsID;

        /// <summary>
        /// Both constructors pass the name and container to the base class and then run init.
        /// </summary>
        public CFDResultsSource(string p_name, DataObjectContainer p_container,
                            Melmedex.Core.Commands.IFullContext p_context,
                            System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> upstreamContainers)
            : base(p_name, p_container)
        {
            init();
        }

        /// <summary>
        /// Same initialization as the other constructor, without a context or upstream container
        /// list.
        /// </summary>
        public CFDResultsSource(string p_name, DataObjectContainer p_container)
            : base(p_name, p_container)
        {
            init();
        }

        /// <summary>
        /// Resets the cell to Clean with no report file references, reads the state initialization
        /// switch and subscribes to self-modification events.
        /// </summary>
        private void init()
        {
            // A new or reloaded object starts Clean; later loads and updates move it through
            // Outputs and back to Clean.
            State = Melmedex.ProjectSchematic.State.Clean;
            _reportFiles = null;
            _htmlReportFile = null;
            _xmlReportFile = null;

            // This env variable is used to control where the ICE driven state initialization checkbox shows up (visiblity)
            string enableStateInitialization = System.Environment.GetEnvironmentVariable("WB_CFX_ENABLE_STATE_INITIALIZATION");
            // Any non-empty value enables the option, so both "1" and "0" enable it; only an unset
            // or empty variable disables it.
            EnableInitializationFile = (null != enableStateInitialization && enableStateInitialization.Length > 0);

            // Subscribe for modifying signals so that the output enable/disable link can be set appropriately.
            _selfModifiedObserver = new Melmedex.CFX.Foundation.Events.SingleEntityModifiedObserver(this);
            // The filter is keyed on this object's data reference, so HandleEvent receives
            // modifications of this object only.
            EventManager.FrameworkInstance.Subscribe(_selfModifiedObserver, new Melmedex.CFX.Foundation.Events.SingleEntityModifiedFilter(GetDataReference()));
        }

        /// <summary>
        /// The base class stores the new sources first, so findUpstreamResults sees the updated
        /// source references when it reconciles the links.
        /// </summary>
        public override void SetDataSources(Melmedex.Core.Commands.IFullContext context, Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> sources)
        {
            // Must precede findUpstreamResults, which reads the sources through
            // GetSourceReferences.
            base.SetDataSources(context, sources);
            findUpstreamResults(context);
        }

        /// <summary>
        /// Reconciles DataLinks with the current upstream sources in three passes. It sorts current
        /// sources into known and new, deletes links whose source vanished (queuing their result
        /// IDs for unloading), and then creates a SolutionDataLink with two fresh IDs for each new
        /// source.
        /// </summary>
        public void findUpstreamResults(Melmedex.Core.Commands.IFullContext context)
        {
            Set<Melmedex.Core.DataModel.DataReference> resultsFound = new Set<Melmedex.Core.DataModel.DataReference>();
            List<Melmedex.Core.DataModel.DataReference> resultsRemoved = new List<Melmedex.Core.DataModel.DataReference>();
            Dictionary<Melmedex.Core.DataModel.DataReference, string> resultsAdded = new Dictionary<Melmedex.Core.DataModel.DataReference, string>();

            // Every input type accepted by "CFDPostTemplate" is queried. A source already keyed in
            // DataLinks is kept; any other is recorded with the type under which it was found.
            foreach (string type in Melmedex.Addins.Infrastructure.Utilities.ParseRequiredInputs.GetAllInputTypes(context, "CFDPostTemplate"))
            {
                foreach (Melmedex.Core.DataModel.DataReference upstreamResult in GetSourceReferences(type, context))
                {
                    if (DataLinks.ContainsKey(upstreamResult))
                    {
                        resultsFound.Add(upstreamResult);
                    }
                    else
                    {
                        resultsAdded.Add(upstreamResult, type);
                    }
                }
            }

            // see if any previous results are no longer found

            foreach (KeyValuePair<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> p in DataLinks)
            {
                // Each existing link is read under a read lock; the cast yields null when the
                // stored reference is not a SolutionDataLink.
                SolutionDataLink existingLink;
                using (context.ContainerReadLock(Container.ContainerReference))
                {
                    existingLink = Container.GetDataObject(p.Value) as SolutionDataLink;
                }

                if (existingLink != null)
                {
                    // Raises LastResultsID to at least each existing link's ID; e.g. a persisted
                    // link with ID 7 and LastResultsID 0 moves the counter to 7.
                    updateLinkID(existingLink.ID);
                }
                // For a vanished source, both result IDs are queued for the next UnloadResults
                // call and the link's connection is released before the link object is deleted
                // from the container.
                if (!resultsFound.Contains(p.Key))
                {
                    UpstreamContainersRemovedSinceRefresh = true;
                    resultsRemoved.Add(p.Key);
                    if (existingLink != null)
                    {
                        _deletedResultsIDs.Add(existingLink.ID);
                        _deletedResultsIDs.Add(existingLink.SecondID);
                    }
                    if (existingLink != null)
                    {
                        existingLink.ReleaseDataConnection(context);
                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            Container.DeleteDataObject(existingLink);
                        }
                    }
                }
            }

            // Keys are removed only after the loop above, because removing entries from DataLinks
            // while enumerating it would throw InvalidOperationException.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                foreach (Melmedex.Core.DataModel.DataReference link in resultsRemoved)
                {
                    DataLinks.Remove(link);
                }
            }

            // New links are created after the removals, so their IDs come after every ID counted
            // above.
            foreach (KeyValuePair<Melmedex.Core.DataModel.DataReference, string> p in resultsAdded)
            {
                SolutionDataLink link;
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    // The two GetNextResultsID calls run left to right, so with LastResultsID 4
                    // the link gets ID 5 and SecondID 6, and the counter ends at 6.
                    link = new SolutionDataLink(p.Key.Name, Container, p.Key, p.Value, GetNextResultsID(), GetNextResultsID());
                    DataLinks.Add(p.Key, link.GetDataReference());
                }
                // The data connection is acquired after the write lock is released, once the link
                // is registered in DataLinks.
                link.AcquireDataConnection(context);
            }
        }

        /// <summary>
        /// Keeps the counter monotonic: a lower or equal value leaves LastResultsID unchanged.
        /// </summary>
        private void updateLinkID(int maxLinkID)
        {
            if (LastResultsID < maxLinkID)
            {
                LastResultsID = maxLinkID;
            }
        }

        /// <summary>
        /// Pre-increment: starting from 0, the first call returns 1 and stores 1.
        /// </summary>
        public int GetNextResultsID()
        {
            return ++LastResultsID;
        }

        // Returns an empty string if unable to create.
        public string GetDefaultStateFilename(Melmedex.Core.Commands.IProtectedContext context, bool p_unique)
        {
            // The name comes from the container's display name and falls back to the system ID
            // when that yields an empty string.
            string b_case = Melmedex.CFX.Foundation.Utils.FileNameUtils.CalculateFileNameFromDisplayName(context, Container.ContainerReference);
            string d_base = GetSystemID(context);
            if (String.IsNullOrEmpty(b_case))
            {
                b_case = d_base;
            }
            // Builds a ".cst" file name in this system's "Post" addin directory; p_unique is
            // passed through to the file name helper unchanged.
            return Melmedex.CFX.Foundation.Utils.FileNameUtils.UserFileNameFromItem(context.Project.FileManager.GetActiveAddinDirectoryPath(d_base, GetAddinDirectory()),  b_case, ".cst", p_unique);
        }

        /// <summary>
        /// Makes sure the container holds a CFDResultsProvider. It reuses the first one found among
        /// "CFDAnalysis" objects and creates one otherwise.
        /// </summary>
        public override void PopulateProviders(Melmedex.Core.Commands.IProtectedContext context)
        {
            CFDResultsProvider newProvider = null;

            // The loop stops at the first match, so any further providers are ignored.
            foreach (DataObject dataObject in Container.GetDataObjectsByType("CFDAnalysis"))
            {
                if (dataObject is CFDResultsProvider)
                {
                    newProvider = dataObject as CFDResultsProvider;
                    break;
                }
            }

            Melmedex.Core.Commands.IFullContext fullContext = null;

            // A context without data write permission throws. If the context allows writes but is
            // not an IFullContext, the cast gives null and no provider is created.
            if (context.AllowDataWrite)
            {
                fullContext = context as Melmedex.Core.Commands.IFullContext;
            }
            else
            {
                throw new Exception("PopulateProviders passed a context without write permissions.");
            }
            // A provider is created only when none exists, under a container write lock, with this
            // object's reference and container.
            if (newProvider == null && fullContext != null)
            {
                using (fullContext.ContainerWriteLock(Container.ContainerReference))
                {
                    newProvider = new CFDResultsProvider(GetDataReference(), Container);
                }
            }
        }

        /// <summary>
        /// After a project save, re-sends the file map and reloads results into the open editor,
        /// but only while the cell is Clean.
        /// </summary>
        protected override void processProjectSaved(Melmedex.Core.Commands.IFullContext context)
        {
            State cellState = GetCellState(context).State;

            // An editor that is closed, or a cell in any state other than Clean, is left
            // untouched.
            if (EditorOpen() && cellState == ProjectSchematic.State.Clean)
            {
                using (Proxy.CommandBlock())
                {
                    using (new Melmedex.CFX.Foundation.Utils.AllSignalsFilter(this))
                    {
                        SendExternalFileMap();
                        // newAppStarted is false, so no state file is opened here; checkLastLoaded
                        // is true and conditionallyLoadState is false.
                        LoadResultsAndState(context, false, true, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the ClearState flag but forces it off, persistently, when the container has
        /// parameters; see the comment below.
        /// </summary>
        private bool IsClearStateSet(Melmedex.Core.Commands.IFullContext context)
        {
            bool clearState = ClearState;

            // ClearState flag ignored when there is a param adapter (UpdateParamValues is called
            // to read in variable list).  In this case, user is warned, flag is reset after load
            if (clearState)
            {
                // Parameters are looked up only when the flag is set, so an unset flag costs no
                // query.
                bool doParamsExist = DoParamsExist(context, GetDataReference());
                if (doParamsExist)
                {
                    // The persisted property is reset under the container write lock, so the
                    // warning appears once and later loads keep the state.
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        ClearState = false;
                    }
                    clearState = false;
                    Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Warning, "IsClearStateSet", Msg.Format("The ClearState flag cannot be used when there are parameters associated with the cell.  It has been reset"),"");
                }
            }
            return clearState;
        }

        /// <summary>
        /// Returns true when the container of dr holds at least one "ParameterAdapter" reference;
        /// the loop exits at the first one, so the count does not matter.
        /// </summary>
        public static bool DoParamsExist(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference dr)
        {
            bool doParamsExist = false;
            IEnumerable<Melmedex.Core.DataModel.DataReference> plist;
            using (context.ContainerReadLock(dr.Container))
            {
                // The query runs under a read lock on the container that holds dr.
                plist = context.Project.GetDataReferencesByType(dr.Container, "ParameterAdapter");
                foreach (Melmedex.Core.DataModel.DataReference dest in plist)
                {
                    doParamsExist = true;
                    break;
                }
            }
            return doParamsExist;
        }

        /// <summary>
        /// Loads results and state into an interactive editor and then sets State and issues the
        /// refreshed and outputs-generated signals that match the upstream and cell state.
        /// </summary>
        protected override void LoadEditorData(Melmedex.Core.Commands.IFullContext context, bool interactive, bool dedicated)
        {
            // ForceRefresh is the starting value; modified or removed upstream containers below
            // can only turn it on.
            bool dirtyResults = ForceRefresh;

            State cellState = GetCellState(context).State;

            var listOfDirtyContainers = ProjectSchematic.Queries.GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container.ContainerReference);

            // Any modified upstream container, or a removal recorded by findUpstreamResults, makes
            // the results dirty; the affected names are written to the console.
            if (listOfDirtyContainers.Count > 0 || UpstreamContainersRemovedSinceRefresh)
            {
                dirtyResults = true;

                Console.WriteLine(Name + ": Edit - Detected changes to following containers");
                foreach (var thing in listOfDirtyContainers)
                {
                    Console.WriteLine("    " + thing.Name);
                }
                if (UpstreamContainersRemovedSinceRefresh)
                {
                    Console.WriteLine("Upstream containers have been disconnected or deleted.");
                }
            }
            // Outputs need refreshing when results are dirty, the cell is not Clean, or no state
            // file has been registered yet.
            bool refreshOutputs = dirtyResults || State != Melmedex.ProjectSchematic.State.Clean || PostStateFile == null;

            using (Proxy.CommandBlock())
            {
                // Dedicated apps skip the close. Because of the short circuit, IsClearStateSet is
                // not called for them, so the flag is neither read nor reset.
                if (!dedicated && IsClearStateSet(context))
                {
                    SendCCL("> close");
                }
                using (new Melmedex.CFX.Foundation.Utils.AllSignalsFilter(this))
                {
                    using (DelayedParameterProcessorBlock(context))
                    {
                        SendExternalFileMap();
                        // newAppStarted equals dedicated, so only a dedicated application opens
                        // the saved state file; checkLastLoaded is false and
                        // conditionallyLoadState is true.
                        LoadResultsAndState(context, dedicated, false, true);
                    }
                }

                // State initialization runs only for Dirty, Outdated or DirtyWithWarnings cells,
                // after results are loaded.
                if (cellState == ProjectSchematic.State.Dirty || cellState == ProjectSchematic.State.Outdated
                    || cellState == ProjectSchematic.State.DirtyWithWarnings)
                {
                    if (needStateInitialization())
                    {
                        // send command to intialize state from ICEM
                        string strInitializeState  = getStateInitializationCCL();
                        if (!String.IsNullOrEmpty(strInitializeState))
                        {
                            SendCCL(strInitializeState);
                        }
                    }
                }

                // Clears DataChanged so that the loading steps above do not count as user edits.
                DataChanged = false;

                if (dirtyResults)
                {
                    IssueSignalRefreshed(context, false);
                }

                // The single | evaluates UpdateParamValues even when refreshOutputs is already
                // true, so parameters are updated on every load.
                refreshOutputs = refreshOutputs | UpdateParamValues(context);

                DoLoadReport(context);

                // Reports are published only when the cell is not Clean; a Clean cell keeps its
                // previous report files.
                if (cellState != ProjectSchematic.State.Clean)
                {
                    if (PublishAllReports(context))
                    {
                        refreshOutputs = true;
                    }
                }

                // State becomes Outputs first. It moves to Clean below only when there is no
                // session script, so a cell with a script stays Outputs until Update runs it.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    SetProperty("State", State.Outputs);
                }

                // The cell state is queried again after the write, so any non-Clean state still
                // forces the outputs signal.
                refreshOutputs = refreshOutputs || (GetCellState(context).State != State.Clean);

                if (refreshOutputs)
                {
                    IssueSignalOutputsGenerated(context, false);
                }

                // Without an update action, the outputs signal can be issued twice: once for
                // Outputs and once after State is set to Clean.
                if (!hasUpdateAction())
                {
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        SetProperty("State", State.Clean);
                    }

                    if (refreshOutputs)
                    {
                        IssueSignalOutputsGenerated(context, false);
                    }
                }

                UpdateEditorTitle(true);

                RefreshFileDialogParameters();
            }

            // Set after the command block completes; SaveAllData saves the editor state only once
            // this is true.
            Proxy.DataLoadingComplete = true;
        }

        /// <summary>
        /// Key under which the application manager hands out the proxy, used with the "nogui" mode
        /// in Update and Refresh.
        /// </summary>
        public override String ProxyName
        {
            get { return "CFDPost"; }
        }

        /// <summary>
        /// Catch cases where results don't have an upstream system name, and make one up from their case name (display text).
        /// </summary>
        private void assignCaseNames(Melmedex.Core.Commands.IQueryContext context, List<SolutionDataLink> p_solutionLinks)
        {
            // Names already assigned are collected first, so generated names are checked against
            // every existing name.
            List<String> caseNames = new List<String>();

            // start with assigned names
            foreach (SolutionDataLink it in p_solutionLinks)
            {
                if (it.SystemName.Length > 0)
                {
                    caseNames.Add(it.SystemName);
                }
            }

            // When every link already has a name, nothing is generated.
            if (caseNames.Count == p_solutionLinks.Count)
            {
                return;
            }

            // assign names for unassigned
            foreach (SolutionDataLink it in p_solutionLinks)
            {
                // getCaseName stores its result in SystemName itself. A clash gets a numeric
                // postfix from 1 upward, e.g. with "Fluid Flow" taken the link becomes "Fluid Flow
                // 1", and a further clash becomes "Fluid Flow 2".
                if (it.SystemName.Length == 0)
                {
                    String newCaseName = getCaseName(context, it);
                    if (!caseNames.Contains(newCaseName))
                    {
                        caseNames.Add(newCaseName);
                    }
                    else // avoid duplication by adding a postfix
                    {
                        String prefix = newCaseName;

                        // List.Contains compares case-sensitively, so "fluid flow" and "Fluid
                        // Flow" do not count as duplicates.
                        int postfix = 1;
                        while (caseNames.Contains(newCaseName))
                        {
                            newCaseName = prefix + " " + (postfix++);
                        }

                        it.SystemName = newCaseName;
                        caseNames.Add(newCaseName);
                    }
                }
            }
        }

        /// Retrieve the case name associated with the solution link.
        /// If the CaseName is already set then return it, otherwise
        /// derive it from the upstream system's display text and directory name.
        private String getCaseName(Melmedex.Core.Commands.IQueryContext context, CFX.Foundation.DataTransfer.SolutionDataLink link)
        {
            // A name that is already set is returned untouched; otherwise the name is derived,
            // stored in link.SystemName and returned.
            String caseName = link.SystemName;
            if (caseName.Length > 0)
            {
                return caseName;
            }

            // find name holders, set default value as directory
            String systemID;
            String displayText;

            getSystemIDAndDisplayName(context, link, out systemID, out displayText);

            String cellTypeName = displayText;
            // The display text is cleaned by formatCaseName; the raw text is kept in cellTypeName
            // for the template comparison below.
            caseName = formatCaseName(displayText);

            // A display text made only of characters that formatCaseName removes gives an empty
            // name, and the system ID is used instead.
            if (caseName.Trim().Length == 0)
            {
                caseName = systemID;
            }

            // compare with available cell names after converting SSPD to SSP and SS respectively. If they're different, don't modify.
            String systemID_temp = systemID;
            // Drops the last space-separated token of the system ID, e.g. "CFX 1" becomes "CFX";
            // an ID without a space is kept whole before trimming.
            int index = systemID_temp.LastIndexOf(' ');
            if (index!=-1)
            {
                systemID_temp =systemID_temp.Substring(0, index);
            }
            systemID_temp = systemID_temp.Trim();
            // Scans the system templates of the session's template repository.
            IEnumerable<Melmedex.Core.Addins.SystemTemplateRecord> sysTemplates = context.Session.TemplateRepository.SystemTemplates;

            foreach (Melmedex.Core.Addins.SystemTemplateRecord currentCell in sysTemplates)
            {
                    // When a template's abbreviation matches the stripped ID and its DisplayName
                    // equals the raw display text, the system ID is used as the case name; e.g. ID
                    // "CFX 1" with an unchanged default display text gives "CFX 1".
                    if (currentCell.SystemTypeAbbreviation == systemID_temp && cellTypeName == currentCell.DisplayName)
                    {
                        caseName = systemID;
                        break;
                    }
                }

            link.SystemName = caseName;
            return caseName;
        }

        /// Generates a white space after each occurrence of a subexpression
        /// in the original pattern provided to Regex.Replace().
        private static String handleRegexMatch(Match match)
        {
            // Every match, however long, becomes exactly one space; runs of spaces are collapsed
            // later by formatCaseName.
            return " ";
        }

        // restrict characters to alphanumeric, underscore, and pipe.
        // Replace others with white space.
        // trim ends, and convert contiguous sets of whitespace to
        // single whitespace.
        private static String formatCaseName(String str)
        {
            // Null or empty input gives an empty string, which getCaseName treats as no usable
            // name.
            if (String.IsNullOrEmpty(str))
            {
                return String.Empty;
            }
            // remove leading garbage from the case name (result set name).
            String tmp = Regex.Replace(str, "^[^A-Za-z]+", new MatchEvaluator(handleRegexMatch));

            // Any run of characters other than letters, digits, underscore, pipe and space becomes
            // one space, and the ends are trimmed. E.g. "2: Fluid Flow (CFX)" passes the first
            // step as " Fluid Flow (CFX)" and this step as "Fluid Flow  CFX".
            tmp = Regex.Replace(tmp, "[^A-Za-z0-9_\\| ]+", new MatchEvaluator(handleRegexMatch)).Trim();

            // reduce multiple whitespace to a single whitespace
            // (this is slow when # of whitespaces is huge)
            while (tmp.Contains("  "))
            {
                // Repeats until no double space is left, so the example above ends as "Fluid Flow
                // CFX".
                tmp = tmp.Replace("  ", " ");
            }
            return tmp;
        }

        /// <summary>
        /// Returns the display text and directory name of the system that owns the link's upstream
        /// container. When no owning component is found, it returns this cell's own system ID and
        /// an empty display text.
        /// </summary>
        private void getSystemIDAndDisplayName(Melmedex.Core.Commands.IQueryContext context, CFX.Foundation.DataTransfer.SolutionDataLink link, out String systemID, out String displayText)
        {
            // Only the first component of the upstream container is used; any further components
            // are ignored.
            var containingComponents = ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, link.Entity.Container);

            Melmedex.Core.DataModel.DataReference containingComponent = null;

            if (containingComponents.Count > 0)
            {
                containingComponent = containingComponents[0];
            }

            // Default value when no owning component exists; it is replaced below when the owning
            // system is found.
            systemID = GetSystemID(context);
            displayText = "";
            if (containingComponent != null)
            {
                Melmedex.Core.DataModel.DataReference containingSystem = ProjectSchematic.Queries.GetSystemForComponentQuery.InvokeAndWait(context, containingComponent);
                using (context.ContainerReadLock(containingSystem.Container))
                {
                    displayText = context.Project.GetProperty(containingSystem, "DisplayText") as String;

                    // a single script can overrule these harcoded defaults => read from directory property
                    systemID = context.Project.GetProperty(containingSystem, "UniqueSystemDirectoryName") as String;
                }
            }
            // Underscores and hyphens become spaces, e.g. "Fluid_Flow-2" becomes "Fluid Flow 2",
            // so the last-token logic in getCaseName and LoadCFXFile can split on spaces.
            systemID = systemID.Replace('_', ' ').Replace('-', ' ');
        }

        /// Builds .cse state file that can be loaded in the session (also sets session for writing PST).
        /// - currently this assumes that there is only a one to one mapping between result containers and
        ///      state file data containers (otherwise we need to add logic to re-create the state file).
        ///      If the state file exists and is up-to-date with data containers, it is loaded after results.
        /// - if checkLastLoaded is true, load new results and apply last loaded state file
        /// Now also passes in the Desired Default View information to the CFD-Post side.  Setting it to false
        /// if we're not loading a new state file.  This has been done since changing the view by appying
        /// the default view makes most sense as the end point of the load of a new state file.  Most applications would
        /// go straight to using that view after it had loaded, and loads in a cse file will set the view again in any case.
        private void LoadResultsAndState(Melmedex.Core.Commands.IFullContext context, bool newAppStarted, bool checkLastLoaded, bool conditionallyLoadState)
        {
            // VistaTF links are only collected here and handed to LoadVistaTFResults at the end;
            // every other link goes through the type-specific loaders.
            List<SolutionDataLink> links = new List<SolutionDataLink>();
            List<Melmedex.Core.DataModel.DataReference> vistaTFResultsToLoad = new List<Melmedex.Core.DataModel.DataReference>();

            // Each non-VistaTF link is registered with the tracker before any file is loaded, and
            // the loaders then ask it for the NewView load option.
            SolutionTypeTracker solutionTypeTracker = new SolutionTypeTracker();

            foreach (KeyValuePair<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> p in DataLinks)
            {
                SolutionDataLink link;
                using (context.ContainerReadLock(Container.ContainerReference))
                {
                    link = Container.GetDataObject(p.Value) as SolutionDataLink;
                }

                // A DataLinks value that does not bind to a SolutionDataLink aborts the whole
                // load.
                if (link == null)
                {
                    throw new InvalidOperationException("Solution link must refer to a SolutionDataLink object.");
                }
                if (link.DataEntityType == "VistaTFSolution")
                {
                    vistaTFResultsToLoad.Add(p.Key);
                }
                else
                {
                    links.Add(link);
                    solutionTypeTracker.entityAdded(context, link);
                }
            }

            // unload previous results
            ((CFDPostProxy)Proxy).UnloadResults(context, _deletedResultsIDs);
            // The list is emptied right after the unload, so the IDs are not unloaded a second
            // time below.
            _deletedResultsIDs.Clear();

            // Case names are assigned before loading because the loaders pass link.SystemName to
            // the session as the case name.
            assignCaseNames(context, links);


            // load new results
            foreach (SolutionDataLink link in links)
            {
                // Dispatch on the upstream data type. CFX, data-file, NTI, Mechanical and ICEData
                // links each have their own path, and any other type throws, leaving the remaining
                // links unloaded.
                if (link.DataEntityType == "CFXSolution")
                {
                    LoadCFXFile(context, checkLastLoaded, link, solutionTypeTracker);
                }
                else if (link.DataEntityType  == "FluentSolution" || link.DataEntityType == "IcePakResults" || link.DataEntityType=="PolyflowSolutionType" || link.DataEntityType=="ForteSolution")
                {
                    LoadUsingDataFileProperty(context, checkLastLoaded, link, solutionTypeTracker);
                }
                else if (link.DataEntityType == "NTIOutput")
                {
                    LoadFensapUsingDataFileProperty(context, checkLastLoaded, link, solutionTypeTracker);
                }
                else if (link.DataEntityType == "MechanicalSolution")
                {
                    LoadMechanicalFile(context, checkLastLoaded, link, solutionTypeTracker);
                }
                else if (link.DataEntityType == "ICEData")
                {
                    // Report folder needs to be initialized to user files directory
                    Melmedex.Core.Commands.ArgumentDictionary args = new Melmedex.Core.Commands.ArgumentDictionary();
                    // ICEData loads no results. It asks the "GetICEReportDirectory" command for a
                    // directory, blocks on the asynchronous call, and sends that directory as the
                    // User Files Directory.
                    Melmedex.Core.Commands.Output<String> ReportDirPath = new Melmedex.Core.Commands.Output<string>();
                    args.Add("ContainerRefrence", link.Entity.Container);
                    args.Add("ReportDirPath", ReportDirPath);

                    context.InvokeAsync("GetICEReportDirectory", args).Wait();

                    // Send CCL to initialize User file directory
                    StringBuilder ccl = new StringBuilder();
                    ccl.AppendFormat("FILE PROCESSING:\n User Files Directory = {0}\nEND\n", ReportDirPath.Get());
                    ((CFDPostProxy)Proxy).SendCCL(ccl.ToString());
                }
                else
                {
                    // Any type not handled above throws ApplicationException with the type name in
                    // its message.
                    throw new ApplicationException("No handling available for data type " + link.DataEntityType);
                }
            }

            // Unload results that don't have matching links or are invalid so we release the
            // file lock on the state file.
            // DataSet was disconnected - unload dataset from post, but keep state file
            if (_deletedResultsIDs.Count > 0)
            {
                ((CFDPostProxy)Proxy).UnloadResults(context, _deletedResultsIDs);
                // LoadCFXFile queues a SecondID when a CFX link has no MAPDL file, so a second
                // unload pass is needed after the loaders run.
                _deletedResultsIDs.Clear();
            }

            // load previously saved state
            if (newAppStarted)
            {
                // The path stack starts with "." and the user files directory. E.g. with one
                // VistaTF result in C:\old\run1 it becomes "., <user files>, C:\old\run1".
                StringBuilder pstSearchDirs = new StringBuilder();
                // Path stack entries are separated by ", " so the whole list goes into a single
                // CCL parameter.
                pstSearchDirs.AppendFormat("., {0}", context.Project.FileManager.GetUserFilesDirectoryPath());
                // old results go last so that they are lower priority than new results
                if (vistaTFResultsToLoad.Count > 0)
                {
                    // Only VistaTF results whose "ResultsFile" property is set and whose file
                    // exists add their directory to the path stack.
                    foreach (Melmedex.Core.DataModel.DataReference old in vistaTFResultsToLoad)
                    {
                        Melmedex.Core.DataModel.DataReference oldResults = null;
                        using (context.ContainerReadLock(old.Container))
                        {
                            oldResults = (Melmedex.Core.DataModel.DataReference)context.Project.GetProperty(old, "ResultsFile");
                        }
                        if (oldResults != null)
                        {
                            using (context.ContainerReadLock(oldResults.Container))
                            {                                
                                // The "Exists" property is cast to bool directly, so it must hold
                                // a boolean value.
                                if ((bool)context.Project.GetProperty(oldResults, "Exists"))
                                {
                                    String oldResultPath = (String)context.Project.GetProperty(oldResults, "Location");
                                    pstSearchDirs.Append(", ");
                                    pstSearchDirs.Append(Path.GetDirectoryName(oldResultPath));
                                }
                            }
                        }
                    }
                }
                StringBuilder pstText = new StringBuilder();
                // While the state file opens, the session searches these directories and
                // suppresses file replacement warnings; a later CCL block restores "." and
                // re-enables the warnings.
                pstText.AppendFormat("FILE PROCESSING:\n Path Stack = {0}\n Supress File Replacement Warnings = true\nEND\n", pstSearchDirs.ToString());
                ((CFDPostProxy)Proxy).SendCCL(pstText.ToString());
                // No state file is opened when none has been registered.
                if (PostStateFile != null)
                {
                    // With conditionallyLoadState, a set ClearState flag skips opening the state
                    // file, and IsClearStateSet may reset the flag when parameters exist.
                    if (!conditionallyLoadState || !IsClearStateSet(context))
                    {
                        ((CFDPostProxy)Proxy).OpenStateFile(context, PostStateFile);
                    }
                }

                ((CFDPostProxy)Proxy).SendCCL("FILE PROCESSING:\n Path Stack = .\n Supress File Replacement Warnings = false\nEND\n");

            }
            ((CFDPostProxy)Proxy).LoadVistaTFResults(context, vistaTFResultsToLoad);
        }

        /// <summary>
        /// Loads the CFX results of a link under link.ID and, when the upstream system also
        /// provides a MAPDL results file, loads that file under link.SecondID.
        /// </summary>
        private void LoadCFXFile(Melmedex.Core.Commands.IFullContext context, bool checkLastLoaded, SolutionDataLink link, SolutionTypeTracker solTypeTracker)
        {
            // A link without retrievable data returns before any property is read, so neither ID
            // is loaded or queued for unloading.
            Melmedex.Core.DataModel.DataReference cfxSolution = link.RetrieveData(context); // actually Container reference

            if (cfxSolution == null)
            {
                return;
            }

            Melmedex.Core.DataModel.DataReference results;
            List<String> loadOptions = new List<String>();

            // "CFXResultsFile" and "MResLoadOption" are read under a read lock on the link's
            // upstream container.
            using (context.ContainerReadLock(link.Entity.Container))
            {
                results = (Melmedex.Core.DataModel.DataReference)context.Project.GetProperty(cfxSolution, "CFXResultsFile");
                loadOptions.Add((string)context.Project.GetProperty(cfxSolution, "MResLoadOption"));
            }

            // bool.ToString gives "True" or "False", so the option reads e.g. "NewView = True".
            loadOptions.Add("NewView = " + solTypeTracker.useNewView().ToString());

            String location;

            if (results != null)
            {
                location = "";
                using (context.ContainerReadLock(results.Container))
                {
                    location = (String)context.Project.GetProperty(results, "Location");
                }
                // The results file is loaded only when CheckLastLoadedFileAndUpdate returns true
                // for this location with an empty suffix.
                if (link.CheckLastLoadedFileAndUpdate(checkLastLoaded, location, ""))
                {
                    ((CFDPostProxy)Proxy).LoadResults(context, link.SystemName, link.ID, location, loadOptions, false);
                }
            }
            else
            {
                Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Error, "LoadResultsAndState", Msg.Format("No CFX data provided by upstream cell."), "");
            }

            // The MAPDL file is read from the same upstream object, separately from the CFX
            // results file.
            Melmedex.Core.DataModel.DataReference mapdlRes;
            using (context.ContainerReadLock(link.Entity.Container))
            {
                mapdlRes = (Melmedex.Core.DataModel.DataReference)context.Project.GetProperty(cfxSolution, "MAPDLResultsFile");
            }

            // The MAPDL case name is "MELMEDEX" plus the last token of the upstream system
            // directory name, and it is loaded under the link's SecondID.
            if (mapdlRes != null)
            {
                // Code borrowed from MELMEDEX_CFD_PostWrapper addin
                location = "";
                using (context.ContainerReadLock(mapdlRes.Container))
                {
                    location = (String)context.Project.GetProperty(mapdlRes, "Location");
                }

                // these properties are not always correct in the Mechanical results container
                String systemDirectoryName;
                String displayName;
                getSystemIDAndDisplayName(context, link, out systemDirectoryName, out displayName);
                string compName = "MELMEDEX";

                // Takes the last space-separated token of the system directory name, together with
                // its leading space. For example, "CFX 1" gives " 1", and the case name becomes
                // "MELMEDEX 1". Without a space, the name stays "MELMEDEX".
                int length = systemDirectoryName.LastIndexOf(' ');
                if (length != -1)
                {
                    compName += systemDirectoryName.Substring(length);
                }

                // The check uses c_rstSuffix, so it is separate from the check for the CFX file of
                // the same link.
                if (link.CheckLastLoadedFileAndUpdate(checkLastLoaded, location, c_rstSuffix))
                {
                    // The options are replaced rather than extended, so the MRes load option is
                    // not applied to the MAPDL file.
                    loadOptions.Clear();
                    loadOptions.Add("NewView = false");
                    ((CFDPostProxy)Proxy).LoadResults(context, compName, link.SecondID, location, loadOptions, false);
                }
            }
            else // if there is no MECH results we still need to unload the results corresponding to the 2ID
            {
                // A SecondID queued here is unloaded in the second unload pass of
                // LoadResultsAndState.
                _deletedResultsIDs.Add(link.SecondID);
            }
        }

        /// <summary>
        /// Loads an NTI output link from the file behind its "TransferFile" property under link.ID.
        /// </summary>
        private void LoadFensapUsingDataFileProperty(Melmedex.Core.Commands.IFullContext context, bool checkLastLoaded, SolutionDataLink link, SolutionTypeTracker solTypeTracker)
        {
            Melmedex.Core.DataModel.DataReference result = link.RetrieveData(context); // actually Container reference

            if (result == null)
            {
                return;
            }

            String fileName = "";
            // Properties are read through DataModelHelper.GetProperty rather than under explicit
            // read locks.
            Melmedex.Core.DataModel.DataReference dataFile = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Melmedex.Core.DataModel.DataReference>(context, result, "TransferFile");
            // A missing transfer file returns without loading and without any message.
            if (dataFile == null)
            {
                return;
            }
            fileName = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<String>(context, dataFile, "Location");

            // Loads only when CheckLastLoadedFileAndUpdate accepts the location, with NewView
            // taken from the tracker.
            if (link.CheckLastLoadedFileAndUpdate(checkLastLoaded, fileName, ""))
            {
                List<String> loadOptions = new List<String>();
                loadOptions.Add("NewView = " + solTypeTracker.useNewView().ToString());
                ((CFDPostProxy)Proxy).LoadResults(context, link.SystemName, link.ID, fileName, loadOptions, false);  
            }
        }

        /// <summary>
        /// Loads Fluent, IcePak, Polyflow or Forte results from the file behind the "DataFile"
        /// property, under link.ID.
        /// </summary>
        private void LoadUsingDataFileProperty(Melmedex.Core.Commands.IFullContext context, bool checkLastLoaded, SolutionDataLink link, SolutionTypeTracker solTypeTracker)
        {
            Melmedex.Core.DataModel.DataReference result = link.RetrieveData(context); // actually Container reference

            if (result == null)
            {
                return;
            }

            Melmedex.Core.DataModel.DataReference res_file;
            String location = "";

            // The "DataFile" property is read under a read lock on the result's container.
            using (context.ContainerReadLock(result.Container))
            {
                res_file = (Melmedex.Core.DataModel.DataReference)context.Project.GetProperty(result, "DataFile");
            }
            
            if (res_file != null)
            {
                using (context.ContainerReadLock(res_file.Container))
                {
                    location = (String)context.Project.GetProperty(res_file, "Location");
                }
                // The last LoadResults argument is true only for Polyflow links.
                if (link.CheckLastLoadedFileAndUpdate(checkLastLoaded, location, ""))
                {
                    List<String> loadOptions = new List<String>();
                    loadOptions.Add("NewView = " + solTypeTracker.useNewView().ToString());
                    ((CFDPostProxy)Proxy).LoadResults(context, link.SystemName, link.ID, location, loadOptions, (link.DataEntityType == "PolyflowSolutionType"));
                }
            }
            else
            {
                // With no data file, an error message names the upstream type, e.g. "No FORTE data
                // provided by upstream cell."; Fluent is the default label.
                String cellLabel = "FLUENT";

                if (link.DataEntityType == "IcePakResults")
                {
                    cellLabel = "Ice Pak";
                }
                else if (link.DataEntityType == "PolyflowSolutionType")
                {
                    cellLabel = "Polyflow";
                }
                else if (link.DataEntityType == "ForteSolution")
                {
                    cellLabel = "FORTE";
                }

                StringBuilder ss = new StringBuilder();
                ss.AppendFormat("No {0} data provided by upstream cell.", cellLabel);
                Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Error, "LoadUsingDataFileProperty", ss.ToString(), "");
            }
        }


        /// <summary>
        /// Loads a Mechanical link from the file behind its "TransferFile" property; a missing
        /// reference or file returns without a message.
        /// </summary>
        private void LoadMechanicalFile(Melmedex.Core.Commands.IFullContext context, bool checkLastLoaded, SolutionDataLink link, SolutionTypeTracker solTypeTracker)
        {
            // Note: At present this function is written to load DSV data inside the Mechanical Result Container.
            // However the support for DSV must be added inside the Mechanical Wrapper addin, which is yet to be completed.
            // Once the DSV requirements are fulfilled in Mechanical Wrapper, the DSV check can be added here or completely removed
            // depending on the overall discussion about DSV support in Design Point Study.

            Melmedex.Core.DataModel.DataReference cfxSolution = link.RetrieveData(context); // actually Container reference

            if (cfxSolution == null)
            {
                return;
            }

            Melmedex.Core.DataModel.DataReference results = null;
            string location = string.Empty;
            // The transfer file reference is read under a read lock on the solution container.
            using (context.ContainerReadLock(cfxSolution.Container))
            {
                results = (Melmedex.Core.DataModel.DataReference)context.Project.GetProperty(cfxSolution, "TransferFile");
            }
            if (results == null)
            {
                return;
            }
            using (context.ContainerReadLock(results.Container))
            {
                location = (String)context.Project.GetProperty(results, "Location");
            }

            // File.Exists runs first, so a missing file skips the CheckLastLoadedFileAndUpdate
            // call and its bookkeeping.
            if ((File.Exists(location)) && (link.CheckLastLoadedFileAndUpdate(checkLastLoaded, location, "")))
            {
                List<String> loadOptions = new List<String>();
                loadOptions.Add("NewView = " + solTypeTracker.useNewView().ToString());

                ((CFDPostProxy)Proxy).LoadResults(context, link.SystemName, link.ID, location, loadOptions, false);
            }
        }

        /// <summary>
        /// Records where the session saved its state: an existing registration is moved to the new
        /// path, and otherwise a new "CFDPostState" file is registered and associated with this
        /// container.
        /// </summary>
        internal void StateFileSaved(Melmedex.Core.Commands.IFullContext context, FileInfo newFI)
        {
            if (PostStateFile != null)
            {
                bool pathChanged = false;

                using (context.ContainerReadLock(PostStateFile.Container))
                {
                    // The comparison is an ordinal string comparison, so a path that differs only
                    // in letter case counts as changed.
                    pathChanged = ((String)context.Project.GetProperty(PostStateFile, "Location") != newFI.FullName);
                }

                // SetFilePathCommand is invoked asynchronously and is not awaited.
                if (pathChanged)
                {
                    // No FileManagementAddin call for changing location, file association or type
                    Melmedex.Core.FileManagement.Commands.SetFilePathCommand.InvokeAsync(context, PostStateFile, newFI.FullName);
                }
            }
            else
            {
                // The first save looks up the "CFDPostState" file type before registering the
                // file.
                Melmedex.Core.DataModel.DataReference fTypeStateFile = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, "CFDPostState");

                // Registration waits for the reference. The association is asynchronous, and the
                // reference is stored under a write lock.
                Melmedex.Core.DataModel.DataReference fileRef = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, newFI.FullName, null, fTypeStateFile);
                Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAsync(context, fileRef, Container.ContainerReference);
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    PostStateFile = fileRef;
                }
            }
        }

        /// Need to save state because:
        /// - if editor is open, it occupies the CFD-Post state file (locks it) 
        public override void AugmentPersistedData(IDictionary<String, Object> dataPairs, Melmedex.Core.Commands.IProtectedContext context)
        {
            // The state is saved only while the editor is open, before the base class collects the
            // data to persist.
            if (EditorOpen())
            {
                SaveState(context);
            }

            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Saves the session state to the registered state file if one exists, otherwise to the
        /// default non-unique ".cst" name.
        /// </summary>
        protected void SaveState(Melmedex.Core.Commands.IProtectedContext context)
        {
            // The default name is computed first and replaced by the registered location when
            // PostStateFile is set.
            String fileName = GetDefaultStateFilename(context, false);
            if (PostStateFile != null)
            {
                using (context.ContainerReadLock(PostStateFile.Container))
                {
                    fileName = (String)context.Project.GetProperty(PostStateFile, "Location");
                }
            }

            SaveState(context, fileName);
        }

        /// <summary>
        /// Saves the session state to fileName and then marks the data as saved.
        /// </summary>
        protected void SaveState(Melmedex.Core.Commands.IProtectedContext context, String fileName)
        {
            using (new Melmedex.CFX.Foundation.Utils.AllSignalsFilter(this))
            {
                // Signals from this object are filtered during the save, and the command block
                // uses the application response timeout.
                using (Proxy.CommandBlock(CUEApplicationProxy.ApplicationResponseTimeout))
                {
                    ((CFDPostProxy)Proxy).SaveStateFile(context, fileName);
                }
            }

            // Runs after the save command block has been left.
            DataSaved();
        }

        /// <summary>
        /// Only defers to the base class.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<String, Object> dataPairs, Melmedex.Core.Commands.IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Runs the cell update: reloads as needed, runs the template, script and report actions,
        /// leaves State Clean and signals outputs. When no proxy is open, a "nogui" application is
        /// started for the call and released at the end.
        /// </summary>
        internal void Update(Melmedex.Core.Commands.IFullContext context)
        {
            // Files are backed up before any early return or change.
            BackupFiles(context);
            // With nothing to load, run or publish and no open editor, the cell is marked Clean
            // and both signals are issued without starting the application.
            if (!hasUpdateAction() && !hasReportAction() && !needStateInitialization() && PostStateFile == null && !EditorOpen())
            {
                State = Melmedex.ProjectSchematic.State.Clean;
                IssueSignalRefreshed(context, false);
                IssueSignalOutputsGenerated(context, false);
                return;
            }

            bool noGui = false;
            // A missing proxy means no editor is open. A "nogui" proxy is acquired, and a failed
            // LoadApplication resets Proxy to null before the exception is rethrown.
            if (Proxy == null)
            {
                Proxy = (CUEApplicationProxy)Melmedex.CFX.Foundation.FoundationAddin.AppManager.GetProxy(ProxyName, "nogui", this, context);
                noGui = true;

                try
                {
                    (Proxy as CFDPostProxy).LoadApplication();
                }
                catch (Exception)
                {
                    Proxy = null;
                    throw;
                }
            }

            Melmedex.ProjectSchematic.State cellState = GetCellState(context).State;

            // Outputs count as generated when either this object's State or the cell state is not
            // Clean; Refresh may overwrite the value.
            bool outputsGenerated = State != Melmedex.ProjectSchematic.State.Clean || !(cellState == Melmedex.ProjectSchematic.State.Clean);

            // In "nogui" mode the flag is never read, so ClearState is neither acted on nor reset.
            bool clearState = !noGui && IsClearStateSet(context);

            try
            {
                if (clearState)
                {
                    SendCCL("> close");
                }

                // A freshly started "nogui" application, a cleared session or a dirty cell needs a
                // full Refresh, which passes noGui as dedicatedAppProvided and so opens the saved
                // state file.
                if (noGui || clearState || cellState == Melmedex.ProjectSchematic.State.DirtyWithWarnings || cellState == Melmedex.ProjectSchematic.State.Dirty)
                {
                    Refresh(context, true, noGui, clearState, out outputsGenerated);
                }

                // The template is loaded after the refresh, so it applies to the reloaded results.
                DoLoadReport(context);

                // The script is sent verbatim, and running it always counts as generating outputs.
                if (RunSessionScript && UpdateScriptCCL.Length > 0)
                {
                    SendCCL(UpdateScriptCCL);
                    // Assume that a user-chosen script is save-worthy (however, we don't run into infinite loops in testing due to this
                    // not set to true all the time).
                    outputsGenerated = true;
                }

                // State is saved before publishing whenever a template or publish action exists.
                if (hasReportAction())
                {
                    SaveState(context);
                }

                // PublishAllReports runs on every update and first unregisters the previous report
                // files, even when GenerateReport is off.
                if (PublishAllReports(context))
                 {
                    outputsGenerated = true;
                }

                // The cell state is captured before State is set to Clean, so Outputs or Outdated
                // still trigger the signal.
                Melmedex.ProjectSchematic.Queries.ComponentState state = GetCellState(context);

                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    SetProperty("State", State.Clean);
                }

                // Outputs are signalled when anything was generated or the captured cell state was
                // Outputs or Outdated.
                if (outputsGenerated || state.State == Melmedex.ProjectSchematic.State.Outputs || state.State == Melmedex.ProjectSchematic.State.Outdated)
                {
                    IssueSignalOutputsGenerated(context, false);
                }
            }
            finally
            {
                // The "nogui" proxy is released whether the update succeeds or throws.
                if (noGui)
                {
                    ForceProxyRelease();
                }
            }
        }

        /// <summary>
        /// Removes the previous report files and then publishes the project XML report and the HTML
        /// report; returns true when either publish ran, which happens when GenerateReport is set.
        /// </summary>
        private bool PublishAllReports(Melmedex.Core.Commands.IFullContext context)
        {
            // Old registrations are removed first, so files from a previous publish do not stay
            // attached when publishing is now off.
            RemoveReportFiles(context);

            bool hadReportActions = false;
            // The XML pass runs first through PublishWBReport, which also sets ReportFormat
            // itself.
            ReportFormat = PostReportFormatsType.XML;

            if (PublishWBReport(context))
            {
                hadReportActions = true;
            }

            // ReportFormat ends as HTML after this method.
            ReportFormat = PostReportFormatsType.HTML;
            if (PublishReport(context))
            {
                hadReportActions = true;
            }

            return hadReportActions;
        }


        /// <summary>
        /// Rethrows every validation event as its exception, so the first schema problem, warning
        /// or error, aborts Validate and PublishWBReport.
        /// </summary>
        private static void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            throw e.Exception;
        }

        /// <summary>
        /// Publishes the report in the current ReportFormat when GenerateReport is set and
        /// registers the resulting files; returns GenerateReport.
        /// </summary>
        private bool PublishReport(Melmedex.Core.Commands.IFullContext context)
        {
            if (GenerateReport)
            {
                String reportLocationDir = GetReportDir(context);
                String reportFileName = GetReportName();

                // Only the XML format is mapped explicitly; every other value is published as
                // "HTML".
                String reportFormatName = "HTML";
                if (ReportFormat == PostReportFormatsType.XML)
                {
                    reportFormatName = "XML";
                }

                // Put this directly in the CFD-Post directory because helpers access the
                // images as if in the parent directory (relative to the XML docs)

                String reportFilePath = Path.Combine(reportLocationDir, reportFileName);

                // The report path is a subdirectory named after the report, e.g. "<report
                // dir>\Report\Report", created when missing. The HTML entry file is registered
                // next to it as "<report dir>\Report.html".
                if (!Directory.Exists(reportFilePath))
                {
                    Directory.CreateDirectory(reportFilePath);
                }

                // Inserts the format name and the subdirectory into c_publishReportString.
                StringBuilder ccl = new StringBuilder();
                ccl.AppendFormat(c_publishReportString, reportFormatName, reportFilePath);

                SendCCL(ccl.ToString());

                // HTML publishing registers every file in the subdirectory ("*" wildcard),
                // associates each with this container, and then registers the entry .html file.
                if (ReportFormat == PostReportFormatsType.HTML)
                {
                    List<String> wildcards = new List<String>(new String[] { "*" });

                    _reportFiles = Melmedex.Core.FileManagement.Commands.RegisterDirectoryCommand.InvokeAndWait(context, reportFilePath, wildcards);

                    foreach (Melmedex.Core.DataModel.DataReference file in _reportFiles)
                    {
                        Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, file, Container.ContainerReference);
                    }

                    // Registered with a null file type, then associated with this container.
                    _htmlReportFile = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, Path.Combine(reportLocationDir, reportFileName + ".html"), null, null);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, _htmlReportFile, Container.ContainerReference);
                }
                else if (ReportFormat == PostReportFormatsType.XML)
                {
                    _xmlReportFile = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, Path.Combine(reportLocationDir, reportFileName + ".xml"), null, null);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, _xmlReportFile, Container.ContainerReference);
                }
            }
            // The result reflects the flag, not whether files were actually written.
            return GenerateReport;
        }

        /// <summary>
        /// Will return "Report" if no other name exists.
        /// </summary>
        /// <returns></returns>
        public String GetReportName()
        {
            // An empty name falls back to "Report". A null ReportName would throw here, since
            // Length is read directly.
            String tentativeName = ReportName;

            if (tentativeName.Length <= 0)
            {
                tentativeName = "Report";
            }

            // A name with an extension loses its directory and extension, e.g.
            // "C:\out\Summary.htm" gives "Summary"; a name without an extension, such as
            // "sub\Report", is returned unchanged.
            if (Path.GetExtension(tentativeName) != "")
            {
                tentativeName = Path.GetFileName(tentativeName);
                tentativeName = tentativeName.Remove(tentativeName.Length - Path.GetExtension(tentativeName).Length);
            }

            return tentativeName;
        }

        // may throw an exception if cell directory doesn't exist
        private String GetDefaultReportDir(Melmedex.Core.Commands.IQueryContext context)
        {
            // make .../XYZ/Post/Report
            String reportLocationDir = GetCellDirectory(context);

            // The cell directory itself is not created; a missing one raises a user-readable
            // failure.
            if (!Directory.Exists(reportLocationDir))
            {
                throw new Melmedex.Core.Commands.UserReadableFailureException(Msg.Format("Specified directory for placing generated reports does not exist!\n{0}", reportLocationDir));
            }

            // The "Report" subdirectory is created when absent, so repeated calls return the same
            // existing path.
            reportLocationDir = Path.Combine(reportLocationDir, "Report");

            if (!Directory.Exists(reportLocationDir))
            {
                Directory.CreateDirectory(reportLocationDir);
            }

            return reportLocationDir;
        }

        /// <summary>
        /// Returns ReportLocationDirectory when set and existing, and otherwise the default
        /// "&lt;cell directory&gt;/Report".
        /// </summary>
        public String GetReportDir(Melmedex.Core.Commands.IQueryContext context)
        {
            String reportLocationDir = ReportLocationDirectory;

            // Null or empty selects the default directory, which is created when needed.
            if (String.IsNullOrEmpty(reportLocationDir))
            {
                reportLocationDir = GetDefaultReportDir(context);
            }
            else if (!Directory.Exists(reportLocationDir))
            {
                // A user-given directory is never created; a missing one raises a user-readable
                // failure.
                throw new Melmedex.Core.Commands.UserReadableFailureException(Msg.Format("The 'Report Location' directory ({0}) for placing generated reports does not exist!", reportLocationDir));
            }

            return reportLocationDir;
        }

        /// <summary>
        /// Sends CCL that loads the selected report template into the session; None sends nothing.
        /// </summary>
        private void DoLoadReport(Melmedex.Core.Commands.IQueryContext context)
        {
            if (LoadReport != PostReportNamesType.None)
            {
                StringBuilder loadCCL = new StringBuilder();
                // Custom reads the template as a session file instead of loading a named built-in
                // template.
                if (LoadReport == PostReportNamesType.Custom)
                {
                    // A template inside the default custom template directory is stored back as
                    // its bare file name, so the property keeps only the name; this writes the
                    // persisted property.
                    if (Path.GetDirectoryName(CustomReportTemplate) == FilePaths.GetDefaultCustomTemplateDir(context))
                    {
                        CustomReportTemplate = Path.GetFileName(CustomReportTemplate);
                    }

                    String customTemplate = CustomReportTemplate;

                    // A bare name is resolved against the default custom template directory, e.g.
                    // "my.cse" is read from "<default dir>\my.cse".
                    if (Path.GetDirectoryName(customTemplate) == "")
                    {
                        customTemplate = Path.Combine(FilePaths.GetDefaultCustomTemplateDir(context), CustomReportTemplate);
                    }

                    loadCCL.AppendFormat("> readsession filename={0}", customTemplate);
                }
                else
                {
                    // Built-in templates are loaded by display name, e.g. "> report
                    // loadtemplate=Turbine Report".
                    loadCCL.AppendFormat("> report loadtemplate={0}", c_reportNames[(int)LoadReport]);
                }
                
                SendCCL(loadCCL.ToString());
            }
        }

        /// <summary>
        /// Clears the container's "Post" project report directory and, when GenerateReport is set,
        /// publishes the XML report, optionally validates it, copies its images and saves it as the
        /// project report XML.
        /// </summary>
        private bool PublishWBReport(Melmedex.Core.Commands.IFullContext context)
        {
            bool hadReportActions = false;

            // The directory is cleared on every call, so turning GenerateReport off also removes
            // earlier project report content.
            String xmlDocFolder = Melmedex.ProjectReporting.Commands.ClearContainerReportDirectoryCommand.InvokeAndWait(context, Container.ContainerReference, "Post");

            if (GenerateReport)
            {
                // The target directory is looked up for the active design point.
                xmlDocFolder = Melmedex.ProjectReporting.Queries.GetContainerReportDirectoryQuery.InvokeAndWait(context, GetActiveDesignPointQuery.InvokeAndWait(context), Container.ContainerReference, "Post");

                // We need to perform this check to enable debugging of xml generation. In case the XML is not conforming to schema the exception is raised to stall the program
                bool verifyReportConformance = false;
                // Any value of the variable, even an empty one, turns on schema validation.
                if(Environment.GetEnvironmentVariable("WB_DEBUG_CFDPOST_REPORT") != null)
                    verifyReportConformance = true;

                // first create the generic xml report using the cfdpost template
                ReportFormat = PostReportFormatsType.XML;
                // The XML publish shares PublishReport with the HTML pass, and ReportFormat is set
                // back to HTML right after it.
                hadReportActions = PublishReport(context);
                ReportFormat = PostReportFormatsType.HTML;

                // rewrite the image references
                String reportLocationDir = GetReportDir(context);
                String reportFileName = GetReportName();
                String reportGenericXmlPath = Path.Combine(reportLocationDir, reportFileName + ".xml");

                XmlDocument xmlContentDoc = new XmlDocument();
                // With no XmlResolver, loading does not resolve external entities or DTDs
                // referenced by the report.
                xmlContentDoc.XmlResolver = null;
                xmlContentDoc.Load(reportGenericXmlPath);
                XmlSchemaSet schemas = new XmlSchemaSet();
                ValidationEventHandler eventHandler = new ValidationEventHandler(ValidationEventHandler);

                // The schema is read from "report.xsd" in the project user files directory, and
                // the handler aborts on the first issue.
                if (verifyReportConformance)
                {
                    string installDir = context.Project.FileManager.GetUserFilesDirectoryPath();
                    string reportXsdPath = Path.Combine(installDir, "report.xsd");
                    schemas.Add(null, reportXsdPath);
                    xmlContentDoc.Schemas = schemas;
                    xmlContentDoc.Validate(eventHandler);
                }

                string reportContentDir = Path.GetDirectoryName(reportGenericXmlPath);
                
                // Image files are copied, and their references rewritten, before the document is
                // saved to the project report directory.
                CopyImages(xmlContentDoc, reportContentDir, xmlDocFolder);

                // The XML goes into the project report directory under the reporting addin's file
                // name.
                string fullXmlTargetFile = Path.Combine(xmlDocFolder, Melmedex.ProjectReporting.Addin.ReportXmlFileName);
                xmlContentDoc.Save(fullXmlTargetFile);
            }

            return hadReportActions;
        }

        /// <summary>
        /// Copies the file behind the src attribute of every &lt;image&gt; element into
        /// "&lt;targetDir&gt;/images" and points the attribute there, e.g. "fig1.png" becomes
        /// "images/fig1.png".
        /// </summary>
        private void CopyImages(XmlDocument xmlContentDoc, string sourceDir, string targetDir)
        {
            string destImageDir = Path.Combine(targetDir, "images");

            // Elements are matched by the tag name "image" anywhere in the document.
            XmlNodeList imageNodeList = xmlContentDoc.GetElementsByTagName("image");

            foreach (XmlNode imageNode in imageNodeList)
            {
                // copy images
                XmlAttribute imageSrcAttr = (XmlAttribute)imageNode.Attributes.GetNamedItem("src");
                string imageName = imageSrcAttr.Value;

                // The copy happens before the attribute is rewritten, so the original relative
                // name is used for the source path.
                CopyImage(imageName, sourceDir, destImageDir);

                // rewrite the links
                imageSrcAttr.Value = "images/" + imageName;
            }
        }

        /// <summary>
        /// Copies one image from the source directory into the target directory, keeping any
        /// subdirectories contained in its name.
        /// </summary>
        private static void CopyImage(string strImage, string sourceDirectoryPath, string targetDirectoryPath)
        {
            String sourceImagePath = Path.Combine(sourceDirectoryPath, strImage);
            FileInfo sourceFileInfo = new FileInfo(sourceImagePath);

            String targImagePath = Path.Combine(targetDirectoryPath, strImage);

            // Directories named inside the image path are created as needed, e.g. "img/a.png"
            // creates "<target>/img".
            if (!Directory.Exists(Path.GetDirectoryName(targImagePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(targImagePath));
            }

            // An existing target file is overwritten.
            FileInfo targetFileInfo = sourceFileInfo.CopyTo(targImagePath, true);

            // Clears the read-only attribute of the copy, so the next overwrite by CopyTo does not
            // fail on a read-only file.
            targetFileInfo.IsReadOnly = false;
        }

        /// <summary>
        /// Standalone refresh, not part of an update and without a dedicated application; the
        /// outputs flag is discarded.
        /// </summary>
        internal void Refresh(Melmedex.Core.Commands.IFullContext context)
        {
            bool outputsGenerated = false;
            Refresh(context, false, false, false, out outputsGenerated);
        }

        /// <summary>
        /// Reloads results and state after upstream changes. It may close and reopen the session,
        /// run state initialization and parameter updates, set State and signals, and always saves
        /// the state at the end. A "nogui" proxy acquired here is returned to the manager in the
        /// finally block.
        /// </summary>
        internal void Refresh(Melmedex.Core.Commands.IFullContext context, bool p_partOfUpdate ,bool dedicatedAppProvided, bool sentClose, out bool p_outputsGenerated)
        {
            State cellState = GetCellState(context).State;

            bool dirtyResults = ForceRefresh;

            var listOfDirtyContainers = ProjectSchematic.Queries.GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container.ContainerReference);


            // Only a standalone refresh backs up files and may take the early Clean exit; Update
            // has already done both.
            if (!p_partOfUpdate)
            {
                BackupFiles(context);
                // The early exit needs no state file, script, report action, state initialization,
                // open editor, or upstream change.
                if (PostStateFile == null && !hasUpdateAction() && !hasReportAction() && !needStateInitialization() && !EditorOpen() && (listOfDirtyContainers.Count == 0 && !UpstreamContainersRemovedSinceRefresh))
                {
                    State = Melmedex.ProjectSchematic.State.Clean;
                    IssueSignalRefreshed(context, false);
                    IssueSignalOutputsGenerated(context, false);
                    p_outputsGenerated = false;
                    return;
                }
            }

            if (listOfDirtyContainers.Count > 0 || UpstreamContainersRemovedSinceRefresh)
            {
                dirtyResults = true;

                Console.WriteLine(Name + ": Edit - Detected changes to following containers");
                foreach (var thing in listOfDirtyContainers)
                {
                    Console.WriteLine("    " + thing.Name);
                }
                if (UpstreamContainersRemovedSinceRefresh)
                {
                    Console.WriteLine("Upstream containers have been disconnected or deleted.");
                }
            }

            // Refresh is needed when results are dirty or either this object's State or the cell
            // state is not Clean.
            bool refreshOutputs = dirtyResults || State != Melmedex.ProjectSchematic.State.Clean ||
                !(GetCellState(context).State == Melmedex.ProjectSchematic.State.Clean);

            // True when the caller has not closed the session and more than one upstream container
            // changed. E.g. two modified containers give true, so state is saved, the session
            // closed and the state reopened after loading; one container gives false.
            bool sentCloseBefore = !sentClose && listOfDirtyContainers.Count > 1;

            bool noGui = false;
            // Same "nogui" acquisition as in Update, including resetting Proxy to null when
            // LoadApplication throws.
            if (Proxy == null)
            {
                Proxy = (CUEApplicationProxy)Melmedex.CFX.Foundation.FoundationAddin.AppManager.GetProxy(ProxyName, "nogui", this, context);
                noGui = true;

                try
                {
                    (Proxy as CFDPostProxy).LoadApplication();
                }
                catch (Exception)
                {
                    Proxy = null;
                    throw;
                }
            }

            try
            {
            int commandResponseTimeout = CUEApplicationProxy.ApplicationResponseTimeout;
            // With a "nogui" or dedicated application the timeout becomes -1 instead of the
            // application response timeout, and the close branch is skipped.
            if (noGui || dedicatedAppProvided)
            {
                commandResponseTimeout = -1;
            }
            else if (sentCloseBefore)
            {
                // Saving before "> close" keeps the current state so LoadResultsAndState can
                // reopen it.
                SaveState(context);
                SendCCL("> close");
            }

            using (Proxy.CommandBlock(commandResponseTimeout))
            {
                using (new Melmedex.CFX.Foundation.Utils.AllSignalsFilter(this))
                {
                    SendExternalFileMap();
                    // newAppStarted is true for "nogui" or dedicated apps and otherwise equals
                    // sentCloseBefore, so the state file is reopened only when the session is
                    // fresh.
                    LoadResultsAndState(context, noGui || dedicatedAppProvided ? true : sentCloseBefore, false, true);
                }

                // Same state initialization rule as in LoadEditorData: only Dirty, Outdated or
                // DirtyWithWarnings cells.
                if (cellState == ProjectSchematic.State.Dirty || cellState == ProjectSchematic.State.Outdated
                    || cellState == ProjectSchematic.State.DirtyWithWarnings)
                {
                    if (needStateInitialization())
                    {
                        // send command to intialize state from ICEM
                        string strInitializeState = getStateInitializationCCL();
                        if (!String.IsNullOrEmpty(strInitializeState))
                        {
                            SendCCL(strInitializeState);
                        }
                    }
                }

                if (dirtyResults)
                {
                    IssueSignalRefreshed(context, false);
                }

                // The single | evaluates UpdateParamValues even when refreshOutputs is already
                // true.
                refreshOutputs = refreshOutputs | UpdateParamValues(context);
                p_outputsGenerated = refreshOutputs;

                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    SetProperty("State", State.Outputs);
                }

                // With a script or report action pending, the cell stays Outputs so Update can run
                // those actions and set Clean itself.
                if (refreshOutputs && !hasUpdateAction() && !hasReportAction())
                {
                    State = Melmedex.ProjectSchematic.State.Clean;
                    IssueSignalOutputsGenerated(context, false);
                }

                // Save the PST so that the active and latest results are loaded 
                // when cfd-post started with state from previous update.
                SaveState(context);
            }
            }
            finally
            {
            // The "nogui" proxy acquired here goes back to the application manager, and Proxy is
            // reset so the next call acquires a new one.
            if (noGui)
            {
                Melmedex.CFX.Foundation.FoundationAddin.AppManager.ReturnProxy(Proxy);
                Proxy = null;
            }
            }
        }

        /// <summary>
        /// Saves the session state only when the editor is open and LoadEditorData has finished
        /// loading, then lets the base class save.
        /// </summary>
        public override void SaveAllData(Melmedex.Core.Commands.IFullContext context)
        {
            // EditorOpen is checked first, so Proxy is dereferenced only when an editor exists.
            if (EditorOpen() && Proxy.DataLoadingComplete)
            {
                SaveState(context);
            }

            base.SaveAllData(context);
        }

        /// <summary>
        /// Marks the cell modified on editor changes; a Clean cell without a session script also
        /// signals outputs directly.
        /// </summary>
        internal override void SignalEditorChange(Melmedex.Core.Commands.IFullContext context)
        {
            IssueSignalModified(context, false);

            // With a script pending, outputs are left for Update to signal after the script runs.
            if (State == Melmedex.ProjectSchematic.State.Clean && !hasUpdateAction())
            {
                IssueSignalOutputsGenerated(context, false);
            }
        }

        /// <summary>
        /// Releases all upstream connections and clears DataLinks before the base cleanup, then
        /// unregisters the state file.
        /// </summary>
        internal override void PrepareForDeletion(Melmedex.Core.Commands.IFullContext context)
        {
            // Links are bound under a read lock on each link's own container before their
            // connections are released.
            foreach (Melmedex.Core.DataModel.DataReference dataReference in DataLinks.Values)
            {
                SolutionDataLink link;

                using (context.ContainerReadLock(dataReference.Container))
                {
                    link = context.Project.Bind<SolutionDataLink>(dataReference);
                }
                link.ReleaseDataConnection(context);
            }

            // DataLinks is cleared in one step after every connection has been released.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                DataLinks.Clear();
            }

            base.PrepareForDeletion(context);

            // The state file is unregistered after the base cleanup, with both flags of
            // UnregisterFileCommand set to true.
            if (PostStateFile != null)
            {
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, PostStateFile, true, true);

                PostStateFile = null;
            }
        }

        /// <summary>
        /// Removes published report files. When no report directory files are registered, it
        /// returns before BackupFiles and without calling the base class.
        /// </summary>
        public override void RemoveOutputs(Melmedex.Core.Commands.IFullContext context)
        {
            // Both a null set and an empty set return immediately.
            if (_reportFiles == null || _reportFiles.Count <= 0)
            {
                return;
            }
            BackupFiles(context);
            RemoveReportFiles(context);

            base.RemoveOutputs(context);
        }

        /// <summary>
        /// Unregisters every registered report file and sets all three report fields to null.
        /// </summary>
        private void RemoveReportFiles(Melmedex.Core.Commands.IFullContext context)
        {
            // Each directory file is unregistered with both flags of UnregisterFileCommand set to
            // true.
            if (_reportFiles != null)
            {
                Melmedex.Core.DataModel.DataReference oldFile = null;

                foreach (Melmedex.Core.DataModel.DataReference df in _reportFiles)
                {
                    oldFile = null;
                    using (context.ContainerReadLock(Container.ContainerReference))
                    {
                        oldFile = df;
                    }

                    if (oldFile != null)
                    {
                        Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, oldFile, true, true);
                    }
                }
            }
            Melmedex.Core.DataModel.DataReference oldHtmlReportFile = null;
            Melmedex.Core.DataModel.DataReference oldXmlReportFile = null;

            // The references are copied and cleared under the write lock, and unregistered after
            // the lock is released.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                oldHtmlReportFile = _htmlReportFile;
                oldXmlReportFile = _xmlReportFile;
                _reportFiles = null;
                _htmlReportFile = null;
                _xmlReportFile = null;
            }

            // The HTML and XML entries are unregistered separately, each only when present.
            if (oldHtmlReportFile != null)
            {
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, oldHtmlReportFile, true, true);
            }
            if (oldXmlReportFile != null)
            {
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, oldXmlReportFile, true, true);
            }
        }

        /// <summary>
        /// Backs up files, unregisters the state file if one exists, and then resets the base data.
        /// </summary>
        public override void ResetData(Melmedex.Core.Commands.IFullContext context)
        {
            BackupFiles(context);
            Melmedex.Core.DataModel.DataReference oldDataFile = null;

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                oldDataFile = PostStateFile;
            }

            // PostStateFile is set to null only after the unregister call returns.
            if (oldDataFile != null)
            {
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, oldDataFile, true, true);
                
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    PostStateFile = null;
                }
            }

            base.ResetData(context);
        }

        /// <summary>
        /// Directory name used by GetDefaultStateFilename when it asks for the active addin
        /// directory.
        /// </summary>
        public override string GetAddinDirectory()
        {
            return "Post";
        }

        /// <summary>
        /// Names the field holding the state file, so duplication treats PostStateFile as a file
        /// property.
        /// </summary>
        public override IEnumerable<String> DuplicateFileProperties
        {
            get { return new String[] { "PostStateFile" }; }
        }

        /// <summary>
        /// A cell with a session script does not signal outputs after duplication; the script must
        /// run in Update first.
        /// </summary>
        protected override bool CanSignalOutputsGeneratedAfterDuplicate(Melmedex.Core.Commands.IFullContext context)
        {
            if (hasUpdateAction())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// After the base duplication, clears the case names of copied links and marks a Clean copy
        /// as Outputs when it has pending actions.
        /// </summary>
        public override void PostDuplicate(Melmedex.Core.Commands.IFullContext context,
                                               DataObjectContainer sourceContainer,
                                               Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference,
                                                          Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> upstreamContainerMap,
                                               String systemID)
        {
            base.PostDuplicate(context, sourceContainer, upstreamContainerMap, systemID);

            // Remove copies of preconnected upstream results from duplicate

            foreach (Melmedex.Core.DataModel.DataReference dataLink in DataLinks.Values)
            {
                // Links are bound as DataLink, and only those that are SolutionDataLinks are
                // changed.
                DataLink link = context.Project.Bind<DataLink>(dataLink);
                SolutionDataLink sdl = link as SolutionDataLink;

                if (sdl != null)
                {
                    sdl.SystemName = "";
                }
            }

            // A Clean copy with a script or report action is set to Outputs, so the copy still
            // needs an Update.
            if (State == State.Clean)
            {
                // We've preconnected a sys, which outputs data automatically and will need an Update
                if (hasUpdateAction() || hasReportAction())
                {
                    State = State.Outputs;
                }
            }
        }

        /// <summary>
        /// Copies the base internals but drops the report file references, so the copy starts with
        /// none registered.
        /// </summary>
        public override void CopyInternals(Melmedex.Core.Commands.IFullContext context, CFX.Foundation.Utils.ICustomDuplicate source,
                                            Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> upstreamContainerMap,
                                            String systemID)
        {
            base.CopyInternals(context, source, upstreamContainerMap, systemID);
            // The copy keeps no references to the source's report files.
            _reportFiles = null;
            _htmlReportFile = null;
            _xmlReportFile = null;
        }

        /// <summary>
        /// Only defers to the base release.
        /// </summary>
        public override void ForceProxyRelease()
        {
            base.ForceProxyRelease();
        }



        /// <summary>
        /// Prefix used for this cell's help IDs.
        /// </summary>
        public override String HelpIDPrefix
        {
            get { return "CFD_Results"; }
        }

        #region CFX.Foundation.Events.ISingleEntityModifiedEventHandler Members

        /// <summary>
        /// Reacts to this object's own modification events: when GenerateReport is among the
        /// changed properties and is now true, the cell is signalled as modified using the event's
        /// command context.
        /// </summary>
        void CFX.Foundation.Events.ISingleEntityModifiedEventHandler.HandleEvent(Melmedex.Core.Events.IEvent eventInfo)
        {
            // The event's "Properties" data is read as a list of changed property names.
            System.Collections.Generic.IEnumerable<String> properties = eventInfo.GetData("Properties") as System.Collections.Generic.IEnumerable<String>;

            foreach (String p in properties)
            {
                // Turning GenerateReport off raises no signal; only a change to true does.
                if ("GenerateReport" == p)
                {
                    if (GenerateReport)
                    {
                        Melmedex.Core.Commands.IFullContext context = eventInfo.GetData("CommandContext") as Melmedex.Core.Commands.IFullContext;
                        IssueSignalModified(context, true);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Release resources as container is about to be destroyed
        /// </summary>
        public override void ShutdownSourceDataObject()
        {
            // The base shutdown runs before the event subscription is removed.
            base.ShutdownSourceDataObject();

            // Unsubscribing is skipped when the framework event manager no longer exists.
            if (Melmedex.Core.Events.EventManager.FrameworkInstance != null)
            {
                Melmedex.Core.Events.EventManager.FrameworkInstance.Unsubscribe(_selfModifiedObserver);
            }
        }

    }
}
