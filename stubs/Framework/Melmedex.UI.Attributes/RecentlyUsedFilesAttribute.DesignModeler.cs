// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class RecentlyUsedFilesAttribute
    {
        /// <summary>Whether the menu offers browsing for another file.</summary>
        public bool HasBrowse { get; set; }

        /// <summary>Whether the menu offers the files of a repository.</summary>
        public bool HasRepository { get; set; }
    }
}
