// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using ICSharpCode.SharpZipLib.Zip;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>Unpacks an archive file the add-ins keep compressed.</summary>
    public static class FileArchiveHelper
    {
        public static void ExtractFile(string archive, string directory)
        {
            new FastZip().ExtractZip(archive, directory, null);
        }
    }
}
