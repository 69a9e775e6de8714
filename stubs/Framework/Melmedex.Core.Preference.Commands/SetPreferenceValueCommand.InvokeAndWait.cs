// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using System;

namespace Melmedex.Core.Preference.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public static partial class SetPreferenceValueCommand
    {
        public static void InvokeAndWait(string name, object value)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, name, value);
        }
    }
}
