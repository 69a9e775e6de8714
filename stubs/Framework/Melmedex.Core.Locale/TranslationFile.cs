// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Locale
{
    /// <summary>The modules whose translations were asked for; the stand-in ships none, so messages stay as written.</summary>
    public static partial class TranslationFile
    {
        public static readonly List<string> LoadedModules = new List<string>();

        public static void LoadTranslation(string moduleName)
        {
            if (!LoadedModules.Contains(moduleName))
                LoadedModules.Add(moduleName);
        }
    }
}
