// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class RecentlyUsedFilesAttribute
    {
        /// <summary>The icon of the recent files in the menu.</summary>
        public string ImageName { get; set; }
    }
}
