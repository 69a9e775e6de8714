// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObject
    {
        /// <summary>A data object whose entity type is given, not read from its class.</summary>
        protected DataObject(string name, DataObjectContainer container, string entityType)
        {
            BaseName = name;
            Container = container;
            EntityType = entityType;
            Name = container.Add(this);
        }

        /// <summary>Raised when properties of this object are set through the data model.</summary>
        public event PropertiesModifiedHandler PropertiesModified;

        /// <summary>The object's type; a dynamic object's members are those of its spec.</summary>
        public TypeSpec TypeSpec
        {
            get
            {
                var spec = new TypeSpec(GetType(), EntityType);
                var dynamic = this as DynamicDataObject;
                if (dynamic != null) spec.DynamicMembers = dynamic.Spec.Members;
                return spec;
            }
        }

        /// <summary>Sets a property the way the data model does.</summary>
        public void SetProperty(string property, object value)
        {
            Melmedex.Core.Framework.Session.Current.Project.SetProperty(GetDataReference(), property, value);
        }
    }
}
