using System.Reflection;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Creates features from a feature configuration file in an assembly.
    /// All files that end with features.xml in the assembly are loaded (e.g. myproject.features.xml).
    /// </summary>
    public static class FeatureAssemblyHelper
    {
        /// <summary>
        /// Load features from an embedded resource file that ends with ".features.xml" contained in the
        /// provided assembly.
        /// </summary>
        /// <param name="asm">(required) The assembly to load embedded *.features.xml resource files from.</param>
        public static void LoadFeatures(Assembly asm)
        {
            string[] resNames = asm.GetManifestResourceNames();

            foreach (string resName in resNames)
            {
                // must end with ".features.xml" 
                string resNameClean = resName.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                // The match is case-insensitive because the name was lowered with the invariant
                // culture, so "My.Features.XML" is loaded too.
                if (resNameClean.EndsWith(".features.xml"))
                {
                    try
                    {
                        // The original resource name is passed, not the lowered one, since
                        // resource lookup goes by the exact name.
                        Melmedex.Utilities.Features.Current.LoadFeaturesFromAssembly(asm, resName);
                    }
                    // Throwing errors breaks Mechanical startup. 
                    // Fail silently and still allow startup to occur, simply draw attention to it 
                    catch(System.Exception ex)
                    {
                        // Each bad resource only raises a warning and the loop goes on, so one
                        // broken file never stops the other feature files from loading.
                        ErrorHelper.PublishWarningMessage(ex.Message, "Feature Loading Error", "Mechanical");
                    }
                }
            }
        }

    }
}
