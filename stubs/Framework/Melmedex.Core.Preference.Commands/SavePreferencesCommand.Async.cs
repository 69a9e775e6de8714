// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Commands
{
    public static partial class SavePreferencesCommand
    {
        /// <summary>Saves the session's preferences (of every preference system).</summary>
        public static CommandAsyncResult InvokeAsync()
        {
            InvokeAndWait(CurrentContext.AsCommandContext, null);
            return new CommandAsyncResult(null);
        }
    }
}
