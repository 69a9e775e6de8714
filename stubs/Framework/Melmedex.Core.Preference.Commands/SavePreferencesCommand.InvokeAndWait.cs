// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using System.Collections;
using System.IO;
using System.Linq;
using System;

namespace Melmedex.Core.Preference.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public static partial class SavePreferencesCommand
    {
        public static void InvokeAndWait(string preferenceSystem)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, preferenceSystem);
        }
    }
}
