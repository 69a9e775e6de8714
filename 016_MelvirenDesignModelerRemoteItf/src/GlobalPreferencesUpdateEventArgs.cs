/*
 * Serializable payload that groups preference updates by value type into boolean, string and
 * integer dictionaries keyed by ePrefType.
 */
using System;
using System.Collections.Generic;

namespace Melviren.DesignModeler.RemoteItf
{
    [Serializable]
    public class GlobalPreferencesUpdateEventArgs : EventArgs
    {
        public Dictionary<ePrefType, bool> BooleanPreferences;
        public Dictionary<ePrefType, string> StringPreferences;
        public Dictionary<ePrefType, int> ValuePreferences;

        /// <summary>
        /// Starts all three dictionaries empty, so callers can add entries straight away.
        /// </summary>
        public GlobalPreferencesUpdateEventArgs()
        {
            BooleanPreferences = new Dictionary<ePrefType, bool>();
            StringPreferences = new Dictionary<ePrefType, string>();
            ValuePreferences = new Dictionary<ePrefType, int>();
        }
    }
}
