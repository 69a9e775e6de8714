using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// The rest of the user object of a TaskTemplate: a template is a definition, not an entity of the
    /// data model, so it has no id, state, controller or properties of its own and no children.
    /// </summary>
    public partial class UserTaskTemplate
    {
        public int Id
        {
            get { return 0; }
        }

        public int Version
        {
            get { return Entity.Version; }
        }

        public string State
        {
            get { return string.Empty; }
        }

        public string Icon
        {
            get { return Entity.Icon; }
        }

        public object Controller
        {
            get { return null; }
        }

        public IPropertyCollection Properties
        {
            get { return null; }
        }

        public IEnumerable<ISimProperty> AllProperties
        {
            get { return Enumerable.Empty<ISimProperty>(); }
        }

        public void NotifyChange()
        {
        }

        public IEnumerable<IUserObject> Children
        {
            get { return Enumerable.Empty<IUserObject>(); }
        }

        public ObjectTypeEnum ObjectType
        {
            get { return ObjectTypeEnum.UserDataType; }
        }

        public ObjectLocationEnum ObjectLocation
        {
            get { return ObjectLocationEnum.DataModel; }
        }

        public IDataModelObject Parent
        {
            get { return null; }
        }

        public ObjectLocationEnum[] SupportedLocations
        {
            get { return new ObjectLocationEnum[] { ObjectLocationEnum.DataModel }; }
        }
    }
}
