/*
 * Owns the main application panel and builds its UI controllers once the panel is ready. The
 * constructor registers the instance with ApplicationController. onpanelinitialized then creates
 * the unsaved-changes dialog and the toolbar, and builds the analysis view through InitUI when an
 * analysis is already loaded. InitUI wires the properties panel, scene graph and title, shows the
 * analysis mesh and, if enabled, the selected history result. The unsaved-changes dialog reports
 * the user's choice through UserAcknowledgedUnsavedModifications.
 */
using System;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.Workflow.Executors;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Melmedex.DesignXplorer.RomViewer.Core;
using Melmedex.DesignXplorer.RomViewer.DataModel.UserObjectControllers;
using Melmedex.DesignXplorer.RomViewer.Utils;

namespace Melmedex.DesignXplorer.RomViewer.UI
{
    public class MainPanelController : ACTObjectGenericController<UserInputTaskExecutor>
    {
        /// <summary>
        /// Raised after any button of the unsaved-changes dialog is clicked; subscribers read
        /// CancelDelayedCall to decide whether to continue with the pending call.
        /// </summary>
        internal event EventHandler<DelayedCallEventArgs> UserAcknowledgedUnsavedModifications;

        private AnalysisTitleController _analysisTitleController;
        private PanelComponentRenderer _mainPanel;
        private SceneGraphController _sceneGraphController;
        private MainToolbarController _mainToolbarController;
        private AnalysisPanelController _analysisPanelController;
        private OkCancelDialog _unsavedDialog;

        public MainPanelController(ICustomAppExtAPI api, UserInputTaskExecutor panel) : base(api, panel)
        {
            // Registering here makes this controller reachable from the other UI controllers
            // before the panel itself exists.
            ApplicationController.MainPanelController = this;
        }
        /// <summary>
        /// Called with the panel once it is ready. MainPanel has to be set first, because
        /// InitializeUnsavedModificationDialog builds the dialog on MainPanel.
        /// </summary>
        public void onpanelinitialized(IPanelComponent panel)
        {
            _mainPanel = (PanelComponentRenderer)panel;
            ApplicationController.IsUIInitialized = true;
            InitializeUnsavedModificationDialog();
            _mainToolbarController = new MainToolbarController(Api, (IToolbarComponent)TaskExecutor.GetComponent("Toolbar"));
            MainToolbarController.Initialize();

            // Without a data model or analysis the analysis view is not built here, and InitUI has
            // to be called later with the analysis.
            if (ApplicationController.DataModelController != null && ApplicationController.DataModelController.AnalysisController != null)
            {
                InitUI(ApplicationController.DataModelController.AnalysisController);
            }
        }

        /// <summary>
        /// Component names passed to GetComponent must match those of the task executor's panel,
        /// and each cast throws on a different component type. MainToolbarController must already
        /// exist, as created by onpanelinitialized, because the end of this method fills its
        /// history list.
        /// </summary>
        internal void InitUI(AnalysisUserObjectController analysis)
        {
            _analysisPanelController = new AnalysisPanelController(Api, (PropertiesComponentRenderer)TaskExecutor.GetComponent("Analysis"));
            AnalysisPanelController.Initialize();
            AnalysisPanelController.SetAnalysis(analysis);

            _sceneGraphController = new SceneGraphController(Api, (ISceneGraphComponent)TaskExecutor.GetComponent("SceneGraph"));
            SceneGraphController.Initialize();

            _analysisTitleController = new AnalysisTitleController(Api, (IHtmlComponent)TaskExecutor.GetComponent("AnalysisTitle"));
            AnalysisTitleController.Initialize();
            AnalysisPanelController.RefreshComponent();

            // The mesh is loaded into the scene graph first and only then hidden if the show-mesh
            // setting is off, so the scene graph holds the analysis mesh whether or not it is
            // displayed.
            SceneGraphController.ReplaceCurrentMesh(analysis.Mesh);
            if(!ApplicationController.DataModelController.AnalysisController.ToolsController.ShowMeshController.PropertyValue)
                SceneGraphController.ShowCurrentMesh(false);
            // A result is loaded only when results are to be shown and a history entry is
            // selected.
            if (ApplicationController.DataModelController.AnalysisController.ToolsController.ShowResultController.PropertyValue && ApplicationController.DataModelController.HistoryManager.SelectedEntry != null)
            {
                // We load the result of history entry.
                ApplicationController.DataModelController.LoadHistoryEntry(ApplicationController.DataModelController.HistoryManager.SelectedEntry);
            }

            // Fills the toolbar's drop-down from the history manager, then redraws the toolbar.
            MainToolbarController.InitializeHistoryList();
            MainToolbarController.RefreshComponent();
        }

        internal void InitializeUnsavedModificationDialog()
        {
            // The dialog is built once per panel initialization and reused each time it is shown.
            var unsavedDialog = MainPanel.CreateOKCancelDialog("SaveDialog", "Save Changes?", 300, -1);
            unsavedDialog.AddButton("Yes", "Yes");
            unsavedDialog.AddButton("No", "No");
            unsavedDialog.AddButton("Cancel", "Cancel");
            unsavedDialog.SetMessage("Project has been modified, save changes?");
            unsavedDialog.AutomaticClose = true;
            unsavedDialog.SetCallback(UnsavedDialogButton_clicked);
            ((ComponentRenderer) unsavedDialog.Dialog).AddClassName("unsaved-dialog");
            _unsavedDialog = unsavedDialog;
        }

        /// <summary>
        /// Yes saves before raising the event, Cancel marks the pending call as cancelled, and No
        /// raises the event with the arguments unchanged. The event fires for every button, and
        /// when no one subscribes nothing happens beyond the save.
        /// </summary>
        private void UnsavedDialogButton_clicked(IComponentRenderer sender, ButtonClickedEventArgs e)
        {
            var args = new DelayedCallEventArgs();

            switch (e.ButtonName)
            {
                case "Yes":
                    ApplicationController.SaveProject();
                    break;
                case "Cancel":
                    args.CancelDelayedCall = true;
                    break;
            }

            if (UserAcknowledgedUnsavedModifications != null)
            {
                UserAcknowledgedUnsavedModifications.Invoke(this, args);
            }
        }

        /// <summary>
        /// Show is handed to the UI renderer to run as a UI call rather than being invoked
        /// directly. The dialog must have been created by onpanelinitialized before this runs.
        /// </summary>
        internal void QueueShowUnsavedModificationsDialog()
        {
            ApplicationController.UIRenderer.UICallDelegate(UnsavedModificationsDialog.Show);
        }

        public UserInputTaskExecutor TaskExecutor { get { return ControlledObject; } }
        public PanelComponentRenderer MainPanel { get { return _mainPanel; } }
        public SceneGraphController SceneGraphController { get { return _sceneGraphController; } }
        public MainToolbarController MainToolbarController { get { return _mainToolbarController; } }
        public AnalysisPanelController AnalysisPanelController { get { return _analysisPanelController;} }
        public OkCancelDialog UnsavedModificationsDialog { get { return _unsavedDialog;} }

        public AnalysisTitleController AnalysisTitleController
        {
            get { return _analysisTitleController; }
        }
    }
}
