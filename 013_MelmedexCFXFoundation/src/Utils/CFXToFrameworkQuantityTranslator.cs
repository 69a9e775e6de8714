using System.Collections.Generic;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>
    /// Helper class to deal with the translation of quantity names from CFX style to framework style.
    /// This is needed for quantities that have a mismatch in their names
    /// </summary>
    public static class CFXToFrameworkQuantityTranslator
    {
        /// <summary>
        /// Names not listed here already match in both styles and pass through unchanged.
        /// </summary>
        static readonly Dictionary<string, string> CFXtoFrameworkQuantityNameTranslations = new Dictionary<string, string>
                {{"Mass Moment of Inertia", "Moment of Inertia of Mass"}};

        /// <summary>
        /// Examines a quantity based on its name and will translate the cfx style name to a framework style name.
        /// </summary>
        /// <param name="input">The CFX quantity string</param>        
        /// <returns>The quantity in framework style</returns>
        public static string TranslateQuantitiesFromCfxToFramework(string input)
        {

            // Lookup is exact and case-sensitive. A null input throws ArgumentNullException from
            // the dictionary.
            if (CFXtoFrameworkQuantityNameTranslations.ContainsKey(input))
            {
                return CFXtoFrameworkQuantityNameTranslations[input];
            }
            return input;
        }
    }
}
