// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Table
{
    public partial class Column
    {
        public enum ColumnStyle { NORMAL, TEXTLEFT, TEXT, GroupBoundary, STRING = TEXT, Text = TEXT }

        public ColumnStyle Style { get; set; }

        /// <summary>The filter the column's header offers.</summary>
        public ColumnFilter Filter { get; set; }
    }
}
