// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>The cell's text in the schematic.</summary>
        [Spec]
        public string DisplayText;

        /// <summary>The component template the cell was made from.</summary>
        [Spec]
        public DataReference Template;
    }
}
