using Melmedex.DesignXplorer.ObjectManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;

using Melviren.ComponentSystem;
using Melviren.ComponentSystem.Interop;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Messaging;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using DataObject = Melmedex.Core.DataModel.DataObjects.DataObject;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Message = Melmedex.Core.Locale.Message;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Units;
using Melmedex.Core.Scripting;

using Melmedex.DesignXplorer.Commands.MigrationHandlers;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;

using Melmedex.JobManager;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.Utilities;
using Melmedex.Units.Commands;
using Melmedex.Utilities.Collections;
using Melmedex.ProjectReporting.Commands;
using Melmedex.ProjectSchematic;
using DXUnitsFlut = Melmedex.Units.Core.Utils.UnitSystemUtils;
using System.Collections;
using System.Linq;
using Melmedex.ProjectSchematic.Queries;
using IronPython.Runtime;
using Melmedex.ParameterManager;

namespace Melmedex.DesignXplorer.Commands {
    /// <summary>
    /// This class represents the add-in main class.
    /// </summary>
    public class Addin : PersistableAddinBase, IEventObserver {
        /// <summary>
        /// Created in Load only when the process is not an RSM job, and disconnected in Unload
        /// under the same check, so the two conditions must stay identical or Unload would call
        /// Disconnect on a null field.
        /// </summary>
        private Melmedex.DesignXplorer.Commands.Observers.ProjectEventTopicObserver _projectEventTopicObserver;
        /// <summary>
        /// Follows the same lifetime rule as the project topic observer above: created in Load and
        /// disconnected in Unload only outside RSM jobs.
        /// </summary>
        private Melmedex.DesignXplorer.Commands.Observers.ParameterChangeObserver _parameterChangeObserver;

        /// <summary>
        /// Stays null unless InitializeParameterSetDataBaseObserver runs while its feature flag is
        /// enabled; DeleteParameterSetDataBaseObserver disposes it and sets it back to null only
        /// once no DX context remains in the session manager.
        /// </summary>
        private static ParameterSetDataBaseObserver _parameterSetDataBaseObserver = null;
        /// <summary>
        /// The one session manager shared by every caller in the process. CreateSessionManager
        /// builds it on first need; Unload and ClearManagers set it back to null, so the next
        /// access through SessionManager or GetDxContext builds a new one.
        /// </summary>
        private static IDXSessionMgr _smgr = null;
        /// <summary>
        /// Starts from the units display setting read at Load and is rewritten each time a
        /// UnitsDisplaySettingsChanged event arrives in Receive.
        /// </summary>
        private static bool _useProjectUnit = false;
        /// <summary>
        /// Built by CreateSessionManager only while it is still null, using the extension mediator,
        /// and handed to the session manager at that moment.
        /// </summary>
        private static OptimizerFactory _optimizerFactory = null;
        /// <summary>
        /// Same creation rule as the optimizer factory: built once by CreateSessionManager when
        /// null and handed to the session manager then.
        /// </summary>
        private static SamplingFactory _samplingFactory = null;
        /// <summary>
        /// Empty means the separator has not been read yet; GetDisplayString fills it from the
        /// current culture on its first call and keeps that value for the rest of the process.
        /// </summary>
        private static string _decimalSeparator = string.Empty;

        #region Properties
        /// <summary>
        /// Real time access to the Session Manager, created if it is not. This session manager contains all the objects related to
        /// the CORE objects (Context, Sampling, Doe ...). Life cycle = Clear / Resume / Save
        /// </summary>
        public static IDXSessionMgr SessionManager {
            // Each read goes through CreateSessionManager with initialization on, so the first
            // read creates the manager with its main objects, and later reads also refill missing
            // preferences, extension mediator and factories before returning the instance.
            get {
                CreateSessionManager(true);
                return _smgr;
            }
        }

        /// <summary>
        /// Optimization algorithms factory
        /// </summary>
        public static OptimizerFactory OptimizerFactory {
            get { return _optimizerFactory; }
            set { _optimizerFactory = value; }
        }

        /// <summary>
        /// Sampling/Doe methods factory
        /// </summary>
        public static SamplingFactory SamplingFactory {
            get { return _samplingFactory; }
            set { _samplingFactory = value; }
        }

        /// <summary>
        /// Checks if the session manager has a DX context that was not imported.
        /// </summary>
        public static bool HasNonImportedContext {
            // Unlike the SessionManager property, this check reads the field directly and never
            // creates a manager, so it answers false before any DX context exists.
            get {
                if (_smgr == null) return false;
                // Go through all the DX models
                for (int i = 0; i < _smgr.Count; i++) {
                    // Stops at the first context whose IsImported flag is false; for example with
                    // three contexts where only the third is not imported, the loop returns true
                    // at index 2, and with all imported it falls through to false.
                    if (!_smgr.Item(i).IsImported)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Determines if project unit display settings is set to use project unit.
        /// This should only be used to determine the initial unit select when
        /// a new model dataobject is created.
        /// </summary>
        public static bool UseProjectUnit
        {
            // Read when a new model data object picks its initial unit; changing it does not touch
            // models that already exist.
            get
            {
                return _useProjectUnit;
            }
            private set
            {
                _useProjectUnit = value;
            }
        }

        /// <summary>
        /// Set by CreateSessionManager on first use and not reset afterwards; Load and Save use it
        /// to read and write extension state, and CreateCustomPropertiesDataObjectNoLock uses its
        /// object manager to build extension objects.
        /// </summary>
        public static ExtensionMediator ExtensionMediator { get; private set; }
        /// <summary>
        /// Determine if the Resume process loaded successfully the DesignXplorer resources.
        /// </summary>
        internal static bool ResumedDxdbFile { get; private set; }
        /// <summary>
        /// Both resume flags are reset to false at the start of a project Load and set to true only
        /// after the matching file was resumed, or set to true directly when Load skips resuming
        /// because updates are active.
        /// </summary>
        internal static bool ResumedParamsFile { get; private set; }
        /// <summary>
        /// Replaced with a new empty list at each project Load that is not skipped for active
        /// updates; ContainerFailedToLoad treats null or empty as no failures.
        /// </summary>
        internal static List<DataContainerReference> FailedToLoadContainers {get;set;}

        /// <summary>
        /// Returns null unless the observer was created by InitializeParameterSetDataBaseObserver.
        /// </summary>
        public static ParameterSetDataBaseObserver ParameterSetObserver { get { return _parameterSetDataBaseObserver; } }
        #endregion Properties

        #region Overrides
        /// <summary>
        /// Registration runs in a fixed order: commands, migration handlers, translations,
        /// templates, file types, then COM initialization and preferences, so the handlers and file
        /// types exist before any project is opened.
        /// </summary>
        public override void Load(AddinLoadContext context) {
            try {
                // Paired with UnregisterAllFromAssembly in Unload, which removes the same set of
                // commands.
                context.CommandManager.RegisterAllFromExecutingAssembly();

                // Migration handlers must be registered here, before any project is loaded, so
                // that older projects can be upgraded while they are read.
                RegisterMigrationHandlers(context);

                TranslationFile.LoadTranslation("Addins/DesignXplorer");

                // Templates are registered after translations are loaded, so that any localized
                // text they use is available.
                DXTemplates.RegisterTemplates(context);

                // Registers the five DX file types whose references Save later looks up by name
                // through GetParamsFileRef and GetDxdbFileRef.
                RegisterFileTypes(context);

                // Co Init
                MiniCom.MelvirenCoInitialize(IntPtr.Zero);

                // Loads the "DXPreferences" group synchronously so PreferencesHelper can answer
                // preference reads from the first command onward.
                Melmedex.Core.Preference.Commands.LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "DXPreferences");

                // RSM jobs get no unit event subscriptions and no observers; Receive is then never
                // called for these topics and Unload skips the matching disconnects.
                if (!Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsRunningAsRSMJob)
                {
                    // Both topics are handled by Receive, which refreshes units in every DX
                    // container and republishes a DX specific units event.
                    EventManager.FrameworkInstance.SubscribeTopic(this, "UnitsDisplaySettingsChanged");
                    EventManager.FrameworkInstance.SubscribeTopic(this, "ProjectUnitSystemChanged");
                    _projectEventTopicObserver = new Melmedex.DesignXplorer.Commands.Observers.ProjectEventTopicObserver(this);
                    _parameterChangeObserver = new Melmedex.DesignXplorer.Commands.Observers.ParameterChangeObserver();
                    // The new observer object is not stored in a field, so this class keeps no
                    // reference to disconnect it later.
                    new SendApipDataObserver();
                }

                // Built with DesignXplorerQueryHelper.GetContainers as its container source and
                // subscribed with the same object passed as both arguments; this subscription
                // happens in RSM jobs too.
                Melmedex.ParameterManager.Data.ApplyDesignPointReportImageUpdates imageUpdates = new Melmedex.ParameterManager.Data.ApplyDesignPointReportImageUpdates(DesignXplorerQueryHelper.GetContainers);
                EventManager.FrameworkInstance.Subscribe(imageUpdates, imageUpdates);

                // Sets the initial unit mode from the current display setting; a value other than
                // "DisplayValuesInProjectUnits" leaves it false.
                _useProjectUnit = DXUnitsFlut.GetUnitsDisplaySettings() == "DisplayValuesInProjectUnits";

            }
            catch (Exception ex) {
                // The full exception is written to the console and then rethrown unchanged, so the
                // add-in load still fails with the original stack trace.
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Undoes Load: deletes the design set cache file, drops subscriptions and observers
        /// outside RSM jobs, clears the session manager and finally unregisters this assembly's
        /// commands.
        /// </summary>
        public override void Unload(AddinUnloadContext context) {
            // An empty path makes DeleteDesignSetCacheFile resolve the DX directory itself,
            // without creating it when the project has none.
            DeleteDesignSetCacheFile(context.CommandManager.RootContext.Project, string.Empty);
            
            if (!Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsRunningAsRSMJob)
            {
                EventManager.FrameworkInstance.Unsubscribe(this);
                // These two fields were set in Load under the same RSM check, so they are non-null
                // here.
                _projectEventTopicObserver.Disconnect();
                _parameterChangeObserver.Disconnect();
            }

            // Clear runs before the field is nulled so the contexts it holds are released; a later
            // access through SessionManager then builds a new manager.
            if (_smgr != null) {
                _smgr.Clear();
                _smgr = null;
            }
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }

        public override Version Version {
            // Matches the highest TargetPersistableModelVersion used by the migration handlers
            // registered below, 182.1.
            get { return new Version(182, 1); }
        }
        #endregion

        #region Services
        /// <summary>
        /// Create ParameterSetDataBaseObserver if TraceFeature is enabled.
        /// </summary>
        public static void InitializeParameterSetDataBaseObserver() {
            // The null check keeps a single observer however many times this is called; when the
            // feature flag is off the field stays null.
            if (_parameterSetDataBaseObserver == null && Features.Current.GetFeatureState("DesignXplorer.ParameterSetDataBaseObserver").IsEnabled)
            {
                _parameterSetDataBaseObserver = new ParameterSetDataBaseObserver();
            }
        }
        /// <summary>
        /// Clean object when there is no DX model in sessionmanager
        /// </summary>
        public static void DeleteParameterSetDataBaseObserver() {
            // Keeps the observer alive while any DX context remains; it is only removed when the
            // session manager is null or empty.
            if (_smgr != null && _smgr.Count > 0) {
                return;
            }
            // Disposes before dropping the reference; when the field is already null this step is
            // skipped and the assignment below is harmless.
            if (_parameterSetDataBaseObserver != null) {
                _parameterSetDataBaseObserver.Dispose();
            }
            _parameterSetDataBaseObserver = null;
        }

        private static void RegisterFileTypes(AddinLoadContext context) {
            // Each call registers a named file type with its display text, optional icon and
            // extension; the snapshot and ROM builder extensions come from RomBuilderUtilities
            // instead of fixed strings.
            context.FileTypeRepository.RegisterFileTypeTemplate("DesignXplorerFileType", null,
            Message.Format("DesignXplorer Database File"), "DesignXplorer.png", null, "dxdb");
            context.FileTypeRepository.RegisterFileTypeTemplate("ParametersFileType", null,
            Message.Format("Parameters Database File"), null, null, "params");
            context.FileTypeRepository.RegisterFileTypeTemplate("DesignXplorerROMFileType", null,
            Message.Format("DesignXplorer Reduced Order Model Database File"), "DesignXplorer.png", null, "dxrs");
            context.FileTypeRepository.RegisterFileTypeTemplate("DesignXplorerSnapshotFileType", null,
            Message.Format("DesignXplorer Design Point Snapshot File"), null, null, RomBuilderUtilities.GetSnapshotFileExt());
            context.FileTypeRepository.RegisterFileTypeTemplate("DesignXplorerRBFileType", null,
            Message.Format("DesignXplorer ROM Builder File"), null, null, RomBuilderUtilities.GetRomFileExtension());
        }

        private static DataReference _paramsFileRef = null;
        /// <summary>
        /// Caches the file type reference after the first successful query; if the query returns
        /// null nothing is cached and the next call queries again.
        /// </summary>
        private static DataReference GetParamsFileRef(IQueryContext context) {
            // these file references don't change after they're first made
            if (_paramsFileRef != null) return _paramsFileRef;
            _paramsFileRef = GetFileTypeQuery.InvokeAndWait(context, "ParametersFileType");
            return _paramsFileRef;
        }

        private static DataReference _dxdbFileRef = null;
        /// <summary>
        /// Same caching rule as GetParamsFileRef, for the type Save uses when it registers
        /// parameters.dxdb.
        /// </summary>
        private static DataReference GetDxdbFileRef(IQueryContext context) {
            // these file references don't change after they're first made
            if (_dxdbFileRef != null) return _dxdbFileRef;
            _dxdbFileRef = GetFileTypeQuery.InvokeAndWait(context, "DesignXplorerFileType");
            return _dxdbFileRef;
        }

        private static DataReference _dxrsFileRef = null;
        /// <summary>
        /// Same caching rule, for the reduced order model file type; internal so other classes of
        /// the add-in can use it.
        /// </summary>
        internal static DataReference GetDxrsFileRef(IQueryContext context) {
            // these file references don't change after they're first made
            if (_dxrsFileRef != null) return _dxrsFileRef;
            _dxrsFileRef = GetFileTypeQuery.InvokeAndWait(context, "DesignXplorerROMFileType");
            return _dxrsFileRef;
        }

        
        // This object is the sync point for creating and deleting unmanaged parameters.
        public static readonly object Locker = new object();

        /// <summary>
        /// Takes Locker with the Monitor.Enter overload that reports acquisition and releases it
        /// only when lockTaken is true, so an exception raised during Enter never causes an
        /// unmatched Exit.
        /// </summary>
        public static DataReference GetProjectParameterFromIParameterItf(IQueryContext context, IParameterItf param) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(Locker, ref lockTaken);
                return GetProjectParameterFromIParameterItfNoLock(context, param);
            }
            finally {
                if (lockTaken) System.Threading.Monitor.Exit(Locker);
            }
        }
        /// <summary>
        /// Maps an unmanaged parameter to its project parameter through the ID stored in its
        /// "ManagedParameter" attribute group; the caller must already hold Locker, as the locking
        /// overload above does.
        /// </summary>
        public static DataReference GetProjectParameterFromIParameterItfNoLock(IQueryContext context, IParameterItf param) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetProjectParameterFromIParameterItfNoLock")) {
                DataReference dataRef = null;
                // A null parameter and an empty or missing ID attribute both give null instead of
                // an exception.
                if (param == null) return null;
                string idStr = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetStringAttributeByName(param, "ManagedParameter", "ID");
                if (String.IsNullOrEmpty(idStr)) return null;
                // The stored string is parsed as a persistent ID and looked up in the project; the
                // Boolean result of TryGetPersistedDataReference is ignored, so a lookup failure
                // returns whatever reference it outputs.
                PersistentDataId id = new PersistentDataId(idStr);
                DataReference paramRef;
                context.Project.TryGetPersistedDataReference(id, out paramRef);
                dataRef = paramRef;
				return dataRef;
            }
        }
        /// <summary>
        /// Reads the "immutableID" attribute, which both context builders below pass to every
        /// parameter data object they create.
        /// </summary>
        public static string GetParamImmutableIdFromIParameterItf(IParameterItf param) {
            return Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetStringAttributeByName(param, "immutableID", "immutableID");
        }

        /// <summary>
        /// Reads the project display text that was stored as an attribute on the unmanaged
        /// parameter.
        /// </summary>
        public static string GetParamProjectDisplayTextFromIParameterItf(IParameterItf param) {
            return Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetStringAttributeByName(param, "ProjectDisplayText", "ProjectDisplayText");
        }

        /// <summary>
        /// Create a new DX context from the managed parameter set, with its parameter objects and parametric context,
        /// in the first container of a system.
        /// </summary>
        internal static ParametricContextDataObject AddCommonObjectsToSystemFirstContainer(IFullContext context, DataObjectContainer containerObj, bool lockContainer, bool allowUncertainty, out string dxcontextName) {
            // Builds a DX context for a system: the synchronizer refreshes the managed set, a
            // duplicate of it is reordered and given default input ranges, the context is
            // registered in the session manager under a new GUID, and one data object is made per
            // parameter plus the parametric context object that is returned.
            using (new HierarchicalProfileEntry(context.ProfileId, "AddCommonObjectsToSystemFirstContainer")) {
                // Connect and Refresh run before Locker is taken, so the managed parameter set
                // read inside the lock reflects the current project parameters.
                UnmanagedParameterSynchronizer.Instance.Connect();
                UnmanagedParameterSynchronizer.Instance.Refresh(context);
                lock (Locker) {
                    IParameterSetItf managedParameterSet = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.ManagedParameterSet;
                    // The new context works on the set returned by Duplicate, and the reordering
                    // and default ranges below are applied to that set, not to the managed set.
                    IParameterSetItf parameterSet = managedParameterSet.Duplicate();
                    parameterSet.Reorder();
                    ParameterSetHelper.SetDefaultRangeToInputParametersNoLock(parameterSet);
                    // Under using, a null resource is allowed and nothing is disposed, so when
                    // lockContainer is false no container lock is taken here; Locker is always
                    // held outside the container lock.
                    using (lockContainer ? ((IWriteLockContainer)context).ContainerWriteLock(containerObj.ContainerReference) : null) {
                        // The GUID string is both the session manager key of the context and the
                        // name handed to each parameter data object, and it is returned to the
                        // caller through the out parameter.
                        dxcontextName = Guid.NewGuid().ToString();
                        // SessionManager creates and initializes the manager first when none
                        // exists yet.
                        IDXContext dxContext = SessionManager.Add(dxcontextName);
                        dxContext.Preferences = PreferencesHelper.Instance.GetDXPreferences();
                        dxContext.ParameterSet = parameterSet;
                        TimeStampProviderHelper timeStampProvider = new TimeStampProviderHelper();
                        dxContext.TimeStampProviderHelper = timeStampProvider;
                        int count = parameterSet.Count;
                        // The IsInput check splits the set in its reordered order; each object is
                        // given the container, and the constructed objects are not stored in local
                        // variables here.
                        for (int i = 0; i < count; i++) {
                            IParameterItf param = parameterSet[i];
                            if (Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.IsInput(param)) {
                                new InputParameterDataObject(param, GetParamImmutableIdFromIParameterItf(param), parameterSet.ID, dxcontextName, containerObj, allowUncertainty);
                            } else {
                                new OutputParameterDataObject(param, GetParamImmutableIdFromIParameterItf(param), parameterSet.ID, dxcontextName, containerObj);
                            }
                        }
                        // The parametric context object wraps the new DX context under the fixed
                        // name "ParametricContext", the same type name GetSourceEntity searches
                        // for.
                        return new ParametricContextDataObject(dxContext, "ParametricContext", containerObj, false);
                    }
                }
            }
        }

        /// <summary>
        /// Create a new DX context in a new container from the parameter set of the source container,
        /// with its parameter objects, parametric context and design point report setting.
        /// </summary>
        internal static ParametricContextDataObject DuplicateCommonObjectsFromContainer(IFullContext context, DataObjectContainer newContainerObj, DataContainerReference fromContainer, bool lockContainer, bool allowUncertainty, out string dxcontextName) {
            // Clones an existing DX context into a new container: reads the source parameter set
            // and its change record under a read lock, registers a new GUID-named context with a
            // duplicated set, recreates parameter objects, and adds a design point report setting
            // that takes its image from the source model when one is found.
            using (new HierarchicalProfileEntry(context.ProfileId, "DuplicateCommonObjectsFromContainer")) {
                lock (Locker) {
                    // GetSourceEntity may walk upstream containers when the given container holds
                    // no parametric context itself.
                    DataReference sourceContext = GetSourceEntity(context, fromContainer, "ParametricContext");
                    IParameterSetItf sourceParameterSet;
                    Dictionary<string, enumParameterSetChangeTypes> parameterSetChanged;
                    // The source container's read lock is released before the new container's
                    // write lock below is taken, so the two container locks are never held
                    // together here.
                    using (((IReadLockContainer)context).ContainerReadLock(sourceContext.Container)) {
                        sourceParameterSet = context.Project.GetProperty(sourceContext, "ParameterSet") as IParameterSetItf;
                        parameterSetChanged = (Dictionary<string, enumParameterSetChangeTypes>)context.Project.GetProperty(sourceContext, "ParameterSetChanged");
                    }
                    // The new context uses the set returned by Duplicate, not the source context's
                    // own set.
                    IParameterSetItf parameterSet = sourceParameterSet.Duplicate();
                    using (lockContainer ? ((IWriteLockContainer)context).ContainerWriteLock(newContainerObj.ContainerReference) : null) {
                        dxcontextName = Guid.NewGuid().ToString();
                        IDXContext dxContext = SessionManager.Add(dxcontextName);
                        dxContext.Preferences = PreferencesHelper.Instance.GetDXPreferences();
                        dxContext.ParameterSet = parameterSet;
                        TimeStampProviderHelper timeStampProvider = new TimeStampProviderHelper();
                        dxContext.TimeStampProviderHelper = timeStampProvider;
                        int count = parameterSet.Count;
                        for (int i = 0; i < count; i++) {
                            IParameterItf param = parameterSet[i];
                            if (Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.IsInput(param)) {
                                new InputParameterDataObject(param, GetParamImmutableIdFromIParameterItf(param), parameterSet.ID, dxcontextName, newContainerObj, allowUncertainty);
                            } else {
                                new OutputParameterDataObject(param, GetParamImmutableIdFromIParameterItf(param), parameterSet.ID, dxcontextName, newContainerObj);
                            }
                        }
                        // The change record read from the source context is assigned to the new
                        // parametric context, so the clone starts with the same pending parameter
                        // set changes.
                        ParametricContextDataObject parametricContext = new ParametricContextDataObject(dxContext, "ParametricContext", newContainerObj, false);
                        parametricContext.ParameterSetChanged = parameterSetChanged;
                        // A report setting entity is created in the new container in every case;
                        // only its image depends on the source model below.
                        DesignPointReportSettingEntity reportSetting = new DesignPointReportSettingEntity("DesignPointReportSetting", newContainerObj);
                        // Copying the image is best effort: any failure in finding the source
                        // model or its setting is traced, and the new context is still returned
                        // without the source image.
                        try {
                            DataReference sourceModel = GetMetaModelFromContainer(context, fromContainer);
                            if (sourceModel != null) {
                                DataReference sourceSettingRef = GetDesignPointReportSettingQuery.InvokeAndWait(context, sourceModel);
                                DesignPointReportSettingEntity sourceSetting = context.Project.Bind<DesignPointReportSettingEntity>(sourceSettingRef);
                                reportSetting.DesignPointReportImage = sourceSetting.DesignPointReportImage;
                            }
                        }
                        catch (Exception ex) {
                            TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                        }
                        // The report image paths of the new setting are replaced with all design
                        // point report image paths returned by the command, whether or not the
                        // source image was copied.
                        var imagePaths = GetAllDesignPointReportImagePathsCommand.InvokeAndWait(context);
                        reportSetting.ReplaceReportImagePaths(imagePaths);
                        return parametricContext;
                    }
                }
            }
        }

        /// <summary>
        /// Create DX container for entities
        /// </summary>
        /// <param name="type">Container Type, can be SixSigma, ResponseSurface ...</param>
        internal static DataObjectContainer CreateDXDataContainer(string type) {
            // Every DX container is created in the "Parameters" namespace with the given type
            // string as its type.
            DataObjectContainerConfiguration config = new DataObjectContainerConfiguration();
            config.TypeString = type;
            config.Namespace = "Parameters";
            // Evaluate containers get the EvaluationContainer class, reduced order model
            // containers a plain container, and every other type a ModelContainer.
            if (type == "Melmedex.DesignXplorer.Commands.Addin:Evaluate") {
                return new EvaluationContainer(config);
            } else if (type == "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel") {
                return new DataObjectContainer(config);
            } else {
                ModelContainer sc = new ModelContainer(config);
                // Adds the type spec for DesignPointReportSettingEntity so model containers can
                // hold the report setting entity that DuplicateCommonObjectsFromContainer creates.
                sc.AddTypeSpec(TypeSpecRepository.GetTypeSpecForType(typeof(DesignPointReportSettingEntity)));
                return sc;
            }
        }

        /// <summary>
        /// Create a new DX Metamodel and add it to the specific DX context
        /// </summary>
        /// <param name="nature">DX model nature : Doe, RS, SS ...</param>
        /// <param name="contextname">DX context name.</param>
        internal static IDXMetaModel CreateNewMetaModel(enumMetaModelNature nature, string contextname) {
            // Fails in two distinct ways: an unknown context name and a metamodel manager that
            // returns null for the requested nature each throw their own message.
            IDXContext context = GetDxContext(contextname);
            if (context != null) {
                IDXMetaModel nmodel = context.MetaModelManager.Add(nature, context);
                if (nmodel != null) {
                    return nmodel;
                } else {
                    throw new Exception("Can't add a metamodel of nature " + nature.ToString() + ".");
                }
            } else {
                throw new Exception("ContextName " + contextname + " doesn't exist.");
            }
        }

        internal static IDXContext GetDxContext(string contextname) {
            // Makes sure the manager exists before the lookup; an unknown name gives whatever Item
            // returns for it.
            CreateSessionManager(true);
            return _smgr.Item(contextname);
        }

        /// <summary>
        /// Get the metamodel reference that is in the same container as the given one.
        /// </summary>
        public static DataReference GetMetaModelFromContainer(IQueryContext context, DataContainerReference container) {
            // Resolves the model entity of a DX container: null for a null or non-DX container,
            // otherwise the no-lock lookup runs under a read lock of that container.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetMetaModelFromContainer")) {
                if (container == null) return null;
                string containerType = context.Project.GetContainerType(container);
                // The prefix check happens before any lock, so containers of other add-ins are
                // rejected without being locked; for example type "...Addin:DOE" passes and is
                // then mapped by the no-lock overload.
                if (!containerType.StartsWith("Melmedex.DesignXplorer.Commands.Addin")) return null;
                using (((IReadLockContainer)context).ContainerReadLock(container)) {
                    return GetMetaModelFromContainerNoLock(context, container);
                }
            }
        }

        /// <summary>
        /// Returns null when the reference does not bind to a ModelDataObject or the model has no
        /// parent.
        /// </summary>
        public static DataReference GetMetaModelParent(IQueryContext context, DataReference model) {
            ModelDataObject modelObject = context.Project.TryBind<ModelDataObject>(model);
            if (modelObject != null && modelObject.Parent != null) {
                return modelObject.Parent.GetDataReference();
            }
            return null;
        }

        /// <summary>
        /// Get the metamodel reference that is in the same container as the given one.
        /// </summary>
        public static DataReference GetMetaModelFromContainerNoLock(IQueryContext context, DataContainerReference container) {
            // Maps the container type to the model entity type name and returns the first entity
            // of that type; Evaluate containers instead return the model stored on the container
            // object, and unknown types return null.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetMetaModelFromContainerNoLock")) {
                if (container == null) return null;
                string modelEntityType = string.Empty;
                string containerType = context.Project.GetContainerType(container);
                switch (containerType) {
                    case "Melmedex.DesignXplorer.Commands.Addin:DOE":             modelEntityType = "DOEModel"; break;
                    case "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface": modelEntityType = "ResponseSurfaceModel";   break;
                    case "Melmedex.DesignXplorer.Commands.Addin:Optimization":    modelEntityType = "OptimizationModel";  break;
                    case "Melmedex.DesignXplorer.Commands.Addin:Correlation":     modelEntityType = "CorrelationModel";     break;
                    case "Melmedex.DesignXplorer.Commands.Addin:SixSigma":        modelEntityType = "SixSigmaModel";        break;
                    case "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel": modelEntityType = "ROModel"; break;
                    case "Melmedex.DesignXplorer.Commands.Addin:Evaluate":
                        // When the container object is not an EvaluationContainer, the break
                        // leaves the model type empty and the method returns null below.
                        EvaluationContainer lContainer = context.Project.GetContainerObject(container, "DesignXplorer_MagicKey") as EvaluationContainer;
                        if (lContainer != null) return lContainer.Model;
                        break;
                    case "Melmedex.DesignXplorer.Commands.Addin:RomBuilder" : modelEntityType = "RomBuilder"; break;
                }
                if (String.IsNullOrEmpty(modelEntityType)) return null;
                // With several entities of the type, only the first reference is returned; none
                // gives null.
                return context.Project.GetDataReferencesByType(container, modelEntityType).FirstOrDefault();
            }
        }

        /// <summary>
        /// Get a source entity of a container. If there is no entity of this type in the container, look for a source container. 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static DataReference GetSourceEntity(IQueryContext context, DataContainerReference container, string entityType) {
            // Looks first in the container itself; if it has none, it takes the first source
            // container listed for that entity type, and if no such source exists it recurses
            // depth first into every other source container, returning the first match.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetSourceEntity")) {
                ReadOnlyCollection<DataReference> res;
                // The recursive read lock covers only this local lookup; it is released before the
                // source query and the recursion below.
                using (((IReadLockContainer)context).ContainerReadLockRecursive(container))
                    res = context.Project.GetDataReferencesByType(container, entityType);
                if (res.Count == 0) { // no entity of this type in the container, look for a source container
                    // The query result maps an entity type name to the list of upstream containers
                    // that provide it.
                    var dict = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, container);
                    List<DataContainerReference> containers;
                    dict.TryGetValue(entityType, out containers);

                    if (containers == null || containers.Count == 0) {
                        // No source container of special type, look for any other types of source container, which may contain entity with base name (type)
                        foreach (List<DataContainerReference> lContainers in dict.Values) {
                            foreach (DataContainerReference lContainer in lContainers) {
                                DataReference entity = GetSourceEntity(context, lContainer, entityType);
                                if (entity != null) return entity;
                            }
                        }
                        TraceWriter.WriteLine("Source container for " + entityType + " not found.");
                        return null;
                    }
                    // Only the first source container is used; extra ones are traced and ignored.
                    if (containers.Count > 1) {
                        TraceWriter.WriteLine("More than one source container for " + entityType + " exists.");
                    }

                    DataReference entityRef;
                    using (((IReadLockContainer)context).ContainerReadLock(containers[0])) {
                        // FirstOrDefault gives null when that source container holds no entity of
                        // the type.
                        entityRef = context.Project.GetDataReferencesByType(containers[0], entityType).FirstOrDefault();
                    }
                    return entityRef;
                }
                else
                    return res.First();
            }
        }

        /// <summary>
        /// Get all the source entities of a container. 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static IEnumerable<DataReference> GetSourceEntities(IQueryContext context, DataContainerReference container, string entityType) {
            // An iterator, so nothing runs until the caller enumerates; because each yield sits
            // inside a using, the read lock on that source container stays held while the caller
            // handles that item and is released on the next step.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetSourceEntities")) {
                var dict = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, container);
                List<DataContainerReference> containers;
                dict.TryGetValue(entityType, out containers);

                if (containers != null && containers.Count > 0) {
                    foreach (DataContainerReference containerRef in containers) {
                        using (((IReadLockContainer)context).ContainerReadLock(containerRef)) {
                            // First throws InvalidOperationException if a listed source container
                            // holds no entity of the type, so each listed source is expected to
                            // hold at least one.
                            yield return context.Project.GetDataReferencesByType(containerRef, entityType).First();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get source container for a container, of a given entity type. 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static DataContainerReference GetContainerOfSourceEntity(IQueryContext context, DataContainerReference container, string entityType) {
            // Unlike GetSourceEntity, this looks only at sources listed under the exact entity
            // type and does not recurse; the first listed container wins.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetContainerOfSourceEntity")) {
                var dict = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, container);
                List<DataContainerReference> containers;
                dict.TryGetValue(entityType, out containers);

                if (containers == null || containers.Count == 0) {
                    TraceWriter.WriteLine("Source container for " + entityType + " not found.");
                    return null;
                }
                if (containers.Count > 1) {
                    TraceWriter.WriteLine("More than one source container for " + entityType + " exists.");
                }

                return containers[0];
            }
        }

        /// <summary>
        /// Retrive input data references of a given container.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public static List<DataReference> GetInputsFromContainerNoLock(IQueryContext context, DataContainerReference container) {
            // The caller must hold the container lock; any failure, including a null from the cast
            // when the container object is not a ModelContainer, is traced and turned into an
            // empty list.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetInputsFromContainerNoLock")) {
                try {
                    ModelContainer sc = context.Project.GetContainerObject(container, "DesignXplorer_MagicKey") as ModelContainer;
                    return sc.InputsFromContainerNoLock(context);
                }
                catch (Exception ex) {
                    TraceWriter.WriteLine("GetInputsFromContainerNoLock: {0}", ex.ToString());
                }
                return new List<DataReference>();
            }
        }
        
        /// <summary>
        /// Retrive output data references of a given container.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public static List<DataReference> GetOutputsFromContainerNoLock(IQueryContext context, DataContainerReference container) {
            // Same contract as the inputs version: caller holds the lock, and any failure gives an
            // empty list instead of an exception.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetOutputsFromContainerNoLock")) {
                try {
                    ModelContainer sc = context.Project.GetContainerObject(container, "DesignXplorer_MagicKey") as ModelContainer;
                    return sc.OutputsFromContainerNoLock(context);
                }
                catch (Exception ex) {
                    TraceWriter.WriteLine("GetOutputsFromContainerNoLock: {0}", ex.ToString());
                }
                return new List<DataReference>();
            }
        }

        /// <summary>
        /// Fills names in container order. Both arrays are sized to the full parameter count, so
        /// when some inputs are disabled the trailing input slots stay null; for example three
        /// inputs with the second disabled give [first, third, null].
        /// </summary>
        public static void GetEnabledParameterNamesFromContainerNoLock(IQueryContext context, DataContainerReference container, out string[] inputNames, out string[] outputNames) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetEnabledParameterCaptionFromContainerNoLock")) {
                // The lookups take no lock themselves, so the caller must hold the container's
                // read lock.
                List<DataReference> refs = GetInputsFromContainerNoLock(context, container);
                inputNames = new string[refs.Count];
                int i = 0;
                foreach (DataReference dr in refs) {
                    if ((bool)context.Project.GetProperty(dr, "Enabled")) {
                        string caption = (string)context.Project.GetProperty(dr, "DisplayText");
                        inputNames[i] = caption;
                        i++;
                    }
                }
                refs = GetOutputsFromContainerNoLock(context, container);
                outputNames = new string[refs.Count];
                i = 0;
                foreach (DataReference dr in refs) {
                    string caption = (string)context.Project.GetProperty(dr, "DisplayText");
                    outputNames[i] = caption;
                    i++;
                }
            }
        }

        /// <summary>
        /// Returns the container's parameter references of one kind in the order of the metamodel's
        /// parameter set; any type other than "InputParameter" or "OutputParameter" gives null.
        /// </summary>
        public static List<DataReference> ParametersFromContainerNoLock(IQueryContext context, DataReference model, string parametersType) {
            using (new HierarchicalProfileEntry(context.ProfileId, "ParametersFromContainerNoLock")) {
                if (parametersType != "InputParameter" && parametersType != "OutputParameter") return null;
                var lDataRefs = new List<DataReference>();

                // Candidates of the container, by parameter ID
                var currentSet = new Dictionary<string, DataReference>();
                    // Keys the container's parameters by their "ID" property; two parameters with
                    // the same ID would make Add throw ArgumentException.
                    foreach (var paramRef in context.Project.GetDataReferencesByType(model.Container, parametersType))
                        currentSet.Add((string)context.Project.GetProperty(paramRef, "ID"), paramRef);

                    IDXMetaModel metamodel;
                    lock (Locker) {
                        // Binding and walking the unmanaged parameter set happen under Locker,
                        // which guards all unmanaged parameter access.
                        metamodel = context.Project.Bind<IDXMetaModel>(model);
                        IDXParameterSetHelper paramSetHelper = new DXParameterSetHelper {
                            ParameterSet = metamodel.ParameterSet
                        };

                        IParameterItf lParamItf;
                        if (parametersType == "InputParameter") {
                            // The helper is walked with First for the requested kind and Next
                            // until it returns null.
                            lParamItf = paramSetHelper.First((int)enumParametersTypes.eInParameter);
                        }
                        else {
                            lParamItf = paramSetHelper.First((int)enumParametersTypes.eOutParameter);
                        }
                        while (lParamItf != null) {
                            DataReference lParamDataRef;
                            // Only parameters present both in the set and in the container are
                            // kept; for example container IDs {P1, P2, P3} with set order P3, P1
                            // give [P3, P1], and P2 is dropped.
                            if(currentSet.TryGetValue(lParamItf.ID, out lParamDataRef)) {
                                lDataRefs.Add(lParamDataRef);
                            }
                            lParamItf = paramSetHelper.Next();
                        }
                    } // lock (Locker) ends
                    return lDataRefs;
            }

        }

        /// <summary>
        /// Converts a value given in the parameter's display unit into its stored data unit;
        /// string-valued discrete inputs are rejected because no number exists to convert.
        /// </summary>
        public static double ConvertUserValueToDataValue(IQueryContext context, DataReference parameter, object userValue) {
            using (new HierarchicalProfileEntry(context.ProfileId, "ConvertUserValueToDataValue")) {

                DXParameterDataObject dxParameter = context.Project.TryBind<DXParameterDataObject>(parameter);

                if (dxParameter is InputParameterDataObject) {
                    InputParameterDataObject inputParameter = dxParameter as InputParameterDataObject;
                    if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete && inputParameter.DiscreteType == InputParameterDataObject.enumDiscreteType.eString)
                        throw new InvalidOperationException("ConvertUserValueToDataValue cannot process string discrete values!");
                }

                // Units is the display unit and DataUnits the stored unit; an empty stored unit
                // means the value passes through unchanged.
                string userUnit = dxParameter.Units ;
                string backUnit = dxParameter.DataUnits;
                string quanName = dxParameter.QuantityName;

                // A Quantity argument carries its own unit, so it is converted straight to the
                // data unit using the parameter's quantity name.
                Quantity quan = userValue as Quantity;
                double result;
                if (quan != null) {
                    if (String.IsNullOrEmpty(backUnit))
                        result = (double)quan.Value;
                    else
                        result = (double)quan.ConvertUnit(backUnit, quanName).Value;
                }
                else {
                    string userValueConverted;
                    if (userValue is double)
                    {
                        // The "R" format with the invariant culture keeps all digits and a "."
                        // separator, so Quantity.TryParse sees exactly the same number whatever
                        // the user's culture.
                        userValueConverted = ((double)userValue).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        userValueConverted = System.Convert.ToString(userValue, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    // A parsed text that carries its own unit is converted from that unit; a bare
                    // number is taken as being in the display unit.
                    if (Quantity.TryParse(userValueConverted, out quan) && quan != null) {
                        if (!String.IsNullOrEmpty(quan.Unit)) {
                            if (String.IsNullOrEmpty(backUnit))
                                result = (double)quan.Value;
                            else
                                result = (double)quan.ConvertUnit(backUnit, quanName).Value;
                        }
                        else if (!String.IsNullOrEmpty(userUnit) && !String.IsNullOrEmpty(backUnit)) {
                            // For example with display unit "mm" and data unit "m", a bare 2.5 is
                            // converted from mm to m and gives 0.0025; the original argument, not
                            // the parsed Quantity, is converted here.
                            result = (double)UnitsManager.ConvertUnit(System.Convert.ToDouble(userValue, System.Globalization.CultureInfo.InvariantCulture), userUnit, backUnit,quanName);
                        }
                        else
                            result = System.Convert.ToDouble(userValue, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                        result = System.Convert.ToDouble(userValue, System.Globalization.CultureInfo.InvariantCulture);
                }
                return result;
            }
        }

        /// <summary>
        /// Mirror of ConvertUserValueToDataValue: converts a stored value into the display unit,
        /// with the same rejection of string discrete inputs.
        /// </summary>
        public static double ConvertDataValueToUserValue(IQueryContext context, DataReference parameter, object dataValue) {
            using (new HierarchicalProfileEntry(context.ProfileId, "ConvertDataValueToUserValue")) {

                DXParameterDataObject dxParameter = context.Project.TryBind<DXParameterDataObject>(parameter);

                if (dxParameter is InputParameterDataObject) {
                    InputParameterDataObject inputParameter = dxParameter as InputParameterDataObject;
                    if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete && inputParameter.DiscreteType == InputParameterDataObject.enumDiscreteType.eString)
                        throw new InvalidOperationException("ConvertDataValueToUserValue cannot process string discrete values!");
                }

                string userUnit = dxParameter.Units;
                string backUnit = dxParameter.DataUnits;
                string quanName = dxParameter.QuantityName;

                // A Quantity argument is converted to the display unit when one is set and
                // otherwise passed through.
                Quantity quan = dataValue as Quantity;
                double result;
                if (quan != null) {
                    if (String.IsNullOrEmpty(userUnit))
                        result = (double)quan.Value;
                    else
                        result = (double)quan.ConvertUnit(userUnit, quanName).Value;
                }
                else {
                    string userValueConverted;
                    // Same round-trip formatting as the forward conversion, so the parse below is
                    // culture independent.
                    if (dataValue is double)
                    {
                        userValueConverted = ((double)dataValue).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        userValueConverted = System.Convert.ToString(dataValue, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    if (Quantity.TryParse(userValueConverted, out quan) && quan != null) {
                        if (!String.IsNullOrEmpty(quan.Unit)) {
                            if (String.IsNullOrEmpty(userUnit))
                                result = (double)quan.Value;
                            else
                                result = (double)quan.ConvertUnit(userUnit, quanName).Value;
                        }
                        else if (!String.IsNullOrEmpty(userUnit) && !String.IsNullOrEmpty(backUnit)) {
                            // For example with data unit "m" and display unit "mm", a bare 0.0025
                            // gives 2.5; the units are swapped relative to the forward conversion.
                            result = (double)UnitsManager.ConvertUnit(System.Convert.ToDouble(dataValue, System.Globalization.CultureInfo.InvariantCulture), backUnit, userUnit, quanName);
                        }
                        else
                            result = System.Convert.ToDouble(dataValue, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                        result = System.Convert.ToDouble(dataValue, System.Globalization.CultureInfo.InvariantCulture);
                }
                return result;
            }
        }

        /// <summary>
        /// Format a double regarding the current number format for decimal separator,
        /// with the number of significant digits of the DX preferences. This function is used
        /// for DOE points and slider.
        /// </summary>
        /// <param name="value">information to display</param>
        /// <returns></returns>
        public static string GetDisplayString(Double value) {
            // Formats with the "G" specifier using the preferred number of significant digits,
            // then swaps the invariant "." for the cached culture separator; for example 4 digits
            // and a "," separator turn 3.14159 into "3,142".
            if (String.IsNullOrEmpty(_decimalSeparator))
                _decimalSeparator = CultureUtilities.GetDecimalSeparator(false);
            // The preference value is cast directly to int, so it must be stored as an int.
            int nb = (int)PreferencesHelper.Instance.GetDXPreference("NumberOfSignificantDigits");
            string lValueStr = value.ToString(string.Format("G{0}", nb), System.Globalization.CultureInfo.InvariantCulture);
            return lValueStr.Replace(".", _decimalSeparator);
        }
        public static string GetDisplayString(Quantity quantity) {
            if (String.IsNullOrEmpty(_decimalSeparator))
                _decimalSeparator = CultureUtilities.GetDecimalSeparator(false);
            int nb = (int)PreferencesHelper.Instance.GetDXPreference("NumberOfSignificantDigits");
            // Same formatting as the double overload; a non-empty unit is appended in square
            // brackets, for example "3,142 [mm]".
            double value = (double)quantity.Value;
            string unit = (string)quantity.Unit;

            string lDispValStr = null;
            if (String.IsNullOrEmpty(unit)) {
                lDispValStr = value.ToString(string.Format("G{0}", nb), System.Globalization.CultureInfo.InvariantCulture);
            } else {
                lDispValStr = value.ToString(string.Format("G{0}", nb), System.Globalization.CultureInfo.InvariantCulture) + " [" + unit + "]";
            }
            return lDispValStr.Replace(".", _decimalSeparator);
        }
        
        /// <summary>
        /// Encapsulate ManagedParameterObject.GetInterfaceObject.
        /// Returns null if object is invalid or not a DX object.
        /// </summary>
        internal static TInterface GetObject<TInterface>(string sObjectID) where TInterface : class {
            // A new object manager is created per call; a COMException is traced and gives null,
            // and an object of another type also gives null through the as cast.
            IObjectMgr objmanager = new ObjectMgr();
            try {
                object retVal = objmanager.GetObject(sObjectID);
                return retVal as TInterface;
            } catch (COMException) {
                Type interfacetype = typeof(TInterface);
                TraceWriter.WriteLine("Can't get object {0} of interface {1}", sObjectID, interfacetype.ToString());
                return null;
            }
        }

        internal static IListCpp GetObjectsByType(string sID) {
            // Forces a full garbage collection before asking the object manager for all objects of
            // the type; a COMException is traced and gives null.
            ForceGarbageCollection();
            IObjectMgr objmanager = new ObjectMgr();
            try {
                return objmanager.GetObjectsByType(sID);
            } catch (COMException) {
                TraceWriter.WriteLine("Can't get objects {0}", sID);
                return null;
            }
        }

        /// <summary>
        /// Get the user readable labels and values of the given properties of an entity.
        /// Option values are replaced by their labels, boolean values by Yes/No.
        /// </summary>
        public static IEnumerable<Pair<string, string>> GetUserReadablePropertiesNamesAndValues(IQueryContext context, DataReference entity, List<Pair<string, string>> props, bool withEnumLabel) {
            // An iterator yielding a label and a readable value per requested property; properties
            // missing from the type spec are skipped, and null or empty input yields nothing.
            if (props == null || props.Count == 0)
                yield break;
            DataSpec typeSpec = entity.GetTypeSpec(context);
            foreach (Pair<string, string> prop in props) {
                if (!typeSpec.HasMember(prop.First))
                    continue;
                DataSpec memberSpec = typeSpec.GetMember(prop.First);
                IOptionSpecProperties optionSpec = memberSpec as IOptionSpecProperties;
                if (optionSpec != null) {
                    // Option specs whose option and label arrays are missing or of different
                    // lengths are skipped without output.
                    if (optionSpec.Options == null || optionSpec.OptionLabels == null || optionSpec.Options.Length != optionSpec.OptionLabels.Length)
                        continue;
                    for (int i = 0; i < optionSpec.Options.Length; i++) {
                        // A stored value matches an option either as is or with an "e" prefix; for
                        // example options ["Linear", "Quadratic"] and value "eQuadratic" yield the
                        // second label. A value matching no option yields nothing, and the label
                        // is empty when withEnumLabel is false.
                        if (prop.Second == optionSpec.Options[i] || prop.Second == "e" + optionSpec.Options[i]) {
                            string label = withEnumLabel ? memberSpec.Label : string.Empty;
                            yield return new Pair<string, string>(label, optionSpec.OptionLabels[i]);
                            break;
                        }
                    }
                    continue;
                }
                BooleanSpec booleanSpec = memberSpec as BooleanSpec;
                if (booleanSpec != null) {
                    // Only the exact string "True" reads as Yes; any other value, including an
                    // empty one, reads as No.
                    string booleanValue = prop.Second == "True" ? Message.Format("Yes") : Message.Format("No");
                    yield return new Pair<string, string>(memberSpec.Label, booleanValue);
                    continue;
                }
                yield return new Pair<string, string>(memberSpec.Label, prop.Second);
            }
        }

        /// <summary>
        /// Create the variables (name, update order, enabled inputs, outputs and report image) of a parametric table.
        /// </summary>
        internal static void CreateParametricVariablesForParametricTable(IFullContext context, DataReference model, DataReference table, IDXTabularData provider, bool usabilityAreLevelBased, bool hasReportImage) {
            // Rebuilds the variables of a parametric table from the model container's current
            // parameters, in this order: name header, optional update order, enabled inputs, all
            // outputs, optional report image.
            using (new HierarchicalProfileEntry(context.ProfileId, "CreateParametricVariablesForParametricTable")) {
                List<DataReference> inputs, outputs;
                // Inputs and outputs are read under one read lock of the model container so both
                // lists come from the same state.
                using (((IReadLockContainer)context).ContainerReadLock(model.Container)) {
                    inputs = GetInputsFromContainerNoLock(context, model.Container);
                    outputs = GetOutputsFromContainerNoLock(context, model.Container);
                }
                ParametricTableDataObject tableObject = context.Project.TryBind<ParametricTableDataObject>(table);
                int variableCount = provider.GetVariableCount(tableObject);
                // With no inputs or no outputs the table is left empty: existing variables are
                // cleared and nothing is added.
                if (inputs.Count == 0 || outputs.Count == 0) {
                    if (variableCount > 0) {
                        provider.ClearSheetVariables();
                    }
                    return;
                }
                if (variableCount > 0) {
                    provider.ClearSheetVariables();
                }
                ParametricTableHeaderVariable headerVariable = new ParametricTableHeaderVariable(Message.Format("Name"), tableObject);
                provider.AddVariable(tableObject, headerVariable);
                if (tableObject.HasUpdateOrder) {
                    ParametricTableUpdateOrderVariable updateOrderVariable = new ParametricTableUpdateOrderVariable(tableObject);
                    provider.AddVariable(tableObject, updateOrderVariable);
                }
                // Only parameter variables get indexes; for example enabled input P1, disabled
                // input P2 and output P3 give P1 index 0 and P3 index 1.
                int index = 0;
                foreach (DataReference input in inputs) {
                    InputParameterDataObject inputObject = context.Project.TryBind<InputParameterDataObject>(input);
                    if (inputObject.Enabled) {
                        ParametricTableVariable inputVariable = new ParametricTableVariable(context, index++, tableObject, input);
                        // The manufacturable filter display flag is set only on input variables.
                        inputVariable.DisplayWithManufacturableFilter = usabilityAreLevelBased;
                        provider.AddVariable(tableObject, inputVariable);
                    }
                }
                foreach (DataReference output in outputs) {
                    ParametricTableVariable outputVariable = new ParametricTableVariable(context, index++, tableObject, output);
                    provider.AddVariable(tableObject, outputVariable);
                }
                if (hasReportImage) {
                    ParametricTableReportImageVariable reportImageVariable = new ParametricTableReportImageVariable(tableObject);
                    provider.AddVariable(tableObject, reportImageVariable);
                }
            }
        }

        /// <summary>
        /// Determine if the given container failed to load.
        /// </summary>
        public static bool ContainerFailedToLoad(DataContainerReference containerReference) {
            // Null containers and a missing or empty failure list all answer false.
            if (containerReference == null || FailedToLoadContainers == null || FailedToLoadContainers.Count == 0) {
                return false;
            }
            return FailedToLoadContainers.Contains(containerReference);
        }

        /// <summary>
        /// Create some custom data objects (properties) when we need them for a specific Design.
        /// </summary>
        /// <param name="modelObject"></param>
        /// <param name="hostObject"></param>
        /// <param name="methodName"></param>
        /// <param name="extensionObjectFullName"></param>
        /// <param name="newObjectType"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        public static DataObject CreateCustomPropertiesDataObjectNoLock(ModelDataObject modelObject, DataObject hostObject, DataObject hostObject2, string methodName, string extensionObjectFullName, string newObjectType, string location) {
            // Finds or creates the custom properties object for one host: an existing one is
            // matched on type, method, extension name and the host's name used as immutable ID,
            // and is re-pointed and enabled; otherwise a new one is built through the extension
            // object manager.
            string immutableID = hostObject.Name;
            ReadOnlyCollection<CustomPropertiesBaseDataObject> lCustomPropertiesBaseDataObjects = hostObject.Container.GetDataObjectsByType<CustomPropertiesBaseDataObject>();
            DataObject dataObject = lCustomPropertiesBaseDataObjects.FirstOrDefault(customObjectivePropertiesDataObject =>
                customObjectivePropertiesDataObject.GetDataReference().Type == newObjectType
                && customObjectivePropertiesDataObject.MethodType == methodName
                && customObjectivePropertiesDataObject.ExtensionObjectFullName == extensionObjectFullName
                && customObjectivePropertiesDataObject.ImmutableId == immutableID
            );
            if (dataObject == null) {
                // Relies on ExtensionMediator having been set by CreateSessionManager; a null
                // result, or a type not listed in the switch, returns null.
                Pair<int, DataEntitySpec> result = ExtensionMediator.ObjectManager.CreateExtensionObject(extensionObjectFullName, newObjectType, null);
                if (result != null) {
                    switch (newObjectType) {
                        case "CustomObjectiveProperties" :
                            dataObject = new CustomObjectivePropertiesDataObject(
                                result.Second,
                                immutableID,
                                modelObject,
                                hostObject,
                                methodName,
                                result.First
                            );
                            break;
                        case "CustomConstraintProperties" :
                            dataObject = new CustomConstraintPropertiesDataObject(
                                result.Second,
                                immutableID,
                                modelObject,
                                hostObject,
                                methodName,
                                result.First
                            );
                            break;
                        case "CustomParameterProperties":
                            // Only the parameter properties object receives the second host
                            // object; the objective and constraint kinds ignore it.
                            dataObject = new CustomParameterPropertiesDataObject(
                                result.Second,
                                immutableID,
                                modelObject,
                                hostObject,
                                hostObject2, 
                                methodName,
                                result.First
                            );
                            break;
                    }
                }
            } else {
                // A reused object is re-pointed to the current host and enabled again before it is
                // returned.
                CustomPropertiesBaseDataObject customEntity = dataObject as CustomPropertiesBaseDataObject;
                customEntity.CurrentObject = hostObject;
                customEntity.IsEnabled = true;
            }
            return dataObject;
        }
        #endregion

        /// <summary>
        /// Registers every file with the file type's first extension found anywhere under the
        /// directory and links each one to the container; files already registered are reused
        /// instead of registered again.
        /// </summary>
        internal static void RegisterAndAssociateDirectoryToContainer(IProtectedContext context, string directory, DataContainerReference container,
            DataReference fileType){
            string fileExtension;
            using (((IReadLockContainer)context).ContainerReadLock(fileType.Container)) {
                // The search pattern is "*" followed by this first listed extension; other
                // extensions of the type are not searched.
                fileExtension = ((IEnumerable<string>)context.Project.GetProperty(fileType, "Extensions")).First();
            }
            var  files  = System.IO.Directory.EnumerateFiles(directory, "*" + fileExtension, System.IO.SearchOption.AllDirectories);
            // The container's existing files of this type are read once before the loop, so files
            // linked during the loop are not checked against each other.
            var existingFiles = GetFilesOfTypeForContainer(context, container, fileType);
            foreach (var file in files) {
                var fileRef = GetRegisteredFileQuery.InvokeAndWait(context, file);
                if (fileRef == null) {
                    fileRef = RegisterFileCommand.InvokeAndWait(context, file, null, fileType);
                }
                // Only files not already linked to the container are associated, so repeated calls
                // do not link a file twice.
                if (!existingFiles.Contains(fileRef)) {
                    AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, container);
                }
            }
        }
        internal static DataReferenceSet GetFilesOfTypeForContainer(IQueryContext context, DataContainerReference container,
                                                DataReference fileType) {
            // Filters the container's files by comparing each file's "FileType" property with the
            // given type reference.
            var allFiles = GetFilesForContainerQuery.InvokeAndWait(context, container);
            var files = from file in allFiles where fileType.Equals(GetEntityPropertyQuery.InvokeAndWait(context, file, "FileType")) select file;
            return new DataReferenceSet(files);
        }

        internal static DataObjectContainer CreateEvaluationContainer(IFullContext context, DataContainerReference modelContainer) {
            using (new HierarchicalProfileEntry(context.ProfileId, "CreateEvaluationContainer")) {
                // The evaluation container is named from the model container name, for example
                // "DOE" becomes "DXDOEEvaluateContainer", which GetEvaluationContainerReference
                // later matches by name.
                string name = EvaluationContainerName(modelContainer.Name);
                var result = CreateDXDataContainer("Melmedex.DesignXplorer.Commands.Addin:Evaluate");
                // Added under the same key that every GetContainerObject call in this class uses,
                // so the container object can be read back.
                context.Project.AddContainer(result, name, "DesignXplorer_MagicKey");
                return result;
            }
        }
        /// <summary>
        /// Return the result container of a metamodel, or null if it doesn't exist.
        /// </summary>
        public static DataReference GetEvaluationReference(IQueryContext context, DataReference model, string name) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetEvaluationReference")) {
                // Returns null when GetEvaluationObject finds no evaluation object of that name.
                DXEvaluationDataObject evalObject = GetEvaluationObject(context, model, name);
                return evalObject == null ? null : evalObject.GetDataReference();
            }
        }
        /// <summary>
        /// Return the result container of a metamodel, or null if it doesn't exist.
        /// </summary>
        public static DXEvaluationDataObject GetEvaluationObject(IQueryContext context, DataReference model, string name) {
            // A missing evaluation container throws InvalidOperationException, while a missing
            // evaluation object of the given name gives null.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetEvaluationObject")) {
                var evalcontainer = GetEvaluationContainerObject(context, model);
                if (evalcontainer == null)
                    throw new InvalidOperationException("Evaluate container not found for Model " + model);
                var tnPair = new TypeNamePair("Evaluation", name);
                DXEvaluationDataObject result;
                evalcontainer.TryGetDataObject(tnPair, out result);
                return result;
            }
        }
        public static DataReference GetDesignPointsTable(IQueryContext context, DataReference model, EvaluationContainer container) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetDesignPointsTable")) {
                // Fixed table name "DesignPoints" in the model's evaluation container.
                return GetParametricTable(context, model, "DesignPoints", container);
            }
        }

        public static DataReference GetVerificationPointsTable(IQueryContext context, DataReference model, EvaluationContainer container) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetVerificationPointsTable")) {
                // Fixed table name "VerificationPoints", the name UpdateResultsAndStatus checks
                // for.
                return GetParametricTable(context, model, "VerificationPoints", container);
            }
        }

        public static DataReference GetParametricTable(IQueryContext context, DataReference model, string name, EvaluationContainer container) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetParametricTable")) {
                // A supplied container skips the lookup; otherwise the container is found from the
                // model, and when none is found ArgumentException is thrown.
                var evalcontainer = container ?? GetEvaluationContainerObject(context, model);
                if (evalcontainer == null)
                    throw new ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", model), "model");
                var tnPair = new TypeNamePair("ParametricTable", name);
                DataObject result;
                return evalcontainer.TryGetDataObject(tnPair, out result) ? result.GetDataReference() : null;
            }
        }

        /// <summary>
        /// Returns result container of a metamodel.
        /// If given an existing filled table, copies the contents to the result container.
        /// </summary>
        public static DataReference GetOrCopyParametricTable(IQueryContext context, DataReference model, string name, DataReference tableToFill, EvaluationContainer container) {
            // Returns the named table of the model's evaluation container, or, when a different
            // target table is given, copies the result into that table and returns the target
            // instead.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetOrCopyParametricTable")) {
                DataReference result = GetParametricTable(context, model, name, container);
                if (result == null)
                    return null;
                // No target, or a target equal to the result itself, returns the result without
                // copying.
                if (tableToFill == null || tableToFill == result)
                    return result;

                // transfer data to external table
                ParametricTableDataObject resultData, externalData;
                // Each table is bound under its own read lock, and both locks are released before
                // the copy runs.
                using (((IReadLockContainer)context).ContainerReadLock(result.Container)) {
                    resultData = context.Project.TryBind<ParametricTableDataObject>(result);
                }
                using (((IReadLockContainer)context).ContainerReadLock(tableToFill.Container)) {
                    externalData = context.Project.TryBind<ParametricTableDataObject>(tableToFill);
                }

                if (externalData == null)
                    throw new Exception("Entity is not a ParametricTable object");
                try {
                    resultData.CopyTo(externalData);
                }
                catch (COMException e) {
                    throw new Exception("Failed to copy data", e);
                }
                return tableToFill;
            }
        }

        /// <summary>
        /// Get the DX container intended to contain all metamodel result data (table, chart, error diagram...).
        /// Metamodel result container and Evaluation container are the same.
        /// Base name (type) associated to this container is 'EvaluateContainer'.
        /// </summary>
        /// <param name="metamodelcontainerName"></param>
        /// <returns></returns>
        public static DataContainerReference GetEvaluationContainerReference(IQueryContext context, string metamodelContainerName) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetEvaluationContainerReference")) {
                string name = EvaluationContainerName(metamodelContainerName);
                // The first Evaluate container whose name equals the derived name is returned, or
                // null when none matches.
                return context.Project.GetContainersByType("Melmedex.DesignXplorer.Commands.Addin:Evaluate").FirstOrDefault(dcref => dcref.Name == name);
            }
        }

        /// <summary>
        /// Returns data associated to a metamodel result container.
        /// Returns null if the container doesn't exist.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="entity"> could be a metamodel one. </param>
        public static EvaluationContainer GetEvaluationContainerObject(IQueryContext context, DataReference entity) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetEvaluationContainerObject from entity")) {
                EvaluationContainer result = null;
                // An entity that already lives in an Evaluate container uses that container;
                // otherwise the evaluation container is derived from the entity's container name.
                DataContainerReference resultContainer =
                    context.Project.GetContainerType(entity.Container) == "Melmedex.DesignXplorer.Commands.Addin:Evaluate" ?
                    entity.Container : GetEvaluationContainerReference(context, entity.Container.Name);
                if (resultContainer != null) {
                    using (((IReadLockContainer)context).ContainerReadLock(resultContainer)) {
                        result = context.Project.GetContainerObject(resultContainer, "DesignXplorer_MagicKey") as EvaluationContainer;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns data associated to a metamodel result container.
        /// Returns null if the container doesn't exist.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="metamodelContainerName"> metamodel container name </param>
        public static EvaluationContainer GetEvaluationContainerObject(IQueryContext context, string metamodelContainerName) {
            using (new HierarchicalProfileEntry(context.ProfileId, "GetEvaluationContainerObject from containerName")) {
                EvaluationContainer result = null;
                // Looks up by the metamodel container name, for example "DOE" looks for
                // "DXDOEEvaluateContainer", and returns null when none exists.
                DataContainerReference resultContainer = GetEvaluationContainerReference(context, metamodelContainerName);
                if (resultContainer != null) {
                    using (((IReadLockContainer)context).ContainerReadLock(resultContainer)) {
                        result = context.Project.GetContainerObject(resultContainer, "DesignXplorer_MagicKey") as EvaluationContainer;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Update result associated to a given entity. Only if the result is outdated, or if force parameter is true.
        /// </summary>
        public static void UpdateResults(IFullContext context, DataReference resultsEntity, List<string> modifiedProperties, bool force) {
            // Recomputes only when the entity reports itself out of date; force first marks it out
            // of date, so forced updates also leave the entity marked before the evaluation
            // container recomputes it.
            using (new HierarchicalProfileEntry(context.ProfileId, "UpdateResults")) {
                IUpdatableEntity results = context.Project.TryBind<IUpdatableEntity>(resultsEntity);
                bool recompute;
                if (force) {
                    results.ForceOutOfDate();
                    recompute = true;
                } else {
                    recompute = results.GetIsOutOfDate();
                }

                if (recompute) {
                    // The entity's evaluation container does the recomputation, passing along the
                    // list of modified properties.
                    EvaluationContainer evalContainer = GetEvaluationContainerObject(context, resultsEntity);
                    evalContainer.UpdateResults(context, resultsEntity, modifiedProperties);   
                }
            }
        }

        /// <summary>
        /// Update result associated to a given entity. Only if the result is outdated, or if force parameter is true.
        /// Update a solved status of model corresponding to provided result entity. If results have been recomputed, update solved status.
        /// </summary>
        public static void UpdateResultsAndStatus(IFullContext context, DataReference resultsEntity, List<string> modifiedProperties = null, bool force = false) {
            using (new HierarchicalProfileEntry(context.ProfileId, "UpdateResultsAndStatus")) {
                // Results are updated first; the status step below runs whether or not anything
                // was recomputed.
                Addin.UpdateResults(context, resultsEntity, modifiedProperties, force);
                EvaluationContainer evalContainer;
                // The status step applies only to entities stored in an evaluation container; for
                // other entities the container object is not an EvaluationContainer and nothing
                // further happens.
                using (((IReadLockContainer)context).ContainerReadLock(resultsEntity.Container)) {
                    evalContainer = context.Project.GetContainerObject(resultsEntity.Container, "DesignXplorer_MagicKey") as EvaluationContainer;
                }
                if (evalContainer != null) {
                    bool isMatrixChart = false;
                    bool isUpdateAGO = false;
                    if (resultsEntity.Type == "ParametricTable") {
                        ParametricTableDataObject table = context.Project.TryBind<ParametricTableDataObject>(resultsEntity);
                        if (table != null){
                            // A table named "VerificationPoints" refreshes all goodness of fit
                            // results of the model, and any table whose name contains "Statistics"
                            // skips the solve status update.
                            isMatrixChart = (table.Name == "VerificationPoints");
                            isUpdateAGO = table.Name.Contains("Statistics");
                        }
                    }
                    if (isMatrixChart) {
                        UpdateAllGoodnessOfFitCommand.InvokeAndWait(context, evalContainer.Model);
                    }
                    else{
                        // Every other entity in an evaluation container, including any that is not
                        // a parametric table, refreshes the solve status of the container's model.
                        var model = context.Project.TryBind<ModelDataObject>(evalContainer.Model);
                        if (model != null && !isUpdateAGO) {
                            model.UpdateSolveStatus(context);
                        }
                    }
                }
            }
        }
        #region serialization services


        /// <summary>
        /// Get the DesignXplorer directory of the project.
        /// It is also used to retrieve the intermediate design points
        /// </summary>
        /// <param name="project">The project containing DesignXplorer results</param>
        /// <param name="createIfNotExist">Create the directory if there is no DX results</param>
        /// <returns>The complete directory name</returns>
        public static string GetDXPath(IReadDataModel project, bool createIfNotExist) {
            // The DX directory is the "DX" add-in directory under the global design point
            // directory; with createIfNotExist false the path is returned without creating it.
            return project.FileManager.GetGlobalAddinDirectoryPath(Melmedex.Core.FileManagement.FileManager.GetGlobalDesignPointDirectoryName(), "DX", createIfNotExist);
        }

        /// <summary>
        /// Creates the manager only when the field is null, then tops up what is missing:
        /// preferences, extension mediator and both factories; doInitialize is true from
        /// SessionManager and false from project Load, which then resumes objects from
        /// parameters.dxdb instead of creating main objects.
        /// </summary>
        private static void CreateSessionManager(bool doInitialize) {
            if (_smgr == null) {
                _smgr = new SessionMgr();
                if (_smgr == null) {
                    throw new OutOfMemoryException("Session Manager not created");
                }
                // Core configuration runs before main objects are created, and the evaluator and
                // unit helpers are attached only after both steps.
                _smgr.ConfigureDXCore();
                if (doInitialize)
                    _smgr.CreateMainObjects();

                InitializeSessionManagerHelpers();
            }

            // Preferences are re-read whenever the manager has none, even when the manager itself
            // already existed.
            if (_smgr.Preferences == null) {
                _smgr.Preferences = PreferencesHelper.Instance.GetDXPreferences();
            }

            if (ExtensionMediator == null) {
                ExtensionMediator = new ExtensionMediator();
            }
            if (OptimizerFactory == null){
                // The factory is passed to the manager only in the call that creates it; later
                // calls find it non-null and skip this step.
                OptimizerFactory = new OptimizerFactory(ExtensionMediator);
                _smgr.OptimizerFactory = OptimizerFactory;
            }
            if (SamplingFactory == null){
                SamplingFactory = new SamplingFactory(ExtensionMediator);
                _smgr.SamplingFactory = SamplingFactory;
            }
        }

        private static string EvaluationContainerName(string metamodelcontainerName) {
            // For example "Optimization" gives "DXOptimizationEvaluateContainer".
            return "DX" + metamodelcontainerName + "EvaluateContainer";
        }

        /// <summary>
        /// Links one file to every container for which IsParametricDXContainer is true; a null file
        /// reference does nothing.
        /// </summary>
        private static void AssociateFileWithDXContainers(IProtectedContext context, DataReference dr) {
            if (dr == null)
                return;
            foreach (var dcref in context.Project.GetContainers().Where(dcref => dcref.IsParametricDXContainer(context))) {
                AssociateFileWithContainerCommand.InvokeAndWait(context, dr, dcref);
            }
        }

        /// <summary>
        /// Reverse of AssociateFileWithDXContainers over the same set of containers; a null
        /// reference does nothing.
        /// </summary>
        private static void DisassociateFileWithDXContainers(IProtectedContext context, DataReference dr) {
            if (dr == null)
                return;
            foreach (var dcref in context.Project.GetContainers().Where(dcref => dcref.IsParametricDXContainer(context))) {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, dr, dcref);
            }
        }

        #endregion

        #region Migration

        /// <summary>
        /// Register the migration handlers of framework version.
        /// </summary>
        /// <param name="context"></param>
        private static void RegisterMigrationHandlers(AddinLoadContext context) {
            // Each handler names an owner key, the container types it touches and the change to
            // apply, and carries a target persistable model version plus a target framework
            // version; the add-in version above, 182.1, matches the highest target here.
            var migration126 = new MigrationHandlerForEntityTypeRename(Owned.By<Addin>("GoodnessOfFitInformationToGoodnessOfFitEntityType"),
                PersistenceScope.Project,
                new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface" }, "GoodnessOfFitInformation", "GoodnessOfFit")
            {
                TargetPersistableModelVersion = new Version(3, 0),
                TargetFrameworkVersion = new Version(12, 1, 102, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration126);

            // Renames the optimization goal entity type in Optimization containers; later
            // migrations rename the same type again and rename a property that refers to it.
            var migration127 = new MigrationHandlerForEntityTypeRename(Owned.By<Addin>("DXGoalToParametricGoalEntityType"),
                PersistenceScope.Project,
                new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Optimization" }, "DXGoal", "ParametricGoal")
            {
                TargetPersistableModelVersion = new Version(3, 0),
                TargetFrameworkVersion = new Version(12, 1, 102, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration127);

            // Renames the determination matrix chart entity type in Evaluate containers.
            var migration128 = new MigrationHandlerForEntityTypeRename(Owned.By<Addin>("DeterminationMatrixChartDataObjectToDeterminationMatrixChartEntityType"),
                PersistenceScope.Project,
                new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate" }, "DeterminationMatrixChartDataObject", "DeterminationMatrixChart")
            {
                TargetPersistableModelVersion = new Version(3, 0),
                TargetFrameworkVersion = new Version(12, 1, 102, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration128);

            // Removes Min-Max Search systems and their containers and references, as its own
            // description states.
            var migration130 = new MixMaxSystemMigrationHandler(Owned.By<Addin>("Remove Min-Max Search System"),
                "This migration handler removes all Min-Max Search systems, containers and references have been created before WB12.1",
                PersistenceScope.Project)
            {
                TargetPersistableModelVersion = new Version(3, 0),
                TargetFrameworkVersion = new Version(12, 1, 102, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration130);

            // Renames one property of ResponseSurfaceModel entities in ResponseSurface containers.
            var migration132 = new EntityPropertyMigrationHandler(Owned.By<Addin>("MinRelativeErrorPropertyToMaxRelativeErrorProperty"), "Renames property MinRelativeError to MaxRelativeError",
                PersistenceScope.Project, new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface" },
                "ResponseSurfaceModel");
            migration132.AddPropertyToRename("MinRelativeError", "MaxRelativeError");
            migration132.TargetPersistableModelVersion = new Version(4, 0);
            migration132.TargetFrameworkVersion = new Version(12, 1, 128, 0);
            context.MigrationManager.RegisterMigrationHandler(migration132);

            // Deletes GoodnessOfFit entities from ResponseSurface containers, after the rename to
            // that type registered above.
            var migration133 = new MigrationHandlerForEntityDeletion(Owned.By<Addin>("GoodnessOfFitEntityDeletionMigration"), "Deletes GoodnessOfFit objects from container ResponseSurface",
                PersistenceScope.Project, new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface" },
                "GoodnessOfFit");
            migration133.TargetPersistableModelVersion = new Version(5, 0);
            migration133.TargetFrameworkVersion = new Version(12, 1, 128, 0);
            context.MigrationManager.RegisterMigrationHandler(migration133);

            // Handlers built without arguments, like this one, supply their own owner and
            // description and only receive their target versions here.
            var migration134 = new SystemHelpIdMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(6, 0),
                TargetFrameworkVersion = new Version(12, 1, 128, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration134);

            // One handler can cover several container types; this rename applies in both Evaluate
            // and DOE containers.
            var migration141 = new MigrationHandlerForEntityTypeRename(Owned.By<Addin>("InputParameterVariableDataObjectToDXVariableInfoEntityType"),
                PersistenceScope.Project,
                new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate", "Melmedex.DesignXplorer.Commands.Addin:DOE" }, "InputParameterVariableDataObject", "DXVariableInfo")
            {
                TargetPersistableModelVersion = new Version(7, 0),
                TargetFrameworkVersion = new Version(13, 0, 86, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration141);
    
            // Renames an OptimizationModel property in Optimization containers.
            var migration142 = new EntityPropertyMigrationHandler(Owned.By<Addin>("InitialSamplesCountToNumberOfInitialSamples"), "Renames property InitialSamplesCount to NumberOfInitialSamples",
                PersistenceScope.Project, new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Optimization" },
                "OptimizationModel");
            migration142.AddPropertyToRename("InitialSamplesCount", "NumberOfInitialSamples");
            migration142.TargetPersistableModelVersion = new Version(8, 0);
            migration142.TargetFrameworkVersion = new Version(13, 0, 142, 0);
            context.MigrationManager.RegisterMigrationHandler(migration142);

            #region Chart simplification

            // The handlers in this region delete properties of chart entities in Evaluate
            // containers instead of renaming them.
            var migration165 = new EntityPropertyMigrationHandler(Owned.By<Addin>("DeletesDiscreteExpressions"), "Deletes the DiscreteExpressions property of the PredictedvsObservedScatterChartDataObject",
                PersistenceScope.Project, new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate" },
                "PredictedvsObservedScatterChart");
            migration165.AddPropertyToDelete("DiscreteExpressions");
            migration165.TargetPersistableModelVersion = new Version(9, 0);
            migration165.TargetFrameworkVersion = new Version(13, 0, 192, 0);
            context.MigrationManager.RegisterMigrationHandler(migration165);

            var migration166 = new EntityPropertyMigrationHandler(Owned.By<Addin>("DeletesConstraintsOnly"), "Deletes the ConstraintsOnly property of the TradeoffChartDataObject",
                PersistenceScope.Project, new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate" },
                "TradeoffChart");
            migration166.AddPropertyToDelete("ConstraintsOnly");
            migration166.TargetPersistableModelVersion = new Version(9, 0);
            migration166.TargetFrameworkVersion = new Version(13, 0, 192, 0);
            context.MigrationManager.RegisterMigrationHandler(migration166);

            var migration167 = new EntityPropertyMigrationHandler(Owned.By<Addin>("DeletesBarChart"), "Deletes the BarChart property of the DeterminationHistogramChartDataObject",
                PersistenceScope.Project, new List<string>() {"Melmedex.DesignXplorer.Commands.Addin:Evaluate"},
                "DeterminationHistogramChart");
            migration167.AddPropertyToDelete("BarChart");
            migration167.TargetPersistableModelVersion = new Version(10, 0);
            migration167.TargetFrameworkVersion = new Version(14, 0, 1, 0);
            context.MigrationManager.RegisterMigrationHandler(migration167);

            var migration170 = new DeletePropertiesFromChartMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(10, 0),
                TargetFrameworkVersion = new Version(14, 0, 1, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration170);
            #endregion Chart simplification

            // Updates stored parameter set change records; the handler defines the change itself.
            var migration171 = new ParameterSetChangesUpdateMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(11, 0),
                TargetFrameworkVersion = new Version(14, 0, 1, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration171);

            // Resets refinement kriging properties; the handler defines which ones.
            var migration178 = new ResetRefinementKrigingPropertiesMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(13, 0),
                TargetFrameworkVersion = new Version(14, 0, 14, 0)
            }
            ;
            context.MigrationManager.RegisterMigrationHandler(migration178);

            // Renames a ResponseChart property from the singular to the plural form.
            var migration183 = new EntityPropertyMigrationHandler(Owned.By<Addin>("RenameResponseChartChartXY_Variable"),   "Renames ResponseChart property ChartXY_Variable to ChartXY_Variables",
                PersistenceScope.Project,
                new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate" }, "ResponseChart");
            migration183.AddPropertyToRename("ChartXY_Variable", "ChartXY_Variables");
            migration183.TargetPersistableModelVersion = new Version(15, 0);
            migration183.TargetFrameworkVersion = new Version(14, 0, 98, 0);
            context.MigrationManager.RegisterMigrationHandler(migration183);

            // The same InputParameter property rename is applied across six container types, every
            // model container type except Evaluate and RomBuilder.
            var migration185 = new EntityPropertyMigrationHandler(Owned.By<Addin>("RenameInputParameter_InitialValue"),
                                                                    "Renames InputParameterDataObject entity property InitialValue to ConstantValue",
                                                                     PersistenceScope.Project,
                                                                       new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:DOE",
                                                                                            "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface",
                                                                                            "Melmedex.DesignXplorer.Commands.Addin:Optimization",
                                                                                            "Melmedex.DesignXplorer.Commands.Addin:Correlation",
                                                                                            "Melmedex.DesignXplorer.Commands.Addin:SixSigma",
                                                                                            "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel"},
                                                                                                "InputParameter");
            migration185.AddPropertyToRename("InitialValue", "ConstantValue");
            migration185.TargetPersistableModelVersion = new Version(15, 2);
            migration185.TargetFrameworkVersion = new Version(14, 5, 205, 0);
            context.MigrationManager.RegisterMigrationHandler(migration185);

            // Renames a ParametricGoal property in Optimization containers.
            var migration186 = new EntityPropertyMigrationHandler(Owned.By<Addin>("RenameParametricGoal_InitialValue"),
                                                                    "Renames ParametricGoalDataObject entity property InitialValue to StartingValue",
                                                                     PersistenceScope.Project,
                                                                       new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Optimization" },
                                                                                                "ParametricGoal");
            migration186.AddPropertyToRename("InitialValue", "StartingValue");
            migration186.TargetPersistableModelVersion = new Version(15, 2);
            migration186.TargetFrameworkVersion = new Version(14, 5, 205, 0);
            context.MigrationManager.RegisterMigrationHandler(migration186);

            var migration187 = new DeleteConvergedPropertyMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(15, 3),
                TargetFrameworkVersion = new Version(14, 5, 209, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration187);

            var migration188 = new ParametricGoalAlivePropertyMigrationHandler() 
            {
                TargetPersistableModelVersion = new Version(15, 5),
                TargetFrameworkVersion = new Version(14, 5, 265, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration188);

            // One handler renames two properties of the same entity in a single step.
            var migration189 = new EntityPropertyMigrationHandler(Owned.By<Addin>("ResponseChartNumberGridLinesPropertiesToChartResolutionProperties"), 
                                                                    "Renames ResponseChart properties Number[X|Y]GridLines to ChartResolutionAlong[X|Y]",
                                                                     PersistenceScope.Project,
                                                                       new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate" },
                                                                                                "ResponseChart");
            migration189.AddPropertyToRename("NumberXGridLines", "ChartResolutionAlongX");
            migration189.AddPropertyToRename("NumberYGridLines", "ChartResolutionAlongY");
            migration189.TargetPersistableModelVersion = new Version(15, 6);
            migration189.TargetFrameworkVersion = new Version(14, 5, 292, 0);
            context.MigrationManager.RegisterMigrationHandler(migration189);

            // Renames a LocalSensitivityCurvesChart property at the same target versions as the
            // ResponseChart rename above.
            var migration190 = new EntityPropertyMigrationHandler(Owned.By<Addin>("LocalSensitivityCurvesChartNumberOfPointsPropertyToChartResolutionProperty"),
                                                                    "Renames LocalSensitivityCurvesChart property NumberOfPoints to ChartResolution",
                                                                     PersistenceScope.Project,
                                                                       new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate" },
                                                                                                "LocalSensitivityCurvesChart");
            migration190.AddPropertyToRename("NumberOfPoints", "ChartResolution");
            migration190.TargetPersistableModelVersion = new Version(15, 6);
            migration190.TargetFrameworkVersion = new Version(14, 5, 292, 0);
            context.MigrationManager.RegisterMigrationHandler(migration190);

            // Renames the ParametricGoal entity type to OptimizationCriterion; the HistoryChart
            // property that refers to it is renamed at the same target versions just below.
            var migration192 = new MigrationHandlerForEntityTypeRename(Owned.By<Addin>("ParametricGoalToOptimizationCriterionEntityType"),
                PersistenceScope.Project,
                new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Optimization" }, "ParametricGoal", "OptimizationCriterion")
            {
                TargetPersistableModelVersion = new Version(15, 8),
                TargetFrameworkVersion = new Version(14, 5, 332, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration192);

            var migration193 = new EntityPropertyMigrationHandler(Owned.By<Addin>("HistoryChartParametricGoalToOptimizationCriterion"),
                                                                    "Renames HistoryChart property ParametricGoal to OptimizationCriterion",
                                                                     PersistenceScope.Project,
                                                                       new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate" },
                                                                                                "HistoryChart");
            migration193.AddPropertyToRename("ParametricGoal", "OptimizationCriterion");
            migration193.TargetPersistableModelVersion = new Version(15, 8);
            migration193.TargetFrameworkVersion = new Version(14, 5, 332, 0);
            context.MigrationManager.RegisterMigrationHandler(migration193);

            // Rewrites stored NaN values; the handler defines where.
            var migration194 = new RewriteNanMigrationHandler() 
            {
                 TargetPersistableModelVersion = new Version(15, 9),
                 TargetFrameworkVersion = new Version(14, 5, 348, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration194);

            // Renames design point management properties; the handler defines them.
            var migration198 = new RenameDPManagementPropertiesMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(15, 12),
                TargetFrameworkVersion = new Version(15, 0, 401, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration198);

            // Renames "lower than" values to "less than"; the handler defines the entities and
            // properties.
            var migration199 = new RenameLowerThanToLessThanMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(15, 13),
                TargetFrameworkVersion = new Version(15, 0, 404, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration199);
            // Registered inline without a local variable; otherwise it is handled like the others.
            context.MigrationManager.RegisterMigrationHandler(new AddStatisticsChartInChartFeaturesMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(17, 1),
                TargetFrameworkVersion = new Version(17, 1, 49, 0)
            });

            // Renames a scatter chart property in Evaluate containers.
            var migration201 = new EntityPropertyMigrationHandler(Owned.By<Addin>("PredictedvsObservedScatterChartShowDesignPointsPropertyToShowLearningPointsProperty"),
                                                                   "Renames PredictedvsObservedScatterChart property ShowDesignPoints to ShowLearningPoints",
                                                                    PersistenceScope.Project,
                                                                      new List<string>() { "Melmedex.DesignXplorer.Commands.Addin:Evaluate" },
                                                                                               "PredictedvsObservedScatterChart");
            migration201.AddPropertyToRename("ShowDesignPoints", "ShowLearningPoints");
            migration201.TargetPersistableModelVersion = new Version(172, 1);
            migration201.TargetFrameworkVersion = new Version(17, 2, 186, 0);
            context.MigrationManager.RegisterMigrationHandler(migration201);
            
            // Command migration that keeps the command name and rewrites the "Expressions"
            // argument through ConvertObjectToStringDictionaryValue.
            var migration210 = new MigrationHandlerForCommands(Owned.By<Addin>("createCustomCandidatePointCommandMigrationHandler"),
                                                                    "Change Expressions type <DataReference, object> to <DataReference, string>", "CreateCustomCandidatePoint", "CreateCustomCandidatePoint");
            migration210.ModifyArgumentValue("Expressions", ConvertObjectToStringDictionaryValue);
            migration210.TargetPersistableModelVersion = new Version(171, 2);
            migration210.TargetFrameworkVersion = new Version(17, 1, 111, 0);
            context.MigrationManager.RegisterMigrationHandler(migration210);
            
            // Besides converting the argument, this handler maps the recorded command name
            // SetParametersInPoint to SetParameters.
            var migration211 = new MigrationHandlerForCommands(Owned.By<Addin>("SetParametersInPointCommandMigrationHandler"),
                            "Change Expressions type <DataReference, object> to <DataReference, string>", "SetParametersInPoint", "SetParameters");
            migration211.ModifyArgumentValue("Expressions", ConvertObjectToStringDictionaryValue);
            migration211.TargetPersistableModelVersion = new Version(171, 2);
            migration211.TargetFrameworkVersion = new Version(17, 1, 111, 0);
            context.MigrationManager.RegisterMigrationHandler(migration211);
            
            // Converts the single "Expression" argument with ConvertObjectToString and maps
            // SetParameterInPoint to SetParameter.
            var migration212 = new MigrationHandlerForCommands(Owned.By<Addin>("SetParameterInPointCommandMigrationHandler"),
                            "Change Expression type object to string", "SetParameterInPoint", "SetParameter");
            migration212.ModifyArgumentValue("Expression", ConvertObjectToString);
            migration212.TargetPersistableModelVersion = new Version(171, 2);
            migration212.TargetFrameworkVersion = new Version(17, 1, 111, 0);
            context.MigrationManager.RegisterMigrationHandler(migration212);

            // Enables filtering on the design points parallel chart; the handler defines the
            // change.
            var migration213 = new EnableFilteringForDesignPointsParallelChartMigrationHandler()
            {
                TargetPersistableModelVersion = new Version(181, 1),
                TargetFrameworkVersion = new Version(18, 0, 351, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration213);
            
            // Last handler, targeting 182.1, the same value the Version property returns.
            var migration214 = new DesignPointReportSettingMigrationHandler(Owned.By<Addin>("DesignPointReportSetting"), PersistenceScope.Project)
            {
                TargetPersistableModelVersion = new Version(182, 1),
                TargetFrameworkVersion = new Version(18, 2, 96, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration214);
        }

        private static object ConvertObjectToStringDictionaryValue(object oldDictionary)
        {
            // The argument must be a PythonDictionary; any other type throws InvalidCastException.
            PythonDictionary oldExpresions = (PythonDictionary)oldDictionary;
            PythonDictionary newExpressions = new PythonDictionary();
            foreach (KeyValuePair<object, object> kvp in oldExpresions)
            {
                // Keys are kept and each value becomes its invariant culture string, for example
                // 1.5 becomes "1.5" and a null value becomes an empty string.
                newExpressions.Add(kvp.Key, System.Convert.ToString(kvp.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            return newExpressions;
        }

        private static object ConvertObjectToString(object obj)
        {
            // Invariant culture keeps "." as the separator, so 0.25 becomes "0.25" on every
            // machine.
            return System.Convert.ToString(obj, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion // Migration

        /// <summary>
        /// Delete the design set cache file. This file needs to be deleted in all the save/move/rename project.
        /// </summary>
        internal static void DeleteDesignSetCacheFile(IReadDataModel project, string dxPath) {
            // An empty path is resolved with GetDXPath without creating the directory; the cache
            // file "dscache.dxdb" is deleted only when it exists.
            if (string.IsNullOrEmpty(dxPath)) {
                dxPath = GetDXPath(project, false);
            }
            string lfileName = Path.Combine(dxPath, "dscache.dxdb");
            if (File.Exists(lfileName)) {
                File.Delete(lfileName);
            }
        }

        #region features
        /// <summary>
        /// Create a simple logfile name from the model container reference
        /// </summary>
        /// <returns></returns>
        public static string GenerateLogFileName(IQueryContext context, DataContainerReference containerReference) {
            string name = containerReference.Name;
            // The log name is the container name plus ".log", for example "DOE" gives "DOE.log".
            string logfilename = name + ".log";
            return logfilename;
        }

        public static string GenerateLogFileFullName(IQueryContext context, DataContainerReference containerReference) {
            string logfilename = GenerateLogFileName(context, containerReference);
            // Creates the DX directory when needed, so the returned path can be written to at
            // once.
            string path = GetDXPath(context.Project, true);
            string logfilename_full = Path.Combine(path, logfilename);
            return logfilename_full;
        }

        /// <summary>
        /// Prefers the current log name and falls back to the older name built from the unique
        /// system directory name only when the current file is missing and the older one exists;
        /// otherwise the current path is returned even if absent.
        /// </summary>
        public static string GetLogFileFullName(IQueryContext context, DataContainerReference containerReference) {
            string logfilename = GenerateLogFileName(context, containerReference);
            string path = GetDXPath(context.Project, false);
            string logfilename_full = Path.Combine(path, logfilename);
            // fall back to the log file name of older projects if it is the one that exists
            if (!File.Exists(logfilename_full)) {
                logfilename = GenerateObsoleteLogFileName(context, containerReference);
                string obsoletename = Path.Combine(path, logfilename);
                if (File.Exists(obsoletename)) return obsoletename;
            }
            return logfilename_full;
        }

        /// <summary>
        /// Get the component name from the container (used mostly for display text)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public static string GetComponentName(IQueryContext context, DataContainerReference container) {
            // Finds the master component of the container and reads its "DisplayText" under a read
            // lock of the component's container.
            DataReference sysCompReference = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
            string componentName;
            using (((IReadLockContainer)context).ContainerReadLock(sysCompReference.Container)) {
                componentName = (string)context.Project.GetProperty(sysCompReference, "DisplayText");
            }
            return componentName;
        }

        public static void GetComponentAndSystemName(IQueryContext context, DataContainerReference container, out string componentName, out string systemName) {
            // Reads the component name and then the owning system's name, each under a read lock
            // of the container that holds it.
            DataReference sysCompReference = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
            using (((IReadLockContainer)context).ContainerReadLock(sysCompReference.Container)) {
                componentName = (string)context.Project.GetProperty(sysCompReference, "DisplayText");
            }
            DataReference systemRef = GetSystemForComponentQuery.InvokeAndWait(context, sysCompReference);
            using (((IReadLockContainer)context).ContainerReadLock(systemRef.Container)) {
                systemName = (string)context.Project.GetProperty(systemRef, "DisplayText");
            }
        }

        /// <summary>
        /// The log file name for pre WB12 projects.
        /// </summary>
        private static string GenerateObsoleteLogFileName(IQueryContext context, DataContainerReference containerReference) {
            // The older log name is the container's unique system directory name plus ".log".
            string name = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, containerReference);
            string logfilename = name + ".log";
            return logfilename;
        }
        #endregion

        #region Observer Changed Events.
        /// <summary>
        /// Observer of units Changed event, republish as DX specific event if event is valid.
        /// </summary>
        /// <param name="eventInfo"></param>
        public void Receive(IEvent eventInfo) {

            // Only the two subscribed topics are handled; an event without a "CommandContext"
            // entry is ignored, and every other topic does nothing.
            if (eventInfo.Topic == "UnitsDisplaySettingsChanged") {
                IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
                if (context == null) {
                    return;
                }
                // The event name carries the new setting; any name other than
                // "DisplayValuesInProjectUnits" switches the project unit mode off.
                UseProjectUnit = eventInfo.Name == "DisplayValuesInProjectUnits";
                // Containers are updated before the DX units event is published, so listeners of
                // that event see converted values.
                UpdateUnits(context);
                context.EventManager.PublishAndWait(new DXUnitsChangedEvent(context, "UnitsChange"));

            }
            else if (eventInfo.Topic == "ProjectUnitSystemChanged") {
                IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
                if (context == null) {
                    return;
                }
                // A project unit system change leaves the display mode unchanged and only updates
                // containers and republishes.
                UpdateUnits(context);
                context.EventManager.PublishAndWait(new DXUnitsChangedEvent(context, "UnitsChange"));
            }
        }

        /// <summary>
        /// Clear all unmanaged parameters and session manager without event publication.
        /// </summary>
        internal static void ClearManagers() {
            // exhaustively clear all Unmanaged Parameters
            // and managed parameters
            if (_smgr != null && !UpdateMonitor.Instance.HasActiveUpdates()) {
                // Skipped while updates are active, so running updates keep their contexts; the
                // manager, managed parameter sets and unmanaged parameter helper are cleared
                // together under Locker.
                lock(Locker) {
                    _smgr.Clear();
                    _smgr = null;
                    var parameterManager = new Melmedex.DesignXplorer.ParameterManager.ParameterManagerItf();
                    parameterManager.ParameterSets.Clear();
                    Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.Clear();
                    // Because the field is null at this point, DeleteParameterSetDataBaseObserver
                    // passes its context check and always disposes the observer.
                    DeleteParameterSetDataBaseObserver(); // delete parameter observer object
                }

            }
            // The synchronizer is disconnected even when the clearing above was skipped.
            UnmanagedParameterSynchronizer.Instance.Disconnect();
        }

        /// <summary>
        /// Set DerivedParameterEvaluator, ParameterRelationshipEvaluator, and UnitConverter.
        /// </summary>
        internal static void InitializeSessionManagerHelpers() {
            // Ony if session manager exists, without initializing it.
            if (_smgr != null) {
                // Does nothing when no manager exists; when one does, all three helpers are
                // replaced with new instances.
                _smgr.DerivedParameterEvaluatorHelper = new DerivedParameterEvaluatorHelper();
                _smgr.ParameterRelationshipEvaluatorHelper = new ParameterRelationshipEvaluatorHelper();
                _smgr.UnitConverterHelper = new UnitConverterHelper();
            }
        }

        #endregion

        /// <summary>
        /// Updated model at design point level and evalution container (contain result data from metamodel)
        /// when the units were modified by user.
        /// </summary>
        private static void UpdateUnits(IFullContext context) {
            // Runs in two passes over all containers: first model containers convert their units,
            // then every Evaluate container recomputes all results, so results are rebuilt from
            // updated models.
            using (new HierarchicalProfileEntry(context.ProfileId, "UpdateUnits")) {
                foreach (var dcref in context.Project.GetContainers()) {
                    if (dcref.IsParametricDXModelContainer(context)) {
                        var scObject = context.Project.GetContainerObject(dcref, "DesignXplorer_MagicKey") as ModelContainer;
                        scObject.UpdateUnits(context);

                        string lContainerType = context.Project.GetContainerType(dcref);
                        // Only Optimization containers publish a model updated event after their
                        // unit update, and only when a metamodel is found.
                        if (lContainerType == "Melmedex.DesignXplorer.Commands.Addin:Optimization") {
                            DataReference metamodel = Addin.GetMetaModelFromContainer(context, dcref);
                            if (metamodel != null) {
                                context.EventManager.PublishAndWait(new DXModelUpdatedEvent(metamodel, "UpdateUnits", true));
                            }
                        }
                    }
                }
                foreach (var dcref in context.Project.GetContainers()) {
                    string lContainerType = context.Project.GetContainerType(dcref);
                    if (lContainerType == "Melmedex.DesignXplorer.Commands.Addin:Evaluate") {
                        var scObject = context.Project.GetContainerObject(dcref, "DesignXplorer_MagicKey") as EvaluationContainer;
                        // Each evaluation container forces every result to recompute.
                        scObject.ForceUpdateAllResults(context, null, true);
                        // Evaluation containers of an optimization model also reset or refresh
                        // their default variation reference point.
                        if (scObject.Model != null && scObject.Model.Type == "OptimizationModel") {
                            scObject.SetOrRefreshDefaultVariationReferencePoint(context);
                        }
                    }
                }
            }
            
        }
        
        /// <summary>
        /// Clear data associated with DX (Shared as well)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="scope"></param>
        public override void Clear(PersistenceContext context, PersistenceScope scope) {
            // Only project scope is cleared, and nothing is cleared while updates are running.
            if (scope != PersistenceScope.Project)
                return;
            if (UpdateMonitor.Instance.HasActiveUpdates())
                return;
            if (_smgr != null)
            {
                // The manager's contents are cleared under Locker, but unlike ClearManagers the
                // instance is kept and reused.
                lock (Locker)
                {
                    _smgr.Clear();
                }
            }

			// Saved preferences are cleared and the synchronizer disconnected whenever the scope
			// is the project and no update is active, even without a session manager.
			PreferencesHelper.Instance.ClearSavedPreferences();

            UnmanagedParameterSynchronizer.Instance.Disconnect();
        }

        /// <summary>
        /// Create a DX container with the dedicated type.
        /// </summary>
        public override IDataContainer CreateContainer(string typeToCreate) {
            // Accepts the eight DX container types; any other type string throws instead of
            // returning null.
            if (typeToCreate == "Melmedex.DesignXplorer.Commands.Addin:DOE" || typeToCreate == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface"
               || typeToCreate == "Melmedex.DesignXplorer.Commands.Addin:Optimization" || typeToCreate == "Melmedex.DesignXplorer.Commands.Addin:Correlation"
               || typeToCreate == "Melmedex.DesignXplorer.Commands.Addin:SixSigma" || typeToCreate == "Melmedex.DesignXplorer.Commands.Addin:Evaluate"
               || typeToCreate == "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel" || typeToCreate == "Melmedex.DesignXplorer.Commands.Addin:RomBuilder")
                return Addin.CreateDXDataContainer(typeToCreate);
            else
                throw new Exception("Unknown Type " + typeToCreate);
        }

        /// <summary>
        /// Define scope for addin (model is DP, others are at Project level).
        /// </summary>
        public override PersistenceScope GetContainerPersistenceScope(string containerType) {
            // Seven DX container types persist with the project, reduced order model containers
            // persist in design point storage, and every other type gets PersistenceScope.None.
            if (containerType == "Melmedex.DesignXplorer.Commands.Addin:DOE"
            || containerType == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface" 
            || containerType == "Melmedex.DesignXplorer.Commands.Addin:Optimization" 
            || containerType == "Melmedex.DesignXplorer.Commands.Addin:Correlation"
            || containerType == "Melmedex.DesignXplorer.Commands.Addin:SixSigma" 
            || containerType == "Melmedex.DesignXplorer.Commands.Addin:Evaluate"
            || containerType == "Melmedex.DesignXplorer.Commands.Addin:RomBuilder") {
                    return PersistenceScope.Project; 
            }
            if (containerType == "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel") {
                return PersistenceScope.DPStorage;
            }
            return PersistenceScope.None;
        }

        /// <summary>
        /// Load function to resume DX objects within session manager and unmanaged parameter.
        /// </summary>
        /// <param name="storage"></param>
        /// <param name="context"></param>
        /// <param name="scope"></param>
        public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope) {
            // Project load resumes parameters.params, then extension state, then parameters.dxdb
            // and, outside RSM jobs, the design set cache; preferences and the update proxy are
            // read from storage last.
            if (scope == PersistenceScope.Project) {
                // During active updates nothing is resumed and both flags are set to true, so
                // callers treat the resume as done.
                if (UpdateMonitor.Instance.HasActiveUpdates())
                {
                    ResumedParamsFile = true;
                    ResumedDxdbFile = true;
                    return;
                }
                // A new empty list replaces the previous project's failures, and both flags start
                // false so they reflect only this load.
                FailedToLoadContainers = new List<DataContainerReference>();
                ResumedParamsFile = false;
                ResumedDxdbFile = false;
                
                // The directory is not created; a project without DX data has no parameters.dxdb
                // and skips the resume block.
                string path = GetDXPath(context.CommandContext.Project, false);
                string fullnamedesignDB = Path.Combine(path, "parameters.dxdb");
                bool standalone = !Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsRunningAsRSMJob;

                // parameters.dxdb (not params) is the unique file related to dx resume (other dx knowledge is resumed from parameters.dxdb)
                if (File.Exists(fullnamedesignDB)) {
                    // The params file is optional; without it the managed parameter set is left as
                    // it was.
                    string fullnameparam = Path.Combine(path, "parameters.params");
                    bool paramsExist = File.Exists(fullnameparam);
                    lock (Locker) {
                        // Resume unmanaged params
                        if (paramsExist) {
                            var parameterManager = new Melmedex.DesignXplorer.ParameterManager.ParameterManagerItf();
                            try {
                                // A failed params resume is traced and rethrown, which stops the
                                // whole load, unlike the dxdb resume below.
                                parameterManager.Resume(fullnameparam);
                                ResumedParamsFile = true;
                            }
                            catch (Exception ex) {
                                TraceWriter.WriteLine("Can't resume {0} : {1}", fullnameparam, ex.ToString());
                                throw;
                            }
                            // The managed set is chosen by the ID that Save wrote; a missing key
                            // leaves the managed set unchanged.
                            var msgr = storage.TryReadString("ManagedParameterSetID");
                            if (msgr.Success) {
                               Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.ManagedParameterSet = parameterManager.ParameterSets[msgr.ResultObject];
                            }
                        } else {
                            var parameterManager = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.ManagedParameterSet;
                        }
                        // An existing manager is emptied after a forced collection and then
                        // reused; CreateSessionManager only creates a new one when the field is
                        // null, and without main objects.
                        if (_smgr != null) {
                            ForceGarbageCollection();
                            _smgr.Clear();
                        }
                        CreateSessionManager(false);
                        MethodResult<string> mrs;
                        try {
                            // Extension state is read under the same key that Save writes; any
                            // failure here is traced and the load continues.
                            mrs = storage.TryReadString("OBRITEC-extensions");
                            if (mrs.Success && ExtensionMediator != null) {
                                ExtensionMediator.LoadFromString(mrs.ResultObject);
                            }
                        }catch{
                            TraceWriter.WriteLine("Can't resume OBRITEC extensions");
                        }

                        // Resume DX objects, metamodel must be associated with parameter correctly otherwise design point error
                        try {
                            // A failed dxdb resume is only traced, so the load continues with
                            // ResumedDxdbFile left false.
                            _smgr.Resume(fullnamedesignDB);
                            ResumedDxdbFile = true;
                            
                            
                            // The design set cache is read only outside RSM jobs and only when the
                            // file exists; its failures are traced and never stop the load.
                            if(standalone){
                                // DesignSetCache is not a must. we don't want to destroy the loading process.
                                string designSetCacheFile = Path.Combine(path, "dscache.dxdb");
                                if(File.Exists(designSetCacheFile)){
                                    try {
                                        _smgr.ResumeDesignSetCache(designSetCacheFile);
                                    }
                                    catch (Exception ex) {
                                        TraceWriter.WriteLine("Can't resume {0} : {1}", designSetCacheFile, ex.ToString());
                                    }
                                    // An information message event naming the cache file is
                                    // published after the resume attempt.
                                    EventManager.FrameworkInstance.PublishAndWait(
                                        EventBuilder.BuildStandardMessageEvent(MessageType.Information, "DesignSetCacheResumed",
                                        ToString(), Message.Format("The file {0}, which contains a DesignSetCache object, is resumed with success.", designSetCacheFile),null));
                                }
                            }
                            
                            
                        }
                        catch (Exception ex) {
                            TraceWriter.WriteLine("Can't resume {0} : {1}", fullnamedesignDB, ex.ToString());
                        }
                        
                        // The synchronizer is connected after the resume and only outside RSM
                        // jobs.
                        if(standalone){ 
                            UnmanagedParameterSynchronizer.Instance.Connect();
                        }
                    }
                }

                // Preferences and the update proxy are read from storage outside RSM jobs even
                // when the project has no parameters.dxdb.
                if (standalone) {
                    PreferencesHelper.Instance.Resume(storage);
                    UpdateDesignPointsProxy.Instance.Load(storage, context);
                }
            }
        }
        /// <summary>
        /// Migration function to resume DX objects when the DX version ID has chenged.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="scope"></param>
        public override void Migrate(PersistenceContext context, PersistenceScope scope) {
            // Each block below is gated on the persisted version and runs independently, so a
            // project old enough passes through all of them in order.
            if ((scope & PersistenceScope.Project) == PersistenceScope.Project) {
                if (PersistedVersion < new Version(5, 0)) { // remove parameters.params when there is no parameters.dxdb
                    var path = GetDXPath(context.CommandContext.Project, false);
                    var fullnameparam = Path.Combine(path, "parameters.params");
                    var fullnamedesignDB = Path.Combine(path, "parameters.dxdb");
                    bool paramsExist = File.Exists(fullnamedesignDB);
                    bool dxdbExist = File.Exists(fullnameparam);
                    // The net effect: when parameters.dxdb is missing but parameters.params
                    // exists, the registered params file is unregistered.
                    if (!paramsExist) {
                        if (dxdbExist) {
                            var fileRef = GetRegisteredFileQuery.InvokeAndWait(context.CommandContext, fullnameparam);
                            if (fileRef != null) {
                                UnregisterFileCommand.InvokeAndWait(context.CommandContext, fileRef, true, true);
                            }
                        }
                    }
                }

                // For projects older than 14.0, parameter error messages are copied onto the
                // unmanaged parameters, then onto matching parameter objects in each DX context,
                // whose caches and model states are refreshed afterwards.
                if (PersistedVersion < new Version(14, 0)){//Update all metamodel (response surface and shape optimization) after fix on error messages
                    Dictionary<string, string> parameterErrors = new Dictionary<string,string>();
                    var file = context.Project.GetStaticContainer("Parameters");
                    using (((IReadLockContainer)context.CommandContext).ContainerReadLock(file)) {
                        foreach(var paramRef in context.Project.GetDataReferencesByType(file, "Parameter")){
                            string paramError;
                            paramError = (string)context.CommandContext.Project.GetProperty(paramRef, "ErrorMessage");
                            if (!string.IsNullOrEmpty(paramError)) {
                                string paramid = context.Project.GetPersistentId(paramRef).ToString();
                                IParameterItf param = UnmanagedParameterSynchronizer.GetUnmanagedParameter(paramid);
                                if (param != null) {
                                    lock (Locker) {
                                        Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.AddOrChangeAttribute(param, "ParameterErrorMessage",
                                                                                                 "ParameterErrorMessage", paramError);
                                    }
                                    // Errors are recorded by parameter name, and the names are
                                    // used below to find the matching parameter objects in each
                                    // model container.
                                    parameterErrors.Add(paramRef.Name, paramError);
                                }
                            }
                        }
                    }
                    if (parameterErrors.Count > 0) {
                        var contextrefs = GetParametricContexts(context.CommandContext);
                        foreach (var contextref in contextrefs) {
                            var dxcontext = context.Project.TryBind<ParametricContextDataObject>(contextref);
                            if (dxcontext != null) {
                                lock (Locker)
                                {
                                    // Locker is taken before the container write lock, the same
                                    // nesting used in AddCommonObjectsToSystemFirstContainer.
                                    using (((IWriteLockContainer)context.CommandContext).ContainerWriteLock(contextref.Container))
                                    {
                                        ModelContainer modelcont = context.Project.GetContainerObject(contextref.Container, "DesignXplorer_MagicKey") as ModelContainer;
                                        // The continue leaves both the using and the lock before
                                        // moving to the next context.
                                        if (modelcont == null) continue;
                                        foreach (var parameterError in parameterErrors)
                                        {
                                            try
                                            {
                                                var dxparameter = modelcont.GetDataObject<DXParameterDataObject>(parameterError.Key);
                                                Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.AddOrChangeAttribute(dxparameter.AdaptedObject, "ParameterErrorMessage",
                                                                                         "ParameterErrorMessage", parameterError.Value);
                                            }
                                            catch (DataEntityNotFoundException) { }
                                        }
                                    }
                                }
                                // The cache refresh and model state refresh run after the locks
                                // are released.
                                dxcontext.ParameterDataCache.RefreshCache(context.CommandContext, "Addin migration to version 14 with detected parameter error message.");
                                foreach(DataReference model in dxcontext.GetModels(context.CommandContext)){
                                    ModelDataObject modelObject = context.Project.TryBind<ModelDataObject>(model);
                                    if (modelObject != null) {
                                        modelObject.RefreshState_OnInsert();
                                    }
                                }
                            }
                        }
                    }
                }

                // For projects older than 15.7, each derived parameter is flagged with whether its
                // expression depends on an output parameter, stored as the string "True" or
                // "False".
                if (PersistedVersion < new Version(15, 7)) { // Update parameter bindings dependencies on output
                    var parameterBindingsToOutput = new Dictionary<string, string>();
                    var file = context.Project.GetStaticContainer("Parameters");
                    using (((IReadLockContainer)context.CommandContext).ContainerReadLock(file)) {
                        foreach (var paramRef in context.Project.GetDataReferencesByType(file, "Parameter")) {
                            bool isDerivedParameter = (ExpressionType)context.CommandContext.Project.GetProperty(paramRef, "ExpressionType") == ExpressionType.Derived;
                            if (isDerivedParameter) {
                                string paramExpression = (string)context.CommandContext.Project.GetProperty(paramRef, "Expression");
                                string derivedDependsFromOutputValue = UnmanagedParameterSynchronizer.DerivedDependsFromOutputParameter(paramRef.Name, paramExpression) ? bool.TrueString : bool.FalseString;
                                string paramid = context.Project.GetPersistentId(paramRef).ToString();
                                IParameterItf param = UnmanagedParameterSynchronizer.GetUnmanagedParameter(paramid);
                                if (param != null) {
                                    lock (Locker) {
                                        Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.AddOrChangeAttribute(param, "DerivedDependsFromOutput",
                                                                                                 "DerivedDependsFromOutput", derivedDependsFromOutputValue);
                                    }
                                    parameterBindingsToOutput.Add(paramRef.Name, derivedDependsFromOutputValue);
                                }
                            }
                        }

                        // This propagation still runs inside the read lock of the static
                        // "Parameters" container taken above, with Locker and each context's write
                        // lock taken inside it.
                        if (parameterBindingsToOutput.Count > 0) {
                            var contextrefs = GetParametricContexts(context.CommandContext);
                            foreach (var contextref in contextrefs) {
                                lock (Locker) {
                                    using (((IWriteLockContainer)context.CommandContext).ContainerWriteLock(contextref.Container)) {
                                        ModelContainer modelcont = context.Project.GetContainerObject(contextref.Container, "DesignXplorer_MagicKey") as ModelContainer;
                                        if (modelcont == null) continue;
                                        foreach (var parameterBindingToOutput in parameterBindingsToOutput) {
                                            try {
                                                // Only output parameter objects receive the flag; a
                                                // name not found as an output in a container is
                                                // skipped.
                                                var dxparameter = modelcont.GetDataObject<OutputParameterDataObject>(parameterBindingToOutput.Key);
                                                Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.AddOrChangeAttribute(dxparameter.AdaptedObject,
                                                    "DerivedDependsFromOutput", "DerivedDependsFromOutput", parameterBindingToOutput.Value);
                                            }
                                            catch (DataEntityNotFoundException) { }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // For projects older than 15.10, every HistoryChart of optimization evaluation
                // containers migrates itself.
                if (PersistedVersion < new Version(15, 10)) { // Update ParametricGoal charts to have only one curve
                    var evaluationContainers = context.Project.GetContainersByType("Melmedex.DesignXplorer.Commands.Addin:Evaluate");
                    foreach (var evaluationContainerRef in evaluationContainers) {
                        EvaluationContainer evaluationContainer;
                        // Containers that are missing, failed to load or belong to another model
                        // type are skipped inside the write lock; the chart migrations run after
                        // the lock is released.
                        using (((IWriteLockContainer)context.CommandContext).ContainerWriteLock(evaluationContainerRef)) {
                            evaluationContainer = context.Project.GetContainerObject(evaluationContainerRef, "DesignXplorer_MagicKey") as EvaluationContainer;
                            if (evaluationContainer == null)
                                continue;
                            if (evaluationContainer.FailedToLoad)
                                continue;
                            if (evaluationContainer.Model.Type != "OptimizationModel")
                                continue;//only Shape optimization evaluation containers have history charts
                        }
                        var history = evaluationContainer.ChartFeatures.FindAll(dr => dr.Type == "HistoryChart");
                        foreach (var histref in history.Select(dr => context.Project.Bind<HistoryChartDataObject>(dr))) {
                            histref.Migrate(context.CommandContext);
                        }
                    }
                }

                // For projects older than 16.1, output parameters whose unit attribute is empty
                // get a default unit, which is then copied to matching output parameter objects in
                // every DX context.
                if (PersistedVersion < new Version(16, 1)) { // Update parameter WB2Units to make sure the property is not null
                    var parameterUnitsToFix = new Dictionary<string, string>();
                    var file = context.Project.GetStaticContainer("Parameters");
                    using (((IReadLockContainer)context.CommandContext).ContainerReadLock(file)) {
                        foreach (var paramRef in context.Project.GetDataReferencesByType(file, "Parameter")) {
                            bool isParameter = (bool)context.CommandContext.Project.GetProperty(paramRef, "IsParameter");
                            if (isParameter) {
                                var props = context.Project.GetProperties(paramRef);
                                var parameterUsage = (ParameterUsage)props["Usage"];
                                if (parameterUsage == ParameterUsage.OutputParameter) {
                                    string paramid = context.Project.GetPersistentId(paramRef).ToString();
                                    IParameterItf param = UnmanagedParameterSynchronizer.GetUnmanagedParameter(paramid);
                                    if (param != null) {
                                        var unitWB2 = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetStringAttributeByName(param, "WB2Units", null);
                                        var unit = (string)props["ValueQuantityName"];
                                        // When the call returns true, the value it wrote into
                                        // unitWB2 is recorded and stored on the unmanaged
                                        // parameter.
                                        if (UnmanagedParameterSynchronizer.SetUnitNameToDefaultIfNull(context.CommandContext, unit, ref unitWB2)) {
                                            parameterUnitsToFix.Add(paramRef.Name, unitWB2);
                                            lock (Locker) {
                                                Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.AddOrChangeAttribute(param, "WB2Units", "WB2Units", unitWB2);
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        // As in the block above, this copy runs while the read lock of the
                        // "Parameters" container is still held.
                        if (parameterUnitsToFix.Count > 0) {
                            var contextrefs = GetParametricContexts(context.CommandContext);
                            foreach (var contextref in contextrefs) {
                                lock (Locker) {
                                    using (((IWriteLockContainer)context.CommandContext).ContainerWriteLock(contextref.Container)) {
                                        ModelContainer modelcont = context.Project.GetContainerObject(contextref.Container, "DesignXplorer_MagicKey") as ModelContainer;
                                        if (modelcont == null) continue;
                                        foreach (var parameterBindingToOutput in parameterUnitsToFix) {
                                            try {
                                                var dxparameter = modelcont.GetDataObject<OutputParameterDataObject>(parameterBindingToOutput.Key);
                                                Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.AddOrChangeAttribute(dxparameter.AdaptedObject,
                                                    "WB2Units", "WB2Units", parameterBindingToOutput.Value);
                                            }
                                            catch (DataEntityNotFoundException) { }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Re-keying happens before the container's own Load, so every later GetContainerObject
        /// call with the same key finds this container object.
        /// </summary>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context) {
            // This Method is called just before container's Load method.
            context.ReKeyContainer(reference, "DesignXplorer_MagicKey");
        }

        /// <summary>
        /// Save DX Files (addin context related + extensions + parameters)
        /// </summary>
        /// <param name="ms"></param>
        /// <param name="context"></param>
        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope) {
            // Save writes nothing for non-project scopes, RSM jobs or view refreshes; the trace
            // line is written in every case.
            TraceWriter.WriteLine("DX add-in Save, scope = {0}, IsRunning = {1}, IsRSMJob = {2}",
                scope.ToString(), UpdateMonitor.Instance.HasActiveUpdates(), Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsRunningAsRSMJob);
            
            if (scope != PersistenceScope.Project) // Don't write anything if scope is not @ Project level. 
                return;

            if (Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsRunningAsRSMJob)
                return;

            if (context.ContextUsage == PersistenceContextUsage.ViewRefresh)
                return;

            // Registered copies of both DX files are moved to backup before anything is written;
            // this happens even when there is no context to save.
            var path = GetDXPath(context.CommandContext.Project, false);
            var fullnameparam = Path.Combine(path, "parameters.params");
            DataReference file = GetRegisteredFileQuery.InvokeAndWait(context.CommandContext, fullnameparam);
            if (file != null) {
                context.Project.FileManager.MoveFileToBackup(fullnameparam);
            }
            var fullnamedesignDB = Path.Combine(path, "parameters.dxdb");
            file = GetRegisteredFileQuery.InvokeAndWait(context.CommandContext, fullnamedesignDB);
            if (file != null) {
                context.Project.FileManager.MoveFileToBackup(fullnamedesignDB);
            }

            // With no manager or no contexts the method stops here, so only the backups above have
            // been made.
            if (_smgr != null && _smgr.Count > 0) // Do nothing if there are no objects in SessionManager
            {
                lock (Locker)
                {
                    ForceGarbageCollection();
                }

                // The directory is created at this point, because both files are about to be
                // written.
                path = GetDXPath(context.CommandContext.Project, true);

                bool paramsExist = false;
                IParameterManagerItf parameterManager;
                lock (Locker)
                {
                    // ContainsParameterData decides whether a params file is written or an
                    // existing registered one is unregistered.
                    parameterManager = new Melmedex.DesignXplorer.ParameterManager.ParameterManagerItf();
                    paramsExist = parameterManager.ContainsParameterData;
                }

                if (paramsExist)
                {
                    string paramsetguid = string.Empty;
                    lock (Locker)
                    {
                        // Save unmanaged params
                        parameterManager.Save(fullnameparam);
                        // The saved ID stays empty when no managed set is present, and Load then
                        // leaves the managed set unchanged.
                        if (Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.ManagedParameterSet != null)
                        {
                            paramsetguid = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.ManagedParameterSet.ID;
                        }
                    }
                    // The params file is registered only if it is not known yet, then linked to
                    // every DX container.
                    file = GetRegisteredFileQuery.InvokeAndWait(context.CommandContext, fullnameparam);
                    if (file == null) {
                        var filetype = GetParamsFileRef(context.CommandContext);
                        file = RegisterFileCommand.InvokeAndWait(context.CommandContext, fullnameparam, null, filetype);
                    }
                    AssociateFileWithDXContainers(context.CommandContext, file);

                    storage.WriteString("ManagedParameterSetID", paramsetguid);

                    // Each model container with a metamodel saves that model's log file alongside
                    // the database files.
                    foreach (var dcref in context.Project.GetContainers()) {
                        if (dcref.IsParametricDXModelContainer(context.CommandContext)) {
                            context.Project.GetContainerObject(dcref, "DesignXplorer_MagicKey");
                            context.Project.GetContainerType(dcref);
                            var metamodel = Addin.GetMetaModelFromContainer(context.CommandContext, dcref);
                            if (metamodel != null) {
                                var model = context.Project.TryBind<ModelDataObject>(metamodel);
                                model.SaveLogFile(context.CommandContext);
                            }
                        }
                    }
                }
                else {
                    // Without parameter data an empty ID is written and any registered params file
                    // is unregistered and unlinked from the DX containers.
                    storage.WriteString("ManagedParameterSetID", string.Empty);
                    file = GetRegisteredFileQuery.InvokeAndWait(context.CommandContext, fullnameparam);
                    if (file != null) {
                        UnregisterFileCommand.InvokeAndWait(context.CommandContext, file, true, true);
                        DisassociateFileWithDXContainers(context.CommandContext, file);
                    }
                }

                // The dxdb save runs under Locker; a failure is traced and rethrown, but the
                // finally block still registers the dxdb file and saves preferences and the update
                // proxy.
                try {
                    // Save dx context
                    lock (Locker) {
                        _smgr.Save(fullnamedesignDB);
                    }
                    if (ExtensionMediator != null){
                        string ExtSaveResult = ExtensionMediator.SaveToString();
                        if(!string.IsNullOrEmpty(ExtSaveResult)){
                            // Extension state is written only when the mediator returns a
                            // non-empty string, under the key Load reads.
                            storage.WriteString("OBRITEC-extensions", ExtSaveResult);
                        }
                    }
                    // The design set cache file is deleted after a successful save.
                    DeleteDesignSetCacheFile(context.CommandContext.Project, path); // Delete dscache.dxdb while saving .wbpj containing non-update dp.
                }
                catch (Exception ex) {
                    TraceWriter.WriteLine("Can't save {0} : {1}", fullnamedesignDB, ex.ToString());
                    throw;
                }
                finally {
                    // The dxdb file is registered and linked to the DX containers even after a
                    // failed save, because this runs in finally.
                    file = GetRegisteredFileQuery.InvokeAndWait(context.CommandContext, fullnamedesignDB);
                    if (file == null) {
                        var filetype = GetDxdbFileRef(context.CommandContext);
                        file = RegisterFileCommand.InvokeAndWait(context.CommandContext, fullnamedesignDB, null, filetype);
                    }
                    AssociateFileWithDXContainers(context.CommandContext, file);

                    PreferencesHelper.Instance.Save(storage, context);
                    UpdateDesignPointsProxy.Instance.Save(storage, context);
                }
            }
        }

        /// <summary>
        /// Save permanent design sets for opened project.
        /// </summary>
        /// <param name="context"></param>
        internal static void SaveDesignSetCache(IQueryContext context) {
            // The manager must already exist; the cache file is written only when it holds at
            // least one design set, and save failures are traced and never thrown.
            lock (Locker)
            {
                if (_smgr.DesignSetCacheCount > 0)
                {
                    string path = GetDXPath(context.Project, true);
                    string fullnamesdesignSetDB = Path.Combine(path, "dscache.dxdb");
                    try
                    {
                        _smgr.SaveDesignSetCache(fullnamesdesignSetDB);
                    }
                    catch (Exception ex)
                    {
                        TraceWriter.WriteLine("Can't save {0} : {1}", fullnamesdesignSetDB, ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Provides the archiving mechanism with a list of input files that are to be skipped
        /// By the framework when archiving. The skipping mechanism is by filename only.
        /// </summary>
        /// <param name="context">The proper query context to make inquiries</param>
        /// <param name="fileKind">The kind of file.</param>
        /// <param name="sourceRootDirectory">The root directory of all the files</param>
        /// <returns>The list of file names to skip</returns>
        public override IEnumerable<string> GetFilesToSkipForProjectArchive(
            IQueryContext context,
            FileCategory fileKind,
            string sourceRootDirectory)
        {
            // Starts from the base class list and adds any names stored under
            // "DX_RBU_SkippedFiles" in the context; data of another type is ignored.
            List<string> filesToSkip = new List<string>();

            // Skip all the source files from the parent Addin class.
            filesToSkip.AddRange(base.GetFilesToSkipForProjectArchive(context, fileKind, sourceRootDirectory));

            // Add all the files that are flagged for deletion by the DX RBU toolkit at its Save() method
            if(context.HasData("DX_RBU_SkippedFiles"))
            {
                var extraFiles = context.GetData("DX_RBU_SkippedFiles") as IEnumerable<string>;
                if (extraFiles != null)
                {
                    filesToSkip.AddRange(extraFiles);
                }
            }

            return filesToSkip;
        }

        #region utils
        /// <summary>
        /// Utility function to force GabageCollection of core task.
        /// This function is used in Save and RestoreDesignPoint.
        /// </summary>
        private static void ForceGarbageCollection() {
            // Runs five rounds of a forced full collection, each waiting for pending finalizers,
            // so objects finalized in one round can be collected in the next.
            for (int i = 0; i < 5; i++) {
                System.GC.Collect(System.GC.MaxGeneration, GCCollectionMode.Forced);
                System.GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Gathers the parametric context references from every parametric DX container, each read
        /// under its own lock; the Contains check keeps each reference once in first-seen order.
        /// </summary>
        private static List<DataReference> GetParametricContexts(IQueryContext context) {
            List<DataReference> result = new List<DataReference>();
            foreach (var dcref in context.Project.GetContainers()) {
                if (dcref.IsParametricDXContainer(context)) {
                    using (((IReadLockContainer)context).ContainerReadLock(dcref)) {
                        foreach (var dr in context.Project.GetDataReferencesByType(dcref, "ParametricContext")) {
                            if (!result.Contains(dr))
                                result.Add(dr);
                        }
                    }
                }
            }
            return result;
        }
        #endregion

    }
}
