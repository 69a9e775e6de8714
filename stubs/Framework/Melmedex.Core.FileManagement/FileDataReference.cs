// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement
{
    /// <summary>Property names of a registered file's entity.</summary>
    public static partial class FileDataReference
    {
        public const string PropertyKey_Location = "Location";
    }
}
