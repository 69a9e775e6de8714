// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>A module's folder: below the host program's folder.</summary>
        public string GetModuleRoot(string moduleName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, moduleName);
        }
    }
}
