using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference;
using Melmedex.Utilities;

namespace Melmedex.ACT.WorkBench.Preferences
{
    /// <summary>
    /// This command generates ACT preference file.
    /// </summary>
    /// <remarks>
    /// One can run Workbench with command line
    ///     -B -E "Extensions.GenerateACTPreferenceFile()"
    /// to generate the file in the temp directory.
    /// </remarks>
    [SessionCommand("GenerateACTPreferenceFile", Namespace = "Extensions", Exposure = ExposureLevel.Archived)]
    public class GenerateACTPreferenceFileCommand:ICommand
    {
        /// <summary>
        /// The full path of the directory where the generated registry file will be written.
        /// If not specified, system temp directory will be used.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string ExportDirectory;

        public void Execute(IFullContext context)
        {
            // Both null and empty count as unset and fall back to the temp path.
            var outputDir = ExportDirectory;
            if (string.IsNullOrEmpty(outputDir))
                outputDir = GetDefaultExportDir();
            // The default can also be empty, so the command stops here rather than export to no
            // folder.
            if (string.IsNullOrEmpty(outputDir))
                throw new ArgumentNullException("ExportDirectory");

            // Disposing the creator once export finishes releases whatever it holds, even if
            // Define or Export throws.
            using (var preferenceSystemCreator = new PreferenceSystemCreator("ACTPreferences"))
            {
                // Definitions must be registered before Export, or the written file would have
                // nothing in it.
                PreferenceDefinition.Define(preferenceSystemCreator);
                preferenceSystemCreator.Export(outputDir);
            }
            System.Console.WriteLine("Generated file in " + outputDir);
        }


        private string GetDefaultExportDir()
        {
            var appConfig = ApplicationConfiguration.DefaultConfiguration;
            return appConfig.GetTempPath();
        }
    }
}
