// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Core.Components.Validation
{
    /// <summary>Where the host writes its licence checks' logs.</summary>
    public static partial class Validator
    {
        /// <summary>The log folder under the user's application data.</summary>
        public static string GetLogDirectoryPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melmedex", "Logs");
        }
    }
}
