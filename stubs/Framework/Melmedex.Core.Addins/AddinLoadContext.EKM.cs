// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Preference;

namespace Melmedex.Core.Addins
{
    public partial class AddinLoadContext
    {
        public PreferenceManager PreferenceManager { get { return PreferenceManager.Instance; } }
    }
}
