// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public static partial class OptionsHelper
    {
        /// <summary>The folder the project file dialogs start in.</summary>
        public static string ProjectFileUIFolder { get; private set; }

        public static void SetProjectFileUIFolder(string folder) { ProjectFileUIFolder = folder; }
    }
}
