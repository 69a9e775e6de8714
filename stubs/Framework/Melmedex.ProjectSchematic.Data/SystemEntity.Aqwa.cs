// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>The system's cells.</summary>
        public List<DataReference> Components
        {
            get
            {
                DataReference self = GetDataReference();
                return Container.GetDataObjectsByType<ComponentEntity>().Where(c => self.Equals(c.System)).Select(c => c.GetDataReference()).ToList();
            }
        }

        public string UniqueSystemDirectoryName
        {
            get { return DirectoryName; }
        }

        /// <summary>The name the user sees.</summary>
        public string DisplayText
        {
            get { return BaseName; }
        }
    }
}
