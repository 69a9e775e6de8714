// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataReferenceSpec : DataSpec
    {
        public DataReferenceSpec() : base(typeof(DataReference)) { }
    }
}
