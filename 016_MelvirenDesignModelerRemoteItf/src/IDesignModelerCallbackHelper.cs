/*
 * Declares the callbacks a host implements so the modeler side can report back to it. These cover
 * window raising, state and busy changes, and file saves, imports and cleanup. They also cover
 * parameter creation, change, rename, comment and removal, message publishing, and queries for
 * folders and preferences. Only the interface is defined here, so call order and threading depend
 * on the implementer.
 */
using Microsoft.Win32.SafeHandles;

namespace Melviren.DesignModeler.RemoteItf
{
    public interface IDesignModelerCallbackHelper
    {
        void onRaiseProjectWindow();
        void onStateChange(int stateValue);
        void onFileSave(string filename);
        void onQueueFileForPostDMStopRemoval(string filePath);
        void onAllowDMProcessTermination(bool allowTermination);
        /// <summary>
        /// The close request takes a backup flag and returns a string result.
        /// </summary>
        string onCloseDM(bool moveFileToBackup);
        /// <summary>
        /// Parameter values cross this interface as a double plus integer unit type, unit and
        /// read-only flag; of the parameter callbacks, only creation returns a bool.
        /// </summary>
        bool onParameterCreated(string parameterName, double parameterValue, int unitType, int unit, int nReadOnly);
        void onParameterChanged(string parameterName, double parameterValue, int unitType, int unit, int nReadOnly);
        void onParameterRenamed(string parameterName, string newParameterName);
        void onParameterSetComment(string parameterName, string comment);
        void onParameterRemoved(string parameterName);
        int onSaveProject();
        /// <summary>
        /// Pairs with unregisterDMImportFile, which takes the same file name.
        /// </summary>
        void registerDMImportFile(string filename);
        void unregisterDMImportFile(string filename);
        void publishMessage(string infMsg, int msgType);
        string getCurrentWorkingDirectory();
        void onBusyStateChange(int isDMBusy);
        string onGetUserFolderPath();
        string onGetPermanentFilesFolderPath();
        void onRefreshInput();
        bool DoesDMNeedRefresh();
        void onCleanUpGeometryCell();
        /// <summary>
        /// Preference lookups take a preference name and return the value as a string.
        /// </summary>
        string GetGeometryCellPreference(string preferenceName);
        string GetWb2TemporaryFolder();
        string GetWbICEngineCellPreference(string preferenecName);
        void onSetDMUnitInAddin(string unitSystemName);
        void onLogDM_WB1_Exit();


        // Following operation is used to set a geometry file associated with an Updatable Archive file (.agdb).
        // When AGDB is opened, DM attach the geometry to it.
        void SetGeometryFile(string fileName);
        void onResetIconAndObjectState();
    }
}
