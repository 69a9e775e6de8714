// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Preference
{
    public partial class PreferenceSystemCreator
    {
        public void AddPreference(PreferenceCategory category, string name, string label, DataSpec spec, IEnumerable<string> context)
        {
            AddPreference(category, name, label, spec, context == null ? null : context.ToArray());
        }
    }
}
