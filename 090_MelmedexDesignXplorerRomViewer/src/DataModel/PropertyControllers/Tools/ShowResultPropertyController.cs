/*
 * Controller for a boolean "ShowResult" property. oninit switches it on. onvalidate passes the
 * current value to the scene graph controller to show or hide the current result.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers;

namespace Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers.Tools
{
    public class ShowResultPropertyController : PropertyController<bool>
    {
        internal const string DefaultPropertyName = "ShowResult";
        internal const string DefaultPropertyCaption = "Show Result";

        public ShowResultPropertyController(ICustomAppExtAPI api, IUserObject userObject, SimProperty prop)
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
            ApplicationController.MainPanelController.SceneGraphController.ShowCurrentResult(PropertyValue);
        }
    }
}
