// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        /// <summary>The properties of the container's system; none where no system holds it.</summary>
        public Dictionary<string, List<string>> GetSystemProperties()
        {
            SystemEntity system = Schematic.SystemOf(Melmedex.Core.Framework.Session.Current.Project, this);
            return system == null ? new Dictionary<string, List<string>>() : new Dictionary<string, List<string>>(system.Properties);
        }
    }
}
