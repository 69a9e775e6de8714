/*
 * Wraps a custom user object and exposes it through a typed UserObject property that returns the
 * base class's ControlledObject.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.DesignXplorer.RomViewer.Core.UserObjectControllers
{
    public class CustomUserObjectController : ACTObjectGenericController<ICustomUserObject>
    {
        public CustomUserObjectController(ICustomAppExtAPI api, ICustomUserObject userObject)
            : base(api, userObject)
        {
        }

        public ICustomUserObject UserObject
        {
            get { return ControlledObject; }
        }
    }
}
