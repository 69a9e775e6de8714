// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class ComponentOutputTypeCollection
    {
        /// <summary>The output types, row by row.</summary>
        public List<List<string>> OutputTypes { get { return rows.Select(r => r.ToList()).ToList(); } }
    }
}
