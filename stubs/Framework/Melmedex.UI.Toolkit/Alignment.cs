// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>Where a control's content sits.</summary>
    public enum Alignment
    {
        MiddleLeft
    }
}
