// Stand-in of the host framework (see README): plain working replacement, written from its callers (part 017).
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>The system the cell is in, as 017's reports read it (the cell's System).</summary>
        public DataReference InSystem { get { return System; } }
    }
}
