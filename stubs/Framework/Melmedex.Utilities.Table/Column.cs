// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Table
{
    /// <summary>A column of a table.</summary>
    public class Column
    {
        /// <summary>How a column's rows are sorted.</summary>
        public enum ColumnSortingMethod
        {
            Unsortable,
            AscendingLowestToHighest,
            DescendingHighestToLowest
        }
    }
}
