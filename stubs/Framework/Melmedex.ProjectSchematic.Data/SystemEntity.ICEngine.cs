// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>The name of the system template the system was made from.</summary>
        public string SystemType
        {
            get { List<string> type; return Properties.TryGetValue("SystemType", out type) && type.Count > 0 ? type[0] : null; }
        }

        /// <summary>The system's user identifier: its type abbreviation, numbered after the first system ("ICE",
        /// "ICE 1", ...), as its directory name is.</summary>
        public string UserId
        {
            get
            {
                List<string> abbreviation;
                string prefix = Properties.TryGetValue("SystemTypeAbbreviation", out abbreviation) && abbreviation.Count > 0 && !string.IsNullOrEmpty(abbreviation[0]) ? abbreviation[0] : "SYS";
                int dash = DirectoryName == null ? -1 : DirectoryName.LastIndexOf('-');
                return dash < 0 ? prefix : prefix + " " + DirectoryName.Substring(dash + 1);
            }
        }
    }
}
