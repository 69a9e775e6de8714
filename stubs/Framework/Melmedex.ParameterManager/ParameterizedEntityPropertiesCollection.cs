// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager
{
    /// <summary>The entities a parameter is defined on, each with its property definitions.</summary>
    public partial class ParameterizedEntityPropertiesCollection : Dictionary<DataReference, List<string>>
    {
    }
}
