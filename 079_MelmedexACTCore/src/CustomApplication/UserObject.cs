/*
 * Wraps a DataModelUserObject as a custom user object. It relays the wrapped object's
 * ObjectChanged as its own event, with itself as sender, and exposes the data model and the user
 * interface reached through the entity's extension API.
 */
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserObject;
using System;

namespace Melmedex.ACT.Core.CustomApplication
{
    public class UserObject : Melmedex.ACT.Core.UserObject.UserEntity, ICustomUserObject        
    {
        private DataModelUserObject _internalObject;

        public UserObject(DataModelUserObject entity) : base(entity)
        {
            _internalObject = entity;
            // The lambda captures this wrapper, so the wrapped object's event keeps the wrapper
            // reachable while subscribed.
            _internalObject.ObjectChanged += (sender, args) => OnObjectChanged();
        }

        public event EventHandler ObjectChanged;

        public void OnObjectChanged()
        {
            if (ObjectChanged != null)
            {
                ObjectChanged(this, new EventArgs());
            }
        }

        public IUserInterface UserInterface
        {
            get { return (Entity.Extension.ExtensionAPI as CustomAppExtAPI).UserInterface; }
            
        }

        public ICustomDataModel DataModel
        {
            get { return (Entity as DataModelUserObject).DataModel; }
        }
    }
}
