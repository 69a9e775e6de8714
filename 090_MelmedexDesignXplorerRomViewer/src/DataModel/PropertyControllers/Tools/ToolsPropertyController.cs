/*
 * Creates or reattaches the tool properties of a property group and wraps each one in its own
 * property controller. CreateTools adds ShowMesh, MeshTranslucency and ShowResult through the
 * shared SimPropertyFactory. Each Add method creates the property, attaches its controller and
 * then calls OnInit. Resume instead looks up ShowMesh, ShowResult, MeshTranslucency and
 * AutoEvalMesh by name in the existing group and builds controllers for those it finds.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers;
using Melmedex.DesignXplorer.RomViewer.Utils;

namespace Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers.Tools
{
    public class ToolsPropertyController : PropertyGroupController
    {
        #region Properties
        /// <summary>
        /// Resolved from ApplicationController on each access, so every Add method uses whichever
        /// factory is current at that moment.
        /// </summary>
        private SimPropertyFactory SimPropertyFactory
        {
            get { return ApplicationController.SimPropertyFactory; }
        }

        public ShowMeshPropertyController ShowMeshController { get; private set; }

        public ShowResultPropertyController ShowResultController { get; private set; }

        public PropertyController<bool> AutoEvalMeshController { get; private set; }
        #endregion

        #region Constructors
        public ToolsPropertyController(ICustomAppExtAPI api, IUserObject userObject, ISimPropertyGroup prop):
            base(api, userObject, prop)
        {
        }
        #endregion

        #region Public API
        internal void CreateTools()
        {
            AddShowMeshTool();
            AddMeshTranslucencyTool();
            AddShowResultTool();
        }

        /// <summary>
        /// A name missing from the group is skipped, and the matching controller property keeps its
        /// previous value, which may be null.
        /// </summary>
        internal void Resume()
        {
            SimProperty p = PropertyGroup.Properties["ShowMesh"] as SimProperty;
            if (p != null)
            {
                // OnInit is not called for ShowMesh or ShowResult here, unlike MeshTranslucency
                // and AutoEvalMesh below.
                ShowMeshController = new ShowMeshPropertyController(Api, UserObject, p);
            }

            p = PropertyGroup.Properties["ShowResult"] as SimProperty;
            if (p != null)
            {
                ShowResultController = new ShowResultPropertyController(Api, UserObject, p);
            }

            p = PropertyGroup.Properties["MeshTranslucency"] as SimProperty;
            if (p != null)
            {
                // This class keeps no reference to the translucency controller.
                new MeshTranslucencyPropertyController(Api, UserObject, p);
                p.OnInit();
            }

            p = PropertyGroup.Properties["AutoEvalMesh"] as SimProperty;
            if (p != null)
            {
                AutoEvalMeshController = new AutoEvalMeshPropertyController(Api, UserObject, p);
                p.OnInit();
            }
        }
        #endregion

        #region Private .Methods
        private void AddShowMeshTool()
        {
            SimProperty prop = SimPropertyFactory.AddPropertyToSimPropertyGroup("ShowMesh", "Show Mesh", "boolean", PropertyGroup);
            // The controller is constructed before OnInit, so it already exists when the property
            // is initialised.
            ShowMeshController = new ShowMeshPropertyController(Api, UserObject, prop);
            prop.OnInit();
        }

        private void AddShowResultTool()
        {
            SimProperty prop = SimPropertyFactory.AddPropertyToSimPropertyGroup("ShowResult", "Show Result", "boolean", PropertyGroup);
            ShowResultController = new ShowResultPropertyController(Api, UserObject, prop);
            prop.OnInit();
        }

        private void AddAutoEvalMeshTool()
        {
            SimProperty prop = SimPropertyFactory.AddPropertyToSimPropertyGroup("AutoEvalMesh", "Auto-evaluate mesh", "boolean", PropertyGroup);
            AutoEvalMeshController = new AutoEvalMeshPropertyController(Api, UserObject, prop);
            // Setup default value
            prop.Value = false;
            prop.OnInit();
        }

        private void AddMeshTranslucencyTool()
        {
            // The type is "float", unlike the three boolean tools.
            SimProperty prop = SimPropertyFactory.AddPropertyToSimPropertyGroup("MeshTranslucency", "Mesh Translucency", "float", PropertyGroup);          
            new MeshTranslucencyPropertyController(Api, UserObject, prop);
            prop.OnInit();
        }
        #endregion
    }
}
