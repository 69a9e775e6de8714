// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement
{
    /// <summary>The extensions of the host's own file types.</summary>
    public static partial class FileTypesContainer
    {
        public const string Project_FileType_Extension = ".wbpj";
        public const string ProjectArchive_FileType_Extension = ".wbpz";
    }
}
