// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DynamicDataObject
    {
        /// <summary>An object of a class of its own over a spec made at run time: with useSpecType, its entity type is the
        /// spec's (as a plain dynamic object's is); transient objects are not saved with the project.</summary>
        public DynamicDataObject(DataEntitySpec spec, string name, DataObjectContainer container, bool useSpecType, bool transient)
            : this(spec, name, container)
        {
            if (useSpecType) SetEntityType(spec.TypeName);
            IsTransient = transient;
        }

        /// <summary>Whether the object is left out when the project is saved.</summary>
        public bool IsTransient { get; private set; }

        /// <summary>Sets the values of dynamic properties, by name.</summary>
        protected void ChangePropertyValues(IDictionary<string, object> values)
        {
            foreach (KeyValuePair<string, object> value in values) SetDynamicProperty(value.Key, value.Value);
        }

        /// <summary>The values of the object's dynamic properties, by name (a copy).</summary>
        public IDictionary<string, object> GetPropertyValues()
        {
            return new Dictionary<string, object>(_values);
        }
    }
}
