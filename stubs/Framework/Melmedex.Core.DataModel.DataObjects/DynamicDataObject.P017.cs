// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DynamicDataObject
    {
        /// <summary>The values of the object's dynamic properties, by name (a copy).</summary>
        public IDictionary<string, object> GetPropertyValues()
        {
            return new Dictionary<string, object>(_values);
        }
    }
}
