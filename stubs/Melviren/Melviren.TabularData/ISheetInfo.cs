// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    /// <summary>Names a sheet of tabular data.</summary>
    public partial interface ISheetInfo
    {
        string Name { get; }
        IQualifierIter QualifierList { get; }
    }
}
