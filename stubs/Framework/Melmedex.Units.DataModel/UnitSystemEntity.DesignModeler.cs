// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Units.DataModel
{
    public partial interface UnitSystemEntity
    {
        /// <summary>The unit system's quantities, as QuantityEntity references.</summary>
        IEnumerable<DataReference> Quantities { get; }
    }

    /// <summary>A quantity of a unit system and its unit.</summary>
    public partial interface QuantityEntity
    {
        string QuantityName { get; }
        string Unit { get; }
    }
}
