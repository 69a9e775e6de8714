// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>A component's output types, as rows of type names.</summary>
    public partial class ComponentOutputTypeCollection
    {
        private readonly List<IList<string>> rows;

        public ComponentOutputTypeCollection(IEnumerable<IList<string>> rows) { this.rows = rows.ToList(); }

        /// <summary>Every output type once, in order.</summary>
        public List<string> All() { return rows.SelectMany(r => r).Distinct().ToList(); }
    }
}
