// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's toolbox and outline).
namespace Melmedex.UI.Views
{
    /// <summary>An entry of the toolbox as it is dragged onto a view: the toolbox model's tag of the entry.</summary>
    public class PaletteItem
    {
        public PaletteItem(string text, object tag) { Text = text; Tag = tag; }

        public string Text { get; private set; }
        public object Tag { get; private set; }
    }

    public partial class ToolboxView
    {
        public bool IsDisposed { get; private set; }
    }
}
