using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.IO;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Read configuration files from ExternalConnection/CustomToolbar folder under %APPData/Melmedex/v121
    /// and the installation directory
    /// </summary>
    [SessionCommand("ReadToolbarConfigurationFiles", Exposure = ExposureLevel.Hidden)]
    public partial class ReadToolbarConfigurationFilesCommand : ICommand
    {
        /// <summary>
        /// Session container stores toolbar related information
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Executes the Read toolbar configuration pf APPData
        /// </summary>
        public void Execute(IFullContext context)
        {
            // read configuration file from User
            string ExternalConnectionAddinDirectory = Addin.GetCustomToolbarUserDir();
            string scriptFolder = System.IO.Path.Combine(ExternalConnectionAddinDirectory, "Scripts");
            string xmlFile = System.IO.Path.Combine(ExternalConnectionAddinDirectory,
                         "CustomToolBarConfiguration.xml");
            // A missing user file is skipped silently; the installation file is still read below.
            if (File.Exists(xmlFile))
            {
                ConfigFile configFromUserDir = new ConfigFile(xmlFile);
                // Actions from the user configuration run in its own Scripts folder, not the
                // installation one.
                configFromUserDir.WorkingDirectory = scriptFolder;

                // Both files pass overwrite true, so entries from the installation file, read
                // second, can replace same-named entries created here.
                configFromUserDir.CreateGuiOperations(context, Container, /*overwrite=*/true, /*createOnly=*/false);
            }

            // read the configuration file from installation directory
            string installExternalConnectionAddinDirectory = Addin.GetCustomToolbarInstallDir();
            string installScriptFolder = System.IO.Path.Combine(installExternalConnectionAddinDirectory, "Scripts");
            xmlFile = System.IO.Path.Combine(installExternalConnectionAddinDirectory, "CustomToolBarConfiguration.xml");
            // Runs whether or not the user file existed; either, both or neither file may be
            // loaded.
            if (File.Exists(xmlFile))
            {
                ConfigFile configFromInstall = new ConfigFile(xmlFile);
                configFromInstall.WorkingDirectory = installScriptFolder;
                configFromInstall.CreateGuiOperations(context, Container, /*overwrite=*/true, /*createOnly=*/false);
            }
        }

    }
}
