// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    // The toolkit's event delegates: each event of a control takes the sender and its own arguments.
    public delegate void EventDelegate(object sender, EventArgs args);
    public delegate void KeyEventDelegate(object sender, KeyEventArgs args);
    public delegate void MouseEventDelegate(object sender, MouseEventArgs args);
    public delegate void TextBoxTextChangedEventDelegate(object sender, TextBoxTextChangedEventArgs args);
    public delegate void TextBoxTextFinalizedEventDelegate(object sender, TextBoxTextFinalizedEventArgs args);
    public delegate void ComboBoxSelectionChangedEventDelegate(object sender, ComboBoxSelectionChangedEventArgs args);
    public delegate void MenuItemClickEventDelegate(object sender, MenuItemClickEventArgs args);
    public delegate void ListViewSelectedIndexChangedEventDelegate(object sender, ListViewSelectedIndexChangedEventArgs args);
    public delegate void LabelEditEventDelegate(object sender, LabelEditEventArgs args);
    public delegate void WindowCloseEventDelegate(object sender, WindowCloseEventArgs args);
    public delegate void GridViewSelectedCellsChangedEventDelegate(object sender, GridViewSelectedCellsChangedEventArgs args);
    public delegate void GridViewCellEditEventDelegate(object sender, GridViewCellEditEventArgs args);
    public delegate void GridViewCellMouseClickEventDelegate(object sender, GridViewCellMouseClickEventArgs args);
    public delegate void GridViewContextMenuEventDelegate(object sender, GridViewContextMenuEventArgs args);
}
