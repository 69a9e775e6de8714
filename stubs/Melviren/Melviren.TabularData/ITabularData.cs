// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    /// <summary>Tabular data: a set of sheets, each with its columns.</summary>
    public partial interface ITabularData
    {
        string Name { get; }
        ISheetInfoIter GetSheetInfoIter();
        IVariableDataIter GetVariableDataIter(ISheetInfo p_sheet, IVariableInfo p_var);
        IVariableInfoIter GetVariableInfoIter(ISheetInfo p_sheet);
        IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheetinfo);
    }
}
