// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public enum ExposureLevel
    {
        Normal,
        User,
        Public,
        Advanced,
        Alpha,
        AVIEWScripting,
        HideValues,
        Invisible,
        Debug,
        Expert,
        Fixed,
        Internal,
        Private,
        Undocumented,
        Unsafe,
        Hidden,
        None,
        none,
        Minimal
    }
}
