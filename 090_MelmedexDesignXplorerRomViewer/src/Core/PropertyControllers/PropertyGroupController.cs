/*
 * Wraps a property group together with its owning user object, in the same way PropertyController
 * wraps a single property. The base class holds the group as ControlledObject.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers
{
    public class PropertyGroupController : ACTObjectGenericController<ISimPropertyGroup>
    {
        readonly IUserObject _userObject;

        public PropertyGroupController(ICustomAppExtAPI api, IUserObject userObject, ISimPropertyGroup prop)
            : base(api, prop)
        {
            _userObject = userObject;
        }

        public IUserObject UserObject
        {
            get { return _userObject; }
        }

        public ISimPropertyGroup PropertyGroup
        {
            get { return ControlledObject; }
        }
    }
}
