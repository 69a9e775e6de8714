// Stand-in of the host's Melviren.TabularData.Data.Implementation type (not in the code base), written from its
// callers: copies a sheet of tabular data and collects the distinct values of its primary column.
using System.Linq;

namespace Melviren.TabularData.Data.Implementation
{
    public static partial class Utils
    {
        public static ITabularData GetUniqueData(ITabularData source, ISheetInfo sheet)
        {
            FilterDataSnapTabularData snap = new FilterDataSnapTabularData { Name = source.Name };
            TabularData.Sheet copy = (TabularData.Sheet)snap.AddSheet(sheet.Name, null);
            IVariableInfoIter vars = source.GetVariableInfoIter(sheet);
            IVariableInfo primary = source.GetPrimaryVariableInfo(sheet);
            while (vars != null && vars.MoveNext())
            {
                TabularData.Column column = new TabularData.Column { Name = vars.Current.Name };
                IVariableDataIter data = source.GetVariableDataIter(sheet, vars.Current);
                while (data != null && data.MoveNext())
                    column.Values.Add(data.GetAsString());
                if (primary != null && column.Name == primary.Name)
                {
                    copy.Columns.Insert(0, column);
                    snap.UniqueValues.AddRange(column.Values.Distinct());
                }
                else
                    copy.Columns.Add(column);
            }
            return snap;
        }
    }
}
