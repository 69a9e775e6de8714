/*
 * Maps CCL keys to external file paths and lets callers detect or drop the initial partition file,
 * external initial value files and flamelet library files. Initial-file entries are recognised by
 * their key and flamelet entries by their value, both through ExternalFileMapPredicates.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Linq;

using Melmedex.CFX.CFXCore.Utils;

namespace Melmedex.CFX.CFXCore.Data
{
    internal class RunStartExternalFileMap : Dictionary<string, string>
    {
        //////////////////////////////////////////////
        // checkers
        internal bool ContainsInitialPartitionFile()
        {
            return Keys.Contains("SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Initial Partition File");
        }

        internal bool ContainsExternalInitialFiles()
        {
            return Keys.Where(ExternalFileMapPredicates.IsExternalInitialFileKey).Count() > 0;
        }

        internal bool ContainsFlameletLibraryFiles()
        {
            return Values.Where(ExternalFileMapPredicates.IsFlameletLibraryFile).Count() > 0;
        }

        //////////////////////////////////////////////
        // Getters of info
        internal IEnumerable<string> GetExternalInitialFileKeys()
        {
            return Keys.Where(ExternalFileMapPredicates.IsExternalInitialFileKey);
        }

        internal IEnumerable<string> GetFlameletLibraryFileKeys()
        {
            // Each key's value is read back through the indexer, because the flamelet test looks
            // at the file path rather than the key.
            return Keys.Where(key => ExternalFileMapPredicates.IsFlameletLibraryFile(this[key]));
        }

        //////////////////////////////////////////////
        // Removers
        internal void RemoveExternalInitialValuesFiles()
        {
            // The keys are copied into a list first, because removing entries while lazily
            // enumerating Keys would make the dictionary throw.
            var keysToRemove = GetExternalInitialFileKeys().ToList();
            Remove(keysToRemove);
        }

        internal void RemoveFlameletLibraryFilesExcept(IEnumerable<string> cclKeysToKeep)
        {
            IEnumerable<string> flameLetKeys = GetFlameletLibraryFileKeys();

            // Names in cclKeysToKeep that are not flamelet keys have no effect.
            var keysToRemove = flameLetKeys.Except(cclKeysToKeep).ToList();

            Remove(keysToRemove);
        }

        private void Remove(IEnumerable<string> keysToRemove)
        {
            foreach (var key in keysToRemove)
            {
                base.Remove(key);
            }
        }        
    }
}
