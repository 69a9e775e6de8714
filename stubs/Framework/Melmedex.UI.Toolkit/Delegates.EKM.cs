// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public delegate void TextBoxTextFinalizedEventDelegate(object sender, TextBoxTextFinalizedEventArgs args);
    public delegate void ListViewSelectedIndexChangedEventDelegate(object sender, ListViewSelectedIndexChangedEventArgs args);
    public delegate void LabelEditEventDelegate(object sender, LabelEditEventArgs args);
    public delegate void GridViewSelectedCellsChangedEventDelegate(object sender, GridViewSelectedCellsChangedEventArgs args);
    public delegate void GridViewCellMouseClickEventDelegate(object sender, GridViewCellMouseClickEventArgs args);
    public delegate void GridViewContextMenuEventDelegate(object sender, GridViewContextMenuEventArgs args);
}
