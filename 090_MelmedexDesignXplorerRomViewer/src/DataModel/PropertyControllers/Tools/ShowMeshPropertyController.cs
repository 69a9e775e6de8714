/*
 * Controller for a boolean "ShowMesh" property. oninit switches it on. onvalidate passes the
 * current value to the scene graph controller, which shows or hides the current mesh.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers;

namespace Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers.Tools
{
    public class ShowMeshPropertyController : PropertyController<bool>
    {
        internal const string DefaultPropertyName = "ShowMesh";
        internal const string DefaultPropertyCaption = "Show Mesh";

        public ShowMeshPropertyController(ICustomAppExtAPI api, IUserObject userObject, SimProperty prop)
            : base(api, userObject, prop)
        {
            prop.Controller = this;  
        }

        public void oninit(IUserObject userObject, ISimProperty prop)
        {
            Property.Value = true;
        }

        public void onvalidate(IUserObject userObject, ISimProperty prop)
        {
            // Forwards the validated boolean to the scene graph through the global
            // ApplicationController.
            ApplicationController.MainPanelController.SceneGraphController.ShowCurrentMesh(PropertyValue);
        }
    }
}
