// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>The spec of the entity type the reference points at.</summary>
        public DataSpec GetTypeSpec(IQueryContext context)
        {
            return DataSpec.OfType(Type);
        }
    }
}
