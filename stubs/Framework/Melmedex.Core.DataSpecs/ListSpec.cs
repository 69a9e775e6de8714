// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class ListSpec<T> : DataSpec
    {
        /// <summary>A list member starts empty.</summary>
        public ListSpec() : base(typeof(List<T>)) { Default = new List<T>(); }
    }
}
