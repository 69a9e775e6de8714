// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference
{
    public partial class PreferenceValueChangedEventArgs
    {
        /// <summary>The context the preference was set in: the session's.</summary>
        public IFullContext CommandContext { get { return CurrentContext.AsCommandContext; } }
    }
}
