// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    /// <summary>Tabular data: a set of sheets, each with its columns.</summary>
    public partial interface ITabularData
    {
        string Name { get; set; }
        ISheetInfoIter GetSheetInfoIter();
        IVariableDataIter GetVariableDataIter(ISheetInfo p_sheet, IVariableInfo p_var);
        IVariableInfoIter GetVariableInfoIter(ISheetInfo p_sheet);
        ISheet AddSheet(string name, IQualifierIter p_qualifiers);
        ISheet GetSheet(ISheetInfo p_sheetinfo);
        void RemoveSheet(ISheetInfo p_sheetinfo);
        IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheetinfo);
    }
}
