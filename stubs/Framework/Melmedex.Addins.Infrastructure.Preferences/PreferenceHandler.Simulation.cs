// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Preferences
{
    public partial class PreferenceHandler
    {
        /// <summary>The preference map read the other way: the editor's names to the host's.</summary>
        public Dictionary<string, string> WB1ToWB2Preferences
        {
            get { return WB2ToWB1Preferences.GroupBy(p => p.Value).ToDictionary(g => g.Key, g => g.First().Key); }
        }
    }
}
