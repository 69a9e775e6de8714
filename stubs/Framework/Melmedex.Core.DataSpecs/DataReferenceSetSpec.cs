// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataReferenceSetSpec : DataSpec
    {
        public DataReferenceSetSpec() : base(typeof(DataReferenceSet)) { }
    }
}
