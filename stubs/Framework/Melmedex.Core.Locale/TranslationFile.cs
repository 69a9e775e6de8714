// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Locale
{
    /// <summary>Keeps the names of the translation files the add-ins load; the stand-in has one language.</summary>
    public static partial class TranslationFile
    {
        private static readonly List<string> loaded = new List<string>();

        public static void LoadTranslation(string name)
        {
            if (!loaded.Contains(name)) loaded.Add(name);
        }
    }
}
