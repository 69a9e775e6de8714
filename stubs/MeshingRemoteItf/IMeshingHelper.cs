// Stand-in of the Meshing editor's remoting contract Melviren.Meshing.RemoteItf (outside code), written from its callers.
using System;
using System.Collections.Generic;
using Melviren.ModelConverter.RemoteLib;

namespace Melviren.Meshing.RemoteItf
{
    /// <summary>Served by the editor program; the add-in calls it through ISimulationHelperWrapper.</summary>
    public interface IMeshingHelper
    {
        void ViewGeometry(int modelId);
        int GetModelId(int prototypeId);
        void ResetModelParameters(int modelId);
        int GetMeshId(int modelId);
        WB2CellState GetCellState(int cellType, int idSystem);
        int AttachToGeometry(string piName, string fileName, int prototypeId, bool allowMeshing,
            ModelAssemblyFileOptions modelAssemblyFileOptions, out bool breakAssoc);
        int AttachMesh(string fileName, int prototypeId);
        bool AssembleDatabases(ModelAssemblyFileOptions modelAssemblyFileOptions, AssemblyOptions assemblyOptions);
        CellUpdateStatus UpdateModel(int modelId);
        bool GetAssemblyMesh();
        int GetMeshingSolverSetting();
        bool IsDSDBOpen(string dsdbFile);
        void SaveDSDB(string dsdbFile);
        void ExportGeometryASM(string fileName);
        void ExportMeshASM(string fileName);
        void ExportJournalASM(string fileName);
        void DeleteImportedLoadsById(string bsId, int envId);
        void OpenDSDB(string dsdbFile);
        void ActivateWB();
        bool ChangeParameterValues(int modelId, List<string> paramIDs, List<object> paramValues);
        void UpdateGeometryUsingSimulationParameters(int modelId, bool refreshFromDisk, string geometryFilename);
        void ExtractParameters(int modelId);
        string RunScript(string fileName);
        ModelAssemblyOutput Assemble(ref ModelAssemblyFileOptions modelAssemblyFileOptions, ref AssemblyOptions assemblyOptions);
        void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs args);
        void GenerateModelAssemblyOutput(string geometryFile, string meshFile);
        void UpdateGeometryPreferences(GlobalPreferencesUpdateEventArgs args);
        void UpdateCADFilePath(string filename, string plugInName);
        string WriteMeshFile(string workDirectory, string entityType, int dsid);
        string GetMeshGenerationErrorString(string entityType);
        void SaveDSDBAs(string fileName);
        List<LegacyDSDBData> SplitDatabase(string workingDirectory, string filePath);
        void FilterAnalysis(AnalysisFilteringEventArgs filter);
        void ChangeObjectCellId(int objectId, string newCellId);
        void CleanModel(int modelId);
        int GetSimulationParametersCount();
        void ExtractSimulationParameters();
        void UpdateCADParametersFromCAD(int modelId);
        void SetModelDirectory(int modelId, string directory);
        void SetScratchSolutionDirectory(int modelId, string directory);
        void StopProcessing();
        void SetSystemCaptionInModel(int modelId, string systemCaption);
        List<string> GetParameterUnits(int modelId, List<string> parameterIDs);
        void SetProjectSaved();
        WB2ExportDBResult ExportDB(WB2ExportDBArgs args);
        void ThrowBusyExceptionIfMechanicalEditorBusy();
        bool MechanicalEditorHasLicense();
        bool AllMechanicalEditorObjectsLicensed();
        void VerifyLicensingState(int envId);
        List<CreateParameterArgs> FilterParameterSet(int envId, bool includeModelParameters);
        bool IsMechanicalDatabaseModified();
        void SetAllStateEventsSynchronous(bool eventsSynchronous);
        void CheckIfAcleIsAvailable();
        void LockEditor();
        void UnlockEditor();
        void WaitForRemotingInitialization();
        void CheckoutDefaultLicense(string licenseCapabilityList);
        void ReleaseLicense();
        void CloseDSDB();
        void HideApplicationWindow();
        void LoadPreferences();
        void InitializeApplicationEventHandlers();
        void SetParameterVisibility(bool isVisible);
        void SetDesignpointUpdate(int modelId, bool isTrue);
        bool HasCADParameter(int modelId, List<string> paramIDs);
        void UpdateModelAssemblyDataCellIds(Dictionary<string, string[]> containerDisplayInfo, int renameType);
        bool PrepareDatabaseForModelAssembly(string fileName);
        void InitializeAddins();
        void CleanAddins();
        void SetAllowBusyAPICall(bool allow);
    }
}
