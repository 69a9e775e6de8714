/*
 * Generic base controller that pairs one simulation property with the user object that owns it. It
 * exposes the property's value typed as T.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers
{
    public class PropertyController<T> : ACTObjectGenericController<ISimProperty>
    {
        readonly IUserObject _userObject;

        public PropertyController(ICustomAppExtAPI api, IUserObject userObject, ISimProperty prop)
            : base(api, prop)
        {
            _userObject = userObject;
        }

        public IUserObject UserObject
        {
            get { return _userObject; }
        }

        public ISimProperty Property
        {
            get { return ControlledObject; }
        }

        public T PropertyValue
        {
            // The cast unboxes the stored object, so that object must be exactly of type T.
            get { return (T)Property.Value; }
            set { Property.Value = value; }
        }

        public string QuantityName
        {
            get { return Property.QuantityName; }
            // The setter casts to the concrete SimProperty, so it works only for that
            // implementation of ISimProperty.
            set { ((SimProperty)Property).QuantityName = value; }
        }

        internal void SetValueWithoutRaisingCallback(T value)
        {
            // Writes InternalValue, not the Value setter that PropertyValue uses.
            Property.InternalValue = value;
        }
    }
}
