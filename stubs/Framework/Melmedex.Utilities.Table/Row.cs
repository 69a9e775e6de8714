// Stand-in of the host framework (see README): plain working replacement, written from its callers.
// The rows and columns of a table view's model.
namespace Melmedex.Utilities.Table
{
    public partial class Row
    {
        public enum RowStyle { NORMAL, READ_ONLY, READWRITE, NEW, HEADER, BOLD, TEXTLEFT, SpanTitle, GroupBoundary, Group, Footer, HEADER_2, NewRow = NEW, None = NORMAL }

        public Row(string label, int index) : this(label, index, RowStyle.NORMAL) { }

        public Row(string label, int index, RowStyle style)
        {
            Label = label;
            Index = index;
            Style = style;
        }

        public string Label { get; private set; }
        public int Index { get; private set; }
        public RowStyle Style { get; set; }
    }

    public partial class Column
    {
        public enum ColumnSortingMethod { Case_Sensitive, Case_Insensitive, Unsortable, AscendingLowestToHighest, DescendingHighestToLowest, Alphanumeric, Global, PerDataBlock, String = Case_Sensitive, StringWithNumericSupport = Alphanumeric }

        public Column(string label, int index)
        {
            Label = label;
            Index = index;
        }

        public string Label { get; private set; }
        public int Index { get; set; }
        public ColumnSortingMethod SortingMethod { get; set; }
        public bool IsSortable { get; set; }
    }
}
