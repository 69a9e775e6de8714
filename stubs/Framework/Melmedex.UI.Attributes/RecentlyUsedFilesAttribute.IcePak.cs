// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class RecentlyUsedFilesAttribute
    {
        /// <summary>Whether the remembered entries are folders rather than files.</summary>
        public bool IsFolder { get; set; }
    }
}
