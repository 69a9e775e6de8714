// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement
{
    public static partial class RecentlyUsedFilesManager
    {
        /// <summary>False while files opened or saved are not to be added to the recently used lists.</summary>
        public static bool AdditionsEnabled { get; private set; } = true;

        public static void SetAdditionsEnabled(bool enabled) { AdditionsEnabled = enabled; }
    }
}
