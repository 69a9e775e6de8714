// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's exports).
namespace Melmedex.UI
{
    public static partial class OptionsHelper
    {
        private static string exportUIFolder;

        /// <summary>The folder the last export went to (the save dialogs open there); null before any.</summary>
        public static string GetExportUIFolder() { return exportUIFolder; }

        public static void SetExportUIFolder(string folder) { exportUIFolder = folder; }
    }
}
