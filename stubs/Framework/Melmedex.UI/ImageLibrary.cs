// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>A library of images (null: the default one).</summary>
    public partial class ImageLibrary
    {
    }
}
