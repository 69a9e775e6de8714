/*
 * Receives callbacks from a geometry modeling session and turns each one into commands, queries
 * and property updates on the project data model, all aimed at one geometry data reference
 * (`_geomRef`) and one command context. `SetCommandContext` has to run before most callbacks,
 * since nearly all of them use `_commandContext` without a null check; only `onStateChange` and
 * `getCurrentWorkingDirectory` guard against a missing context. References returned by
 * `onParameterCreated` are kept in a list, so `RemoveParametersCreatedDuringTheSession` can remove
 * them again, while a successful `onFileSave` empties that list. Several callbacks turn the
 * geometry's "Guid" property into a key and look up a shared connection object in a static
 * dictionary, then read or update its flags and file queue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Melviren.DesignModeler.RemoteItf;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence.Commands;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Standard;

namespace Melmedex.DesignModeler.Core.Commands
{
  /// <summary>
  /// Derives from MarshalByRefObject so the session can call these methods through a proxy across a
  /// remoting boundary instead of getting a copy.
  /// </summary>
  public class DesignModelerCallbackHelper : MarshalByRefObject, IDesignModelerCallbackHelper
  {
    /// <summary>
    /// Stays null until `SetCommandContext` is called.
    /// </summary>
    private IFullContext _commandContext;

    /// <summary>
    /// Holds the enum member's name as text, which is the access-type string passed when a
    /// parameter is created.
    /// </summary>
    private string _inputParamAccessType = ((object) GeometryParameterAccess.eGeometryParameterInput).ToString();

    private string _outputParamAccessType = ((object) GeometryParameterAccess.eGeometryParameterOutput).ToString();

    /// <summary>
    /// Every callback works on this reference, and most also use its container.
    /// </summary>
    private DataReference _geomRef;

    /// <summary>
    /// Filled by `onParameterCreated` and read by `RemoveParametersCreatedDuringTheSession`;
    /// `onFileSave` clears it, so after a save those parameters are no longer undone.
    /// </summary>
    private List<DataReference> _parametersCreatedDuringDMSession;

    private object _callbackMutex = new object();

    public DesignModelerCallbackHelper(DataReference dr)
    {
      _geomRef = dr;
      _parametersCreatedDuringDMSession = new List<DataReference>();
    }
    /// <summary>
    /// Under .NET remoting a null lease means the object never expires, so the session's proxy
    /// stays valid for as long as the process lives.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    public void setGeomDataReference(DataReference dr)
    {
      _geomRef = dr;
    }

    public void SetCommandContext(IFullContext context)
    {
      _commandContext = context;
    }

    /// <summary>
    /// Removes each tracked parameter from `_geomRef` with the stored context. The list itself is
    /// not emptied here.
    /// </summary>
    public void RemoveParametersCreatedDuringTheSession()
    {
      foreach(DataReference dr in _parametersCreatedDuringDMSession)
      {
        RemoveParameterCommand.InternalExecute(_commandContext, _geomRef, dr);
      }
    }

    private delegate void bringToFrontDelegate();
    /// <summary>
    /// Runs on the UI thread when it is handed to `Control.Invoke` by `onRaiseProjectWindow`.
    /// </summary>
    private void bringToFrontInvoker()
    {
      ((Melmedex.UI.Toolkit.Control)Addin.GetGuiOperationContext().Workspace.FrameWindow.Window).BringToFront();
    }

    public void onRaiseProjectWindow()
    {
      try
      {
        // `Invoke` moves the bring-to-front call onto the frame window's UI thread. Any exception
        // is swallowed, so a failed raise never reaches the caller.
        bringToFrontDelegate del = new bringToFrontDelegate(bringToFrontInvoker);
        ((Melmedex.UI.Toolkit.Control)Addin.GetGuiOperationContext().Workspace.FrameWindow.Window).Invoke(del, null);
      }
      catch (Exception)
      {
      }
    }

    public void onStateChange(int stateValue)
    {
      // The message to change the state comes before the command context has been set
      if (_commandContext != null && _geomRef != null)
      {
        // Looks up the "Geometry" data reference again through the container instead of using
        // `_geomRef` directly. The mapping is 0 and -1 to MustRefresh, 1 to DownconstreamChanged,
        // 2 to Referenced and 3 to Obsolete; any other value leaves the state unchanged.
        DataReference geomRef = Addin.GetDataReferenceFromContainer(_commandContext, _geomRef.Container, "Geometry");
        if (stateValue == 0)
        {
          Addin.SetState(_commandContext, geomRef, State.MustRefresh, "State");
        }
        else if (stateValue == 1)
        {
          Addin.SetState(_commandContext, geomRef, State.DownconstreamChanged, "State");
        }
        else if (stateValue == 2)
        {
          Addin.SetState(_commandContext, geomRef, State.Referenced, "State");
        }
        else if (stateValue == 3)
        {
          Addin.SetState(_commandContext, geomRef, State.Obsolete, "State");
        }
        else if (stateValue == -1)
        {
          Addin.SetState(_commandContext, geomRef, State.MustRefresh, "State");
        }
      }
    }

    /// <summary>
    /// Compares the saved file with the registered CAD file. If the registered file is alive and
    /// its Location equals `filename`, nothing is registered and only the parameter list is
    /// cleared. If the path differs, or the registered file reference is null or dead, the new file
    /// is registered and the geometry properties are refreshed. A file that does not exist makes
    /// the method return at once, and then the list is kept.
    /// </summary>
    public void onFileSave(string filename)
    {
      if (File.Exists(filename) == false)
      {
        return;
      }

      string filePathOfRegisteredCADFile = string.Empty;
      bool cadHasChanged = false;

      DataReference cadFile = DataModelHelper.GetProperty<DataReference>(_commandContext, _geomRef, "GeomFileReference");
      DataReference repositoryDirectory = DataModelHelper.GetProperty<DataReference>(_commandContext, _geomRef, "GeomRepositoryFileReference");

      if (cadFile != null)
      {
        if (cadFile.IsAlive == false)
          filePathOfRegisteredCADFile = DataModelHelper.GetProperty<string>(_commandContext, _geomRef, "GeometryFilePath");
      }

      if (cadFile != null && cadFile.IsAlive == true)
      {
        // Compared as an exact string, so two spellings of the same path count as a change.
        filePathOfRegisteredCADFile = DataModelHelper.GetProperty<string>(_commandContext, cadFile, "Location");
        if (filePathOfRegisteredCADFile != filename)
          cadHasChanged = true;
      }
      else
      {
        cadHasChanged = true;
      }

      // The following is for the save as strategy, when we want to actually unregister the older file
      if (cadHasChanged == true)
      {
        // Unregister the old file, if we can
        if (cadFile != null && cadFile.IsAlive == true)
        {
          bool isDMAddinFile = Addin.IsDMAddinFile(_commandContext, filePathOfRegisteredCADFile);
          bool isInResourcesOrUnit0 = !Addin.IsDesignPointFile(_commandContext, filePathOfRegisteredCADFile);
          // The old file counts as disposable in either of two cases: it is not a design-point
          // file and is an AGDB file, or it is a DM add-in file and `filename` belongs to the base
          // design-point directory.
          bool isCADFileInTempEtc = (isInResourcesOrUnit0 && Addin.IsGeometryFileAGDB(filePathOfRegisteredCADFile)) || (isDMAddinFile && _commandContext.Project.FileManager.GetDesignPointNameFromFile(filename) == _commandContext.Project.FileManager.BaseDesignPointDirectoryName);

          // Even a disposable file is kept when it is the same reference as the repository file.
          if (isCADFileInTempEtc == true && cadFile.Equals(repositoryDirectory) == false)
          {
            // Unregister the old file and all children files
            Addin.UnregisterGeometryFile(_commandContext, _geomRef.Container, cadFile, isDMAddinFile);
          }
        }

        // Register the new file
        cadFile = Addin.RegisterGeometryFile(_commandContext, _geomRef.Container, filename);

        // Update all properties to make sure we we are current with the new filename
        Addin.UpdateGeometryDataObjectProperties(_commandContext, _geomRef.Container, filename, cadFile);
        // A non-empty TemporaryPlugInName causes PlugInName to be reset to an empty string.
        string plugInName = DataModelHelper.GetProperty<string>(_commandContext, _geomRef, "TemporaryPlugInName");
        if (!string.IsNullOrEmpty(plugInName))
          DataModelHelper.SetProperty(_commandContext, _geomRef, "PlugInName", "");
      }
      // Regardless of file name changes, clear the parameter collection
      _parametersCreatedDuringDMSession.Clear();
    }

    /// <summary>
    /// Returns null when no context has been set yet, so callers must handle null.
    /// </summary>
    public string getCurrentWorkingDirectory()
    {
      if (_commandContext == null)
      {
        return null;
      }
      return _commandContext.Project.FileManager.GetActiveDesignPointDirectoryPath();
    }

    public void onQueueFileForPostDMStopRemoval(string fileName)
    {
      // `new Guid(string)` throws when the "Guid" property is null or malformed, and the exception
      // goes back to the caller.
      System.Guid id = new Guid(DataModelHelper.GetProperty<string>(_commandContext, _geomRef, "Guid"));
      GeometryApplicationConnectionObject conObj = null;

      if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(id, out conObj))
      {
        // Each name is queued at most once, and empty names are ignored. Without a matching
        // connection object nothing is queued.
        if (string.IsNullOrEmpty(fileName) == false && conObj.FilesForPostStopDeletion.Contains(fileName) == false)
        {
          conObj.FilesForPostStopDeletion.Add(fileName);
        }
      }
    }

    public void onAllowDMProcessTermination(bool flag)
    {
      System.Guid id = new Guid(DataModelHelper.GetProperty<string>(_commandContext, _geomRef, "Guid"));
      GeometryApplicationConnectionObject conObj = null;

      if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(id, out conObj))
      {
        conObj.AllowProcessTermination = flag;
      }
    }

    /// <summary>
    /// Returns the resolved target path of the geometry file, or "" if resolving or moving it
    /// fails. The file is moved to backup only when the flag is set and the file exists.
    /// </summary>
    public string onCloseDM(bool moveTargetFileToBackup)
    {
      bool exceptionOccured = false;

      string outfile = "";
      try
      {
        outfile = Addin.ResolveTargetFilePath(_commandContext, _geomRef.Container, "Geometry", null, null);
        if (moveTargetFileToBackup == true && string.IsNullOrEmpty(outfile) == false && File.Exists(outfile))
          _commandContext.Project.FileManager.MoveFileToBackup(outfile);
      }
      catch (Exception)
      {
        outfile = "";
        exceptionOccured = true;
      }

      if (exceptionOccured == true)
      {
        // The user is told about a permission failure that names the project files directory,
        // whichever step actually threw.
        string errorMessage = Message.Format("SaveFailedBecauseOfNoPermission") + _commandContext.Project.FileManager.ProjectFilesDirectoryPath;
        StandardMessageEvent exceptionMessageEvent = new StandardMessageEvent(MessageType.ExceptionMessage, "ExceptionTypeString", "DMAddin", errorMessage, null);
        EventManager.FrameworkInstance.PublishAndWait(exceptionMessageEvent);
      }

      return outfile;
    }

    public void onParameterSetComment(string parameterName, string comment)
    {
      DataReference geomRef = (DataReference)_geomRef;
      bool isContextAvailable = CurrentContext.IsAvailable;
      bool isCommandContext = CurrentContext.IsCommandContext;
      // Uses the ambient command context when one is active and otherwise falls back to the stored
      // one. The out-of-date flag is always written through the stored context.
      if (isContextAvailable && isCommandContext)
      {
        ParameterSetCommentInvoker.InvokeAndWait(CurrentContext.AsCommandContext, geomRef, parameterName, comment);
      }
      else
      {
        ParameterSetCommentInvoker.InvokeAndWait(_commandContext, geomRef, parameterName, comment);
      }
      DataModelHelper.SetProperty<bool>(_commandContext, geomRef, "AreParametersOutOfDate", false);
    }

    public bool onParameterCreated(string parameterName,
        double parameterValue, int unitType, int unit, int nReadOnly)
    {
      // Only the value 1 means output. Any other value, such as 0 or 2, creates an input
      // parameter.
      string inputOrOutput = (nReadOnly == 1) ? _outputParamAccessType : _inputParamAccessType;

      // Get the reference to the newly created parameter
      DataReference createdParamRef = CreateParameterInvoker.InvokeAndWait(_commandContext, _geomRef, parameterName, inputOrOutput, parameterValue, unitType, unit, null, null, null);
      // Only references that are not null are tracked, and they are the case that returns true.
      if (createdParamRef != null)
      {
        _parametersCreatedDuringDMSession.Add(createdParamRef);
        return true;
      }

      return false;
    }

    public void onParameterChanged(string parameterName,
            double parameterValue, int unitType, int unit, int nReadOnly)
    {
      // These literals are the same text as the enum names kept in `_outputParamAccessType` and
      // `_inputParamAccessType`.
      String inputOrOutput = (nReadOnly == 1) ? "eGeometryParameterOutput" : "eGeometryParameterInput";
      DataReference geomRef = (DataReference)_geomRef;

      ChangeParameterInvoker.InvokeAndWait(_commandContext, geomRef, parameterName, parameterValue, unitType, unit, inputOrOutput);

      DataModelHelper.SetProperty<bool>(_commandContext, geomRef, "AreParametersOutOfDate", false);
    }

    public void onParameterRenamed(String parameterName,
            String newParameterName)
    {
      DataReference geomRef = (DataReference)_geomRef;
      bool isContextAvailable = CurrentContext.IsAvailable;
      bool isCommandContext = CurrentContext.IsCommandContext;
      if (isContextAvailable && isCommandContext)
      {
        RenameDMParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext, geomRef, parameterName, newParameterName);
      }
      else
      {
        RenameDMParameterCommand.InvokeAndWait(_commandContext, geomRef, parameterName, newParameterName);
      }
      DataModelHelper.SetProperty<bool>(_commandContext, geomRef, "AreParametersOutOfDate", false);
    }

    public void onParameterRemoved(String parameterName)
    {
      // The removal runs inside `RemotingEventHelper.FrameworkAutoEvent` with `false` as its first
      // argument. Removed parameters are not taken out of `_parametersCreatedDuringDMSession`.
      Melmedex.Addins.Infrastructure.Remoting.RemotingEventHelper.FrameworkAutoEvent(false, delegate()
      {
        RemoveParameterInvoker.InvokeAndWait(_commandContext, _geomRef, parameterName);
      });
    }

    /// <summary>
    /// Returns 0 on success and 1 when the framework is busy. Any other exception reaches the
    /// caller.
    /// </summary>
    public int onSaveProject()
    {
      try
      {
        // Interactive sessions go through the UI save operation, while non-interactive runs call
        // the save command directly.
        if (UIManager.IsRunningInteractively)
        {
          UIManager.Instance.InvokeOperation(typeof(SaveProjectOperation));
        }
        else
        {
          SaveCommand.InvokeAndWait(_commandContext, null, true);
        }
      }
      catch (FrameworkBusyException)
      { // A modal dialog is already taking over, just cancel this command
        return 1;
      }
      return 0;
    }

    public void registerDMImportFile(string filename)
    {
      // Paths that `IsFilePathSpecial` flags are never registered.
      if (Addin.IsFilePathSpecial(filename) == true)
      {
        return;
      }
      Addin.RegisterGeometryFile(_commandContext, _geomRef.Container, filename);
    }

    public void publishMessage(string infMsg, int msgType)
    {
      // Only the value 1 gives an exception message; every other value is published as Info under
      // the same title.
      MessageType type = (msgType == 1) ? MessageType.ExceptionMessage : MessageType.Info;
      StandardMessageEvent theMessageEvent = new StandardMessageEvent(type, "Model transfer failure", "DMAddin", infMsg, null);
      Melmedex.Core.Events.EventManager.FrameworkInstance.PublishAndWait(theMessageEvent);
    }

    public void onBusyStateChange(int isDMBusy)
    {
      System.Guid id = new Guid(DataModelHelper.GetProperty<string>(_commandContext, _geomRef, "Guid"));
      GeometryApplicationConnectionObject conObj = null;

      if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(id, out conObj))
      {
        // Any value other than 0, including negative ones, marks the application as busy.
        conObj.IsGeometryAppBusy = (isDMBusy == 0) ? false : true;
      }
    }

    // Required to show the custom directory location set by the user
    public string onGetUserFolderPath()
    {
      string userFolderPath = Addin.GetUserFolderPath(_commandContext);
      return userFolderPath;
    }

    /// <summary>
    /// Appends a directory separator to the preference value. If the query returns something that
    /// is not a string, `as` gives null and the result is the separator alone. If the query throws,
    /// the user folder path is returned without an added separator.
    /// </summary>
    public string onGetPermanentFilesFolderPath()
    {
      string permanentFolderPath = string.Empty;
      try
      {
        permanentFolderPath = GetPreferenceValueQuery.InvokeAndWait(_commandContext, "ProjectPermanentFilesFolder") as string;
        permanentFolderPath += Path.DirectorySeparatorChar;
      }
      catch(Exception)
      {
        permanentFolderPath = onGetUserFolderPath();
      }
      return permanentFolderPath; 
    }

    /// <summary>
    /// Reads any named property from the Geometry data reference and returns its text. A missing
    /// property, a null value or any other exception gives an empty string.
    /// </summary>
    public String GetGeometryCellPreference(string pName)
    {
      string wbPreferenceValue = string.Empty;
      try
      {
        DataReference geometryDRef = Addin.GetDataReferenceFromContainer(_commandContext, _geomRef.Container, "Geometry");
        object preferenceValObj = DataModelHelper.GetProperty<object>(_commandContext, geometryDRef, pName);
        wbPreferenceValue = preferenceValObj.ToString();
      }
      catch(Exception)
      {
      }
      return wbPreferenceValue;
    }

    public string GetWb2TemporaryFolder()
    {
      string tempFolder = string.Empty;
      try
      {
        // `Path.GetDirectoryName` strips the last path segment. An exception gives an empty
        // string.
        tempFolder = Path.GetDirectoryName(_commandContext.Project.FileManager.GetProjectTemporaryDirectoryPath());
      }
      catch (Exception)
      {
      }

      return tempFolder;
    }

    /// <summary>
    /// Reads a property from the first "ICEData" source container upstream of the geometry
    /// container while holding that container's read lock. Quantities are converted and written
    /// with the invariant culture, so 1500.5 rev/min comes back as "1500.5" whatever the locale is.
    /// An empty string is returned when there is no ICEData source or any step throws.
    /// </summary>
    public string GetWbICEngineCellPreference(string pName)
    {
      string wbPreferenceValue = string.Empty;
      try
      {
        SourceContainerDictionary icEngConDic = GetSourcesForContainerQuery.InvokeAndWait(_commandContext, _geomRef.Container);
        if(icEngConDic.ContainsKey("ICEData") == true )
        {
          DataContainerReference icEngineCRef = icEngConDic["ICEData"][0];
          DataReference icEngineDRef = Addin.GetDataReferenceFromContainer(_commandContext, icEngineCRef, "ICEData");
          object getPrValObj = null;
          using (_commandContext.ContainerReadLock(icEngineCRef))
          {
            getPrValObj = _commandContext.Project.GetProperty(icEngineDRef, pName);

            // The type check is exact, so a subclass of Quantity falls through to the plain
            // `ToString` branch.
            if (getPrValObj.GetType() == typeof(Melmedex.Core.Units.Quantity))
            {
              Melmedex.Core.Units.Quantity getPrValQnt = (Melmedex.Core.Units.Quantity)getPrValObj;
              // EngineSpeed is given in rev/min, IVC and EVO in degrees, and every other quantity
              // in millimetres.
              if ("EngineSpeed" == pName)
              {
                double engineSpeed = getPrValQnt.GetConvertedValue("rev min^-1");
                wbPreferenceValue = engineSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture);
              }
              else if ("IVC" == pName || "EVO" == pName)
              {
                double crankAngle = getPrValQnt.GetConvertedValue("degree");
                wbPreferenceValue = crankAngle.ToString(System.Globalization.CultureInfo.InvariantCulture);
              }
              else
              {
                wbPreferenceValue = getPrValQnt.GetConvertedValue("mm").ToString(System.Globalization.CultureInfo.InvariantCulture);
              }
            }
            else if("DyMSettingsFilePath" == pName || "BcSettingsFilePath" == pName || 
              "UserSettingsFilePath" == pName || "IcEngineProfileFile" == pName ||
              "LiftCurvePath" == pName)
            {
              wbPreferenceValue = getPrValObj.ToString();
              // Relative file names are joined to the active design-point directory.
              // `Path.Combine` returns the second argument unchanged when it is already rooted.
              wbPreferenceValue = Path.Combine(_commandContext.Project.FileManager.GetActiveDesignPointDirectoryPath(), wbPreferenceValue);
            }
            else
            {
              wbPreferenceValue = getPrValObj.ToString();
            }
          }
        }
      }
      catch(Exception)
      {
      }
      return wbPreferenceValue;
    }

    public void onRefreshInput()
    {
      RefreshGeometryInvoker.InvokeAndWait(_commandContext, _geomRef.Container, null);
    }

    /// <summary>
    /// Modified upstream containers count only if at least one of them has a last-generated time
    /// greater than 0. For example, two modified containers that both report 0 count for nothing,
    /// and the answer then comes from the AreParametersOutOfDate property alone.
    /// </summary>
    public bool DoesDMNeedRefresh()
    {
      bool needsRefresh = false;
      bool upStrmOutputGenerated = false;

      ReadOnlyCollection<DataContainerReference> upStreamContList = GetModifiedUpstreamContainersQuery.InvokeAndWait(_commandContext, _geomRef.Container,null);
      needsRefresh = (upStreamContList.Count > 0) ? true : false;

      foreach (DataContainerReference upStrmCR in upStreamContList)
      {
        long timeGenerated = _commandContext.Project.GetOutputsLastGeneratedTime(upStrmCR);
        if (timeGenerated > 0)
        {
          upStrmOutputGenerated = true;
          break;
        }
      }
      if (upStrmOutputGenerated == false)
        needsRefresh = false;

      if (needsRefresh == false)
      {
        needsRefresh = DataModelHelper.GetProperty<bool>(_commandContext, _geomRef, "AreParametersOutOfDate");
      }
      return needsRefresh;
    }

    /// <summary>
    /// Runs cleanup, then resets the container under a write lock, then restarts significant-data
    /// tracking. Every exception is swallowed, so a failure in an early step silently skips the
    /// later ones.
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
      catch { }
    }

    /// <summary>
    /// Unregisters a registered file only when it is a DM add-in file or not a design-point file.
    /// Special paths and unregistered files are ignored.
    /// </summary>
    public void unregisterDMImportFile(string filename)
    {
      if (Addin.IsFilePathSpecial(filename) == true)
      {
        return;
      }
      DataReference fileDRef = GetRegisteredFileQuery.InvokeAndWait(_commandContext, filename);
      if (fileDRef != null)
      {
        bool isDMAddinFile = Addin.IsDMAddinFile(_commandContext, filename);
        bool isInResourcesOrUnit0 = !Addin.IsDesignPointFile(_commandContext, filename);
        if (isDMAddinFile == true || isInResourcesOrUnit0 == true)
        {
          try
          {
            // Passes false for the DM add-in flag here, unlike `onFileSave`, which passes the
            // computed value.
            Addin.UnregisterGeometryFile(_commandContext, _geomRef.Container, fileDRef, false);
          }
          catch (Exception) { } // Ignore if the file is already removed
        }
      }
    }

    /// <summary>
    /// Returns 2 when the Geometry file path is a BGD file. Otherwise it returns 0, and also when
    /// any lookup throws.
    /// </summary>
    public int GetLicensePreference()
    {
      int licenseProdVal = 0;
      try
      {
        DataReference geometryDRef = Addin.GetDataReferenceFromContainer(_commandContext, _geomRef.Container, "Geometry");
        string geomFilePath = DataModelHelper.GetProperty<string>(_commandContext, geometryDRef, "GeometryFilePath");

        if(Addin.IsGeometryFileBGD(geomFilePath) == true)
        {
          licenseProdVal = 2;
        }
      }
      catch(Exception)
      {
      }
      return licenseProdVal;
    }

    public void onSetDMUnitInAddin(string unitName)
    {
      if (!string.IsNullOrEmpty(unitName))
      {
        // A name whose first character has code 181 is replaced as a whole by "um". The rest of
        // the name is dropped, not only that first character.
        if (unitName[0] == 181)
        {
          unitName = "um";
        }

        // An empty or null unit name registers nothing.
        Addin.CreateAndRegisterDMUnitSystem(_commandContext, unitName, "", _geomRef.Container);
      }
    }
    /// <summary>
    /// The exclusion flag defaults to true, so with no connection object nothing happens. The Exit
    /// command is recorded through `PretendToInvoke` only when the connection reports that no exit
    /// command is already running.
    /// </summary>
    public void onLogDM_WB1_Exit()
    {
      bool isExitCommandExcluded = true;
      System.Guid id = new Guid(DataModelHelper.GetProperty<string>(_commandContext, _geomRef, "Guid"));
      GeometryApplicationConnectionObject conObj = null;
      if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(id, out conObj))
      {
        isExitCommandExcluded = conObj.IsExitCommandBeingExecuted;
      }
      if (isExitCommandExcluded == false)
      {
        Exit exitCommand = new Exit();
        exitCommand.GeometryContainer = _geomRef.Container;
        Addin.StaticHelper.RootContext.PretendToInvoke(exitCommand);
        // Once the exit is recorded, downConnectionsRefreshedInCurrentSession is reset to false.
        DataModelHelper.SetProperty<bool>(_commandContext, _geomRef, "downConnectionsRefreshedInCurrentSession", false);
      }
    }

    public void SetGeometryFile(string fileName)
    {
      try
      {
        Output<DataReference> outPutDRef = new Output<DataReference>();
        // The output reference is thrown away, and every exception is swallowed, so callers get no
        // sign that the update failed.
        SetCADFileInvoker.InvokeAndWait(_commandContext, _geomRef.Container, fileName, null, null, outPutDRef);
      }
      catch (Exception)
      {
      }
    }
    public void onResetIconAndObjectState()
    {
      // Binds `_geomRef` as a GeometryDataObject before its properties are read. An empty file
      // path leaves the state at Referenced, while a set path gives MustRefresh.
      _commandContext.Project.Bind<GeometryDataObject>(_geomRef);
      State objectState = State.Referenced;
      string m_geometryFilePath = DataModelHelper.GetProperty<string>(_commandContext, _geomRef, "GeometryFilePath");
      if (String.IsNullOrEmpty(m_geometryFilePath) == false)
      {
        objectState = State.MustRefresh;
      }
      Addin.SetState(_commandContext, _geomRef, objectState, "ObjectState");
      using(_commandContext.ContainerWriteLock(_geomRef.Container))
      {
      // TemporaryPlugInName is cleared under the container's write lock.
      _commandContext.Project.SetProperty(_geomRef, "TemporaryPlugInName", "");
      }
      if (String.IsNullOrEmpty(m_geometryFilePath) == false)
      {
        // The container icon is updated only when there is a geometry file path to derive it from.
        SetIconForContainerCommand.InvokeAndWait(_commandContext, _geomRef.Container, Addin.GetIconFromFileName(m_geometryFilePath, false /* Geometry Icon */));
      }
    }
  }
}
