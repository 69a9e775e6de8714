// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;

namespace Melmedex.ParameterManager
{
    public partial class ParameterizedEntityPropertiesCollection
    {
        /// <summary>The collection read-only.</summary>
        public static implicit operator ReadOnlyDictionary<DataReference, List<string>>(ParameterizedEntityPropertiesCollection collection)
        {
            return new ReadOnlyDictionary<DataReference, List<string>>(collection);
        }
    }
}
