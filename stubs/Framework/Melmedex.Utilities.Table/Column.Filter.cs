// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Table
{
    public partial class Column
    {
        /// <summary>A column with no label at the given index.</summary>
        public Column(int index) : this(string.Empty, index) { }

        /// <summary>The filter a column's header offers.</summary>
        public enum ColumnFilter
        {
            None,
            NONE = None,
            AUTOFILTER,
            Edit,
            Value
        }
    }
}
