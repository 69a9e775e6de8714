// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    /// <summary>The views an operation can apply to.</summary>
    public enum ApplicableViews
    {
        ProjectSchematic
    }
}
