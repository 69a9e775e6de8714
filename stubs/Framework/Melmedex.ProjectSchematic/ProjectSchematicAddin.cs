// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;

namespace Melmedex.ProjectSchematic
{
    /// <summary>The schematic add-in: registers the schematic's commands and queries.</summary>
    public partial class ProjectSchematicAddin : AddinBase
    {
        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAll(typeof(ProjectSchematicAddin).Assembly);
        }
    }
}
