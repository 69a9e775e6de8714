// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic
{
    /// <summary>Conditions under which a cell's operation can't run.</summary>
    public enum ValidationErrors
    {
        None,
        CannotOpenGeometry,
        EditNonCurrentlyEditableGeometry
    }
}
