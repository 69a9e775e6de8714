using Melmedex.Core.Commands;
using System;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// This command generates DX preference file.
    /// </summary>
    /// <remarks>
    /// One can run Workbench with command line
    ///     -B -E "Parameters.GenerateDXPreferenceFile()"
    /// to generate the file in the temp directory.
    /// </remarks>
    [SessionCommand("GenerateDXPreferenceFile", 
                     Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class GenerateDXPreferenceFileCommand : ICommand
    {
        /// <summary>
        /// The full path of the directory where the generated registry file will be written.
        /// If not specified, system temp directory will be used.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string ExportDirectory;

        public void Execute(IFullContext context)
        {
            string exportDir = ExportDirectory;
            if (string.IsNullOrEmpty(exportDir))
            {
                // A null or empty directory falls back to the system temp path, which ends with a
                // directory separator.
                exportDir = GetDefaultExportDir();
            }

            // This is reached only if the temp path also comes back empty.
            if (string.IsNullOrEmpty(exportDir))
                throw new ArgumentNullException("ExportDirectory");

            using(Melmedex.Core.Preference.PreferenceSystemCreator preferenceCreator = 
                                      new Melmedex.Core.Preference.PreferenceSystemCreator("DXPreferences"))
            {
                // Preferences must be defined on the creator before Export, which writes them into
                // the folder. The creator is disposed once the file has been written.
                PreferenceDefinition.Define(preferenceCreator);
                preferenceCreator.Export(exportDir);
            }
            // Output goes to the console so batch runs started from the command line report where
            // the file went.
            Console.WriteLine("Generated file in " + exportDir);
        }
        private static string GetDefaultExportDir()
        {
            return System.IO.Path.GetTempPath();
        }
    }
}
