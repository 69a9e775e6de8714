// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    /// <summary>Tabular data that can be filtered by the values of a column.</summary>
    public partial interface IFilterTabularData : ITabularData
    {
        ITabularData FilterSheet(ISheetInfo p_sheet, string filter);
        ITabularData GetUniqueData(ISheetInfo p_sheet);
    }
}
