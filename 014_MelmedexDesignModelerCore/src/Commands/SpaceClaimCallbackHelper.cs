/*
 * Lets an external geometry application call back into the project through remoting, turning each
 * callback (file save, parameter create/change/rename/remove, state change, busy flag, exit) into
 * project commands and queries. Every callback works from two fields: the geometry data reference,
 * whose Container and "Guid" property locate the related data and the shared connection and helper
 * dictionaries, and the command context set through SetCommandContext. Most methods use that
 * context without checking it, so SetCommandContext must run before them. Parameters created by
 * the application are collected in a list that onFileSave clears and
 * RemoveParametersCreatedDuringTheSession removes from the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Melmedex.Core;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.Core.Units;

using Melmedex.Core.Preference.Queries;

using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Persistence.Commands;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Commands;



using Melmedex.UI;

using Melmedex.WBDBMigrate;

using Melviren.DesignModeler.RemoteItf;



using Melmedex.Addins.Infrastructure.Remoting;

using Melmedex.Addins.Infrastructure.StaticHelpers;



using System.Runtime.Remoting.Lifetime;
using Melviren.IPC.Remoting.Common;
using Melviren.SpaceClaim.RemoteItf;


namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Derives from MarshalByRefObject, so the remote process gets a proxy and its calls run here
    /// against this instance's fields rather than against a copy.
    /// </summary>
    public class SpaceClaimCallbackHelper: MarshalByRefObject, ISpaceClaimCallbackHelper
    {
        /// <summary>
        /// Stays null until SetCommandContext is called; only onStateChange and
        /// getCurrentWorkingDirectory check it for null before using it.
        /// </summary>
        private IFullContext _commandContext = null;
        /// <summary>
        /// Its Container is used to find the "Geometry" data reference and to register files, and
        /// its "Guid" property, parsed with new Guid (which throws on a malformed string), keys the
        /// static connection and helper dictionaries.
        /// </summary>
        private DataReference _geomRef = null;

        // Caching boilerplate so that they don't have to be reproduced by callbacks (which need to be fast enough).
        private List<DataReference> _parametersCreatedDuringSCSession = null;

        /// <summary>
        /// Replaces only the reference; the session parameter list and the command context are
        /// kept.
        /// </summary>
        public void setGeomDataReference(DataReference dr)
        {
            _geomRef = dr;
        }

        public SpaceClaimCallbackHelper(DataReference dr)
        {
            _geomRef = dr;
            _parametersCreatedDuringSCSession = new List<DataReference>();
        }

        /// <summary>
        /// Lease times can only be assigned while the lease is still in its Initial state; once it
        /// is active, setting them raises a remoting exception, so later calls just return the
        /// existing lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();

            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = RemotingLifeTimes.InitialLeaseTime;
                lease.SponsorshipTimeout = RemotingLifeTimes.SponsorshipTimeout;
                lease.RenewOnCallTime = RemotingLifeTimes.RenewOnCallTime;
            }            

            return lease;
        }

        public void SetCommandContext(IFullContext context)
        {
            _commandContext = context;
        }

        /// <summary>
        /// Removes every parameter recorded since the list was last cleared by onFileSave, but does
        /// not empty the list itself, so a second call passes the same references again.
        /// </summary>
        public void RemoveParametersCreatedDuringTheSession()
        {
            foreach (DataReference pr in _parametersCreatedDuringSCSession)
            {
                RemoveParameterCommand.InternalExecute(_commandContext, _geomRef, pr);
            }
        }

        /// <summary>
        /// The window operation goes through the window's own Invoke, so BringToFront runs through
        /// the window rather than on the remoting thread that delivered the callback.
        /// </summary>
        delegate void bringToFrontDelegate();
        void bringToFrontInvoker()
        {
            Addin.GetGuiOperationContext().Workspace.FrameWindow.Window.BringToFront();
        }

        /// <summary>
        /// Any exception, including one from Invoke, is swallowed, so a failed raise has no visible
        /// effect.
        /// </summary>
        public void onRaiseProjectWindow()
        {
            try
            {
                bringToFrontDelegate d = new bringToFrontDelegate(this.bringToFrontInvoker);
                Addin.GetGuiOperationContext().Workspace.FrameWindow.Window.Invoke(d);
            }
            catch (Exception ex)
            { }
        }


        // Catch the state change by refreshing the state of Geometry within ProjectSchematic.
        public void onStateChange(int stateValue)
        {
            if (null != _commandContext && null != _geomRef)
            {
                DataReference dr = Addin.GetDataReferenceFromContainer(_commandContext, _geomRef.Container, "Geometry");
                // -1 and 0 end in Unknown; 1 passes through NeedsUpdate and then also ends in
                // Unknown; any other value leaves the state untouched.
                if (stateValue == 0 || stateValue == -1)
                {
                    // Successful Update.
                    Addin.SetState(_commandContext, dr, State.Unknown, "State");
                }
                else if (stateValue == 1)
                {
                    // Unsuccessful Update.
                    Addin.SetState(_commandContext, dr, State.NeedsUpdate, "State");
                    Addin.SetState(_commandContext, dr, State.Unknown, "State");
                }
            }
        }

        /// <summary>
        /// Returns at once when the saved file does not exist, which also leaves the session
        /// parameter list uncleared.
        /// </summary>
        public void onFileSave(string filename)
        {
            if (!File.Exists(filename))
            {
                return;
            }

            string currentRegisteredFileName = string.Empty;
            bool fileNameChanged = false;

            DataReference fileRef = null;

            fileRef = _geomRef.GetProperty<DataReference>(_commandContext, "GeomFileReference");
            if (fileRef != null)
            {
                // A dead file reference only provides the old name from "GeometryFilePath"; the
                // else branch below still marks the name as changed.
                if (!fileRef.IsAlive)
                {
                    currentRegisteredFileName = _geomRef.GetProperty<string>(_commandContext, "GeometryFilePath");
                }
            }

            if (fileRef != null && fileRef.IsAlive)
            {
                currentRegisteredFileName = fileRef.GetProperty<string>(_commandContext, "Location");
                // Plain string equality, so paths that differ only in letter case or separators
                // count as a change and lead to unregistering and re-registering.
                if (currentRegisteredFileName != filename)
                {
                    fileNameChanged = true;
                }
            }
            else
            {
                // Blank ProjectSchematic case or File does not exist at all
                fileNameChanged = true;
            }

            if (fileNameChanged)
            {
                // Unregistering is only attempted when the old file reference is still alive; a
                // dead or missing reference goes straight to registration.
                if (fileRef != null && fileRef.IsAlive)
                {
                    // Unregister currentRegisteredFileName
                    bool isAddinFile = Addin.IsDMAddinFile(_commandContext, currentRegisteredFileName);
                    bool isNonDesignPointFile = !Addin.IsDesignPointFile(_commandContext, currentRegisteredFileName);

                    bool doUnregister = false;

                    // A file that is not a design point file and passes IsGeometryFileSCDOC is
                    // always unregistered; an addin file is unregistered only when the newly saved
                    // filename lies in the base design point directory.
                    if (isNonDesignPointFile && Addin.IsGeometryFileSCDOC(currentRegisteredFileName))
                    {
                        doUnregister = true;
                    }
                    else if (isAddinFile)
                    {
                        var directoryName = _commandContext.Project.FileManager.GetDesignPointNameFromFile(filename);
                        if (directoryName == _commandContext.Project.FileManager.BaseDesignPointDirectoryName)
                        {
                            doUnregister = true;
                        }
                    }

                    if (doUnregister)
                    {
                        Addin.UnregisterGeometryFile(_commandContext, _geomRef.Container, fileRef, isAddinFile);
                    }
                }

                // Register file.
                fileRef = Addin.RegisterGeometryFile(_commandContext, _geomRef.Container, filename);
                // Registration comes first so that the returned reference can be stored with the
                // geometry data properties.
                Addin.UpdateGeometryDataObjectProperties(_commandContext, _geomRef.Container, filename, fileRef);
            }

            // Runs after every save of an existing file, whether or not the name changed, so later
            // removal only affects parameters created after this save.
            _parametersCreatedDuringSCSession.Clear();
        }

        /// <summary>
        /// Adds the path to the connection's deletion list at most once; null or empty paths, and
        /// an id with no connection object, are ignored.
        /// </summary>
        public void onQueueFileForPostSCStopRemoval(string filePath)
        {
            Guid id = new Guid(_geomRef.GetProperty<string>(_commandContext, "Guid"));
            GeometryApplicationConnectionObject scConnectionObject = null;
            if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(id, out scConnectionObject))
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    if (!scConnectionObject.FilesForPostStopDeletion.Contains(filePath))
                    {
                        scConnectionObject.FilesForPostStopDeletion.Add(filePath);
                    }

                }
            }
        }

        /// <summary>
        /// Ignored when no connection object exists for this geometry's id.
        /// </summary>
        public void onAllowProcessTermination(bool allowTermination)
        {
            Guid id = new Guid(_geomRef.GetProperty<string>(_commandContext, "Guid"));
            GeometryApplicationConnectionObject scConnectionObject = null;
            if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(id, out scConnectionObject))
            {
                scConnectionObject.AllowProcessTermination = allowTermination;
            }
        }

        /// <summary>
        /// Returns the resolved geometry path, or "" when resolving or moving to backup throws; the
        /// move only happens when the path is non-empty and the file exists.
        /// </summary>
        public string onCloseSC(bool moveFileToBackup)
        {
            bool saveFailed = false;
            string filename = "";

            // This guards against the scenario where geometry is deleted outside DM(e.g file is pulled out of shared topology) and then saved.
            try
            {
                filename = Addin.ResolveTargetFilePath(_commandContext, _geomRef.Container, "Geometry", null, null);

                if (moveFileToBackup)
                {
                    if (!String.IsNullOrEmpty(filename))
                    {
                        if (File.Exists(filename))
                        {
                            _commandContext.Project.FileManager.MoveFileToBackup(filename);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                filename = "";
                saveFailed = true;
            }


            if (saveFailed)
            {
                // The error shown is the localized message followed by the project files directory
                // path, and PublishAndWait blocks until the event is handled.
                string message = Message.Format("SaveFailedBecauseOfNoPermission") + _commandContext.Project.FileManager.ProjectFilesDirectoryPath;
                StandardMessageEvent warningEvent = new StandardMessageEvent(MessageType.Error, "ExceptionTypeString", "DMAddin", message, null, null, null);
                EventManager.FrameworkInstance.PublishAndWait(warningEvent);
            }

            return filename;
        }

        /// <summary>
        /// Always creates a length-type input parameter with unit -1; only a non-null result is
        /// recorded for later removal.
        /// </summary>
        public void onParameterCreated(string parameterName, double parameterValue)
        {
            int unitType = (int)UnitType.Length;
            int unit = -1;

            var drParam = CreateParameterInvoker.InvokeAndWait(_commandContext, _geomRef, parameterName,
                _inputParamAccessType, parameterValue,
                unitType, unit, null, null, null);

            if (drParam != null)
            {
                _parametersCreatedDuringSCSession.Add(drParam);
            }
        }

        public void onParameterChanged(string parameterName, double parameterValue)
        {
            int unitType = (int)UnitType.Length;
            int unit = -1;
            // Same text as _inputParamAccessType, since an enum's ToString gives the member name.
            string access = "eGeometryParameterInput";

            ChangeParameterInvoker.InvokeAndWait(_commandContext, _geomRef, parameterName, parameterValue, unitType, unit, access);

            // Clears the out-of-date flag and then calls onStateChange(0), which sets the Geometry
            // state to Unknown; onParameterChanged2 does not do this state refresh.
            _geomRef.SetProperty(_commandContext, "AreParametersOutOfDate", false);

            // Catch the state change by refreshing the state of Geometry.
            onStateChange(0);
        }

        public void onParameterRenamed(string parameterName, string newParameterName)
        {
            // Prefers the ambient command context when one is available; otherwise falls back to
            // the stored context, which is still used for the flag below.
            bool ctxAvailable = CurrentContext.IsAvailable;
            bool isCmdCtx = CurrentContext.IsCommandContext;
            if (ctxAvailable && (isCmdCtx == true))
            {
                RenameDMParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext, _geomRef, parameterName, newParameterName);
            }
            else
            {
                RenameDMParameterCommand.InvokeAndWait(_commandContext, _geomRef, parameterName, newParameterName);
            }

            _geomRef.SetProperty(_commandContext, "AreParametersOutOfDate", false);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these access strings are ready
        /// for the first callback.
        /// </summary>
        private string _inputParamAccessType = GeometryParameterAccess.eGeometryParameterInput.ToString();
        private string _outputParamAccessType = GeometryParameterAccess.eGeometryParameterOutput.ToString();
        private object _callbackMutex = new object();

        /// <summary>
        /// Only nReadOnly == 1 makes an output parameter; 0, 2 or any other value makes an input
        /// parameter.
        /// </summary>
        public void onParameterCreated2(string parameterName, double parameterValue, int unitType, int unit, int nReadOnly)
        {
            string accessType = (nReadOnly == 1) ? _outputParamAccessType : _inputParamAccessType;

            DataReference drParam = CreateParameterInvoker.InvokeAndWait(_commandContext, _geomRef, parameterName,
                accessType, parameterValue, unitType, unit, null, null, null);

            if (null != drParam)
            {
                _parametersCreatedDuringSCSession.Add(drParam);
            }
        }

        // Although Geometry does not seem to use 'Input Parameter Changed' most of the times but still there is no harm in setting "AreParametersOutOfDate".
        public void onParameterChanged2(string parameterName, double parameterValue, int unitType, int unit, int nReadOnly)
        {
            string accessType = (nReadOnly == 1) ? _outputParamAccessType : _inputParamAccessType;
            ChangeParameterInvoker.InvokeAndWait(_commandContext, _geomRef, parameterName, parameterValue, unitType, unit, accessType);
            _geomRef.SetProperty(_commandContext, "AreParametersOutOfDate", false);
        }

        /// <summary>
        /// The removal runs inside RemotingEventHelper.FrameworkAutoEvent; the session parameter
        /// list is not changed here.
        /// </summary>
        public void onParameterRemoved(string parameterName)
        {
            RemotingEventHelper.FrameworkAutoEvent(false,
                 () =>
                 {
                     RemoveParameterInvoker.InvokeAndWait(_commandContext, _geomRef, parameterName);
                 }
                );
            
        }

        /// <summary>
        /// Returns the FrameworkBusy code only for FrameworkBusyException; any other exception
        /// propagates to the remote caller.
        /// </summary>
        public int onSaveProject()
        {
            try
            {
                if (UIManager.IsRunningInteractively)
                {
                    UIManager.Instance.InvokeOperation(typeof(Melmedex.UI.Standard.SaveProjectOperation));
                }
                else
                {
                    SaveCommand.InvokeAndWait(_commandContext, null, true);
                }
            }
            catch (FrameworkBusyException e)
            {
                return (int)FrameworkBusyCode.FrameworkBusy;
            }
            return (int)FrameworkBusyCode.NoError;
        }
        /// <summary>
        /// Special paths, as judged by IsFilePathSpecial, are never registered.
        /// </summary>
        public void registerImportedFile(string filename)
        {
            if (Addin.IsFilePathSpecial(filename))
            {
                return;
            }

            Addin.RegisterGeometryFile(_commandContext, _geomRef.Container, filename);
        }

        public void unregisterImportedFile(string filename)
        {
            if (Addin.IsFilePathSpecial(filename))
            {
                return;
            }

            // Nothing happens when the file is not registered.
            DataReference fileRef = GetRegisteredFileQuery.InvokeAndWait(_commandContext, filename);
            if (fileRef != null)
            {
                bool isAddinFile = Addin.IsDMAddinFile(_commandContext, filename);
                bool isNonDesignPointFile = !Addin.IsDesignPointFile(_commandContext, filename);

                // Only addin files or files outside design points are unregistered; a failure is
                // swallowed so the file stays registered and a later call can try again.
                if (isAddinFile || isNonDesignPointFile)
                {
                    try
                    {
                        Addin.UnregisterGeometryFile(_commandContext, _geomRef.Container, fileRef, false);
                    }
                    catch (Exception ex)
                    {
                        // Some files might be opened in another process, we need to ignore and (re)try again later.
                    }
                }

            }
        }

        /// <summary>
        /// Returns null when no command context has been set.
        /// </summary>
        public string getCurrentWorkingDirectory()
        {          
            if (_commandContext != null)
            {
                var directoryPath = _commandContext.Project.FileManager.GetActiveDesignPointDirectoryPath();
                return directoryPath;
            }            
            return null;
        }


        public void onBusyStateChange(int isBusy)
        {
            Guid id = new Guid(_geomRef.GetProperty<string>(_commandContext, "Guid"));
            GeometryApplicationConnectionObject scConnectionObject = null;
            if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(id, out scConnectionObject))
            {
                // 0 maps to false and any nonzero value, such as 1 or -1, maps to true.
                scConnectionObject.IsGeometryAppBusy = isBusy == 0 ? false : true;
            }
        }

        public string onGetUserFolderPath()
        {
            string userFolderPath = Addin.GetUserFolderPath(_commandContext);
            return userFolderPath;
        }

        /// <summary>
        /// If the preference is not a string, "as" gives null and null plus the separator is just
        /// the separator, e.g. "\"; only an exception switches to the user folder, which is
        /// returned without an added separator.
        /// </summary>
        public string onGetPermanentFilesFolderPath()
        {
            string projectPermanentFilesFolder = string.Empty;
            try
            {
                projectPermanentFilesFolder = GetPreferenceValueQuery.InvokeAndWait(_commandContext, "ProjectPermanentFilesFolder") as string;
                projectPermanentFilesFolder = projectPermanentFilesFolder + Path.DirectorySeparatorChar;
            }
            catch (Exception)
            {
                projectPermanentFilesFolder = onGetUserFolderPath();
            }
            return projectPermanentFilesFolder;
        }

        public void onRefreshInput()
        {
            RefreshGeometryInvoker.InvokeAndWait(_commandContext, _geomRef.Container, null);        
        }

        /// <summary>
        /// True when at least one modified upstream container has outputs generated at a time above
        /// 0; otherwise, including when there are no such containers, the result is the
        /// "AreSCParametersOutOfDate" property.
        /// </summary>
        public bool DoesNeedRefresh()
        {
            bool doesNeedRefresh = false;
            bool hasValidData = false;

            var geometrySources = GetModifiedUpstreamContainersQuery.InvokeAndWait(_commandContext, _geomRef.Container, null);
            doesNeedRefresh = (geometrySources.Count > 0);

            foreach (var source in geometrySources)
            {
                // E.g. two modified sources both reporting 0 leave hasValidData false, so the
                // modification is ignored and the property decides.
                var t = _commandContext.Project.GetOutputsLastGeneratedTime(source);
                if (t > 0)
                {
                    hasValidData = true;
                    break;
                }
            }

            if (!hasValidData)
            {
                doesNeedRefresh = false;
            }

            if (!doesNeedRefresh)
            {
                doesNeedRefresh = _geomRef.GetProperty<bool>(_commandContext, "AreSCParametersOutOfDate");
            }
            return doesNeedRefresh;
        }

        /// <summary>
        /// Cleans the cell, resets it under the container write lock, then restarts tracking; an
        /// exception skips the remaining steps without any report.
        /// </summary>
        public void onCleanUpGeometryCell()
        {
            try
            {
                Addin.CleanUpGeometryCell(_commandContext, _geomRef);

                using (_commandContext.ContainerWriteLock(_geomRef.Container))
                {
                    _commandContext.Project.ResetForClean(_geomRef.Container);
                }

                _commandContext.Project.StartTrackingSignificantData(_geomRef.Container);
            }
            catch
            { }
        }

        /// <summary>
        /// Any failure, including a missing Geometry reference or a null property value, yields an
        /// empty string.
        /// </summary>
        public string GetGeometryCellPreference(string preferenceName)
        {
            string value = string.Empty;
            try
            {
                var geoDataReference = Addin.GetDataReferenceFromContainer(_commandContext, _geomRef.Container, "Geometry");
                var propertyValue = geoDataReference.GetProperty<object>(_commandContext, preferenceName);
                value = propertyValue.ToString();
            }
            catch (Exception e)
            { }

            return value;
        }

        public string GetWB2TemporaryFolder()
        {
            string directory = string.Empty;
            try
            {
                // GetDirectoryName returns the parent of the temporary directory path; any
                // exception yields an empty string.
                directory = Path.GetDirectoryName(_commandContext.Project.FileManager.GetProjectTemporaryDirectoryPath()); // last folder is the working directory
            }
            catch(Exception e)
            {
            }
            return directory;
        }

        public string GetWbICEngineCellPreference(string pName)
        {
            string value = string.Empty;
            try
            {
                // Only the first container under the "ICEData" source key is read; no such source,
                // or any error, yields an empty string.
                SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_commandContext, _geomRef.Container);
                if (sources.ContainsKey("ICEData"))
                {
                    DataContainerReference iceContainerRef = sources["ICEData"][0];
                    DataReference iceDataRef = Addin.GetDataReferenceFromContainer(_commandContext, iceContainerRef, "ICEData");
                    using (_commandContext.ContainerReadLock(iceContainerRef))
                    {
                        var propertyValue = _commandContext.Project.GetProperty(iceDataRef, pName);

                        // if it is Quantity
                        if (propertyValue.GetType() == typeof(Melmedex.Core.Units.Quantity))
                        {
                            Melmedex.Core.Units.Quantity q = (Melmedex.Core.Units.Quantity)propertyValue;
                            value = q.GetConvertedValue("mm").ToString();
                        }
                        else
                        {
                            value = propertyValue.ToString();
                        }
                    }

                }
            }
            catch (Exception e)
            {
            }
            return value;
        }

        public void onSetUnitInAddin(string unitSystemName)
        {
        }

        /// <summary>
        /// When no connection object exists the exit counts as coming from the application's UI;
        /// otherwise the connection's flag decides, and both the connection's helper link and this
        /// id's helper entry are cleared.
        /// </summary>
        public void onLogSCExit()
        {
            bool isClosedFromSCUI = true;
            Guid id = new Guid(_geomRef.GetProperty<string>(_commandContext, "Guid"));
            GeometryApplicationConnectionObject scConnectionObject = null;
            if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(id, out scConnectionObject))
            {
                isClosedFromSCUI = scConnectionObject.IsExitCommandBeingExecuted;
                scConnectionObject.SpaceClaimHelper = null;
                SpaceClaimCallbackHelper scCBHelper = null;
                if (Addin.StaticHelper._SpaceClaimCallbackHelpers.TryGetValue(id, out scCBHelper))
                {
                    Addin.StaticHelper._SpaceClaimCallbackHelpers.Remove(id);
                    scCBHelper = null;
                }
            }

            string filePath = _geomRef.GetProperty<string>(_commandContext, "GeometryFilePath");
            // A geometry file that no longer exists on disk resets the geometry container.
            if (!File.Exists(filePath))
            {
                ResetGeometry.InvokeAndWait(_commandContext, _geomRef.Container);
            }

            // An exit not flagged as coming from the application's UI is passed to the root
            // context as an Exit command for this container through PretendToInvoke.
            if (!isClosedFromSCUI)
            {
                Exit e = new Exit();
                e.GeometryContainer = _geomRef.Container;
                Addin.StaticHelper.RootContext.PretendToInvoke(e);
            }

        }
        /// <summary>
        /// Blocks until the error event has been handled; PostSCWarningMessage does the same at
        /// warning level.
        /// </summary>
        public void PostSCErrorMessage(string message)
        {
                StandardMessageEvent errorEvent = new StandardMessageEvent(MessageType.Error, "ExceptionTypeString", "DMAddin", message, null, null, null);
                EventManager.FrameworkInstance.PublishAndWait(errorEvent);
        }
        public void PostSCWarningMessage(string message)
        {
                StandardMessageEvent warningEvent = new StandardMessageEvent(MessageType.Warning, "ExceptionTypeString", "DMAddin", message, null, null, null);
                EventManager.FrameworkInstance.PublishAndWait(warningEvent);                
        }

        /// <summary>
        /// The project's length unit name is mapped to the integer id used by the remote side;
        /// GetProjectAngleUnit does the same for angles.
        /// </summary>
        public int GetProjectLengthUnit() 
        {
            string unitName = Addin.GetLengthUnit(_commandContext);
            int unitID = Addin.ConvertLengthString2Int(unitName);
            return unitID;
        }

        public int GetProjectAngleUnit()
        {
            string unitName = Addin.GetAngleUnit(_commandContext);
            int unitID = Addin.ConvertAngleString2Int(unitName);
            return unitID;
        }

    }

}
