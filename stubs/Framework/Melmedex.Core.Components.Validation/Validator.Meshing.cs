// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Core.Components.Validation
{
    public static partial class Validator
    {
        /// <summary>Where the host writes its licence checks' logs: a folder under the user's application data.</summary>
        public static string GetLogDirectoryPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melmedex", "Logs");
        }
    }
}
