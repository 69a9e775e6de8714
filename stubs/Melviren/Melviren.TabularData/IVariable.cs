// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    /// <summary>A column of a sheet.</summary>
    public partial interface IVariable : IVariableInfo
    {
        /// <summary>The column's name; a column of data (not only its description) can be renamed.</summary>
        new string Name { get; set; }

        void SetDependent(bool dependent);
    }
}
