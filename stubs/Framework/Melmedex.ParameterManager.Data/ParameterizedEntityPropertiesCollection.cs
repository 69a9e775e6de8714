// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>The entity properties a parameter is bound to: entity, and the names of its properties.</summary>
    public partial class ParameterizedEntityPropertiesCollection : Dictionary<DataReference, List<string>>
    {
    }
}
