// Stand-in of the second modeler's remoting contract Melviren.SpaceClaim.RemoteItf (outside code, see README), written from its callers.
using System.Collections.Generic;
using Melviren.DesignModeler.RemoteItf;

namespace Melviren.SpaceClaim.RemoteItf
{
    /// <summary>Calls the add-in makes into the second modeler's process.</summary>
    public interface ISpaceClaimHelper
    {
        int GetModelerState();
        int GetProcessId();
        void ActivateSpaceClaim();
        void SetModelPathAndFile(string path, string fileName);
        void ExitSpaceClaim();
        void FileNew();
        int OpenSCDOC(string filePath);
        int DoSave(string filePath);
        int Export(string fileName);
        int Generate();
        int RunScript(string filePath, bool useAsMacro);
        void RefreshImportFeature(string filePath, string projectFolder);
        void ReplaceImportFeatureSource(string originalPath, string newPath, string projectFolder);
        void UpdateCADParameters();
        void UpdateParameters2(Dictionary<string, double> parameters, int[] units, out bool assignmentSucceeded, out bool valuesChanged);
        void UpdateParameters(Dictionary<string, double> parameters, out bool assignmentSucceeded);
        void UpdateAllWB2ToSCPreferences(Dictionary<string, object> preferences);
        void SetProjectSavedStatus(int status);
        string GetPlugInInstance();
        void SetProjectName(string name);
        void SetSystemName(string name);
        void SetSystemId(string id);
        void SetUniqueSystemName(string name);
        void SetFrameworkPID(int pid);
        void SetUnit(int lengthUnit, int angleUnit);
        void SetNeedSaving(int flag);
        int GetNeedSaving();
        string GetModelFile();
        void SetGeometryCellRefreshing(bool refreshing);
        void AllowCallBacks(bool enable);
        int AttachToGeometry(string fileName, string plugInName, int importAttachOption);
        void UpdateImportPreferences(GlobalPreferencesUpdateEventArgs preferences);
    }
}
