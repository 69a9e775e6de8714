// Stand-in of the host framework (see README): the parameter set's table of design points, as 018's copy operation
// reads it. The stand-in's table shows each design point's name; row 0 is the header.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;
using Melmedex.UI.Views;
using Melmedex.Utilities.Table;

namespace Melmedex.ParameterManager.Models
{
    /// <summary>A design point as a row of the table shows it.</summary>
    public class DesignPoint
    {
        public DesignPoint(DataReference entity) { Entity = entity; }

        public DataReference Entity { get; private set; }
    }

    public class DesignPointsTableModel : TableModel
    {
        private readonly Project project;

        public DesignPointsTableModel(Project project) { this.project = project; }

        private List<DesignPointEntity> Points()
        {
            return ParameterEntity.Parameters(project).GetDataObjectsByType<DesignPointEntity>().ToList();
        }

        /// <summary>The design point of a row (1 the first); null for the header and rows past the last point.</summary>
        public DesignPoint GetDesignPoint(int row)
        {
            List<DesignPointEntity> points = Points();
            return row >= 1 && row <= points.Count ? new DesignPoint(points[row - 1].GetDataReference()) : null;
        }

        public override List<Row> GetRows()
        {
            List<Row> rows = new List<Row> { new Row("Name", 0, Row.RowStyle.HEADER) };
            rows.AddRange(Points().Select((p, i) => new Row(p.Name, i + 1)));
            return rows;
        }

        public override List<Column> GetColumns() { return new List<Column> { new Column("Name", 0) }; }

        public override TableCellInfo GetCellData(Row row, Column column)
        {
            return new TableCellInfo(row.Index == 0 ? "Name" : row.Label, true);
        }
    }
}
