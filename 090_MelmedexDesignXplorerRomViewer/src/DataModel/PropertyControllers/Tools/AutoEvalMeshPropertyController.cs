/*
 * Controller for a boolean "AutoEvalMesh" property, with fixed default name and caption. The
 * constructor registers the instance as the property's controller, and isvalid accepts every
 * value.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers;

namespace Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers.Tools
{
    public class AutoEvalMeshPropertyController : PropertyController<bool>
    {
        internal const string DefaultPropertyName = "AutoEvalMesh";
        internal const string DefaultPropertyCaption = "Auto-evaluate mesh";

        public AutoEvalMeshPropertyController(ICustomAppExtAPI api, IUserObject userObject, SimProperty prop)
            : base(api, userObject, prop)
        {
            // Links the property back to this instance. This is why the constructor takes the
            // concrete SimProperty type.
            prop.Controller = this;  
        }

        public bool isvalid(IUserObject userObject, ISimProperty prop)
        {
            return true;
        }
    }
}
