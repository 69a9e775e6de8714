// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.UI
{
    public static partial class OptionsHelper
    {
        /// <summary>Whether the user's options show beta features (the preference ShowBetaOptions).</summary>
        public static bool ShowBetaOptions
        {
            get { return GetPreferenceValueQuery.InvokeAndWait<bool>(CurrentContext.AsQueryContext, "ShowBetaOptions"); }
        }
    }
}
