// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    /// <summary>The groups of a cell's context menu, in their order.</summary>
    public enum ContextMenuPriority
    {
        Edit = 10,
        Update = 20,
        Solve = 30,
        Results = 40
    }
}
