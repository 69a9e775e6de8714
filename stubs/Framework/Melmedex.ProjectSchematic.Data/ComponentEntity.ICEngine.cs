// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>The cell's name in its system, as the system template names it ("ICE Solver Setup", "Mesh").</summary>
        public string DisplayName;
    }
}
