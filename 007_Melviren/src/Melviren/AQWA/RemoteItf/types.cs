/*
 * Declares the contracts shared across this remote interface: IAQWAHelper lists the operations
 * that can be called, IAQWACallbackHelper the notifications sent back, and
 * IAQWAParameterEventHandlers the parameter events. None of them hold state or code. The two enums
 * are marked serializable so they can travel inside serializable argument objects such as
 * CreateParameterArgs, whose access and type fields use them.
 */
using System;

namespace Melviren.AQWA.RemoteItf
{
    /// <summary>
    /// Its zero member eAQWAParameterInput is the default, so a CreateParameterArgs whose access is
    /// never set reads as input.
    /// </summary>
    [System.Serializable]
    public enum AQWAParameterAccess
    {
        eAQWAParameterInput,
        eAQWAParameterOutput
    }

    /// <summary>
    /// Has the same shape as every handler in IAQWAParameterEventHandlers, so any of them can be
    /// bound to a CallBack.
    /// </summary>
    public delegate void CallBack(object sender, System.EventArgs args);

    public interface IAQWACallbackHelper
    {
        void onRaiseProjectWindow();
        void onCloseAqwawb();
        void onStateChange(int stateValue, int type, string hash);
        void onSaveProject(int saveAs);
        /// <summary>
        /// Hash is an out parameter, so an implementation must assign it before returning, even if
        /// it only reports progress.
        /// </summary>
        void onProgress(string title, out string Hash);
        void onProgression(double percentage, string TitleMain, string TitleSub, string foundModelHash);
        void onMessage(string Message, int mtype);
        void onReleaseAcleRequest();
        void onExportGeometry(string FileName);
        void onDuplicate(string hash);
        void onUserFile(string FileName);
    }

    public interface IAQWAHelper
    {
        System.Collections.Generic.List<string> GetParameterUnits(string ModelHash, System.Collections.Generic.List<string> paramIDs);
        bool ChangeParameterValues(string modelHash, System.Collections.Generic.List<string> paramIDs, System.Collections.Generic.List<object> paramValues);
        void SetAllowBusyAPICall(bool AllowBusyAPICall);
        int WB2AddAnalysis(string AnalysisType, string SetupStableHash, string SolutionStableHash, string ResultStableHash, string analysisID, string CopiedFromHash);
        int WB2RemoveAnalysis(string Hash);
        string SendCommand(string scriptFileName);
        int WB2PutModelHash(string ModelStableHash);
        bool WB2UpdateHash(string OldHash, string NewHash);
        bool WB2UpdateHashForImport(string OldHash, string NewHash);
        int WB2PutTHUpstreamHash(string SetupHash, string SolutionHash);
        int WB2SetAnalysisDir(string SetupHash, string Dir);
        int AttachToGeometry(string strFileName, string plugInName, string HASH, string outputPmdbFilePath, string outputAcmoFilePath, int Type);
        int SetGeometryImportOptions(bool ImportSolid, bool ImportSurface, bool ImportLine);
        int ExportLoadedGeometry();
        int AlterGeomLoc(string strFileName, bool IsForLiveAssembly);
        int WB2SaveToLoc(string strFileName);
        int WB2PutModelRoot(string strDirName);
        int WB2PutModelID(string Cellid);
        int WB2SetupID(string Hash, string strID);
        int WB2Set(bool BetaFlagOn);
        int WB2SetName(string Name);
        int WB2ReState();
        int WB2SetModelName(string strFileName);
        bool WB2CompareLoadedFile(string strFileName);
        int WB2import(string strFileName, string Cellid);
        bool WB2getBusyState();
        bool WB2getHasLicense();
        int WB2getCanSolve();
        bool WB2getHasPMAS();
        int WB2CloseAQWAWB();
        int GenerateMesh();
        int Solve(string Hash, bool HydroStaticOnly);
        CreateParameterArgs GetOutPutparam(string wbParamId);
        int WB2UdpateResults(string Hash);
        int WB2RemoveOrphans();
        int WB2AddOrphans();
        int WB2AddTHOrphans();
        int activateWB();
        int WB2NewProject();
        int WB2ReleaseAcle();
        /// <summary>
        /// Takes the whole preferences map in one argument; that map starts empty, so it holds only
        /// the entries a caller added.
        /// </summary>
        int UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs newPreferences);
        void WaitForRemotingInitialization();
    }

    /// <summary>
    /// Handlers receive the base EventArgs type, so the concrete argument class, such as
    /// CreateParameterArgs, is not fixed by the signature.
    /// </summary>
    public interface IAQWAParameterEventHandlers
    {
        void OnCreateParameter(object sender, System.EventArgs eventArgs);
        void OnOutputParameterChanged(object sender, System.EventArgs eventArgs);
        void OnRemoveParameter(object sender, System.EventArgs eventArgs);
        void OnCADParameterValueChanged(object sender, EventArgs eventArgs);
    }

    /// <summary>
    /// Its zero member eAQWAParameterDouble is the default for an unset type field; Value in
    /// CreateParameterArgs stays an object whatever the type says.
    /// </summary>
    [System.Serializable]
    public enum AQWAParameterType
    {
        eAQWAParameterDouble,
        eAQWAParameterInteger,
        eAQWAParameterString,
        eAQWAParameterBool
    }
}
