// Stand-in of the FE Modeler editor's remoting contract Melviren.FEModeler.RemoteItf (outside code), written from its callers.
using System;
using System.Collections.Generic;

namespace Melviren.FEModeler.RemoteItf
{
    /// <summary>
    /// Served by the editor; the add-in calls most members by name. Events carry the add-in's own
    /// handler methods, hence the Action types.
    /// </summary>
    public interface IFEModelerHelper
    {
        bool IsBusy { get; }
        bool IsReadOnlyMode { get; }
        string TemporaryDirectory { get; set; }
        string UserFilesDirectory { get; set; }
        string LengthUnit { get; set; }
        string EditorTitle { get; set; }
        string CellCoordinate { get; set; }

        void WaitForRemotingInitialization();
        List<FEModelerMessage> GetAllMessages();
        List<FEModelerMessage> GetMessages(MessageType type);

        void AddOverallBusyCounter();
        void RemoveOverallBusyCounter();
        void Import(string unitSystem, List<InputMeshImportInfo> inputMeshes);
        void OpenFile(string fileName);
        void SaveAs(string fileName);
        void RunScript(string fileName);
        void UpdateAll();
        void UpdateParameters(Dictionary<string, double> parameters);
        void UpdateParameterizedConfigurations();
        void WriteParasolidFile(string fileName);
        void WriteFEModelerFile(string fileName);
        void WriteMelmedexInputFile(string fileName);
        void WriteACMOFile(string fileName);
        void SaveResources(string fileName);
        void BringFEToFront();
        void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs args);
        void AddLegacyParameters(List<ParameshParameter> parameters);
        LegacyFEDBData ImportLegacyDatabase(string workingDirectory, string fileName, string kind);
        void Exit(bool save);

        event Action<object, OnAssembliesModifiedEventArgs> OnAssembliesModified;
        event Action<object, EventArgs> OnMessageToPublish;
        event Action<object, EventArgs> OnModified;
        event Action<object, OnModelChangedEventArgs> OnModelChanged;
        event Action<object, OnParameterCreatedEventArgs> OnParameterCreated;
        event Action<object, OnParameterDeletedEventArgs> OnParameterDeleted;
        event Action<object, OnRequestACLEReleaseEventArgs> OnRequestACLELicense;
        event Action<object, EventArgs> OnSaveProject;
        event Action<object, EventArgs> OnTargetConfigurationCreated;
        event Action<object, OnTemporaryFEDBSaveEventArgs> OnTemporaryFEDBSave;
    }
}
