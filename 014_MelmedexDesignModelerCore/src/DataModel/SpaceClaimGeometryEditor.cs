/*
 * Connects a geometry editing session to an external SpaceClaim process and forwards editor
 * operations to it through a remote ISpaceClaimHelper. Shared state lives in two static maps on
 * Addin.StaticHelper, both keyed by GUID: connection objects, which carry the remote helper, and
 * callback helpers. Start registers a callback helper, runs the "SpaceClaimEditor.StartSC"
 * command, waits for it, and stores the helper it returns in the connection object. Most other
 * members then reach the process through the SpaceClaimHelper property, so they need a prior
 * successful Start. Duplicate moves both map entries to a new GUID, and Exit waits for the process
 * to end before dropping the helper and the callback entry. TransferData is a separate data entity
 * that holds a list of connection GUIDs and one data reference.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.IO;
using Melmedex.Core.Units;
using System.Diagnostics.Contracts;
using Melviren.DesignModeler.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.Core.Preference;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Diagnostics;
using Melmedex.Core.Preference.Commands;
using Melviren.SpaceClaim.RemoteItf;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.ServiceProviders;

namespace Melmedex.DesignModeler.Core.DataModel
{
#region SpaceClaimGeometryEditor
    /// <summary>
    /// Two GUID sources feed the static maps. IsRunning, Exit and the SpaceClaimHelper property
    /// parse the inherited Guid string. Start, RegisterCallbackHelper and Duplicate use the
    /// geometry data object's Guid, which Duplicate reads through the data model. Parsing with new
    /// Guid throws FormatException for a malformed string.
    /// </summary>
    public class SpaceClaimGeometryEditor : BaseGeometryEditor
    {
        #region Constructor
        public SpaceClaimGeometryEditor(GeometryDataObject geometryDataObject) : base(geometryDataObject) 
        {
            _iconName = "cad_spaceclaim";
        }
        #endregion Constructor

        /// <summary>
        /// Returns the remote helper's state code unchanged; like the other forwarding members, it
        /// needs a connected SpaceClaimHelper.
        /// </summary>
        public override int GetModelerState()
        {
            return SpaceClaimHelper.GetModelerState();
        }

        /// <summary>
        /// Reports true only when all three checks pass: a connection entry with a non-null helper
        /// exists for Guid, the helper returns a process id, and the operating system still has a
        /// live process with that id. The Guid parsing and the map lookup sit outside the try, so
        /// only the process checks turn failures into false.
        /// </summary>
        public override bool IsRunning()
        {
            GeometryApplicationConnectionObject gaco = null;
            Guid SCAppIDTemp = new Guid(Guid);
            Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(SCAppIDTemp, out gaco);
            // If we can't find anything just quit
            if ((gaco == null) || ((object)gaco.SpaceClaimHelper == null))
            {
                return false;
            }

            bool isRunning = true;
            // Any exception here counts as not running, whether the remote GetProcessId call fails
            // or Process.GetProcessById throws ArgumentException because no process has that id.
            try
            {
                int pid = gaco.SpaceClaimHelper.GetProcessId();
                // The using block disposes the Process handle; only HasExited is read from it.
                using (Process p = Process.GetProcessById(pid))
                {
                    if (p.HasExited)
                    {
                        isRunning = false;
                    }
                }
            }
            catch (Exception)
            {
                isRunning = false;
            }

            return isRunning;
        }

        /// <summary>
        /// Returns ProcessAlreadyRunning, OK or Fatal as int status codes. The batch and unit-box
        /// flags are stored first, so they are updated even when an existing process is reused.
        /// </summary>
        public override int Start(IFullContext context, DataContainerReference geometryContainer, bool startInBatchMode, bool suppressUnitBox, string StartupArguments)
        {
            _suppressUnitBox = suppressUnitBox;
            _startInBatchMode = startInBatchMode;
            if (IsRunning())
            {
                // An existing process is only brought forward; on this path no callback object,
                // callback helper or connection entry is created or changed.
                SpaceClaimHelper.ActivateSpaceClaim();
                return (int)enumStatusCode.ProcessAlreadyRunning;
            }
            // The container is fetched with an as cast, so anything other than a
            // DataObjectContainer arrives here as null.
            DataObjectContainer container = context.Project.GetContainerObject(geometryContainer, "DesignModelerMagicKey") as DataObjectContainer;
            SpaceClaimCallBackDataObject callBack = null;
            // Only the creation of the callback data object and its Guid assignment run under the
            // container write lock. The lock is released before the helper registration and the
            // blocking start command.
            using (context.ContainerWriteLock(geometryContainer))
            {
                callBack = new SpaceClaimCallBackDataObject("SCDataObject", container);
                // Copying the geometry Guid gives the callback object the same key that
                // RegisterCallbackHelper and the connection map use below.
                callBack.Guid = _geometryDataObject.Guid;
            }
            // The callback helper is registered before the process is started; if the start yields
            // no helper, the Fatal branch below removes it again.
            RegisterCallbackHelper();
            DataReference callBackRef = callBack.GetDataReference();
            _geometryDataObject.IsDMRunningInBatchMode = startInBatchMode;

            // With an install directory D, Path.Combine yields D, a separator and "scdm"; this is
            // sent as SpaceClaimLocation.
            String scLocation = Melmedex.Addins.Infrastructure.StaticHelpers.PathHelper.InstallDirectory;
            scLocation = Path.Combine(scLocation, "scdm");

            // The incubator list is built up as one argument. With StartupArguments "X" and
            // MELVIREN_MM_INCUBATORS set to A,"B" the result is: X /incubator="Melmedex
            // Meshing","BlockingSaveACMO","A","B". Quotes inside each entry are stripped before it
            // is re-quoted.
            String args = StartupArguments;
            // if modeler is on, consult to featureflags and turn on appropriate featureflag
            if (_geometryDataObject.IsModelerModeEnabled)
            {
                // Modified to include BlockingSaveACMO
                args = StartupArguments + " /incubator=\"Melmedex Meshing\",\"BlockingSaveACMO\"";
                String incubators = System.Environment.GetEnvironmentVariable("MELVIREN_MM_INCUBATORS");
                if (!String.IsNullOrEmpty(incubators))
                {
                    // Split keeps empty and untrimmed entries. "A,,B" adds "A", "" and "B", and
                    // "A, B" adds "A" and " B" with the leading space kept inside the quotes.
                    string[] splitIncub = incubators.Split(',');
                    foreach (string temp in splitIncub)
                    {
                        args += ",\"" + temp.Replace("\"", String.Empty) + "\"";
                    }
                }
            }
            // The preference value is unboxed to bool, so a null or non-bool value throws here
            // rather than defaulting to false.
            bool useWBLanguage = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryUseWBLanguageInSpaceClaim");
            // The WB-language flag is sent only for SpaceClaim geometry; with the preference on
            // but other geometry, IsUseWBLanguage is false.
            bool isSCGeometry = _geometryDataObject.IsSpaceClaimGeometry && useWBLanguage;
            {
                ArgumentDictionary args0 = new ArgumentDictionary();
                args0.Add("SCCallBackDataObjRef", callBackRef);
                args0.Add("Name", container.Name);
                // SCHelperDataObjRef is an output slot that the StartSC command fills with a
                // reference to the data object holding the remote helper. It is read only after
                // the wait below.
                Output<DataReference> SCHelperDataObjRef = new Output<DataReference>();
                args0.Add("SCHelperDataObjRef", SCHelperDataObjRef);
                args0.Add("FilePath", _geometryDataObject.GeometryFilePath);
                args0.Add("PlugInName", _geometryDataObject.TemporaryPlugInName);
                args0.Add("IsBatchMode", _startInBatchMode);
                args0.Add("SpaceClaimLocation", scLocation);
                args0.Add("IsUseWBLanguage", isSCGeometry);
                args0.Add("AdditionalArguments", args);
                // The argument names set above are what the SpaceClaimEditor.StartSC handler
                // receives; AdditionalArguments carries the incubator string built earlier.
                CommandAsyncResult res = context.InvokeAsync("SpaceClaimEditor.StartSC", args0);
                // Waiting makes Start synchronous: it returns only after StartSC has finished, so
                // the output slot is read after the command ends.
                res.Wait();
                {
                    DataReference dataRef = SCHelperDataObjRef.Get();
                    {
                        // A null reference, or one that is no longer alive, means the start
                        // produced no helper object, and the Fatal branch is taken.
                        if ((object)(dataRef) != null && dataRef.IsAlive)
                        {
                            // The helper is read from the returned data object's
                            // "SpaceClaimHelper" property; this is the interface that the
                            // forwarding members later use.
                            ISpaceClaimHelper SCHelper = DataModelHelper.GetProperty<ISpaceClaimHelper>(context, SCHelperDataObjRef.Get(), "SpaceClaimHelper");

                            GeometryApplicationConnectionObject appConnection = null;
                            // An existing connection object for this GUID is reused and only its
                            // helper is replaced; otherwise a new one is created, given the same
                            // GUID, and added to the map.
                            if (!Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(new Guid(_geometryDataObject.Guid), out appConnection))
                            {
                                appConnection = new GeometryApplicationConnectionObject();
                                appConnection.Guid = new Guid(_geometryDataObject.Guid);
                                Addin.StaticHelper._GeometryApplicationConnectionObjects.Add(appConnection.Guid, appConnection);
                            }
                            appConnection.SpaceClaimHelper = SCHelper;
                            return (int)enumStatusCode.OK;
                        }
                        else
                        {
                            // Undoes the registration made by RegisterCallbackHelper, so a failed
                            // start leaves no callback helper in the map; the callback data object
                            // created above is not removed here.
                            Addin.StaticHelper._SpaceClaimCallbackHelpers.Remove(new Guid(_geometryDataObject.Guid));
                            return (int)enumStatusCode.Fatal;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any callback helper registered for this geometry GUID. The old entry is removed
        /// before the new one is added, so repeated starts leave exactly one entry. The helper
        /// wraps a reference to the geometry data object and receives the add-in's command context
        /// before it is put in the map.
        /// </summary>
        private void RegisterCallbackHelper()
        {
            Guid key = new Guid(_geometryDataObject.Guid);
            Addin.StaticHelper._SpaceClaimCallbackHelpers.Remove(key);
            SpaceClaimCallbackHelper ul = new SpaceClaimCallbackHelper(_geometryDataObject.GetDataReference());
            ul.SetCommandContext(Addin.GetCommandContext());
            Addin.StaticHelper._SpaceClaimCallbackHelpers.Add(key, ul);
        }

        /// <summary>
        /// Re-keys a running session from the source geometry to its duplicate. Nothing happens
        /// unless both a connection object and a callback helper exist under the source GUID.
        /// Afterwards the source GUID has neither entry, so lookups under it find no connection.
        /// </summary>
        public override void Duplicate(IFullContext context, DataReference geometryDataObjectRef, DataReference duplicatedGeometryDataObjectRef, string duplicatedCellFile)
        {
            GeometryApplicationConnectionObject gaco = null;
            Guid guid = new Guid(DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "Guid"));
            Guid dupGuid = new Guid(DataModelHelper.GetProperty<string>(context, duplicatedGeometryDataObjectRef, "Guid"));
            SpaceClaimCallbackHelper scCallback = null;
            // Update the GACO GUID
            if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(guid, out gaco) &&
                Addin.StaticHelper._SpaceClaimCallbackHelpers.TryGetValue(guid, out scCallback))
            {
                if (gaco != null && scCallback != null)
                {
                    // Both entries are removed, retargeted and re-added under the duplicate GUID.
                    // The same connection object and callback helper, and the process behind them,
                    // now serve the duplicate, and the connection's own Guid is updated to match
                    // its new key.
                    Addin.StaticHelper._GeometryApplicationConnectionObjects.Remove(guid);
                    Addin.StaticHelper._SpaceClaimCallbackHelpers.Remove(guid);
                    gaco.Guid = dupGuid;
                    scCallback.setGeomDataReference(duplicatedGeometryDataObjectRef);
                    Addin.StaticHelper._GeometryApplicationConnectionObjects.Add(dupGuid, gaco);
                    Addin.StaticHelper._SpaceClaimCallbackHelpers.Add(dupGuid, scCallback);

                    // The duplicate's geometry data object is reset only after both maps point at
                    // it.
                    ResetGeometryDataObject(context, duplicatedGeometryDataObjectRef);

                    // Load up a cell if we have one
                    if (File.Exists(duplicatedCellFile))
                    {
                        bool isRunning = DataModelHelper.GetProperty<bool>(context, duplicatedGeometryDataObjectRef, "IsRunning");
                        if (isRunning)
                        {
                            // For a cell file dir/Part.scdoc, modelPath becomes "dir" followed by
                            // the directory separator, and model becomes "Part", the name without
                            // directory or extension.
                            string modelPath = Path.GetDirectoryName(duplicatedCellFile) + Path.DirectorySeparatorChar;
                            string model = Path.GetFileNameWithoutExtension(duplicatedCellFile);
                            gaco.SpaceClaimHelper.SetModelPathAndFile(modelPath, model);
                        }
                    }
                }
            }
        }

        public override void Exit()
        {
            SpaceClaimHelper.ExitSpaceClaim();
			// We want to unhook our reference to the SpaceClaimHelper, but we need to wait first until it's really
            // gone so that we don't update stuff still hung to that SpaceClaimHelper in the EditingContext.
            // The others don't really matter as much when we Close/Open a project quickly,
            // but since it's so slow for SC, we need to make sure that it's Exited first
            Guid guid = new Guid(Guid);
            GeometryApplicationConnectionObject gaco = null;
            // The process id is fetched only while the helper is still reachable through the map;
            // without it there is no wait.
            if ((object)SpaceClaimHelper != null)
            {
                int pid = SpaceClaimHelper.GetProcessId();
                Addin.SleepTillProcessIsDead(pid);
            }
            // The connection object stays in the map with a null helper, so afterwards IsRunning
            // returns false and SpaceClaimHelper returns null. The callback helper is removed only
            // when a connection entry was found.
            if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(guid, out gaco))
            {
                gaco.SpaceClaimHelper = null;
                SpaceClaimCallbackHelper scCallbackHelper = null;
                if (Addin.StaticHelper._SpaceClaimCallbackHelpers.TryGetValue(guid, out scCallbackHelper))
                {
                    Addin.StaticHelper._SpaceClaimCallbackHelpers.Remove(guid);
                    scCallbackHelper = null;
                }
            }
        }

        /// <summary>
        /// Exit already blocks until the process has ended, so this method only delegates.
        /// </summary>
        public override void ExitAndWait()
        {
            Exit();
        }

        /// <summary>
        /// This override and several below only call the base implementation and never touch the
        /// remote helper: Import, ImportBGD, RefreshAttachFeature, ReplaceAttachFeatureSource,
        /// RepairImportAttachFeatureSource, RefreshImportBGDFeatures,
        /// RefreshICEngineManagerFeature, GetTransferDataFeatures and WriteTransferFile.
        /// </summary>
        public override int CreateCustomToolbar(int tbID)
        {
            return base.CreateCustomToolbar(tbID);
        }

        /// <summary>
        /// The new document is created first and the unit preference is read afterwards. When
        /// GeometryUseWBUnitsInSpaceClaim is on, the framework's length and angle units are applied
        /// through the inherited SetLengthUnit.
        /// </summary>
        public override void FileNew()
        {
            SpaceClaimHelper.FileNew();
            bool useWBUnits = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsWriteContext, "GeometryUseWBUnitsInSpaceClaim");
            if (useWBUnits)
            {
                SetLengthUnit(Addin.GetLengthUnit(CurrentContext.AsWriteContext), Addin.GetAngleUnit(CurrentContext.AsWriteContext));
            }
        }

        /// <summary>
        /// Open, Save, Export, Generate and RunScript return the remote helper's int status
        /// unchanged and touch no local state.
        /// </summary>
        public override int Open(string filePath)
        {
            return SpaceClaimHelper.OpenSCDOC(filePath);
        }

        public override int Save(string filePath)
        {
            return SpaceClaimHelper.DoSave(filePath);
        }

        public override int Import(string filePath, int fileType)
        {
            return base.Import(filePath, fileType);
        }

        public override string ImportBGD(Dictionary<string, string> importOptions)
        {
            return base.ImportBGD(importOptions);
        }

        public override int Export(string strFileName)
        {
            return SpaceClaimHelper.Export(strFileName);
        }

        public override int Generate()
        {
            return SpaceClaimHelper.Generate();
        }

        public override int RunScript(string filePath, bool useAsMacro)
        {
            return SpaceClaimHelper.RunScript(filePath, useAsMacro);
        }
        /// <summary>
        /// Import-feature refresh and source replacement go to the remote helper, while their
        /// attach-feature counterparts stay with the base class.
        /// </summary>
        public override void RefreshImportFeature(string filePath, string projectFolder)
        {
            SpaceClaimHelper.RefreshImportFeature(filePath, projectFolder);
        }

        public override void RefreshAttachFeature(string filePath, string projectFolder, bool useEditorParams)
        {
            base.RefreshAttachFeature(filePath, projectFolder, useEditorParams);
        }

        public override void ReplaceImportFeatureSource(string originalPath, string newPath, string projectFolder)
        {
            SpaceClaimHelper.ReplaceImportFeatureSource(originalPath, newPath, projectFolder);
        }
        public override void ReplaceAttachFeatureSource(string originalPath, string newPath, string projectFolder)
        {
            base.ReplaceAttachFeatureSource(originalPath, newPath, projectFolder);
        }

        public override void RepairImportAttachFeatureSource(string originalPath, string newPath, bool isRepaired)
        {
            base.RepairImportAttachFeatureSource(originalPath, newPath, isRepaired);
        }

        public override int RefreshImportBGDFeatures(Dictionary<string, Dictionary<string, string>> featureList)
        {
            return base.RefreshImportBGDFeatures(featureList);
        }

        public override void RefreshICEngineManagerFeature(Dictionary<string, double> inputParameters)
        {
            base.RefreshICEngineManagerFeature(inputParameters);
        }

        public override void UpdateCADParameters()
        {
            SpaceClaimHelper.UpdateCADParameters();
        }

        /// <summary>
        /// MELVIREN_SC_PARAM_UNITS must be exactly "1" to use the unit-aware path. Any other value, or
        /// none at all, uses the plain call, which never reports changed values, so
        /// isParameterValuesChanged is then always false.
        /// </summary>
        public override void UpdateParameters(Dictionary<string, double> paramsInWB2, int[] unitArray, out bool isParamAssignmentSucceeded, out bool isParameterValuesChanged)
        {
            string paramUnits = System.Environment.GetEnvironmentVariable("MELVIREN_SC_PARAM_UNITS");
            bool temp = paramUnits == "1";
            if (temp)
            {
                // unitArray is passed on only in this branch; the plain call below receives the
                // parameter values alone.
                SpaceClaimHelper.UpdateParameters2(paramsInWB2, unitArray, out isParamAssignmentSucceeded, out isParameterValuesChanged);
            }
            else
            {
                SpaceClaimHelper.UpdateParameters(paramsInWB2, out isParamAssignmentSucceeded);
                isParameterValuesChanged = false;
            }
        }

        /// <summary>
        /// Uses the given dataRefGuid rather than this editor's Guid, so a SpaceClaimCallbackHelper
        /// must be registered under that key. An entry of another ISpaceClaimCallbackHelper type
        /// makes as yield null, and the following call then throws NullReferenceException.
        /// </summary>
        public override void RemoveParametersCreatedDuringTheSession(Guid dataRefGuid)
        {
            ISpaceClaimCallbackHelper SCCBHelper1 = Addin.StaticHelper._SpaceClaimCallbackHelpers[dataRefGuid];
            SpaceClaimCallbackHelper SCCBHelper = SCCBHelper1 as SpaceClaimCallbackHelper;

            SCCBHelper.RemoveParametersCreatedDuringTheSession();             
        }

        /// <summary>
        /// The preference map is forwarded unchanged to the SpaceClaim-specific update method.
        /// </summary>
        public override void UpdateAllWB2ToEditorPreferences(IFullContext context, Dictionary<string, object> WB1PreferencesMap)
        {
            SpaceClaimHelper.UpdateAllWB2ToSCPreferences(WB1PreferencesMap);
        }

        /// <summary>
        /// Looked up on every access and never cached, so changes made by Start, Duplicate and Exit
        /// take effect at once. Returns null when there is no connection entry for Guid or when
        /// Exit has cleared the helper. Most forwarding members dereference it without a check, so
        /// they require a completed Start.
        /// </summary>
        public ISpaceClaimHelper SpaceClaimHelper
        {
            get
            {
                GeometryApplicationConnectionObject gaco = null;
                Guid SCAppIDTemp = new Guid(Guid);
                if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(SCAppIDTemp, out gaco))
                {
                    return gaco.SpaceClaimHelper;
                }
                return null;
            }
        }

        /// <summary>
        /// Skipped in batch mode, using the flag that Start stored. The Process object is handed to
        /// the ProcessMonitor singleton and not disposed here, and GetProcessById throws
        /// ArgumentException if the process has already ended.
        /// </summary>
        public override void RegisterWithWB1()
        {
            if (!_startInBatchMode)
            {
                int processId = SpaceClaimHelper.GetProcessId();
                Process externalProcess = Process.GetProcessById(processId);
                Melmedex.Utilities.Singleton<ProcessMonitor>.Instance.RegisterExternalProcess(externalProcess);
            }
        }

        /// <summary>
        /// These setters and getters map one-to-one onto the remote helper, passing int flags,
        /// names and ids through without interpretation.
        /// </summary>
        public override void SetProjectSaveStatus(int status)
        {
            SpaceClaimHelper.SetProjectSavedStatus(status);
        }

        public override string GetPlugInInstance()
        {
            return SpaceClaimHelper.GetPlugInInstance();
        }

        public override void SetProjectName(string name)
        {
            SpaceClaimHelper.SetProjectName(name);
        }

        public override void SetSystemName(string name)
        {
            SpaceClaimHelper.SetSystemName(name);
        }

        public override void SetSystemId(string id)
        {
            SpaceClaimHelper.SetSystemId(id);
        }

        public override void SetUniqueSystemName(string name)
        {
            SpaceClaimHelper.SetUniqueSystemName(name);
        }

        public override void SetFrameworkPID(int pid)
        {
            SpaceClaimHelper.SetFrameworkPID(pid);
        }

        /// <summary>
        /// Overrides the inherited unit hook; both unit codes go to the helper's SetUnit in one
        /// call.
        /// </summary>
        protected override void SetUnitSystem(int lengthUnit, int angleUnit)
        {
            SpaceClaimHelper.SetUnit(lengthUnit, angleUnit);
        }

        public override void SetNeedSaving(int flag)
        {
            SpaceClaimHelper.SetNeedSaving(flag);
        }

        public override int GetNeedSaving()
        {
            return SpaceClaimHelper.GetNeedSaving();
        }

        public override string GetModelFile()
        {
            return SpaceClaimHelper.GetModelFile();
        }

        public override void SetGeometryCellRefreshing(bool refreshing)
        {
            SpaceClaimHelper.SetGeometryCellRefreshing(refreshing);
        }

        public override void AllowCallbacks(bool enable)
        {
            SpaceClaimHelper.AllowCallBacks(enable);
        }
        public override int AttachToGeometry(string fileName, string plugInName, int importAttachOption, bool isTransferredGeom)
        {
            return SpaceClaimHelper.AttachToGeometry(fileName, plugInName, importAttachOption);
        }

        /// <summary>
        /// Copies the geometry object's import settings into a GlobalPreferencesUpdateEventArgs,
        /// whose ValuePreferences, BooleanPreferences and StringPreferences maps are keyed by
        /// ePrefType. All of them are sent in one UpdateImportPreferences call at the end, with
        /// enum settings stored as their int values.
        /// </summary>
        public override void UpdateGeometryPreferences(IFullContext context, DataReference geometryDataObjectRef)
        {
            // Body-type switches are OR-ed into one bitmask. With solid and line bodies on and
            // surface bodies off, it holds IMPORT_SOLID_BODIES_FLAG | IMPORT_FIBER_BODIES_FLAG;
            // with all three off, it stays 0 and is still sent.
            int geometryPrefSwitches = 0;
            try
            {
                GlobalPreferencesUpdateEventArgs globalPreferencesUpdateEventArgs = new GlobalPreferencesUpdateEventArgs();

                bool geometryImportSolidBodies = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSolidBodies"); 
                if (geometryImportSolidBodies)
                 {
                    geometryPrefSwitches |= (int)ePrefTypeSwitches.IMPORT_SOLID_BODIES_FLAG;  
                }

                bool geometryImportSurfaceBodies = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSurfaceBodies");
                if (geometryImportSurfaceBodies)
                {
                    geometryPrefSwitches |= (int)ePrefTypeSwitches.IMPORT_SHEET_BODIES_FLAG;
                }

                bool geometryImportLineBodies = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportLineBodies");
                if (geometryImportLineBodies)
                {
                    geometryPrefSwitches |= (int)ePrefTypeSwitches.IMPORT_FIBER_BODIES_FLAG;
                }

                // The combined mask is stored once, after all three body flags have been
                // evaluated.
                globalPreferencesUpdateEventArgs.ValuePreferences[ePrefType.CAD_IMPORT_SWTICHES]  = geometryPrefSwitches;

                eCADImportParameterType geometryImportParameters = DataModelHelper.GetProperty<eCADImportParameterType>(context, geometryDataObjectRef, "GeometryImportParameters");
                globalPreferencesUpdateEventArgs.ValuePreferences[ePrefType.CAD_EQUATION_EXPORT_FILTER_1] = (int)geometryImportParameters;

                string geometryImportParametersFilter = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryImportParametersFilter");
                globalPreferencesUpdateEventArgs.StringPreferences[ePrefType.CAD_EQUATION_EXPORT_FILTER_2] = geometryImportParametersFilter;

                bool geometryImportCadAttributes = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportCadAttributes");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_IMPORT_ATTRIB_MASTER] = geometryImportCadAttributes;

                string geometryImportCadAttributesFilter = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryImportCadAttributesFilter");
                globalPreferencesUpdateEventArgs.StringPreferences[ePrefType.CAD_ATTRIB_EXPORT_FILTER_2] = geometryImportCadAttributesFilter;

                bool geometryImportNamedSelections = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportNamedSelections");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_EXPORT_NAMED_SELECTIONS_MASTER] = geometryImportNamedSelections;

                string geometryImportNamedSelectionsFilter = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryImportNamedSelectionsFilter");
                globalPreferencesUpdateEventArgs.StringPreferences[ePrefType.CAD_EXPORT_NAMED_SELECTIONS_FILTER_2] = geometryImportNamedSelectionsFilter;

                // Update material preference
                bool geometryMaterialProperties = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportMaterialProperties");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_EXPORT_MATERIAL_PROPERTIES] = geometryMaterialProperties;

                enumAnalysisType geometryAnalysisType = DataModelHelper.GetProperty<enumAnalysisType>(context, geometryDataObjectRef, "GeometryImportAnalysisType");
                globalPreferencesUpdateEventArgs.ValuePreferences[ePrefType.CAD_EXPORT_ANALYSIS_TYPE] = (int)geometryAnalysisType;

                bool geometryImportCadAssoc = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportCadAssociativity");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_IMPORT_ASSOCIATIVE] = geometryImportCadAssoc;

                bool geometryImportCoordSystems = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportCoordinateSystems");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_EXPORT_COORDINATE_SYSTEMS] = geometryImportCoordSystems;

                string geometryImportCoordSystemsFilter = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryImportCoordinateSystemsFilter");
                globalPreferencesUpdateEventArgs.StringPreferences[ePrefType.BROWSER_SELECTION_FILTER_2] = geometryImportCoordSystemsFilter;
                
                bool geometryImportUpdateWorkPoints = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportWorkPoints");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_EXPORT_POINTS] = geometryImportUpdateWorkPoints;

                bool geometryImportSaveAttachOnly = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSavePartFile");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.IMPORT_TO_NEW_FILE_MASTER] = geometryImportSaveAttachOnly;

                bool geometryImportImportUsingInstances = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportImportUsingInstances");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_IMPORT_USE_INSTANCES] = geometryImportImportUsingInstances;
                
                bool geometryImportSmartUpdate = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSmartUpdate");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_EXPORT_SMART_UPDATE] = geometryImportSmartUpdate;
                
                enumComparePartsOnUpdateMethod geometryImportComparePartsOnUpdate = DataModelHelper.GetProperty<enumComparePartsOnUpdateMethod>(context, geometryDataObjectRef, "GeometryImportComparePartsOnUpdate");
                globalPreferencesUpdateEventArgs.ValuePreferences[ePrefType.CAD_IMPORT_COMPARE_PARTS_ON_UPDATE_METHOD] = (int)geometryImportComparePartsOnUpdate;

                enumComparePartsTolerance geometryImportComparePartsTolerance = DataModelHelper.GetProperty<enumComparePartsTolerance>(context, geometryDataObjectRef, "GeometryImportComparePartsTolerance");
                globalPreferencesUpdateEventArgs.ValuePreferences[ePrefType.CAD_IMPORT_COMPARE_PARTS_TOLERANCE] = (int)geometryImportComparePartsTolerance;

                bool geometryImportProcessEnclosures = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportProcessEnclosures");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_IMPORT_PROCESS_ENCLOSURES] = geometryImportProcessEnclosures;

                enumMixedImportPref geometryImportMixedResolutionOption = DataModelHelper.GetProperty<enumMixedImportPref>(context, geometryDataObjectRef, "GeometryImportMixedResolutionOption");
                globalPreferencesUpdateEventArgs.ValuePreferences[ePrefType.MIXED_IMPORT_RESOLUTION] = (int)geometryImportMixedResolutionOption;

                enumImportWeightclass geometryImportWeightclass = DataModelHelper.GetProperty<enumImportWeightclass>(context, geometryDataObjectRef, "GeometryImportWeightclass");
                globalPreferencesUpdateEventArgs.ValuePreferences[ePrefType.IMPORT_WEIGHTCLASS] = (int)geometryImportWeightclass;

                bool geometryImportFlattenAssembly = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportFlattenAssembly");
                globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.CAD_IMPORT_IGNORE_TOP_LEVEL_PART] = geometryImportFlattenAssembly;

                string geometryImportFilePath = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryFilePath");

                // The explode-unshared-components setting is added only when Addin.GetFileSuffix
                // reports "SCDOC"; for other files that key is absent from BooleanPreferences.
                if (Addin.GetFileSuffix(geometryImportFilePath) == "SCDOC")
                {
                    bool geometryImportSpaceClaimExplodeUnsharedComponents = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSpaceClaimExplodeUnsharedComponents");
                    globalPreferencesUpdateEventArgs.BooleanPreferences[ePrefType.IMPORT_EXPLODE_UNSHARED_COMPONENTS] = geometryImportSpaceClaimExplodeUnsharedComponents;
                }

                // Any exception from a property read above or from this call is caught and
                // discarded. A failed read therefore means no preferences are sent, and the caller
                // sees no error.
                SpaceClaimHelper.UpdateImportPreferences(globalPreferencesUpdateEventArgs);
            }
            catch (Exception)
            {
            }
        }

        public override List<Dictionary<string, string>> GetTransferDataFeatures()
        {
            return base.GetTransferDataFeatures();
        }

        public override String WriteTransferFile(IFullContext context, DataContainerReference container)
        {
            return base.WriteTransferFile(context, container);
        }
    }
#endregion SpaceClaimGeometryEditor

#region TransferData
    /// <summary>
    /// A data entity with two provided specs: a list of connection GUIDs and a data reference that
    /// defaults to null.
    /// </summary>
    [DataEntity("TransferData", 
        Exposure = ExposureLevel.UserVisible, 
        Usage = SpecUsage.Provided)]
    public class TransferData : DataObject
    {
        [Spec(Usage = SpecUsage.Provided)]
        public List<Guid> ConnectionKeys;

        [Spec(Usage = SpecUsage.Provided, 
            Default = null)]
        public DataReference Data;

        public TransferData(string name, DataObjectContainer container)
            : base(name, container, true) { }

        /// <summary>
        /// List.Add does not check for duplicates, so the same key can be held more than once.
        /// </summary>
        public void AddKey(Guid connectionKey) { ConnectionKeys.Add(connectionKey); }

        /// <summary>
        /// Removes only the first matching key and returns how many remain. Keys [A, B, A] minus A
        /// leaves [B, A] and returns 2; removing an absent key returns the unchanged count.
        /// </summary>
        public int RemoveKey(Guid connectionKey)
        {
            ConnectionKeys.Remove(connectionKey);
            return ConnectionKeys.Count;
        }
    }
#endregion TransferData
}
