// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewCell
    {
        public GridViewCell() { }

        public GridViewCell(string text) { Text = text; }

        public Melmedex.Utilities.Color BackColor { get; set; }
    }

    /// <summary>A cell with a check box; the user's click toggles it.</summary>
    public partial class GridViewCheckBoxCell : GridViewCell
    {
        public bool Checked { get; set; }
    }

    /// <summary>A cell whose text is picked from a list of items.</summary>
    public partial class GridViewDropDownCell : GridViewCell
    {
        public GridViewDropDownCell() { }

        public GridViewDropDownCell(string text) : base(text) { }

        public GridViewDropDownItem[] ItemList { get; set; } = new GridViewDropDownItem[0];
    }

    public partial class GridViewDropDownItem
    {
        public GridViewDropDownItem(object value) { Value = value; }

        public object Value { get; private set; }

        public override string ToString() { return Value == null ? string.Empty : Value.ToString(); }
    }
}
