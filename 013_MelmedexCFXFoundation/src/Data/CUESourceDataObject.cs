/*
 * Connects a project data object to an external editor process through an application proxy. Edit
 * acquires the proxy, loads the editor data and attaches editor observers, and ForceProxyRelease
 * or ShutdownSourceDataObject hands the proxy back. Parameter messages from the editor are either
 * defined at once under a lock or cached by name until ProcessCachedParameters runs. A map from
 * sticky ccl keys to external file or directory data objects is updated from what the editor
 * reports. Observers created in the constructor and in EditorOpened deliver framework events, and
 * several handlers resend that map to the proxy as XML.
 */
namespace Melmedex.CFX.Foundation.Data
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.DataObjects;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Preference.Queries;
    using Melmedex.CFX.Foundation.App;
    using Melmedex.CFX.Foundation.Commands;
    using Melmedex.CFX.Foundation.DataTransfer;
    using Melmedex.CFX.Foundation.Events;
    using Melmedex.CFX.Foundation.Queries;
    using Melmedex.CFX.Foundation.Utils;
    using Melmedex.ProjectSchematic;
    using Melmedex.Utilities.Collections;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Xml;

    /// <summary>
    /// Derived classes supply ProxyName, which picks the application proxy, and LoadEditorData,
    /// which Edit calls once a proxy is attached.
    /// </summary>
    public abstract class CUESourceDataObject : SourceDataObject, IAcquirable, IParameterChangedEventHandler, IEventForEditorHandler, Melmedex.CFX.Foundation.Events.IProjectSavedEventHandler, Melmedex.CFX.Foundation.Events.IFileManagementEventsHandler {
        /// <summary>
        /// True only while UnregisterExternalPath disposes a path object, so the FilesUnregistered
        /// handler ignores unregistrations this object caused itself; the finally there resets it
        /// even if Dispose throws.
        /// </summary>
        private bool _isFileUnregisterationDueToExternalFileChange;
        /// <summary>
        /// While true, UpdateExternalFileMap and RegisterExternalFileFromXml return false without
        /// touching the map; this class only reads the flag, so derived classes decide when it is
        /// set.
        /// </summary>
        protected bool _isExternalFileDataAcceptanceBlocked;
        /// <summary>
        /// Null whenever no editor is attached; EditorOpen is simply a test of this field, and most
        /// editor-facing calls check it before use.
        /// </summary>
        private CUEApplicationProxy _proxy;
        /// <summary>
        /// A mapping of external pathnames keyed by a corresponding ccl string.
        /// </summary>
        /// <remarks>
        /// <para>The CCLString alone is not enough to identify the particular object since have multiple
        /// references to the same filepath that would all have the same ccl key. Therefore we prepend the
        /// context to that ccl key to arrive at a unique key that can be used to ID the object.</para>
        /// <para>For example, a ContextName for an external file might be:
        /// "/SIMALUTION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITAL VALUES SPECIFICATION/MONITOR OBJECTS/Monitor Points/MONITOR POINT:Point 1"
        /// It is used as a way of grabbing a sticky name for the object across updates. That sticky name is the Key to this map.
        /// </para>
        /// </remarks>
        [Spec(Exposure = ExposureLevel.Read, IsPersistent = true, Usage = SpecUsage.Input)]
        public Dictionary<string, DataReference> ExternalFileMap;
        /// <summary>
        /// DataObject to hold the ccl string sent back by the external editor when it is closed.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Read, IsPersistent = true, Usage = SpecUsage.Input, Default = null)]
        public string InitCCL;
        [Spec(Exposure = ExposureLevel.Read, IsPersistent = true, Usage = SpecUsage.Input, Default = false)]
        public bool UseInitCCL;
        /// <summary>
        /// Subscribed in the constructor with a filter on this container's reference.
        /// ProcessParameters suspends it so that defining parameters does not feed straight back
        /// into IParameterChangedEventHandler.HandleEvent, and ShutdownSourceDataObject
        /// unsubscribes and nulls it.
        /// </summary>
        private ParameterChangedObserver _paramChangedObserver;
        private ProjectSavedObserver _projectSavedObserver;
        /// <summary>
        /// Created in the constructor and unsubscribed in ShutdownSourceDataObject.
        /// </summary>
        private AboutToUpdateDesignPointsObserver _aboutToUpdateDesignPointsObserver;  // For requesting and gathering ccl just before it is used to define a design point in parameter manager
        /// <summary>
        /// Edit clears this just before LoadEditorData; if that call throws an ApplicationException
        /// while this is true, Edit swallows the error instead of turning it into a
        /// UserReadableFailureException.
        /// </summary>
        public bool EditorClosedByUser;
        /// <summary>
        /// Filled only while immediate processing is off. Keyed by parameter name, so a later
        /// message for the same name replaces the earlier entry and only the newest info for each
        /// name gets defined.
        /// </summary>
        protected Dictionary<string, ParamInfo> _parametersToBeProcessed = new Dictionary<string, ParamInfo>();
        /// <summary>
        /// Starts true, so parameter messages are defined as they arrive until
        /// DisableImmediateParameterProcessing turns caching on.
        /// </summary>
        private bool _immediatelyProcessParameters = true;
        /// <summary>
        /// Private lock object that serialises ProcessParameters calls, including those made from
        /// ProcessCachedParameters.
        /// </summary>
        private readonly object _parameterProcessingLock = new object();
        
        /// <summary>
        /// Holds the coordinates and system name that make up EditorTitle; UpdateEditorTitle asks
        /// it whether anything changed before pushing the title to the proxy.
        /// </summary>
        private EditorTitleInfo _editorTitle = new EditorTitleInfo();

        /// <summary>
        /// Three observers are wired here: the parameter observer is filtered to this container,
        /// the project-saved observer uses an unfiltered ProjectSavedFilter, and file-management
        /// events go through AttachLifetimeObserver instead of a direct subscription. The
        /// design-point observer is only constructed here.
        /// </summary>
        public CUESourceDataObject(string baseName, DataObjectContainer container) : base(baseName, container) {
            _paramChangedObserver = new ParameterChangedObserver(this);
            EventManager.FrameworkInstance.Subscribe(_paramChangedObserver, new ParameterChangedEventFilter(this.Container.ContainerReference));
            _projectSavedObserver = new ProjectSavedObserver(this);
            EventManager.FrameworkInstance.Subscribe(_projectSavedObserver, new ProjectSavedFilter());
            AttachLifetimeObserver(new FileManagementEventsObserver(this, new FileManagementEventsFilter(), FileManagementEventsObserver.EventQueue.Core));

            _aboutToUpdateDesignPointsObserver = new AboutToUpdateDesignPointsObserver(this);
        }

        public abstract string ProxyName { get; }

        /// <summary>
        /// Both parts must be non-empty. For example, coordinates "B" and system name "Fluid Flow"
        /// give "B : Fluid Flow", while an empty coordinate string gives an empty title even when
        /// the name is set.
        /// </summary>
        public string EditorTitle {
            get {
                if (!string.IsNullOrEmpty(_editorTitle.Coordinates) && !string.IsNullOrEmpty(_editorTitle.SystemName)) {
                    return string.Format("{0} : {1}", _editorTitle.Coordinates, _editorTitle.SystemName);
                }
                return string.Empty;
            }
        }

        protected abstract void LoadEditorData(IFullContext context, bool interactive, bool dedicated);

        protected CUEApplicationProxy Proxy {
            get {
                return this._proxy;
            }
            set {
                this._proxy = value;
            }
        }

        /// <summary>
        /// Reports only whether a proxy is held; the state of the editor process itself is not
        /// checked.
        /// </summary>
        public override bool EditorOpen() {
            return  _proxy != null;
        }


        public void RaiseEditor() {
            if (_proxy != null) {
                _proxy.BringEditorToFront();
            }
        }

        public override void SetEditorCoordinates(string coords) {
            _editorTitle.Coordinates = coords;
            UpdateEditorTitle(false);
        }

        public override void SetEditorSystemName(string systemName) {
            _editorTitle.SystemName = systemName;
            UpdateEditorTitle(false);
        }

        /// <summary>
        /// With no proxy nothing is sent and Reset is not called. With a proxy, force pushes the
        /// title even when HasBeenModified is false; SetEditorCoordinates and SetEditorSystemName
        /// pass false, so they push only a changed title. Reset runs after each push.
        /// </summary>
        protected void UpdateEditorTitle(bool force) {
            if (_proxy != null) {
                if(force || _editorTitle.HasBeenModified()){
                    _proxy.SetEditorTitle(this.EditorTitle);
                    _editorTitle.Reset();
                }
            }
        }

        /// <summary>
        /// The raw message is split into ParamInfo items. They are either defined now under the
        /// processing lock or merged into the cache, depending on the flag that
        /// Enable/DisableImmediateParameterProcessing toggles. The console line is only a trace.
        /// </summary>
        public void ParameterCreated(IFullContext context, string data) {
            Console.WriteLine("Parameter message received: " + data);
            List<ParamInfo> infos = ParamInfo.processMessage(data);
            if (_immediatelyProcessParameters) {
                ProcessParameters(context, infos);
            }
            else {
                UpdateParamsToBeProcessedWithLatestInfo(infos);
            }
        }

        internal void EnableImmediateParameterProcessing() {
            _immediatelyProcessParameters = true;
        }

        /// <summary>
        /// Only flips the flag; entries already cached stay in _parametersToBeProcessed until
        /// ProcessCachedParameters is called.
        /// </summary>
        internal void DisableImmediateParameterProcessing() {
            _immediatelyProcessParameters = false;
        }

        /// <summary>
        /// This function makes sure only one thead at a time is calling the thread-safe function (DefineParameterHelper) to add
        /// parameters to the DataObjectContainer.
        /// </summary>
        private void ProcessParameters(IFullContext context, IEnumerable<ParamInfo> parameters) {
            // Monitor.Enter with a ref lockTaken flag lets the outer finally release the lock only
            // when it was actually acquired, even if an exception interrupts Enter itself.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(_parameterProcessingLock, ref lockTaken);
                // suppress notification of all events in this block
                EventManager.FrameworkInstance.Suspend(_paramChangedObserver, SuspendBehavior.Full);

                try {
                    // The container is signalled as modified only when DefineParameterHelper
                    // reports a change; a false result leaves the object's state untouched.
                    if (CFXParameterCommands.DefineParameterHelper(context, this.Container, parameters)) {
                        this.IssueSignalModified(context, false);
                    }
                }
                finally {                    
                    // Resume sits in the inner finally, so the observer is re-enabled before the
                    // lock is released and the next thread never starts with it still suspended by
                    // this one.
                    EventManager.FrameworkInstance.Resume(_paramChangedObserver);    // enable the events
                }
            }
            finally {
                if (lockTaken)
                    System.Threading.Monitor.Exit(_parameterProcessingLock);
            }
        }

        /// <summary>
        /// ProcessParameters enumerates the cached Values, so Clear must wait until it returns; the
        /// finally also clears the cache when defining throws, so a failed batch is not retried.
        /// </summary>
        internal void ProcessCachedParameters(IFullContext context) {
            try {
                ProcessParameters(context, _parametersToBeProcessed.Values);
            }
            finally {
                _parametersToBeProcessed.Clear();
            }
        }

        /// <summary>
        /// For example, with the cache holding P1 (old) and a message carrying P1 and P2, the cache
        /// ends up as P1 (new) and P2.
        /// </summary>
        private void UpdateParamsToBeProcessedWithLatestInfo(IEnumerable<ParamInfo> parameters) {
            foreach (ParamInfo info in parameters) {
                _parametersToBeProcessed[info.Name] = info;
            }
        }

        public void ParameterValueChanged(IFullContext context, string paramData) {
            CFXParameterCommands.SetCFXParameterValue(context, this.Container, paramData);
        }

        /// <summary>
        /// Deletes the named parameters one at a time in array order; an empty array deletes
        /// nothing.
        /// </summary>
        public void ParametersDeleted(IFullContext context, string[] paramsToDelete) {
            foreach (string paramName in paramsToDelete) {
                CFXParameterCommands.DeleteCFXParameter(context, this.Container, paramName, true);
            }
        }

        /// <summary>
        /// External files are disposed before the base clean-up runs, while this object's container
        /// and map are still in place.
        /// </summary>
        internal override void PrepareForDeletion(IFullContext context) {
            UnregisterExternalFiles(context);
            base.PrepareForDeletion(context);
        }

        internal void UnregisterExternalFiles(IFullContext context) {
            List<ExternalFileDataObject> filesToDelete = new List<ExternalFileDataObject>(); // hold onto the files we need to dispose so as not to get a collection modified exception
            
            // Candidates are collected under a container read lock, and the map is replaced by an
            // empty dictionary inside the same lock. Entries whose reference is null or that are
            // not ExternalFileDataObject are dropped from the map without being disposed. The
            // collected objects are disposed after the lock is released.
            using (context.ContainerReadLock(this.Container.ContainerReference)) {
                foreach (KeyValuePair<string, DataReference> reference in this.ExternalFileMap) { 
                    if(reference.Value != null){
                        if (context.Project.Implements<ExternalFileDataObject>(reference.Value)) {
                            filesToDelete.Add(context.Project.Bind<ExternalFileDataObject>(reference.Value));
                        }
                    }
                }
                this.ExternalFileMap = new Dictionary<string, DataReference>();
            }

            foreach (ExternalFileDataObject fileDataObject in filesToDelete) {
                fileDataObject.Dispose();
            }
        }

        public override void ResetData(IFullContext context) {            
            //Important: This order cannot be swapped lest some ccl states could be incorrect
            UnregisterExternalFiles(context);
            base.ResetData(context);
        }

        /// <summary>
        /// A missing editor raises InvalidOperationException instead of silently dropping the ccl.
        /// </summary>
        public virtual void SendCCL(string ccl) {
            if (this.Proxy == null) {
                throw new InvalidOperationException(Message.Format("Cannot send CCL to editor because it is not open."));
            }
            this.Proxy.SendCCL(ccl);
        }

        /// <summary>
        /// Method to add, replace or remove the file registration information for this External File Data Object
        /// </summary>
        /// <param name="externalPathCCLKey">The string identifier applications use to specify this external file</param>
        /// <param name="newExternalPathInfo">
        /// A string identifying the replacement External File object, or an empty string if the file is being removed.
        /// </param>
        /// <returns>Whether or not a change was made.</returns>
        internal bool UpdateExternalFileMap(string externalPathCCLKey, ExternalPathRegistrationInfo newExternalPathInfo) {
            // While acceptance is blocked the call reports no change, so callers such as
            // RegisterExternalFileFromXml return false as well.
            if (this._isExternalFileDataAcceptanceBlocked) {
                return false;
            }

            // This is a hack to fix a problem where CFX will send a file map containing a relative path to a file with the expectation
            // that it exists in the application's working directory. Get the relative path, put it together with the working directory path
            // and make sure the result is a valid path and use that instead.

            if (!IsMELMEDEXInputFile(externalPathCCLKey, newExternalPathInfo.Path)
                && !string.IsNullOrEmpty(newExternalPathInfo.Path)
                && !Path.IsPathRooted(newExternalPathInfo.Path)
                && this.Proxy != null) {
                // The bare-name MELMEDEX input file is excluded by the condition above, so it
                // stays relative and ExternalFileShouldBeSkipped can still recognise it. Another
                // relative path is replaced only when the combined path exists as a file or
                // directory; for example, "mesh.gtm" becomes the working directory plus "mesh.gtm"
                // only if that file is there.
                string absolutePath = Path.Combine(this.Proxy.WorkingDirectory, newExternalPathInfo.Path);
                bool directoryExists = Directory.Exists(absolutePath);
                bool fileExists = File.Exists(absolutePath);
                if (directoryExists || fileExists) {
                    newExternalPathInfo.Path = absolutePath;
                }
            }

            // A known key always goes through the update path, even with an empty path, because
            // that is how an entry is removed. For an unknown key an empty path is one of the skip
            // cases, so it never creates an entry. The result tells the caller whether the map
            // changed.
            if (ExternalFileMap.ContainsKey(externalPathCCLKey)) {
                return UpdateExistingExternalFile(externalPathCCLKey, newExternalPathInfo);
            }
            else if (ExternalFileShouldBeSkipped(externalPathCCLKey, newExternalPathInfo.Path)) {
                return false;
            }
            else {
                RegisterExternalPath(externalPathCCLKey, newExternalPathInfo);
                return true;
            }
        }

        /// <summary>
        /// Update an entry in the existing external file map.
        /// </summary>
        /// <param name="cclKey">The ccl key specifying which ccl box the path was registered in</param>
        /// <param name="newExternalPathInfo"></param>
        /// <returns>Whether the ExternalFileMap was changed. If we already knew about the file map, do nothing</returns>
        private bool UpdateExistingExternalFile(string cclKey, ExternalPathRegistrationInfo newExternalPathInfo) {
            // Traced cases: stored reference null and new path non-empty registers it; new path
            // empty unregisters the old object; stored path empty or info different replaces it;
            // identical info returns false.
            DataReference existingExternalFileMapping = ExternalFileMap[cclKey];

            if(existingExternalFileMapping == null 
                && !string.IsNullOrEmpty(newExternalPathInfo.Path)){
                    RegisterExternalPath(cclKey, newExternalPathInfo);
                    return true;   
            }

            ExternalPathDataObject externalPathDO
                = CurrentContext.AsCommandContext.Project.Bind<ExternalPathDataObject>(existingExternalFileMapping);

            if (string.IsNullOrEmpty(newExternalPathInfo.Path)) {
                // Removal: the old object is disposed and the key is deleted, so later
                // SendExternalFileMap calls no longer report it.
                UnregisterExternalPath(cclKey, externalPathDO);
                return true;
            }

            // externalFileMap has not changed
            ExternalPathRegistrationInfo existingExternalPathInfo = 
                ExternalPathRegistrationInfo.From(externalPathDO);

            // A replace is an unregister followed by a register. The key briefly leaves the map
            // and gets a new data object reference; the old object is not edited in place.
            if (string.IsNullOrEmpty(existingExternalPathInfo.Path) 
                || !existingExternalPathInfo.Equals(newExternalPathInfo))
            {
                UnregisterExternalPath(cclKey, externalPathDO);
                RegisterExternalPath(cclKey, newExternalPathInfo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The IsDirectory flag taken from the PathType property decides the branch. Directories
        /// become ExternalDirectoryDataObject, everything else ExternalFileDataObject.
        /// </summary>
        private void RegisterExternalPath(string cclKey, ExternalPathRegistrationInfo options){
            if(options.IsDirectory){
                RegisterExternalDirectory(cclKey, options.Path, options.ArchiveOption, options.RequiredForDownstreamInput);
            } else {
                RegisterExternalFile(cclKey, options.Path, options.ArchiveOption, options.RequiredForDownstreamInput);
            }
        }

        /// <summary>
        /// If Dispose throws, the flag is still reset but the exception propagates, and the map
        /// entry and data object stay in place.
        /// </summary>
        internal void UnregisterExternalPath(String cclKey, ExternalPathDataObject externalPathDataObject) {
            try {
                _isFileUnregisterationDueToExternalFileChange = true;
                externalPathDataObject.Dispose();
            }
            finally {
                _isFileUnregisterationDueToExternalFileChange = false;
            }

            // The map key and the data object are removed together under one container write lock,
            // so readers holding the read lock never see one without the other.
            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference)) {
                ExternalFileMap.Remove(cclKey);
                Container.DeleteDataObject(externalPathDataObject);
            }
        }

        /// <summary>
        /// A file is registered with the file manager and associated with this container before its
        /// data object is created. GetExternalFileReferenceType returns null for extensions it does
        /// not list, and that null is passed on as the type.
        /// </summary>
        private void RegisterExternalFile(string cclKey, string externalFilePath, ExternalPathArchiveOption archiveOption, bool requiredForDownstreamInput) {
            DataReference fileReference = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, 
                externalFilePath,
                null, 
                GetExternalFileReferenceType(externalFilePath));
            AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, fileReference, this.Container.ContainerReference);
                        
            ExternalFileDataObject externalFileDO;
            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference)) {
                externalFileDO =  new ExternalFileDataObject("External File", this.Container, fileReference, archiveOption, requiredForDownstreamInput);
                ExternalFileMap[cclKey] = externalFileDO.GetDataReference();
            }
        }
                
        /// <summary>
        /// Unlike files, directories go through no file-manager command here; only the data object
        /// records the path and archive options.
        /// </summary>
        private void RegisterExternalDirectory(string cclKey, string externalDirectoryPath, ExternalPathArchiveOption archiveOption, bool requiredForDownstreamInput) {
            ExternalDirectoryDataObject externalDirectoryDO;
            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference)) {
                externalDirectoryDO = new ExternalDirectoryDataObject("External Directory", this.Container, externalDirectoryPath, archiveOption, requiredForDownstreamInput);
                ExternalFileMap[cclKey] = externalDirectoryDO.GetDataReference();
            }
        }

        /// <summary>
        /// Deteremines whether the external file map provided should be registered as an external file or if it should be skipped.
        /// </summary>
        /// <remarks>Applications report many large files that are not physically on the client's machine. We want to avoid registering
        /// them as external files.</remarks>
        private static bool ExternalFileShouldBeSkipped(string externalPathCclKey, string filePath) {
            // An empty path, a file named exactly ".cfx", a bare-file-name MELMEDEX input file,
            // the old solver input key and any Workbench initial values key are never registered
            // as new entries.
            return  string.IsNullOrEmpty(filePath) ||
                    IsDotCfxFile(filePath) ||
                    IsMELMEDEXInputFile(externalPathCclKey, filePath) ||
                    IsOldSolverInputFileKey(externalPathCclKey) ||
                    IsWorkbenchInitialValuesKey(externalPathCclKey);
        }

        /// <summary>
        /// Compares the whole file name, so a path ending in ".cfx" as a name matches but
        /// "case.cfx" does not.
        /// </summary>
        private static bool IsDotCfxFile(string filePath) {
            return Path.GetFileName(filePath) == ".cfx";
        }

        /// <summary>
        /// Both parts must hold. The key must end with the coupling input-file suffix, and the path
        /// must have no directory part; "file.in" matches, while "C:\work\file.in" does not.
        /// </summary>
        private static bool IsMELMEDEXInputFile(string cclKey, string filePath) {
            return cclKey.EndsWith(@"ANALYSIS TYPE/EXTERNAL SOLVER COUPLING/MELMEDEX Input File") 
                && Path.GetFileName(filePath) == filePath;
        }

        /// <summary>
        /// Exact, case-sensitive equality with the full key; a key for an object nested below it
        /// does not match.
        /// </summary>
        private static bool IsOldSolverInputFileKey(string cclKey) {
            return cclKey ==
                @"/SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Solver Input File";
        }

        /// <summary>
        /// Prefix match, so the initial-values key itself and any longer key that starts with it
        /// are all skipped.
        /// </summary>
        private static bool IsWorkbenchInitialValuesKey(string cclKey) {
            return cclKey
                .StartsWith(@"/SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITIAL VALUES SPECIFICATION/INITIAL VALUES:Workbench Initial Values");
        }

        /// <summary>
        /// Reads only the first File element under a RegisteredFiles root; any other root leaves
        /// changed false. Only XmlException is caught and shown through the proxy's context. Any
        /// other exception, such as one from a missing File element or FileKey attribute,
        /// propagates to the caller.
        /// </summary>
        public virtual bool RegisterExternalFileFromXml(string fileXML) {
            bool changed = false;
            if (this._isExternalFileDataAcceptanceBlocked) {
                return false;
            }

            try {
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops LoadXml from resolving external DTDs or entities named
                // in the incoming string.
                doc.XmlResolver = null;
                doc.LoadXml(fileXML);
                XmlNode fileSetNode = doc.SelectSingleNode(@"RegisteredFiles");
                if (fileSetNode != null) {
                    XmlNode fileNode = fileSetNode.SelectSingleNode(@"File");
                    string CCLKey = fileNode.Attributes.GetNamedItem(@"FileKey").InnerText;
                    ExternalPathRegistrationInfo newExternalPath =
                        GetExternalPathRegistrationInfoFromXml(fileNode);
                    changed = this.UpdateExternalFileMap(CCLKey, newExternalPath);
                }
            }
            catch (XmlException e) {
                Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage(
                    this.Proxy.Context,
                    MessageType.Error,
                    "RegisterExternalFileFromXml",
                    string.Format("Xml error in data from {0} {1}", this.Name, fileXML),
                    e.Message
                    );
            }
            return changed;
        }

        /// <summary>
        /// Fields the XML does not set keep ExternalPathRegistrationInfo's own defaults. Archive
        /// text is case-sensitive: "Results" and "Never" map directly and anything else, including
        /// "results", gives Always. DownstreamInput and PathType are lower-cased first, so "TRUE"
        /// and "Directory" both count. Unknown property names are ignored, and a repeated name
        /// overrides the earlier one.
        /// </summary>
        private static ExternalPathRegistrationInfo GetExternalPathRegistrationInfoFromXml(XmlNode fileElement){
            var result = new ExternalPathRegistrationInfo { 
                Path = fileElement.Attributes.GetNamedItem("FilePath").InnerText
            };

            var properties = fileElement.SelectSingleNode("Properties");
            if(properties == null){
                return result; // if no properties; use the defaults
            }

            var propertyNodes = properties.SelectNodes("Property");
            foreach(XmlNode propertyNode in propertyNodes){
                if(propertyNode.Attributes.GetNamedItem("Name").Value == "Archive"){
                    if(propertyNode.InnerText == "Results"){
                        result.ArchiveOption = ExternalPathArchiveOption.Results;
                    } else if(propertyNode.InnerText == "Never"){
                        result.ArchiveOption = ExternalPathArchiveOption.Never;
                    } else {
                        result.ArchiveOption = ExternalPathArchiveOption.Always;
                    }
                } else if(propertyNode.Attributes.GetNamedItem("Name").Value == "DownstreamInput"){
                    result.RequiredForDownstreamInput = propertyNode.InnerText.ToLower() == "true";
                } else if(propertyNode.Attributes.GetNamedItem("Name").Value == "PathType"){
                    result.IsDirectory = propertyNode.InnerText.ToLower() == "directory";
                }
            }
            return result;
        }

        /// <summary>
        /// Entries with a null reference raise a warning and are skipped. File objects take their
        /// path from the file manager's Location property read through the proxy context, and every
        /// other entry is bound as a directory. Empty paths are left out, and nothing is sent when
        /// no path resolves. Proxy must be non-null once a path is resolved, and each caller in
        /// this class checks it first.
        /// </summary>
        public void SendExternalFileMap() {
            if (this.ExternalFileMap.Count > 0) {
                Dictionary<string, string> pathMap = new Dictionary<string, string>();
                foreach (KeyValuePair<string, DataReference> refEntry in this.ExternalFileMap) {
                    string filepath = null;
                    if (refEntry.Value == null) {
                        ErrorMessage.showMessage(
                            MessageType.Warning,
                            "SendExternalFileMap",
                            Message.Format(
                                "The external file map for {1} is corrupt. The filepath for '{0}' may not be correct.",
                                refEntry.Key,
                                this.Container.Name),
                            ""
                        );
                    } else {
                        using (CurrentContext.AsCommandContext.ContainerReadLock(this.Container.ContainerReference)) {
                            if (CurrentContext.AsCommandContext.Project.Implements<ExternalFileDataObject>(refEntry.Value)) {
                                ExternalFileDataObject fileDO = CurrentContext.AsCommandContext.Project.Bind<ExternalFileDataObject>(refEntry.Value);
                                if (fileDO.FileReference != null) {
                                    // The Location property lives on the file reference's own
                                    // container, so a second read lock is taken through the proxy
                                    // context while the outer lock on this container is still
                                    // held.
                                    using (this.Proxy.Context.ContainerReadLock(fileDO.FileReference.Container)) {
                                        filepath = (string)this.Proxy.Context.Project.GetProperty(fileDO.FileReference, "Location");
                                    }
                                }
                            } else {
                                var dirDO = CurrentContext.AsCommandContext.Project.Bind<ExternalDirectoryDataObject>(refEntry.Value);
                                filepath = dirDO.DirectoryPath;
                            }
                        }
                    }
                    if (String.IsNullOrEmpty(filepath) == false) {
                        pathMap.Add(refEntry.Key, filepath);
                    }
                }
                if (pathMap.Count > 0) {
                    StringBuilder sb = new StringBuilder();
                    // The message is a RegisteredFiles root holding a Count element, then one
                    // element per path named File1, File2 and so on in dictionary order, each with
                    // FileKey and FilePath attributes; with two paths Count is 2 and the elements
                    // are File1 and File2.
                    XmlWriter xml = XmlWriter.Create(sb);
                    int count = 1;
                    xml.WriteStartDocument();
                    xml.WriteStartElement("RegisteredFiles");
                    xml.WriteElementString("Count", Convert.ToString(pathMap.Count));
                    foreach (KeyValuePair<string, string> entry in pathMap) {
                        string fileNode = "File" + Convert.ToString(count);
                        xml.WriteStartElement(fileNode);
                        xml.WriteAttributeString("FileKey", entry.Key);
                        xml.WriteAttributeString("FilePath", entry.Value);
                        xml.WriteEndElement();
                        count++;
                    }
                    xml.WriteEndElement();
                    xml.WriteEndDocument();
                    xml.Flush();
                    xml.Close();
                    this.Proxy.SendFileMap(sb.ToString());
                }
            }
        }

        /// <summary>
        /// Only ExternalFileDataObject entries are updated and directory entries are skipped; a
        /// separate read lock on this container is taken for each entry.
        /// </summary>
        public void UpdateLastKnownFilePathOfExternalFiles() {
            foreach (DataReference reference in ExternalFileMap.Values) {
                using (CurrentContext.AsCommandContext.ContainerReadLock(this.Container.ContainerReference)) {
                    if (CurrentContext.AsCommandContext.Project.Implements<ExternalFileDataObject>(reference)) {
                        ExternalFileDataObject fileDO = CurrentContext.AsCommandContext.Project.Bind<ExternalFileDataObject>(reference);
                            fileDO.UpdateLastKnownExternalFileAbsolutePath();
                    } 
                }
            }
        }

        /// <summary>
        /// The extension comparison is case-sensitive, so "case.CFX" or an unlisted extension
        /// returns null without running the query. Derived classes can override the mapping.
        /// </summary>
        public virtual DataReference GetExternalFileReferenceType(string filepath) {
            // Obtain the appropriate file reference type for the given path.
            string fileTypeString = null;
            string ext = Path.GetExtension(filepath);
            if (ext == ".gtm") {
                fileTypeString = "CFXGTMMesh";
            }
            else if (ext == ".cfx") {
                fileTypeString = "CFXPreCase";
            }
            else if (ext == ".def") {
                fileTypeString = "CFXSolverInput";
            }
            else if (ext == ".res") {
                fileTypeString = "CFXSolverResults";
            }
            else if (ext == ".par") {
                fileTypeString = "CFXInitialPartition";
            }

            if (!String.IsNullOrEmpty(fileTypeString)) {
                return GetFileTypeQuery.InvokeAndWait(CurrentContext.AsQueryContext, fileTypeString);
            }
            return null;
        }

        #region IParameterChangedEventHandler Members
        /// <summary>
        /// The event must be a StandardDataEvent carrying a CommandContext and an Entity; if either
        /// is missing, the handler throws ApplicationException. The entity's properties are copied
        /// under a read lock on the entity's own container.
        /// </summary>
        void IParameterChangedEventHandler.HandleEvent(IEvent eventInfo) {
            StandardDataEvent stdData = eventInfo as StandardDataEvent;
            if ((StandardEvent)stdData == null) {
                throw new ApplicationException("Unexpected EventInfo type provided, cannot continue: " + (eventInfo == null ? "(null)" : eventInfo.ToString()));
            }

            IFullContext context = stdData.GetData("CommandContext") as IFullContext;
            if (context == null) {
                throw new ApplicationException("Parameter Change EventInfo did not provide a valid IFullContext.");
            }

            DataReference entity = stdData.GetData("Entity") as DataReference;
            if (entity == null) {
                throw new ApplicationException("Parameter Change EventInfo did not provide a valid Entity.");
            }

            Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> properties;
            using (context.ContainerReadLock(entity.Container)) {
                properties = context.Project.GetProperties(entity);
            }

            // Only parameters of type "INPUT FIELD" go further; every other change returns here
            // without touching the proxy or the state.
            if ((string)properties["ParamType"] != "INPUT FIELD") {
                return;
            }

            if (this.Proxy != null) {
                bool didApply;
                var paramInfo = new ParamInfo(properties);
                // ChangeParameterValue runs inside an AllSignalsFilter scope for this object. The
                // LastAppliedValue update and the OutputsGenerated signal come only after that
                // scope closes, and only when the proxy reports that the value was applied.
                using (new AllSignalsFilter(this)) {
                    didApply = this.Proxy.ChangeParameterValue(paramInfo);
                }
                if (didApply) {
                    // Parameter definition is valid; update this dataobject's inputs
                    System.Console.WriteLine(this.Name + "Applying changed parameter " + paramInfo.Name);
                    this.UpdateLastAppliedParameterValue(context, paramInfo.Name);
                    this.IssueSignalOutputsGenerated(context, false);
                }
            }

            //If we actually have valid App Proxy the following shouldn't be necessary, but it will help resolve problems where we're missing a Proxy and 
            //seem to be erroneously stuck.
            if (this.State == State.Dirty) {
                this.State = State.OutputsUnknown;
            }
        }

        /// <summary>
        /// Deteremines if any params sent to the Proxy actually do modify the input state. 
        /// Subclasses may need to override to avoid sending parameters unnecessarily to their application. (eg. flow analysis values shouldn't be sent to a DM)
        /// </summary>
        protected bool UpdateParamValues(IFullContext context) {
            // Every parameter that is valid for sending is offered to the proxy, with no early
            // exit, and the result is true when at least one was applied. Proxy must be non-null
            // whenever some parameter is valid for sending.
            bool wasUpdated = false;
            // suppress signals while we're modifying our state
            using (new OutputsGeneratedFilter(this))
            using (new ModifiedFilter(this)) {
                var paramInfos = CFXParameterCommands.GetParametersQuery(context, this.Container);
                foreach (KeyValuePair<string, object> info in paramInfos) {
                    var currentInfo = (ParamInfo)info.Value;
                    if (currentInfo.isValidForSending() && Proxy.ChangeParameterValue(currentInfo)) {
                        this.UpdateLastAppliedParameterValue(context, currentInfo.Name);
                        wasUpdated = true;
                    }
                }
            }
            return wasUpdated;
        }

        /// <summary>
        /// Finds the first ParameterAdapter whose name matches and throws ApplicationException when
        /// none does. It then copies that adapter's current Value into LastAppliedValue.
        /// </summary>
        protected void UpdateLastAppliedParameterValue(IFullContext context, string paramName) {
            DataReference paramRef = null;
            object paramValue;
            using (context.ContainerReadLock(this.Container.ContainerReference)) {
                foreach (DataReference item in context.Project.GetDataReferencesByType(Container.ContainerReference
                    , "ParameterAdapter")) {
                    if (item.Name == paramName) {
                        paramRef = item;
                        break;
                    }
                }
                if (paramRef == null) {
                    throw new ApplicationException("Could not locate ParameterAdapter object for parameter " + paramName);
                }
                paramValue = context.Project.GetProperty(paramRef, "Value");
            }
            // The value is read under the read lock on this container, but written under a write
            // lock on the adapter reference's own container, after the read lock is released.
            using (context.ContainerWriteLock(paramRef.Container)) {
                context.Project.SetProperty(paramRef, "LastAppliedValue", paramValue);
            }
        }
        #endregion

        #region ActiveApplicationControl

        /// <summary>
        /// The field is cleared before the proxy is returned, so EditorOpen already reports false
        /// while ReturnProxy and the observer removal run.
        /// </summary>
        public virtual void ForceProxyRelease() {
            var appProxy = this.Proxy;
            this.Proxy = null;
            FoundationAddin.AppManager.ReturnProxy(appProxy);
            RemoveEditorLifetimeObservers();
        }

        #endregion

        public void NormalAppExit() {
            //Hook for subsystem specific actions
        }

        /// <summary>
        /// Copies _unsavedRefreshedData into ForceRefresh and sets the state to Dirty.
        /// </summary>
        public virtual void AbnormalAppExit() {
            this.ForceRefresh = this._unsavedRefreshedData;
            this.State = State.Dirty;
        }

        /// <summary>
        /// Uses the JournalContext that Edit set from the root context, so it needs a proxy
        /// attached through Edit.
        /// </summary>
        public void SaveAndQuit() {
            ExitExternalAppInvoker.InvokeAndWait(this.Proxy.JournalContext, this.Container.ContainerReference);
        }

        /// <summary>
        /// Base shutdown runs first, then the proxy is released if held, then the observers are
        /// unsubscribed. The two framework observers are nulled afterwards, so a second call skips
        /// them.
        /// </summary>
        public override void ShutdownSourceDataObject() {
            base.ShutdownSourceDataObject();
            if (this.EditorOpen()) {
                this.ForceProxyRelease();
            }
            if (EventManager.FrameworkInstance != null) {
                if (_paramChangedObserver != null) {
                    EventManager.FrameworkInstance.Unsubscribe(_paramChangedObserver);
                }
                _paramChangedObserver = null;
                if (_projectSavedObserver != null) {
                    EventManager.FrameworkInstance.Unsubscribe(_projectSavedObserver);
                }
                _projectSavedObserver = null;
            }

            if (_aboutToUpdateDesignPointsObserver != null) {
                _aboutToUpdateDesignPointsObserver.Unsubscribe();
            }
        }

        #region IEventForEditorHandler

        /// <summary>
        /// Does nothing when no editor is open. ApplicationAboutToExit and ProjectAboutToRevert try
        /// to shut the application down. Save, replace and revert requests, and a system delete
        /// that includes this container, ask whether the application is busy. RequestACLERelease is
        /// forwarded, and any other event name throws.
        /// </summary>
        void IEventForEditorHandler.HandleEvent(IEvent eventInfo) {
            if (this.EditorOpen()) {
                //handle it directly
                if (eventInfo.Name == "ApplicationAboutToExit") {
                    if(this.Proxy != null){
                        this.Proxy.ShutDownIfPossible();
                    }
                    
                } else if (eventInfo.Name == "ProjectAboutToSave" ||
                          eventInfo.Name == "ProjectAboutToReplace") {
                    this.Proxy.CheckIfAppBusy();
                } else if (eventInfo.Name == "SystemAboutToDelete") {
                    // Only acts when this object's container is among those about to be deleted;
                    // the loop stops at the first match.
                    ReadOnlyCollection<DataContainerReference> dataContainers = (ReadOnlyCollection<DataContainerReference>)eventInfo.GetData("DataContainers");
                    foreach (DataContainerReference reference in dataContainers) {
                        if (reference == this.Container.ContainerReference) {
                            this.Proxy.CheckIfAppBusy();
                            break;
                        }
                    }
                } else if (eventInfo.Name == "ProjectRevertRequested") {
                    if(this.Proxy != null){
                        this.Proxy.CheckIfAppBusy();
                    }
                } else if (eventInfo.Name == "ProjectAboutToRevert") {
                    if(this.Proxy != null){
                        this.Proxy.ShutDownIfPossible();
                    }
                } else if (eventInfo.Name == "RequestACLERelease") {
                    this.Proxy.SendRequestACLERelease();
                } else {
                    throw new InvalidOperationException("Editor event handler received an unknown event.");
                }

            }
        }

        #endregion

        /// <summary>
        /// This function generats a string to track data changes.
        /// This string is composed of the comma separated refreshed times of the data links.
        /// </summary>
        public string getRefreshStatusString(IFullContext p_context) {
            // One slot per data link, joined by commas. A link whose last-generated time is not
            // positive leaves an empty slot, so times 120, 0 and 340 give "120,,340", and no links
            // give an empty string.
            StringBuilder statusBuilder = new StringBuilder("");

            DataLink dataLink;
            foreach (KeyValuePair<DataReference, DataReference> entry in this.DataLinks) {
                using (p_context.ContainerReadLock(this.Container.ContainerReference)) {
                    dataLink = this.Container.GetDataObject(entry.Value) as DataLink;
                }

                if (statusBuilder.Length != 0)
                    statusBuilder.Append(',');

                // The time comes from the container of the entity that the link points at, read
                // without the container lock taken just above.
                long refreshedTime = p_context.Project.GetOutputsLastGeneratedTime(dataLink.Entity.Container);
                if (refreshedTime > 0)
                    statusBuilder.Append(refreshedTime);

            }
            return statusBuilder.ToString();
        }

        /// <summary>
        /// Three observers are attached: RequestAcleRelease and the editor-open core events go on
        /// the Core queue, and application exit goes on the UI queue. Edit calls this each time it
        /// attaches a new proxy.
        /// </summary>
        public virtual void EditorOpened() {
            AttachLifetimeObserver(new EventsForEditorObserver(this, new RequestAcleReleaseFilter(), EventsForEditorObserver.EventQueue.Core));
            AttachLifetimeObserver(new EventsForEditorObserver(this, new ExternalEditorOpenCoreEventsFilter(), EventsForEditorObserver.EventQueue.Core));
            AttachLifetimeObserver(new EventsForEditorObserver(this, new ApplicationAboutToExitFilter(), EventsForEditorObserver.EventQueue.UI));
        }

        public override void CheckIfEditorBusy() {
            if (this.Proxy != null) {
                this.Proxy.CheckIfAppBusy();
            }
        }

        /// <summary>
        /// The project's user-files directory becomes both the only project directory and the
        /// default save directory. The default open directory comes from the
        /// ProjectPermanentFilesFolder preference. All of these calls run inside the proxy's
        /// CommandBlock.
        /// </summary>
        public override void RefreshFileDialogParameters() {
            if (this.Proxy != null) {
                using (this.Proxy.CommandBlock()) {
                    string fileDialogProjDir = this.Proxy.Context.Project.FileManager.GetUserFilesDirectoryPath();
                    List<string> projFileDialogList = new List<string>();
                    projFileDialogList.Add(fileDialogProjDir);
                    this.Proxy.SetFileDialogProjectDirs(projFileDialogList);
                    this.Proxy.SetFileDialogDefaultSaveDir(fileDialogProjDir);
                    string fileDialogDefaultOpenDir = (string)GetPreferenceValueQuery.InvokeAndWait(this.Proxy.Context, "ProjectPermanentFilesFolder");
                    this.Proxy.SetFileDialogDefaultOpenDir(fileDialogDefaultOpenDir);
                }
            }
        }

        /// <summary>
        /// Backs up files with the proxy's context, and does nothing when no editor is attached.
        /// </summary>
        public virtual void BackupFilesForActiveApplication() {
            if (this.Proxy != null) {
                this.BackupFiles(this.Proxy.Context);
            }
        }

        /// <summary>
        /// When the editor is already open, the window is only raised and no backup or reload
        /// happens. Otherwise files are backed up and a proxy is fetched in interactive mode ("")
        /// or "nogui" mode with a callback context. The application is loaded, observers are
        /// attached, and the title observer is added only in interactive mode.
        /// </summary>
        public void Edit(IFullContext context, bool interactive) {
            bool wasNotOpen = !this.EditorOpen();
            if (this.EditorOpen()) {
                this.RaiseEditor();
                return;
            }
            this.BackupFiles(context);
            // EditorOpen is checked again after BackupFiles, so if a proxy was attached meanwhile
            // no second proxy is fetched. Because of the early return above, wasNotOpen is always
            // true by the time LoadEditorData runs.
            if (!this.EditorOpen()) {
                if (interactive) {
                    this.Proxy = (CUEApplicationProxy)FoundationAddin.AppManager.GetProxy(this.ProxyName, "", this, context.CreateCallbackContext());
                }
                else {
                    this.Proxy = (CUEApplicationProxy)FoundationAddin.AppManager.GetProxy(this.ProxyName, "nogui", this, context.CreateCallbackContext());
                }
                this.Proxy.JournalContext = context.RootContext;
                this.Proxy.LoadApplication();
            }
            this.EditorOpened();
            if (interactive) {
                EditorTitleObserver.Attach(context, this);
            }

            this.EditorClosedByUser = false;
            try {
                // LoadEditorData gets the caller's context, the interactive flag and wasNotOpen as
                // its dedicated argument.
                this.LoadEditorData(context, interactive, wasNotOpen);
            }
            catch (ApplicationException e) {
                // If the user closed the editor while it was loading, the error is dropped and
                // Edit returns normally; otherwise it is rethrown as a message that names the
                // proxy.
                if (!this.EditorClosedByUser) {
                    throw new UserReadableFailureException(
                        Message.Format(
                           "An error occured initializing {0}: {1}",
                           this.Proxy.Name,
                           e.Message
                        )
                    );
                }
            }
        }

        #region IProjectSavedEventHandler members
        /// <summary>
        /// Empty hook that the save handler calls last, and only while a proxy is attached.
        /// </summary>
        protected virtual void processProjectSaved(IFullContext context) {
        }

        /// <summary>
        /// Backup happens first and needs a proxy. Then, inside NoACLEBlock and CommandBlock, the
        /// file dialog directories are reset from the event's context. The map is resent with
        /// CurrentContext bound to that context, because SendExternalFileMap reads CurrentContext.
        /// A missing context throws InvalidOperationException.
        /// </summary>
        void IProjectSavedEventHandler.HandleEvent(IEvent eventInfo) {
            this.BackupFilesForActiveApplication();
            if (this.Proxy != null) {
                using (this.Proxy.NoACLEBlock())
                using (this.Proxy.CommandBlock()) {
                    IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
                    if (context == null) {
                        throw new InvalidOperationException("ProjectSaved event occurred without a command context.");
                    }
                    string fileDialogProjDir = context.Project.FileManager.GetUserFilesDirectoryPath();
                    List<string> projFileDialogList = new List<string>();
                    projFileDialogList.Add(fileDialogProjDir);
                    this.Proxy.SetFileDialogProjectDirs(projFileDialogList);
                    this.Proxy.SetFileDialogDefaultSaveDir(fileDialogProjDir);
                    using (new AllSignalsFilter(this)) {
                        using (CurrentContext.Use(context)) {
                            this.SendExternalFileMap();
                        }
                    }
                    this.processProjectSaved(context);
                }
            }
        }

        /// <summary>
        /// Goes through all of the external files registered to this data object and determines if the absolute path of any of them has changed.
        /// </summary>
        /// <returns>true if the absolute path of any of the files was modified since the last validation run; false otherwise.</returns>
        protected bool DetermineIfTheAbsoluteFilePathOfAnyExternalFileHasChanged() {
            // Returns on the first file whose absolute path changed. Directory entries are
            // skipped, and each check takes a read lock on the reference's own container.
            foreach (DataReference reference in ExternalFileMap.Values) {
                using (Melmedex.Core.Commands.CurrentContext.AsCommandContext.ContainerReadLock(reference.Container)) {
                    if (Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Implements<ExternalFileDataObject>(reference)) {
                        ExternalFileDataObject fileDO = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ExternalFileDataObject>(reference);
                        if (fileDO.HasAbsoluteFilePathChanged) { return true; }
                    } 
                }   
            }
            return false;
        }



        #endregion

        #region IFileManagementEventsHandler members

        /// <summary>
        /// FilesRepaired: each repaired reference is compared by identity (ReferenceEquals) with
        /// the FileReference of each external file object. The break only leaves the inner loop,
        /// but the flag stays true once set. The map is resent only on a match and with a proxy
        /// attached.
        /// </summary>
        void IFileManagementEventsHandler.HandleEvent(IEvent eventInfo) {
            if (eventInfo.Name == "FilesRepaired") {
                IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
                using (CurrentContext.Use(context)) {
                    IEnumerable<DataReference> repaired = eventInfo.GetData("AffectedFiles") as IEnumerable<DataReference>;
                    bool foundOneRepaired = false;
                    // The AffectedFiles data is cast with as; the loop expects the event to supply
                    // an enumerable of references.
                    foreach (DataReference item in repaired) {
                        foreach (DataReference file in ExternalFileMap.Values) {
                            using (CurrentContext.AsCommandContext.ContainerReadLock(file.Container)) { 
                                if(CurrentContext.AsCommandContext.Project.Implements<ExternalFileDataObject>(file)){
                                    var fileDO = CurrentContext.AsCommandContext.Project.Bind<ExternalFileDataObject>(file);
                                    if (object.ReferenceEquals(item, fileDO.FileReference)) {
                                        foundOneRepaired = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (foundOneRepaired && this.Proxy != null) {
                        using (new AllSignalsFilter(this)) {
                            this.SendExternalFileMap();
                        }
                    }
                }
            }
            else if (eventInfo.Name == "FilesUnregistered" && 
                     _isFileUnregisterationDueToExternalFileChange == false && 
                     this.Container != null) {
                        // FilesUnregistered is ignored when UnregisterExternalPath caused it or
                        // when the container is gone. Matching keys and data objects are collected
                        // under one write lock. The keys are then removed, and each object is shut
                        // down and deleted from the container.
                        List<string> filesToDelete = new List<string>();
                        List<ExternalFileDataObject> fileDOsToDelete = new List<ExternalFileDataObject>();
                        IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
                        using (CurrentContext.Use(context)) {
                            using (CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference)) {
                                IEnumerable<DataReference> unregistered = eventInfo.GetData("AffectedFiles") as IEnumerable<DataReference>;
                                foreach (DataReference item in unregistered) {
                                    // Only the first map entry whose file object wraps the
                                    // unregistered reference is taken for each reference; the
                                    // break then moves on to the next reference.
                                    foreach(string cclString in ExternalFileMap.Keys) {
                                        var fileRef = ExternalFileMap[cclString];
                                        if (CurrentContext.AsCommandContext.Project.Implements<ExternalFileDataObject>(fileRef)) {
                                            ExternalFileDataObject fileDO = CurrentContext.AsCommandContext.Project.Bind<ExternalFileDataObject>(fileRef);
                                            if (object.ReferenceEquals(item, fileDO.FileReference)) {
                                                fileDOsToDelete.Add(fileDO);
                                                // Remove from external file map                                        
                                                filesToDelete.Add(cclString);
                                                break;
                                            }
                                        }
                                    }
                                }
                                // Keys are removed only after both loops finish, because changing
                                // a Dictionary while enumerating its Keys throws
                                // InvalidOperationException.
                                if (filesToDelete.Count != 0) {
                                    foreach (string file in filesToDelete) {
                                        ExternalFileMap.Remove(file);
                                    }
                                }
                                if (fileDOsToDelete.Count != 0) {
                                    foreach (ExternalFileDataObject fileDO in fileDOsToDelete) {
                                        // Each file object is shut down before it is deleted from
                                        // the container, and both steps happen while the write
                                        // lock is still held.
                                        fileDO.ShutdownSourceDataObject();
                                        this.Container.DeleteDataObject(fileDO);
                                    }

                                }
                            }
                            // The updated map goes to the editor only after the write lock is
                            // released, and only when at least one key was removed and a proxy is
                            // attached.
                            if (filesToDelete.Count != 0 && this.Proxy != null) {
                                using (new AllSignalsFilter(this)) {
                                    this.SendExternalFileMap();
                                }
                            }
                        }
                    }
        }

        #endregion

        /// <summary>
        /// Returns a DelayedParameterProcessorBlock bound to this object and the given context;
        /// callers hold it in a using statement so that it is disposed.
        /// </summary>
        protected IDisposable DelayedParameterProcessorBlock(IFullContext context) {
            return new DelayedParameterProcessorBlock(context, this);
        }
    }
}
