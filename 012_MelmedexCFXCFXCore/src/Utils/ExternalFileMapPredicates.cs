/*
 * Two string tests for classifying external file entries: one by key prefix, one by file
 * extension.
 */
using System;
using System.IO;

namespace Melmedex.CFX.CFXCore.Utils
{
    internal static class ExternalFileMapPredicates
    {
        /// <summary>
        /// True for keys under the initial values specification, except keys naming the Workbench
        /// Initial File.
        /// </summary>
        internal static bool IsExternalInitialFileKey(string key)
        {
            return key.StartsWith("SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITIAL VALUES SPECIFICATION") && (key.Contains("Workbench Initial File") == false);
        }

        internal static bool IsFlameletLibraryFile(string path)
        {
            return Path.GetExtension(path) == ".fll";
        }
    }
}
