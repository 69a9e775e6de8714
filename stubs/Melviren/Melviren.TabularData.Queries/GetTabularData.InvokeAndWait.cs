// Stand-in of the host tabular-data commands (see README): written from part 017's calls.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melviren.TabularData.Queries
{
    public partial class GetTabularData
    {
        /// <summary>
        /// The values of the named variables of a sheet of an entity's tabular data, rows firstRow to lastRow: a list
        /// of rows, each the list of the variables' values in the order named; where one row is asked for, that row.
        /// </summary>
        public static object InvokeAndWait(IQueryContext context, DataReference entity, string sheetName, object qualifiers,
            int firstRow, int lastRow, IEnumerable<string> variableNames)
        {
            ITabularData data = context.Project.Bind<ITabularData>(entity);
            ISheetInfo sheet = null;
            for (ISheetInfoIter sheets = data.GetSheetInfoIter(); sheet == null && sheets.MoveNext(); )
                if (sheets.Current.Name == sheetName) sheet = sheets.Current;
            if (sheet == null) throw new System.ArgumentException("no sheet " + sheetName, "sheetName");

            var variables = new Dictionary<string, IVariableInfo>();
            for (IVariableInfoIter infos = data.GetVariableInfoIter(sheet); infos.MoveNext(); )
                variables[infos.Current.Name] = infos.Current;

            List<List<object>> columns = variableNames.Select(name =>
            {
                var values = new List<object>();
                for (IVariableDataIter cells = data.GetVariableDataIter(sheet, variables[name]); cells.MoveNext(); )
                    values.Add(cells.Current);
                return values;
            }).ToList();

            var rows = new List<object>();
            for (int row = firstRow; row <= lastRow; row++)
                rows.Add(columns.Select(column => row < column.Count ? column[row] : null).ToList());
            return firstRow == lastRow ? rows[0] : rows;
        }
    }
}
