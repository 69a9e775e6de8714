// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI
{
    public static partial class OptionsHelper
    {
        /// <summary>The folder the file dialogs start in for files kept with projects: the project folder where one is set (MELMEDEX_PROJECT_DIR), else the user's documents.</summary>
        public static string GetDefaultFolderForPermanentFiles()
        {
            string project = Environment.GetEnvironmentVariable("MELMEDEX_PROJECT_DIR");
            return !string.IsNullOrEmpty(project) ? project : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
