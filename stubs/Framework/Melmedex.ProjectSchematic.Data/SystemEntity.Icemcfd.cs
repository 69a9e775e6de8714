// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        [Spec]
        public string Notes;

        /// <summary>The system's cells.</summary>
        [Spec]
        public List<DataReference> Components
        {
            get { return Container.GetDataObjectsByType<ComponentEntity>().Where(c => Equals(c.System, GetDataReference())).Select(c => c.GetDataReference()).ToList(); }
        }
    }
}
