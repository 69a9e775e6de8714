// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Framework;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        private string displayText;

        /// <summary>The system's name as the schematic shows it: its own name until it is renamed.</summary>
        [Spec]
        public string DisplayText { get { return displayText ?? BaseName; } set { displayText = value; } }


        /// <summary>The directory of the system's files in the project.</summary>
        [Spec]
        public string UniqueSystemDirectoryName { get { return DirectoryName; } set { DirectoryName = value; } }

        /// <summary>The system's cells.</summary>
        [Spec]
        public List<DataReference> Components
        {
            get { return Schematic.Components(Session.Current.Project).Where(c => GetDataReference().Equals(c.System)).Select(c => c.GetDataReference()).ToList(); }
            set { }
        }
    }
}
