// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>Whether a component's data is its own or shared with other systems.</summary>
    public enum ComponentShare
    {
        Solo,
        Shared,
        Master,
        NotShared,
        Cached,
        Unique,
        None,
        Import,
        Export
    }

    public partial class ComponentEntity
    {
        [Melmedex.Core.DataSpecs.Spec]
        public ComponentShare DataSharing;
    }
}
