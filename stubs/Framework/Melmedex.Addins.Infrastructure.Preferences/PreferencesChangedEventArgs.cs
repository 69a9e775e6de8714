// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Preferences
{
    public partial class PreferencesChangedEventArgs : EventArgs
    {
        public PreferencesChangedEventArgs(IFullContext context, Dictionary<string, object> wb1Preferences)
        {
            Context = context;
            WB1Preferences = wb1Preferences;
        }

        public IFullContext Context { get; private set; }

        /// <summary>The preferences' values under the editor's names.</summary>
        public Dictionary<string, object> WB1Preferences { get; private set; }
    }
}
