using Melmedex.Core.Addins;
using Melmedex.Core.Locale;

namespace Melmedex.FEModeler.Core
{
    /// <summary>
    /// What the add-in sets up when it loads: its commands and queries, and its translations.
    /// </summary>
    internal static class LoadTimeInitializer
    {
        internal static void RegisterCommandsAndQueries(AddinLoadContext context)
        {
            context.CommandManager.RegisterAll(typeof(LoadTimeInitializer).Assembly);
        }

        internal static void LoadTranslation()
        {
            TranslationFile.LoadTranslation("Addins/FEModeler");
        }
    }
}
