/*
 * Seven visibility modes for presentations, implicitly numbered zero through six.
 */
namespace Melmedex.ACT.Interfaces.Presentations
{
    public enum VisibilityOptions
    {
        Always,
        WhenActive,
        UserDefined,
        Shown,
        Visible,
        VisibleOnHighlight,
        Undetermined,
    }
}
