// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Preference;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace Melmedex.Core.Preference.Queries
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class GetPreferenceValueQuery
    {
        public static object InvokeAndWait(string Name)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Name);
        }
    }
}
