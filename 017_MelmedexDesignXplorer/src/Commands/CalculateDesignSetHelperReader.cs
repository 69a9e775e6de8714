/*
 * Fills read-only properties from a storage object that describes a saved design-set update job.
 * The job data covers the design points to update and delete, two maps parsed from script-syntax
 * strings, an optional background session and a retry count. Optional entries fall back to null
 * and 0 when absent. The other entries are read directly.
 */
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Commands
{
    class CalculateDesignSetHelperReader
    {
        public System.Collections.ObjectModel.ReadOnlyCollection<string> DesignPointsToUpdate { get; private set; }
        public System.Collections.ObjectModel.ReadOnlyCollection<string> DesignPointsToDelete { get; private set; }
        public ReadOnlyDictionary<string, string> MapDesignPointToDesignSet { get; private set; }
        public ReadOnlyDictionary<string, List<string>> MapDesignSetToDuplicate { get; private set; }

        public string Model { get; private set; }
        public string BackgroundSession { get; private set; }
        public int NumberOfRetries { get; private set; }

        public void Read(IStorageObjectReader storage)
        {
            // The model name comes from the storage object's SubName, not from a stored entry.
            Model = storage.SubName;
            var backgroundSession = storage.TryReadString("backgroundsession");
            BackgroundSession = backgroundSession.Success ? backgroundSession.ResultObject : null;
            DesignPointsToUpdate = storage.ReadStringCollection("design-points-to-update");
            DesignPointsToDelete = storage.ReadStringCollection("design-points-to-delete");
            var mapString = storage.ReadString("map-design-point-to-design-set");
            var map = new Dictionary<string, string>();
            // The stored string is parsed into a dictionary, and each key and value must be a
            // string or the cast throws.
            foreach (DictionaryEntry entry in (IDictionary)ScriptSyntaxHelper.ConvertStringToDictionary(mapString))
            {
                map.Add((string)entry.Key, (string)entry.Value);
            }
            MapDesignPointToDesignSet = new ReadOnlyDictionary<string, string>(map);

            var mapString2 = storage.ReadString("map-design-set-to-duplicate");
            var map2 = new Dictionary<string, List<string>>();
            foreach (DictionaryEntry entry in (IDictionary)ScriptSyntaxHelper.ConvertStringToDictionary(mapString2))
            {
                // Each parsed value must already be a List<string>; any other parsed type makes
                // the cast throw.
                map2.Add((string)entry.Key, (List<string>)entry.Value);
            }
            MapDesignSetToDuplicate = new ReadOnlyDictionary<string, List<string>>(map2);

            var numberOfRetries = storage.TryReadInt32("number-of-remaining-retries");
            // Defaults to 0 when the "number-of-remaining-retries" entry cannot be read.
            NumberOfRetries = numberOfRetries.Success ? numberOfRetries.ResultObject : 0;
        }
    }
}
