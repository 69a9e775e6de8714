using System.Collections.Generic;
using Microsoft.Win32.SafeHandles;


namespace Melviren.DesignModeler.RemoteItf
{
    /// <summary>
    /// Calls the workbench makes into the modeller; most return an int status code whose meaning is
    /// decided by the implementing side.
    /// </summary>
    public interface IDesignModelerHelper
    {
        /// <summary>
        /// Sets the WB instance to be the active instance on the desktop.
        /// </summary>
        void ActivateWB();

        /// <summary>
        /// Allow callbacks into Cosmos to proceed 
        /// </summary>
        /// <param name="allow">bool</param>
        void AllowCallBacks(bool allow);

        /// <summary>
        /// Sets call to update geometry cell. Does not return these calls.
        /// </summary>
        /// <param name="isGeomCellUpdating">bool</param>
        void SetGeometryCellUpdating(bool isGeomCellUpdating);

        void SetProjectName(string projName);

        void SetUniqueSystemName(string sysName);

        void SetFrameworkPID(int fwPID);

        void SetProjectSavedStatus(int savedStatus);

        /// <summary>
        /// Sets call to refresh, but again, does not return these calls
        /// </summary>
        /// <param name="isGeomCellRefreshing">bool</param>
        void SetGeometryCellRefreshing( bool isGeomCellRefreshing );

        // Publish Parameters from DM to the framework.

        void SetParameterPreferences(bool publishParams, string paramFilter);
        /// <summary>
        /// Uses the filter and publish flag set by SetParameterPreferences, so that call should
        /// come first.
        /// </summary>
        void PublishDMParameters();

        /// <summary>
        /// This method was added when Block Selection/Face Selection capabilities were added as 
        /// attach option.
        /// </summary>
        /// <param name="isTransferredGeom">If attaching to a transferred Workbench 2.0 geometry, a check has to be 
        /// that the correct plugin is being used for attach operation.</param>
        int AttachToGeometry(string strFileName, string plugInName, int importAttachOption, bool isTransferredGeom);

        int OpenAGDB(string strAGDBFile);
        int RegisterFeatureFiles();

        // Refreshes the Gui
        int RefreshGUI();

        //Save operations.
        int DoSave(string strAGDBFile);
        int DoSaveAs();

        //Exiting Design Modeler.
        int ExitDesignModeler();

        /// <summary>
        /// Length and angle units are passed as integer codes, not names, unlike onSetDMUnitInAddin
        /// on the callback side.
        /// </summary>
        void SetDMUnits(int dmLengthUnit, int dmAngleUnit);

        /// <summary>
        /// Only the keys present in the three dictionaries are sent; an empty dictionary sends no
        /// preferences of that kind.
        /// </summary>
        void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs globalUpdateEventArgs);
        void UpdateAllWB2ToWB1Preferences(Dictionary<string, object> WB1Prefs);

        int SetTemporaryDatabaseFile(string strTempFile);
        int RunScript(string strFileName, bool useAsMacro);

        int Generate();

        /// <summary>
        /// The EMPart cell supports the Export of geometry, thus Export method was
        /// added.
        /// </summary>
        int Export(string strFileName);

        int SetSystemId(string strSystemId);
        int SetSystemName(string strSystemName);

        /// <summary>
        /// BGD Support was added to DM
        /// </summary>
        string ImportBGD(Dictionary<string, string> importOptions);

        /// <summary>
        /// The two out flags report separately whether assignment worked and whether the modeller
        /// changed any values; the returned int is a status on its own.
        /// </summary>
        int UpdateParameters(Dictionary<string, double> parametersInWB2, int[] unitArray,
                                  out bool parameterAssignmentSuccessful, out bool parameterValuesModifiedInDM);

        int UpdateCADParameters();

        List<Dictionary<string, string>> GetTransferDataFeatures();
        int WritePSTransferFile(string path);

        /// <summary>
        /// This method doesn't exist in DM 9.0, Not needed for WB2.3, but the method was added to handle 
        /// a corner case.
        /// </summary>
        string GetPlugInInstance();

        /// <summary>
        /// The method is added to query the state of the com component (i.e) 
        /// whether the component is ready to take requests or whether its busy doing
        /// something.
        /// </summary>
        int GetModelerState();

        /// <summary>
        /// Adding a new method to create a new model file without any prompt.
        /// </summary>
        int FileNew();

        ///<summary>
        /// A method was added to get the need to save state after a unit system change in WB2.2
        /// </summary>
        int SetNeedSaving(int flag);

        /// <summary>
        /// Pairs with SetNeedSaving; both carry the flag as an int.
        /// </summary>
        int GetNeedSaving();

        int GetProcessId();

        /// <summary>
        /// Bug Fix #20 (i.e) remove the need for file sync during Open.
        /// </summary>
        void RefreshImportFeature(string filePath, string projectFolder);
        void RefreshAttachFeature(string filePath, string projectFolder, bool useEditorParams);


        /// <summary>
        /// Bug Fix #22
        /// </summary>
        /// <param name="originalSource"></param>
        /// <param name="newSource"></param>
        /// <param name="projectFolder"></param>
        void ReplaceImportFeatureSource(
            string originalSource, string newSource, string projectFolder);

        void ReplaceAttachFeatureSource(
            string originalSource, string newSource, string projectFolder);


        /// <summary>
        /// This operation was consolidated in WB2.2.
        /// </summary>
        /// <param name="originalSource"></param>
        /// <param name="newSource"></param>
        /// <param name="fileRepaired"></param>
        void RepairImportAttachFeatureFileSource(
            string originalSource, string newSource, bool fileRepaired);


        int RefreshImportBGDFeatures(
            Dictionary<string, Dictionary<string, string>> featureList);

        void UnRegisterDMImportFiles();

        void AgMenuFileNew(bool saveCheck, bool unitPopup);

        string GetModelFile();

        bool SetModelPathAndFile(string path, string fileName);

        /// <summary>
        /// A blocking call for callers that must not talk to the remote object before it is ready.
        /// </summary>
        void WaitForRemotingInitialization();

        int CreateICEngineTbr();

        void RefreshICEngineManagerFeature(Dictionary<string, double> inputParameters);
    }
}
