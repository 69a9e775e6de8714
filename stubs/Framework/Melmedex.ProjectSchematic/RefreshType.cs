// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic
{
    /// <summary>What a refresh of a cell has to do with its outputs.</summary>
    public enum RefreshType
    {
        None,
        ClearOutput
    }
}
