// Stand-in of the host framework (see README): written from the EngineeringData chart controller, which tells the
// host's tabular data views by this model's type.
using System.Collections.Generic;
using Melmedex.Utilities.Table;

namespace Melmedex.UI.Views
{
    /// <summary>The table model of the host's tabular data views (a filtered sheet of tabular data); it shows no rows here.</summary>
    public partial class TabularDataFilterTableModel : TableModel
    {
        public override List<Row> GetRows() { return new List<Row>(); }

        public override List<Column> GetColumns() { return new List<Column>(); }

        public override TableCellInfo GetCellData(Row row, Column column) { return CreateEmptyReadOnlyCell(); }
    }
}
