// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Queries
{
    [System.ComponentModel.TypeConverter(typeof(ComponentStateConverter))]
    public partial class ComponentState
    {
        public string ComponentQuickHelpId { get; set; }
    }
}
