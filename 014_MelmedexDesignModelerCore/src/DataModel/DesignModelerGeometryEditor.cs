/*
 * Drives an external DesignModeler client process for one geometry data object. Start launches the
 * client over a ServerToClientConnection, DesignModeler_OnStartClient builds its command line, and
 * dmConnection_OnSetupConnection marshals a callback helper to it. The remote IDesignModelerHelper
 * and the connection are stored in Addin.StaticHelper._GeometryApplicationConnectionObjects, and
 * the callback helper in _DesignModelerCallbackHelpers, both keyed by the object's Guid. The
 * DesignModelerHelper property reads the first dictionary, so most forwarding members need Start
 * to have registered the Guid first. Duplicate re-keys both entries, and Exit or ExitAndWait close
 * the client process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using Melviren.DesignModeler.RemoteItf;
using Melviren.IPC.Remoting.Common;
using Melviren.IPC.Remoting.Server;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.UI;
using Melmedex.Utilities;
using Melmedex.Core.ServiceProviders;

namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Start sets _licPref to 2 in two cases: when the geometry file is a BGD file, or, when there
    /// is no file yet, when an upstream connection has type TurboGeometry. Otherwise it stays 0.
    /// DesignModeler_OnStartClient adds -BladeModel only for the value 2.
    /// </summary>
    public class DesignModelerGeometryEditor : BaseGeometryEditor
    {
        //Stores the license preference.
        internal int _licPref;

        /// <exclude/>
        public DesignModelerGeometryEditor(GeometryDataObject geometryDataObject)
            : base(geometryDataObject)
        {
            _iconName = "cad_designmodeler";
        }

        #region BaseGeometryEditor

        /// <summary>
        /// Forwards to the remote helper, like most members below; DesignModelerHelper is
        /// dereferenced here without a null check.
        /// </summary>
        public override int GetModelerState()
        {
            return DesignModelerHelper.GetModelerState();
        }
        public override bool IsRunning()
        {
            GeometryApplicationConnectionObject geometryApplicationCnnectionObject = null;
            // new Guid(Guid) requires the inherited Guid string to be in a GUID format. A missing
            // entry leaves the out value null, which makes the result false.
            Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(new Guid(Guid), out geometryApplicationCnnectionObject);
            return (geometryApplicationCnnectionObject != null && geometryApplicationCnnectionObject.ServerToClientConnection != null && geometryApplicationCnnectionObject.ServerToClientConnection.IsClientRunningAndConnected());
        }

        /// <summary>
        /// Returns 0 after launching and connecting a new client, 1 when a suitable client is
        /// already connected, and 2 when the connection attempt fails. Traced cases: a connected
        /// interactive client is activated and gives 1; a connected batch client with a batch
        /// request gives 1; a connected batch client with an interactive request is closed and a
        /// new client is started.
        /// </summary>
        public override int Start(IFullContext context, DataContainerReference geometryContainer, bool startInBatchMode, bool suppressUnitBox, string StartupArguments)
        {
            //StartupArguments is not used.

            _suppressUnitBox = suppressUnitBox;
            _startInBatchMode = startInBatchMode;

            //Clear the not-valid cached cell id 
            _geometryDataObject.CachedCellID = "";

            _suppressUnitBox = false;
            //Check if DM is already started
            if (_geometryDataObject.ServerToClientConnection != null && _geometryDataObject.ServerToClientConnection.IsClientRunningAndConnected())
            {
                if (_geometryDataObject.ServerToClientConnection.IsClientBatch())
                {
                    if (startInBatchMode)
                    {
                        _suppressUnitBox = false;
                        return 1;
                    }
                    // An interactive request on a batch client closes that client, then execution
                    // falls through to start a new one.
                    _geometryDataObject.ServerToClientConnection.CloseClientAndDisconnect();
                }
                else
                {
                    // The property is null when no entry for this Guid has been registered, so the
                    // activation is skipped in that case.
                    if (DesignModelerHelper != null)
                        DesignModelerHelper.ActivateWB();
                    _suppressUnitBox = false;
                    return 1;
                }
            }

            //Figure out if GEB or DM
            _licPref = 0;
            // For first time BD opens, this GeometryFilePath id is NOT set. Let's get the file
            // from first upstream connection we find that is TurboGeometry type.
            string filepath = string.Empty;
            filepath = _geometryDataObject.GeometryFilePath;
            if (filepath == "")
            {
                // The loop stops at the first TurboGeometry connection; with none, _licPref stays
                // 0.
                foreach (KeyValuePair<DataReference, Guid> conn in _geometryDataObject.UpstreamConnections)
                {
                    if (conn.Key.Type == "TurboGeometry")
                    {
                        _licPref = 2;
                        break;
                    }
                }
            }
            else
            {
                if (Addin.IsGeometryFileBGD(filepath))
                    _licPref = 2;
            }

            //New ServerToClientConnection
            //Setup our callbacks
            var connection = new ServerToClientConnection();
            // Both handlers are attached before OpenClientAndConnect. DesignModeler_OnStartClient
            // reads _licPref and _startInBatchMode, so those fields are set above before the
            // client is launched.
            connection.OnStartClient += DesignModeler_OnStartClient;
            connection.OnSetupConnection += dmConnection_OnSetupConnection;

            //Start Client connection
            ConnectionResult result = ConnectionResult.AuthenticationFailed;
            // Both branches overwrite the initial AuthenticationFailed value; the connect timeout
            // is 300 s on Unix and 120 s elsewhere.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                result = connection.OpenClientAndConnect(TimeSpan.FromSeconds(5 * 60.0), true);
            else
                result = connection.OpenClientAndConnect(TimeSpan.FromSeconds(2 * 60.0), true);
            // Any non-Success result publishes the GeomEditorTimeOut error, waits for it to be
            // handled and returns 2 without registering anything in the dictionaries.
            if (result != ConnectionResult.Success)
            {
                string msg = Message.Format("GeomEditorTimeOut");
                var reply = new StandardMessageEvent(MessageType.Error, "GeomEditorTimeOut", "DMAddin", msg, null);
                EventManager.FrameworkInstance.PublishAndWait(reply);
                suppressUnitBox = false;
                return 2;
            }

            // The proxy is used only after WaitForRemotingInitialization returns, so the callback
            // helper from dmConnection_OnSetupConnection is already marshalled when ActivateWB
            // runs.
            var dmHelper = connection.Connect(typeof(IDesignModelerHelper)) as IDesignModelerHelper;
            //The below call will block until the callback functions are fired
            dmHelper.WaitForRemotingInitialization();

            dmHelper.ActivateWB();

            // Wrap the IDesignModelerHelper object and associated other objects in an object for wb2
            string argKey = _geometryDataObject.Guid;
            // check if the key already exists: When we duplicate the Geometry DataObject, we copy the Guid because of which we need 
            // to check if the Guid already exists. On duplication we need to remove the previous Guid key and replace it by its duplicate.
           GeometryApplicationConnectionObject geoObj = null;
            // An existing entry is reused and only its helper and connection are replaced, so Add
            // is never called twice for the same key.
            if (!Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(new Guid(argKey), out geoObj))
            {
                geoObj = new GeometryApplicationConnectionObject();
                geoObj.Guid = new Guid(argKey);
                Addin.StaticHelper._GeometryApplicationConnectionObjects.Add(geoObj.Guid, geoObj); // Object required when we close DM if DM has crashed.
            }
            geoObj.DesignModelerHelper = dmHelper;
            geoObj.ServerToClientConnection = connection;

            //Set Length Units.
            SetLengthUnit(Addin.GetLengthUnit(context), Addin.GetAngleUnit(context));
            // Reached only on a fresh start; the early returns above do not resend the length and
            // angle units.
            return 0;
        }

        /// <summary>
        /// Looks up the entry on every access rather than caching it, so it follows the re-keying
        /// done by Duplicate and returns null until Start registers this Guid.
        /// </summary>
        public IDesignModelerHelper DesignModelerHelper
        {
            get
            {
                GeometryApplicationConnectionObject geomApplicationObject = null;
                if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(new Guid(Guid), out geomApplicationObject))
                {
                    return geomApplicationObject.DesignModelerHelper;
                }
                return null;
            }
        }

        /// <summary>
        /// The callback helper is keyed by the Guid property read from the data model. The indexer
        /// assignment replaces any earlier helper for that key instead of throwing as Add would.
        /// </summary>
        void dmConnection_OnSetupConnection(IServerToClientConnection sender, SetupConnectionEventArgs args)
        {
            //Create the callback helper for the geometry
            DataReference geometryRef = _geometryDataObject.GetDataReference();
            DesignModelerCallbackHelper callbackHelper = new DesignModelerCallbackHelper(geometryRef);
            callbackHelper.SetCommandContext(Addin.GetCommandContext());
            Guid key = new Guid(DataModelHelper.GetProperty<string>(Addin.GetCommandContext(), geometryRef, "Guid"));
            // the below condition is added because, we cannot use DataReferences as key since, the same DataReference for Geometry which
            // we have while duplicating(programatically), is used while dragging and dropping the Geometry in the WB2 and we don't have a DM instance attached to it.
            Addin.StaticHelper._DesignModelerCallbackHelpers[key] = callbackHelper; 

            //Marshall our callback object
            sender.MarshalObject(callbackHelper, typeof(IDesignModelerCallbackHelper));
        }

        /// <summary>
        /// Fills in the ProcessStartInfo for the client. Example on Windows in batch mode with
        /// _licPref 2 and port 5000: "-AGApplet -nosplash -notabctrl -port 5000 -wbkey
        /// &lt;encrypted&gt; -b -BladeModel". On Unix the -wbkey part is absent.
        /// </summary>
        void DesignModeler_OnStartClient(IServerToClientConnection sender, StartClientEventArgs eventArgs)
        {
            //If you need to start a remote client with a better process flow you should use a new AppletItf and not temper with BD host client.
            string argumentString = null;
            string wbExeFilePath = getWBExeFilePath();

            argumentString = "-" + StartupApplet.AGApplet.ToString() + " -nosplash -notabctrl -port " + eventArgs.PortToConnectTo;

            //The remote authentication works by passing in wbkey at the startup, so pass the encrypted key through the arguments.
            if (!ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                // A new key is generated on each launch, and only its encrypted form is placed on
                // the command line.
                CryptoHelper cryptoHelper = new CryptoHelper();
                string password = cryptoHelper.GenerateKey();
                string encrypted = cryptoHelper.Encrypt(password);
                argumentString += " -wbkey " + encrypted;
            }

            if (_startInBatchMode)
            {
                argumentString += " -b";
                eventArgs.BatchProcess = true;
            }

            // Handle blade license preference for DM startup.
            if (_licPref == 2)
                argumentString += " -BladeModel";
            //START DM - The below command results in a Callback to dmConnection_OnSetupConnection. 
            //In OnSetupConnection, we marchall the DM Callback Helper to DM
            eventArgs.ProcessStartInfo.Arguments = argumentString;

            //Starting Blade Editor on Linux
            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                // On Unix the launcher is <install>/aisol/.workbench, and PATH is left unchanged.
                String AISOLDIR = PathHelper.InstallDirectory;
                AISOLDIR = Path.Combine(AISOLDIR, @"aisol");
                AISOLDIR = Path.Combine(AISOLDIR, ".workbench");

                eventArgs.ProcessStartInfo.FileName = AISOLDIR;
            }
            else
            {
                //Windows - Prepend the BladeEditor\vxx\ to PATH environment variable.
                AddBladeEditorDirectoryToPATH(eventArgs);
                eventArgs.ProcessStartInfo.FileName = wbExeFilePath;
            }

            // UseShellExecute must be false for the PATH value written into
            // ProcessStartInfo.EnvironmentVariables to reach the new process. The working
            // directory is the same bin directory on both platforms.
            eventArgs.ProcessStartInfo.UseShellExecute = false;
            eventArgs.ProcessStartInfo.WorkingDirectory = PathHelper.MelmedexWBBinDirectory;
        }

        /// <summary>
        /// Builds &lt;install&gt;/aisol/BladeModeler/BladeEditor/&lt;last folder name of the bin
        /// directory&gt; and puts it first in the child's PATH. For a bin directory ending in
        /// Win64, the value becomes ".../BladeEditor/Win64;&lt;PATH&gt;", because PathSeparator is
        /// ';' on Windows. The tail comes from this process's PATH, not from the start info.
        /// </summary>
        private static void AddBladeEditorDirectoryToPATH(StartClientEventArgs eventArgs)
        {
            String vDir = new DirectoryInfo(PathHelper.MelmedexWBBinDirectory).Name;
            String BE_PATH = PathHelper.InstallDirectory;
            BE_PATH = Path.Combine(BE_PATH, "aisol");
            BE_PATH = Path.Combine(BE_PATH, "BladeModeler");
            BE_PATH = Path.Combine(BE_PATH, "BladeEditor");
            BE_PATH = Path.Combine(BE_PATH, vDir);
            eventArgs.ProcessStartInfo.EnvironmentVariables["PATH"] = string.Format("{0}{1}{2}", BE_PATH, Path.PathSeparator, Environment.GetEnvironmentVariable("PATH"));
        }

        /// <exclude/>
        private string getWBExeFilePath()
        {
            //WB2Path = WB2Path/MelmedexWBU.exe
            string wb2ExePath = PathHelper.MelmedexWBBinDirectory;
            wb2ExePath = Path.Combine(wb2ExePath, "MelmedexWBU.exe");
            // The path is returned wrapped in double quotes and is used only as the Windows
            // FileName in DesignModeler_OnStartClient.
            wb2ExePath = "\"" + wb2ExePath + "\"";
            return wb2ExePath;
        }

        /// <summary>
        ///  Notification about duplication.  Break any connection to the old GeometryApplicationConnectionObject
        ///  and store it with the new GUID.  Note that some files may still refer to the bad GUID, but an update
        ///  should happen by the time anyone cares.
        /// </summary>
        public override void Duplicate(IFullContext context, DataReference geometryDataObjectRef, DataReference duplicatedGeometryDataObjectRef, String duplicatedCellFile)
        {
            GeometryApplicationConnectionObject geoObj = null;
            DesignModelerCallbackHelper dmCbHelper = null;
            Guid key = new Guid(DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "Guid"));
            Guid dupKey = new Guid(DataModelHelper.GetProperty<string>(context, duplicatedGeometryDataObjectRef, "Guid"));
            // Nothing happens unless both dictionaries hold a non-null entry under the original
            // Guid. In that case the objects keep their identity and are only moved to dupKey.
            if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(key, out geoObj) && 
                Addin.StaticHelper._DesignModelerCallbackHelpers.TryGetValue(key, out dmCbHelper) && geoObj != null && dmCbHelper != null)
            {
                // Removing before adding keeps the re-adds from throwing when dupKey equals key.
                // If dupKey already holds a different entry in either dictionary, Add throws.
                Addin.StaticHelper._GeometryApplicationConnectionObjects.Remove(key);
                Addin.StaticHelper._DesignModelerCallbackHelpers.Remove(key); 
                geoObj.Guid = dupKey;
                // Points the moved callback helper at the duplicated data reference, so later
                // callbacks refer to the copy.
                dmCbHelper.setGeomDataReference(duplicatedGeometryDataObjectRef);
                Addin.StaticHelper._GeometryApplicationConnectionObjects.Add(dupKey, geoObj);
                Addin.StaticHelper._DesignModelerCallbackHelpers.Add(dupKey, dmCbHelper);
                // Reset the Guid for the copied data. This is important because with callbackhelper info in the dictionary 
                // being updated with the correct data reference, dmCbhelper will still use the older data reference the first
                // time which was passed during the construction and after the first call, the data gets updated.
                ResetGeometryDataObject(context, duplicatedGeometryDataObjectRef);
                // need to redraw the updated scdocx if the appropriate cell file exists.
                if (File.Exists(duplicatedCellFile))
                {
                    // The copy's IsRunning property decides whether the running client is pointed
                    // at the new cell file; the file must also exist.
                    bool vIsRunning = DataModelHelper.GetProperty<bool>(context, duplicatedGeometryDataObjectRef, "IsRunning");
                    if (vIsRunning) // Scdocx file updation is required only when the DM geometry editor is running. If it is not running 
                    // the scdocx file will be updated once the DM editor is envoked.
                    {
                        // Example: "/proj/dp0/SYS/DM/Geom.scdocx" gives the directory
                        // "/proj/dp0/SYS/DM/" with its trailing separator and the file name
                        // "Geom".
                        string cellWorkingDirectory = Path.GetDirectoryName(duplicatedCellFile) + Path.DirectorySeparatorChar;
                        string cellFileName = Path.GetFileNameWithoutExtension(duplicatedCellFile);
                        geoObj.DesignModelerHelper.SetModelPathAndFile(cellWorkingDirectory, cellFileName);
                    }
                }

            }
        }

        /// <summary>
        /// Acts only while a client process is running. The process id is read before the
        /// connection is closed and disposed, and SleepTillProcessIsDead then waits on that id.
        /// </summary>
        public override void Exit()
        {
            if (_geometryDataObject.ServerToClientConnection != null && _geometryDataObject.ServerToClientConnection.IsClientRunning())
            {
                int processId = _geometryDataObject.ServerToClientConnection.ClientProcess.Id;
                _geometryDataObject.ServerToClientConnection.CloseClientAndDisconnect();

                _geometryDataObject.ServerToClientConnection.Dispose();
                Addin.SleepTillProcessIsDead(processId);
            }                     
        }

        /// <summary>
        /// Unlike Exit, the close call is bounded by a 30 s timeout. The process is also waited on
        /// before the connection is released, and Close runs before Dispose.
        /// </summary>
        public override void ExitAndWait()
        {
            if (_geometryDataObject.ServerToClientConnection != null && _geometryDataObject.ServerToClientConnection.IsClientRunning())
            {
                int processId = _geometryDataObject.ServerToClientConnection.ClientProcess.Id;
                _geometryDataObject.ServerToClientConnection.CloseClientAndDisconnect(new TimeSpan(0, 0, 30));
                Addin.SleepTillProcessIsDead(processId);

                _geometryDataObject.ServerToClientConnection.Close();
                _geometryDataObject.ServerToClientConnection.Dispose();
            }       
        }

        /// <summary>
        /// Creates a custom toolbar for the remote application.
        /// </summary>
        /// <param name="tbID">
        /// The unique identifier of the toolbar.
        /// </param>
        /// <returns>
        /// An integer result that denotes the success of the operation. 0 is successful.
        /// </returns>
        public override int CreateCustomToolbar(int tbID)
        {
            // Only toolbar id 0 is handled, through the remote CreateICEngineTbr call; any other
            // id returns -1 without contacting the client.
            if (tbID == 0)
			{
                return DesignModelerHelper.CreateICEngineTbr();
			}
            else 
            {
                return -1;
            }
        } 

        #endregion

        #region IGeometryEditor Members

        /// <summary>
        /// The File/New WB menu item was clicked, we want to close the active graph.
        /// </summary>
        public override void FileNew()
        {
            DesignModelerHelper.FileNew();
        }

        /// <summary>
        /// Open the filePath (filePath is case sensitive in Workbench).
        /// </summary>
        public override int Open(string filePath)
        {
            // A non-zero result publishes a CannotOpenAGDB error, waits for it to be handled, and
            // still returns the remote code to the caller.
            int result = DesignModelerHelper.OpenAGDB(filePath);
            if (result != 0)
            {
                string msg = Message.Format("CannotOpenAGDB");
                var reply = new StandardMessageEvent(MessageType.Error, "ImportFailed", "DMAddin", msg, null);
                EventManager.FrameworkInstance.PublishAndWait(reply);
            }
            return result;
        }

        /// <summary>
        /// Save the .wbpj to filePath.
        /// </summary>
        public override int Save(string filePath)
        {
            return DesignModelerHelper.DoSave(filePath);
        }

        /// <summary>
        /// Import a graph.
        /// </summary>
        public override int Import(string filePath, int fileType)
        {
            // Any fileType other than 0 returns -1. For 0, the editor is reset with
            // AgMenuFileNew(false, true) and the file is passed to ImportBGD with useInternal
            // "false". A non-empty returned string counts as success (0); a null or empty string
            // leaves -1.
            int functionResult = -1;
            if (fileType == 0) //.scdoc
            {
                var paramDict = new Dictionary<string, string>();
                paramDict["Filename"] = filePath;
                paramDict["useInternal"] = "false";
                DesignModelerHelper.AgMenuFileNew(false, true);
                if (!String.IsNullOrEmpty(DesignModelerHelper.ImportBGD(paramDict)))
                {
                    functionResult = 0;
                }
            }
            return functionResult;
        }

        /// <summary>
        /// Import a BGD file into geometry editor.
        /// </summary>
        public override string ImportBGD(Dictionary<string, string> importOptions)
        {
            return DesignModelerHelper.ImportBGD(importOptions);
        }

        /// <summary>
        /// Export a graph.
        /// </summary>
        public override int Export(string strFileName)
        {
            return DesignModelerHelper.Export(strFileName);
        }

        /// <summary>
        /// Generate the results.
        /// </summary>
        public override int Generate()
        {
            return DesignModelerHelper.Generate();
        }

        /// <summary>
        /// Run the ScDM Script.
        /// </summary>
        public override int RunScript(string filePath, bool useAsMacro)
        {
            return DesignModelerHelper.RunScript(filePath, useAsMacro);
        }

        public override void RefreshImportFeature(string filePath, string projectFolder)
        {
            DesignModelerHelper.RefreshImportFeature(filePath, projectFolder);
        }

        public override void RefreshAttachFeature(string filePath, string projectFolder, bool useEditorParams)
        {
            DesignModelerHelper.RefreshAttachFeature(filePath, projectFolder, useEditorParams);
        }

        public override void ReplaceImportFeatureSource(string originalPath, string newPath, string projectFolder)
        {
            DesignModelerHelper.ReplaceImportFeatureSource(originalPath, newPath, projectFolder);
        }

        public override void ReplaceAttachFeatureSource(string originalPath, string newPath, string projectFolder)
        {
            DesignModelerHelper.ReplaceAttachFeatureSource(originalPath, newPath, projectFolder);
        }

        public override void RepairImportAttachFeatureSource(string originalPath, string newPath, bool isRepaired)
        {
            DesignModelerHelper.RepairImportAttachFeatureFileSource(originalPath, newPath, isRepaired);
        }

        public override void RegisterFiles()
        {
            DesignModelerHelper.RegisterFeatureFiles();
        }

        public override void RefreshGUI()
        {
            DesignModelerHelper.RefreshGUI();
        }

        public override int RefreshImportBGDFeatures(Dictionary<string, Dictionary<string, string>> featureList)
        {
            return DesignModelerHelper.RefreshImportBGDFeatures(featureList);
        }

        public override void RefreshICEngineManagerFeature(Dictionary<string, double> inputParameters)
        {
            DesignModelerHelper.RefreshICEngineManagerFeature(inputParameters);

        }

        public override void UpdateCADParameters()
        {
            DesignModelerHelper.UpdateCADParameters();
        }

        public override void UpdateParameters(Dictionary<string, double> paramsInWB2, int[] unitArray, out bool isParamAssignmentSucceeded, out bool isParameterValuesChanged)
        {
            DesignModelerHelper.UpdateParameters(paramsInWB2, unitArray, out isParamAssignmentSucceeded, out isParameterValuesChanged);
        }

        public override void RemoveParametersCreatedDuringTheSession(Guid dataRefGuid)
        {
            // Uses the callback dictionary rather than DesignModelerHelper. The indexer throws
            // KeyNotFoundException when no helper was registered for dataRefGuid.
            var dmCallbackHelper = Addin.StaticHelper._DesignModelerCallbackHelpers[dataRefGuid];
            dmCallbackHelper.RemoveParametersCreatedDuringTheSession();
        }

        public override void UpdateAllWB2ToEditorPreferences(IFullContext context, Dictionary<string, object> WB1PreferencesMap)
        {
            // The whole map is forwarded unchanged, and context is not used.
            DesignModelerHelper.UpdateAllWB2ToWB1Preferences(WB1PreferencesMap);
        }

        /// <summary>
        /// This will ensure that we do not close WB2 when the user tries to close DM i.e we cannot close WB2 if its parent has ownership
        /// </summary>
        public override void RegisterWithWB1()
        {
            // Nothing is registered in batch mode. Process.GetProcessById throws if the id
            // returned by the client does not name a running process.
            if (!_startInBatchMode)
            {
                //  Tell WB1 that this process is DesignModeler so we don't close WB1 if user closes DM
                int processId = DesignModelerHelper.GetProcessId();
                Process process = Process.GetProcessById(processId);
                Singleton<ProcessMonitor>.Instance.RegisterExternalProcess(process);
            }
        }

        public override void SetProjectSaveStatus(int status)
        {
            DesignModelerHelper.SetProjectSavedStatus(status);
        }

        public override string GetPlugInInstance()
        {
            return DesignModelerHelper.GetPlugInInstance();
        }
        public override void SetProjectName(string name)
        {
            DesignModelerHelper.SetProjectName(name);
        }
        public override void SetSystemName(string name)
        {
            DesignModelerHelper.SetSystemName(name);
        }
        public override void SetSystemId(string id)
        {
            DesignModelerHelper.SetSystemId(id);
        }
        public override void SetUniqueSystemName(string name)
        {
            DesignModelerHelper.SetUniqueSystemName(name);
        }
        public override void SetFrameworkPID(int pid)
        {
            DesignModelerHelper.SetFrameworkPID(pid);
        }

        /// <summary>
        /// The unit codes pass unchanged to the remote SetDMUnits.
        /// </summary>
        protected override void SetUnitSystem(int lengthUnit, int angleUnit)
        {
            DesignModelerHelper.SetDMUnits(lengthUnit, angleUnit);
        }

        public override void SetNeedSaving(int flag)
        {
            DesignModelerHelper.SetNeedSaving(flag);
        }

        public override int GetNeedSaving()
        {
            return DesignModelerHelper.GetNeedSaving();
        }

        public override String GetModelFile()
        {
            return DesignModelerHelper.GetModelFile();
        }

        public override void SetGeometryCellRefreshing(bool refreshing)
        {
            DesignModelerHelper.SetGeometryCellRefreshing(refreshing);
        }

        public override void AllowCallbacks(bool enable)
        {
            DesignModelerHelper.AllowCallBacks(enable);
        }

        public override int AttachToGeometry(string fileName, string plugInName, int importAttachOption, bool isTransferredGeom)
        {
            return DesignModelerHelper.AttachToGeometry(fileName, plugInName, importAttachOption, isTransferredGeom);
        }

        public override void UpdateGeometryPreferences(IFullContext context, DataReference geometryDataObjectRef)
        {
            int scdocBodyPreference = 0;

            // Collects every import preference from the data object's properties into one
            // GlobalPreferencesUpdateEventArgs and sends it in a single UpdateGlobalPreferences
            // call. Any exception, from a property read or the remote call, is caught and ignored,
            // so nothing is sent if one read fails.
            try
            {
                GlobalPreferencesUpdateEventArgs preferenceUpdateData = new GlobalPreferencesUpdateEventArgs();

                bool solids = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSolidBodies");
                if (solids)
                {
                    scdocBodyPreference |= 0x8; // eTGM_PREF_SOLIDS
                }
                bool sheets = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSurfaceBodies");
                if (sheets)
                {
                    scdocBodyPreference |= 0x4; // eTGM_PREF_SHEETS
                }

                bool lines = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportLineBodies");
                if (lines)
                {
                    scdocBodyPreference |= 0x2; // eTGM_PREF_LINES
                }

                // The body flags combine by bitwise OR. Example: solids and lines on, sheets off
                // gives 0x8 | 0x2 = 0xA (10); with all three off the value is 0.
                preferenceUpdateData.ValuePreferences[ePrefType.eIMPORT_BODIES] = scdocBodyPreference;

                // parameters
                eCADImportParameterType paramType = DataModelHelper.GetProperty<eCADImportParameterType>(context, geometryDataObjectRef, "GeometryImportParameters");
                // Enum-typed properties are sent as their integer values in ValuePreferences,
                // while booleans and filter strings go to their own maps.
                preferenceUpdateData.ValuePreferences[ePrefType.eIMPORT_PARAMETERS_AS] = (int)paramType;

                string paramFilter = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryImportParametersFilter");
                preferenceUpdateData.StringPreferences[ePrefType.eIMPORT_PARAMETERS_CHOICE] = paramFilter;
                
                //attributes
                bool attributes = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportCadAttributes");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_CONVERT_ATTRIBUTES] = attributes;

                string attributeFilter = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryImportCadAttributesFilter");
                preferenceUpdateData.StringPreferences[ePrefType.eIMPORT_ATTRIBUTES_CHOICE] = attributeFilter;

                // named selections
                bool namedSelections = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportNamedSelections");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_CONVERT_NAMED_SELS] = namedSelections;

                string namedSelsFilter = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryImportNamedSelectionsFilter");
                preferenceUpdateData.StringPreferences[ePrefType.eIMPORT_NAMED_SELS_CHOICE] = namedSelsFilter;

                //material
                bool materialProperties = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportMaterialProperties");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_MATERIAL_PROPS] = materialProperties;

                // analysistype
                enumAnalysisType analysisType= DataModelHelper.GetProperty<enumAnalysisType>(context, geometryDataObjectRef, "GeometryImportAnalysisType");
                preferenceUpdateData.ValuePreferences[ePrefType.eIMPORT_ANALYSIS_TYPE] = (int)analysisType;

                //associativity
                bool associativity = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportCadAssociativity");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_ASSOCIATIVITY] = associativity;

                //Coordinates Systems
                bool coordinateSystems = DataModelHelper.GetProperty<bool>(context,  geometryDataObjectRef, "GeometryImportCoordinateSystems");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_COORDINATE_SYSTEMS] = coordinateSystems;

                string csFilter = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryImportCoordinateSystemsFilter");
                preferenceUpdateData.StringPreferences[ePrefType.eIMPORT_COORD_SYS_CHOICE] = csFilter;
                
                //Workpoints
                bool workpoints = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportWorkPoints");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_WORKPOINTS] = workpoints;

                //Individual File Loading
                bool individualLoading = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSavePartFile");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_CREATE_FILE_PER_BODY] = individualLoading;

                //Import using instances
                bool importUsingInstance = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportImportUsingInstances");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_USING_INSTANCES] = importUsingInstance;

                //Smart update
                bool smartUpdate = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSmartUpdate");
                preferenceUpdateData.BooleanPreferences[ePrefType.eUPDATE_SMART] = smartUpdate;

                //Compare Parts on Update
                enumComparePartsOnUpdateMethod proxyComparePartsMethod = DataModelHelper.GetProperty<enumComparePartsOnUpdateMethod>(context, geometryDataObjectRef, "GeometryImportComparePartsOnUpdate");
                preferenceUpdateData.ValuePreferences[ePrefType.eUPDATE_PART_COMPARE_METHOD] = (int)proxyComparePartsMethod;

                //Compare Parts on Update Tolerance
                enumComparePartsTolerance proxyPartsCompareTolerance = DataModelHelper.GetProperty<enumComparePartsTolerance>(context, geometryDataObjectRef, "GeometryImportComparePartsTolerance");
                preferenceUpdateData.ValuePreferences[ePrefType.eUPDATE_PART_COMPARE_TOLERANCE] = (int)proxyPartsCompareTolerance;

                //Process Enclosures
                bool proxyProcessEnclosures = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportProcessEnclosures");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_PROCESS_ENCLOSURES] = proxyProcessEnclosures;

                bool proxyDecomposeDisjointFaces = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportDecomposeDisjointFaces");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_DECOMPOSE_DISJOINT_FACES] = proxyDecomposeDisjointFaces;

                //Mixed Import Preference
                enumMixedImportPref proxyMixedImportPref = DataModelHelper.GetProperty<enumMixedImportPref>(context, geometryDataObjectRef, "GeometryImportMixedResolutionOption");
                preferenceUpdateData.ValuePreferences[ePrefType.eIMPORT_MIXED_RESOLUTION_OPTION] = (int)proxyMixedImportPref;

                //Mixed Import Preference Weightclass
                enumImportWeightclass proxyImportWeightclass = DataModelHelper.GetProperty<enumImportWeightclass>(context, geometryDataObjectRef, "GeometryImportWeightclass");
                preferenceUpdateData.ValuePreferences[ePrefType.eIMPORT_WEIGHTCLASS] = (int)proxyImportWeightclass;

                bool proxyFlattenAssembly = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportFlattenAssembly");
                preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_FLATTEN_ASSEMBLY_NODES] = proxyFlattenAssembly;

                // For SC files specific preferences
                string resFile = DataModelHelper.GetProperty<string>(context, geometryDataObjectRef, "GeometryFilePath");
                // The explode-unshared-components preference is added only when the suffix of
                // GeometryFilePath equals "SCDOC" exactly. Otherwise that key is absent from
                // BooleanPreferences.
                if (Addin.GetFileSuffix(resFile) == "SCDOC")
                {
                    bool proxyExplodeUnsharedComp = DataModelHelper.GetProperty<bool>(context, geometryDataObjectRef, "GeometryImportSpaceClaimExplodeUnsharedComponents");
                    preferenceUpdateData.BooleanPreferences[ePrefType.eIMPORT_SPACECLAIM_EXPLODE_UNSHARED_COMPONENTS] = proxyExplodeUnsharedComp;
                }
                DesignModelerHelper.UpdateGlobalPreferences(preferenceUpdateData);
            }
            catch (Exception)
            {
            }
        }

        public override List<Dictionary<string, string>> GetTransferDataFeatures()
        {
            return DesignModelerHelper.GetTransferDataFeatures();
        }

        /// <summary>
        /// Returns the full transfer file path, or null after publishing an error when the remote
        /// write returns non-zero. Example: a unique directory name SYS gives &lt;active design
        /// point&gt;/SYS/DM/tgcaddata_SYS.x_b.
        /// </summary>
        public override string WriteTransferFile(IFullContext context, DataContainerReference container)
        {
            try
            {
                string directoryName = Addin.GetUniqueSystemDirectoryForContainer(context, container);
                string transferDirectory = Path.Combine(context.Project.FileManager.GetActiveDesignPointDirectoryPath(), directoryName);
                transferDirectory = Path.Combine(transferDirectory, DesignModelerStringConstants.szAddinDirectoryName);
                // Directory.CreateDirectory does nothing when the folder already exists, so
                // repeated writes reuse it.
                Directory.CreateDirectory(transferDirectory);

                transferDirectory = Path.Combine(transferDirectory, "tgcaddata_" + directoryName + ".x_b");
                int result = DesignModelerHelper.WritePSTransferFile(transferDirectory);

                if (result != 0)
                {
                    throw new ApplicationException("BladeEditor: Failed to write CAD transfer file.");
                }
                return transferDirectory;
            }
            catch (ApplicationException e)
            {
                // Only ApplicationException is caught, so other exceptions from path building or
                // the remote call reach the caller. The exception text is passed to Message.Format
                // as given.
                StandardErrorEvent error = new StandardErrorEvent("TransferFileException", "BladeEditor", Message.Format(e.Message), null);
                EventManager.FrameworkInstance.PublishAndWait(error);
                return null;
            }
        }
        
        #endregion

    }
}
