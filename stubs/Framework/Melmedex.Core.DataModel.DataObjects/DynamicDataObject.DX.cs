// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DynamicDataObject
    {
        /// <summary>Reads a member made at run time.</summary>
        protected virtual object GetPropertyValue(string name)
        {
            return _values[name];
        }

        /// <summary>Writes members made at run time.</summary>
        protected virtual void SetPropertiesFiltered(IDictionary<string, object> props, bool persistentOnly)
        {
            foreach (KeyValuePair<string, object> property in props) SetDynamicProperty(property.Key, property.Value);
        }
    }
}
