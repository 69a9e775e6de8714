// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A window of the host's GUI, the owner of a dialog.</summary>
    public partial class Window
    {
    }
}
