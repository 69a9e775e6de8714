// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>How the cells of a new system are joined to the cells it is created from.</summary>
    public enum ComponentConnectionMode
    {
        Automatic,
        Manual,
        Default
    }
}
