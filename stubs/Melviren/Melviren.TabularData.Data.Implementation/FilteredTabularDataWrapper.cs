// Stand-in of the host's Melviren.TabularData.Data.Implementation type (not in the code base), written from its
// callers: the rows of a sheet whose primary column holds the filter value.
namespace Melviren.TabularData.Data.Implementation
{
    public static partial class FilteredTabularDataWrapper
    {
        public static ITabularData FilterSheet(ITabularData source, ISheetInfo sheet, string filter, FilterDataSnapTabularData unique)
        {
            FilterDataSnapTabularData result = new FilterDataSnapTabularData { Name = source.Name };
            TabularData.Sheet copy = (TabularData.Sheet)result.AddSheet(sheet.Name, null);
            TabularData.Sheet snap = unique?.Snapshot;
            if (snap == null || snap.Columns.Count == 0)
                return result;
            foreach (TabularData.Column column in snap.Columns)
                copy.Columns.Add(new TabularData.Column { Name = column.Name });
            for (int row = 0; row < snap.Columns[0].Values.Count; row++)
            {
                if (snap.Columns[0].Values[row] != filter)
                    continue;
                for (int c = 0; c < snap.Columns.Count; c++)
                    copy.Columns[c].Values.Add(row < snap.Columns[c].Values.Count ? snap.Columns[c].Values[row] : null);
            }
            if (copy.Columns[0].Values.Count > 0)
                result.UniqueValues.Add(filter);
            return result;
        }
    }
}
