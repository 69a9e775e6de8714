// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    /// <summary>A sheet of tabular data.</summary>
    public partial interface ISheet : ISheetInfo
    {
        void AddRow(int index);
        IVariable AddVariable(string name, IQualifierIter p_qualifiers);
        void ChangeQualifier(string p_qname, string p_newQualification);
        IVariable GetVariable(IVariableInfo p_variableinfo);
    }
}
