// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    public partial interface ISheetIndexedInfo : ISheetInfo
    {
    }
}
