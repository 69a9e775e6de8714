// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial interface IToolboxEntry
    {
        bool Enabled { get; set; }

        Melmedex.UI.Toolkit.Image Image { get; }
    }
}
