// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    /// <summary>Names a column of a sheet.</summary>
    public partial interface IVariableInfo
    {
        string Name { get; }
        IQualifierIter QualifierList { get; }
    }
}
