// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure
{
    /// <summary>The host's feature flags as the older editors take them on their command line.</summary>
    public static partial class FeatureFlagHelper
    {
        /// <summary>" -flags &lt;MELMEDEX_FEATURE_FLAGS&gt;" where that variable is set, else nothing.</summary>
        public static string WB1FlagsArgument
        {
            get
            {
                string flags = Environment.GetEnvironmentVariable("MELMEDEX_FEATURE_FLAGS");
                return string.IsNullOrEmpty(flags) ? string.Empty : " -flags " + flags;
            }
        }
    }
}
