// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>The template entity the system was made from, where the schematic keeps one (the stand-in's systems keep their template by name: none).</summary>
        [Spec]
        public DataReference CreatedFromTemplate;
    }
}
