// Stand-in of the second modeler's remoting contract Melviren.SpaceClaim.RemoteItf (outside code, see README), written from its callers.
namespace Melviren.SpaceClaim.RemoteItf
{
    /// <summary>Calls the second modeler's process makes back into the add-in.</summary>
    public interface ISpaceClaimCallbackHelper
    {
        void onRaiseProjectWindow();
        void onStateChange(int stateValue);
        void onFileSave(string filename);
        void onQueueFileForPostSCStopRemoval(string filePath);
        void onAllowProcessTermination(bool allowTermination);
        string onCloseSC(bool moveFileToBackup);
        void onParameterCreated(string parameterName, double parameterValue);
        void onParameterChanged(string parameterName, double parameterValue);
        void onParameterRenamed(string parameterName, string newParameterName);
        void onParameterCreated2(string parameterName, double parameterValue, int unitType, int unit, int nReadOnly);
        void onParameterChanged2(string parameterName, double parameterValue, int unitType, int unit, int nReadOnly);
        void onParameterRemoved(string parameterName);
        int onSaveProject();
        void registerImportedFile(string filename);
        void unregisterImportedFile(string filename);
        string getCurrentWorkingDirectory();
        void onBusyStateChange(int isBusy);
        string onGetUserFolderPath();
        string onGetPermanentFilesFolderPath();
        void onRefreshInput();
        bool DoesNeedRefresh();
        void onCleanUpGeometryCell();
        string GetGeometryCellPreference(string preferenceName);
        string GetWB2TemporaryFolder();
        string GetWbICEngineCellPreference(string preferenceName);
        void onSetUnitInAddin(string unitSystemName);
        void onLogSCExit();
        void PostSCErrorMessage(string message);
        void PostSCWarningMessage(string message);
        int GetProjectLengthUnit();
        int GetProjectAngleUnit();
    }
}
