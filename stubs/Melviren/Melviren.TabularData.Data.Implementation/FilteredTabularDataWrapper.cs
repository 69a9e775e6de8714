// Stand-in of the host's Melviren.TabularData.Data.Implementation type (not in the code base), written from its
// callers: the rows of a sheet whose column named in the filter ("Temperature : 22", or "Temperature : 22 C") holds
// that value (the primary column where no column is named); a value written into them lands in the source's row.
using System;
using System.Globalization;
using System.Linq;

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
            int colon = filter.IndexOf(" : ", StringComparison.Ordinal);
            string value = colon < 0 ? filter : filter.Substring(colon + 3).Trim().Split(' ')[0];
            TabularData.Column key = colon < 0 ? null : snap.Columns.FirstOrDefault(c => c.Name == filter.Substring(0, colon).Trim());
            ISheet written = source is ITabularDataWrite ? ((ITabularDataWrite)source).GetSheet(sheet) : null;
            foreach (TabularData.Column column in snap.Columns)
                copy.Columns.Add(new TabularData.Column { Name = column.Name, Source = written == null ? null : written.GetVariable(column) });
            for (int row = 0; row < snap.Columns[0].Values.Count; row++)
            {
                if (!Same((key ?? snap.Columns[0]).Values[row], value))
                    continue;
                for (int c = 0; c < snap.Columns.Count; c++)
                {
                    copy.Columns[c].Values.Add(row < snap.Columns[c].Values.Count ? snap.Columns[c].Values[row] : null);
                    copy.Columns[c].SourceRows.Add(row);
                }
            }
            if (copy.Columns[0].Values.Count > 0)
                result.UniqueValues.Add(filter);
            return result;
        }

        /// <summary>The same text, or the same number to twelve digits.</summary>
        private static bool Same(string cell, string value)
        {
            double a, b;
            if (cell == value) return true;
            if (!double.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out a) || !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out b))
                return false;
            return Math.Abs(a - b) <= 1e-12 * Math.Max(Math.Abs(a), Math.Abs(b));
        }
    }
}
