/*
 * Tracks which mesh and which result contour a 3D scene component shows, and switches between them
 * by showing the new object before hiding the one it replaces. The display methods build a contour
 * from an entry's result through the scene's 3D factory, store it on the entry and hand the entry
 * to ReplaceCurrentResult; ReplaceCurrentMesh does the same for plain meshes. Visibility changes
 * go through the UI renderer's call delegate. The show-mesh and show-result tool controls are
 * updated with SetValueWithoutRaisingCallback so they match what is on screen.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.DesignXplorer.RomViewer.History;

namespace Melmedex.DesignXplorer.RomViewer.UI
{
    public class SceneGraphController : ComponentController<ISceneGraphComponent>
    {
        private ResultHistoryEntry _displayedResult;
        /// <summary>
        /// Holds the view that ReplaceCurrentResult last showed. Once the entry's View has been
        /// overwritten, this is the only handle left for hiding that view.
        /// </summary>
        private IMesh3D _displayedView;
        private IMesh3D _displayedMesh;

        public SceneGraphController(ICustomAppExtAPI api, ISceneGraphComponent controlledObj) : base(api, controlledObj)
        {
        }

        public ResultHistoryEntry DisplayedResult
        {
            get { return _displayedResult; }
            private set { _displayedResult = value; }
        }

        public IMesh3D DisplayedMesh
        {
            get { return _displayedMesh; }
            internal set { _displayedMesh = value; }
        }

        public string BackgroundColor
        {
            set { Component.Background = value; }
        }

        public string BackgroundColor2
        {
            set { Component.Background2 = value; }
        }

        public void Initialize()
        {
            BackgroundColor = Utils.Constants.SceneGraphColor1;
            BackgroundColor2 = Utils.Constants.SceneGraphColor2;
        }

        /// <summary>
        /// The show-mesh tool is updated even when DisplayedMesh is null; only the visibility
        /// change is skipped in that case.
        /// </summary>
        public void ShowCurrentMesh(bool show)
        {
            ShowMesh3D(DisplayedMesh, show);
            ApplicationController.DataModelController.AnalysisController.ToolsController
                .ShowMeshController.SetValueWithoutRaisingCallback(show);
        }

        /// <summary>
        /// Does nothing while no result is displayed. Otherwise it toggles the displayed entry's
        /// current view and sets the show-result tool to match.
        /// </summary>
        public void ShowCurrentResult(bool show)
        {
            if (DisplayedResult == null) return;
            ShowMesh3D(DisplayedResult.View, show);
            ApplicationController.DataModelController.AnalysisController.ToolsController
                .ShowResultController.SetValueWithoutRaisingCallback(show);
        }

        private void ShowMesh3D(IMesh3D mesh, bool show)
        {
            if (mesh == null) return;
            // The assignment is passed as a delegate to the UI renderer instead of being made
            // directly.
            ApplicationController.UIRenderer.UICallDelegate(() => mesh.Visible = show);
        }

        /// <summary>
        /// Builds an element-based contour that reads one value per element through
        /// GetValueForElement. The new view replaces entry.View before it is shown.
        /// </summary>
        public void DisplayElementalResult(ResultHistoryEntry entry)
        {
            var result = entry.Result;
            entry.View = ControlledObject.Scene.Factory3D.CreateElementalContour(result.Mesh, result.GetValueForElement,
                result.QuantityName, result.Unit);
            ReplaceCurrentResult(entry);
        }

        public void DisplayNodalResult(ResultHistoryEntry entry)
        {
            var result = entry.Result;
            entry.View = ControlledObject.Scene.Factory3D.CreateNodalContour(result.Mesh, result.GetValueForNode,
                result.QuantityName, result.Unit);
            ReplaceCurrentResult(entry);
        }

        /// <summary>
        /// Uses GetValueForCornerNode, so the contour is built only from corner-node values.
        /// </summary>
        public void DisplayLinearNodalResult(ResultHistoryEntry entry)
        {
            var result = entry.Result;
            entry.View = ControlledObject.Scene.Factory3D.CreateLinearNodalContour(result.Mesh,
                result.GetValueForCornerNode, result.QuantityName, result.Unit);
            ReplaceCurrentResult(entry);
        }

        /// <summary>
        /// Passing null clears DisplayedResult and hides the previous view without showing anything
        /// new.
        /// </summary>
        public void ReplaceCurrentResult(ResultHistoryEntry entry)
        {
            // The view shown so far: an entry shown again has a new view by now.
            var previousView = _displayedView;
            DisplayedResult = entry;
            _displayedView = entry == null ? null : entry.View;

            // Display new eval:
            if (entry != null) ShowCurrentResult(true);

            // Hide old one, unless it is the view just shown:
            if (previousView != null && !ReferenceEquals(previousView, _displayedView))
                ShowMesh3D(previousView, false);
        }

        /// <summary>
        /// Returns null for a null mesh and leaves the current display untouched. Otherwise it
        /// wraps the data in a new scene mesh, shows it and returns it to the caller.
        /// </summary>
        public IMesh3D ReplaceCurrentMesh(IMeshData mesh)
        {
            if (mesh == null) return null;

            var meshScene = Component.Scene.Factory3D.CreateMesh(mesh);
            ReplaceCurrentMesh(meshScene);
            return meshScene;
        }

        /// <summary>
        /// Passing null hides the previous mesh and leaves DisplayedMesh null; the show-mesh tool
        /// is then not updated.
        /// </summary>
        public void ReplaceCurrentMesh(IMesh3D meshScene)
        {
            var previousMesh = DisplayedMesh;
            DisplayedMesh = meshScene;

            // Display new mesh:
            if (meshScene != null) ShowCurrentMesh(true);

            // Hide old one:
            if (previousMesh != null) ShowMesh3D(previousMesh, false);
        }
    }
}
