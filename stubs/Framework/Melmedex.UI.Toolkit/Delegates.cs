// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public delegate void EventDelegate(object sender, EventArgs args);

    public delegate void KeyEventDelegate(object sender, KeyEventArgs args);

    public delegate void KeyPressEventDelegate(object sender, KeyPressEventArgs args);

    public delegate void MouseEventDelegate(object sender, MouseEventArgs args);

    public delegate void TextBoxTextChangedEventDelegate(object sender, TextBoxTextChangedEventArgs args);

    public delegate void ComboBoxSelectionChangedEventDelegate(object sender, ComboBoxSelectionChangedEventArgs args);

    public delegate void SelectedTabChangedEventDelegate(object sender, SelectedTabChangedEventArgs args);
}
