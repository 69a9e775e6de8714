// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence.Queries
{
    public static partial class GetPersistedProjectVersionCommand
    {
        /// <summary>The version the project file was saved by ("182"): the stand-in saves with this version only.</summary>
        public static string InvokeAndWait(string projectFilePath)
        {
            return ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString;
        }
    }
}
