/*
 * Serializable event arguments carrying preferences as a name-to-value map, created empty so
 * callers can add entries straight away.
 */
using System.Collections.Generic;

namespace Melviren.AQWA.RemoteItf
{
    [System.Serializable]
    public class GlobalPreferencesUpdateEventArgs : System.EventArgs
    {
        public Dictionary<string, object> Preferences;

        public GlobalPreferencesUpdateEventArgs()
        {
            Preferences = new Dictionary<string, object>();
        }
    }
}
