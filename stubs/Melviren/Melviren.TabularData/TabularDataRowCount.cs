// Stand-in of the host's Melviren tabular data interop (see README): the row count of a sheet the Engineering Data
// GUI (031) asks, written from that call.
namespace Melviren.TabularData
{
    public static class TabularDataRowCount
    {
        /// <summary>The number of values of the sheet's primary variable.</summary>
        public static int GetRowCount(this ITabularData data, ISheetInfo sheet)
        {
            IVariableInfo primary = data.GetPrimaryVariableInfo(sheet);
            IVariableDataIter values = primary == null ? null : data.GetVariableDataIter(sheet, primary);
            int count = 0;
            while (values != null && values.MoveNext())
                count++;
            return count;
        }
    }
}
