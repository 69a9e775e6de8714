// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    /// <summary>The project holds no data object under the reference (it was deleted, or never made).</summary>
    public partial class DataEntityNotFoundException : KeyNotFoundException
    {
        public DataEntityNotFoundException(string message) : base(message) { }
    }
}
