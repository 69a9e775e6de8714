using System;
using System.Linq;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomApi.DataModel;
using Melmedex.DesignXplorer.RomViewer.DataModel.UserObjectControllers;
using Melmedex.DesignXplorer.RomViewer.History;
using Melmedex.DesignXplorer.RomViewer.Interfaces;
using Melmedex.DesignXplorer.RomViewer.Mesh;
using Melmedex.DesignXplorer.RomViewer.Utils;

namespace Melmedex.DesignXplorer.RomViewer.DataModel
{
    /// <summary>
    /// Owns the controllers of the "ROMModel" data model of one project: its mesh manager, the
    /// "HistoryManager" user object and the "Analysis" user object with its ROM project.
    /// </summary>
    public class DataModelController : IDisposable
    {
        private readonly ICustomAppExtAPI _api;
        private readonly ICustomDataModel _dataModel;

        public DataModelController(ICustomAppExtAPI api, ICustomDataModel dataModel)
        {
            _api = api;
            _dataModel = dataModel;
            MeshManager = new MeshManager(this);
        }

        public ICustomAppExtAPI Api { get { return _api; } }

        public MeshManager MeshManager { get; private set; }

        public ResultHistoryManager HistoryManager { get; private set; }

        public AnalysisUserObjectController AnalysisController { get; private set; }

        /// <summary>
        /// Takes up the user objects of an opened project: the history first, then the analysis
        /// with its saved ROM, properties and mesh, then the saved history entries.
        /// </summary>
        internal void Resume()
        {
            ICustomUserObject history = _dataModel.GetObjectsByName(Constants.HistoryManagerUserObjectId).FirstOrDefault();
            HistoryManager = new ResultHistoryManager(_api, history ?? _dataModel.CreateDataModelObject(Constants.HistoryManagerUserObjectId, null));

            ICustomUserObject analysis = _dataModel.GetObjectsByName(Constants.AnalysisUserObjectId).FirstOrDefault();
            if (analysis == null) return;

            AnalysisController = new AnalysisUserObjectController(_api, analysis) { DataModelController = this };
            AnalysisController.RomProject = new Project(AnalysisController.RomProjectPath);
            AnalysisController.Resume();
            HistoryManager.Resume();
        }

        /// <summary>
        /// Creates the analysis of a ROM project and a mesh file: one property a ROM parameter, the
        /// field list and the tools; the analysis UI is built when the panel is up.
        /// </summary>
        public AnalysisUserObjectController CreateAnalysis(string romProjectPath, string meshPath)
        {
            ICustomUserObject analysis = _dataModel.CreateDataModelObject(Constants.AnalysisUserObjectId, null);
            AnalysisController = new AnalysisUserObjectController(_api, analysis) { DataModelController = this };
            AnalysisController.RomProject = new Project(romProjectPath);
            AnalysisController.RomProjectPath = romProjectPath;
            AnalysisController.SetMeshFile(meshPath);
            AnalysisController.Initialize();

            ApplicationController controller = AnalysisController.ApplicationController;
            if (controller != null && controller.IsUIInitialized)
                controller.MainPanelController.InitUI(AnalysisController);
            return AnalysisController;
        }

        /// <summary>Writes the history into its user object before the project is saved.</summary>
        internal void Save()
        {
            if (HistoryManager != null) HistoryManager.Save();
        }

        /// <summary>Shows a history entry again, evaluating a restored one first.</summary>
        public void LoadHistoryEntry(ResultHistoryEntry entry)
        {
            if (entry.Result.Status != EvaluationResultStatus.Evaluated)
                entry.Result.Evaluate();
            AnalysisController.DisplayNewResult(entry);
        }

        public void Dispose()
        {
            if (AnalysisController != null) AnalysisController.Dispose();
            if (HistoryManager != null) HistoryManager.Dispose();
        }
    }
}
