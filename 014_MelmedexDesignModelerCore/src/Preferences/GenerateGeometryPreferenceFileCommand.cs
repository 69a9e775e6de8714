using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference;
using System.IO;

namespace Melmedex.DesignModeler.Core.Preferences
{
    /// <summary>
    /// This command generates Geometry Addin preference file.
    /// </summary>
    /// <remarks>
    /// One can run Workbench with command line
    ///     -B -E "DesignModeler.GenerateGeometryPreferenceFile()"
    /// to generate the file in the temp directory.
    /// </remarks>
    [SessionCommand("GenerateGeometryPreferenceFile", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Debug)]
    public class GenerateGeometryPreferenceFileCommand : ICommand
    {
        /// <summary>
        /// The full path of the directory where the generated registry file will be written.
        /// If not specified, system temp directory will be used.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string ExportDirectory;

        public void Execute(IFullContext context)
        {
            string dirpath = this.ExportDirectory;
            if (string.IsNullOrEmpty(dirpath))
                dirpath = GetDefaultExportDir();
            // Path.GetTempPath normally returns a non-empty path, so this throw is reached only
            // when both the parameter and the temp lookup come back empty.
            if (string.IsNullOrEmpty(dirpath))
                throw new ArgumentNullException("ExportDirectory");
            // The creator is disposed once the export finishes, including when Define or Export
            // throws.
            using (Melmedex.Core.Preference.PreferenceSystemCreator creator = new PreferenceSystemCreator("DMPreferences"))
            {
                // Definitions must be registered on the creator before Export, or the exported
                // file has nothing to write.
                PreferenceDefinition.Define(creator);
                creator.Export(dirpath);
            }
        }

        private string GetDefaultExportDir()
        {
            return Path.GetTempPath();
        }
    }
}
