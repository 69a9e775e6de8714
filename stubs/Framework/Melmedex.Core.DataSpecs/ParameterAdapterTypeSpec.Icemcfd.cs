// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataSpecs
{
    public partial class ParameterAdapterTypeSpec
    {
        /// <summary>The container the adapters of this spec are made in.</summary>
        public DataObjectContainer Container { get; private set; }

    }
}
