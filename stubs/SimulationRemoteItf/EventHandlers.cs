// Stand-in of the Simulation editor's remoting contract Melviren.Simulation.RemoteItf (outside code), written from its callers.
using System;

namespace Melviren.Simulation.RemoteItf
{
    /// <summary>The add-in's handlers of the editor's events, marshalled to the editor, which calls them.</summary>
    public interface ISimulationEventHandlers : ISimulationParameterEventHandlers, ISimulationStateEngineEventHandlers
    {
        void OnAfterSave(object sender, EventArgs args);
        void OnStateAgnosticDatabaseChange(object sender, EventArgs args);
        void OnCellSolvedRemotelyAwaitingDownload(object sender, EventArgs args);
        void OnActivateParametersSummaryView(object sender, EventArgs args);
        void OnActivateEDAWorkspace(object sender, EventArgs args);
        void OnAddCADMaterials(object sender, EventArgs args);
        void OnModelAssemblyUpdateRigidTransforms(object sender, EventArgs args);
        void OnTemporaryDatabaseSave(object sender, EventArgs args);
        void OnCaptionChanged(object sender, EventArgs args);
        void OnEnvironmentDuplicated(object sender, EventArgs args);
        void OnEnvironmentDeleted(object sender, EventArgs args);
        void OnEnvironmentNewAnalysis(object sender, EventArgs args);
        void OnJobAdded(object sender, EventArgs args);
        void OnJobRemoved(object sender, EventArgs args);
        void OnDataGenerated(object sender, EventArgs args);
        void OnFileSaveProject(object sender, EventArgs args);
        void OnUpdateMeshCell(object sender, EventArgs args);
        void OnSolve(object sender, EventArgs args);
        void OnExternalLoadGroupDeleted(object sender, EventArgs args);
        void OnAddMessage(object sender, EventArgs args);
        void OnRefreshData(object sender, EventArgs args);
        void OnFutureIntentChanged(object sender, EventArgs args);
        void OnRequestACLERelease(object sender, EventArgs args);
        void OnACLECheckedOut(object sender, EventArgs args);
        void OnACLECheckedIn(object sender, EventArgs args);
        void OnBackupFiles(object sender, EventArgs args);
        void OnBeforeCleanContactTool(object sender, EventArgs args);
        void OnDownloadResultsComplete(object sender, EventArgs args);
        void OnSolveComplete(object sender, EventArgs args);
        void OnSolveHandlersChanged(object sender, EventArgs args);
        void OnSelectiveGeometryUpdate(object sender, EventArgs args);
        void OnWorkbenchJournalExecute(object sender, EventArgs args);
        void OnMechanicalWantsToHide(object sender, EventArgs args);
        void OnLightGeometryRetrievalComplete(object sender, EventArgs args);
        void OnCondensedGeometryEmptyPath(object sender, EventArgs args);
        void OnMeshFileEmptyPath(object sender, EventArgs args);
        void OnPhysicsTypeModified(object sender, EventArgs args);
        void OnDisableStoppableOperation(object sender, EventArgs args);
        void OnEnableStoppableOperation(object sender, EventArgs args);
    }

    public interface ISimulationParameterEventHandlers
    {
        void OnCreateParameter(object sender, EventArgs args);
        void OnOutputParameterChanged(object sender, EventArgs args);
        void OnRemoveParameter(object sender, EventArgs args);
        void OnCADParameterValueChanged(object sender, EventArgs args);
    }

    public interface ISimulationStateEngineEventHandlers
    {
        void OnCellModified(object sender, EventArgs args);
        void OnCellOutputsGenerated(object sender, EventArgs args);
        void OnCellAttentionRequired(object sender, EventArgs args);
    }
}
