// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    /// <summary>A column of a sheet.</summary>
    public partial interface IVariable : IVariableInfo
    {
        void SetDependent(bool dependent);
    }
}
