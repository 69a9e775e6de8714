// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Names one update action: its Preprocess, Postprocess and end events carry the same id.</summary>
    public sealed partial class ActionId
    {
    }
}
