// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Queries
{
    public partial class ComponentState
    {
        public string ExtraMessageForNotUpdatableError { get; set; }
    }
}
