/*
 * Starts the external ROMViewer application for a folder of ROM files through the ACT launcher,
 * with the command line built in steps. Under Mono the launcher runs through the workbench script;
 * otherwise the launcher executable runs directly. A .romvwr project in the folder takes
 * precedence over passing the folder itself. A feature flag can add a debug switch. Environment
 * variables name the default extension and, under Mono, the assembly path. The process is started
 * without waiting for it, and a failed start is reported in a message box.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.GUI
{
    public static class ROMViewerUtilities
    {
        /// <summary>
        /// Launches the ROM viewer on the specified folder.
        /// </summary>
        /// <param name="rbuFolderPath">The folder holding the ROM files.</param>
        public static void RunROMViewer(string rbuFolderPath)
        {
            ApplicationConfiguration config = ApplicationConfiguration.DefaultConfiguration;
            // The launcher path is built from the install root and config.Platform, and both
            // branches below use it.
            string launcherPath = Path.Combine(config.WorkbenchInstallRootDirectoryPath, "Addins", "ACT", "bin", config.Platform, "Melmedex.ACT.AppLauncher.exe");

            string fileName;
            StringBuilder arguments = new StringBuilder();
            if (config.IsRuntimeMono)
            {
                fileName = Path.Combine(config.WorkbenchInstallRootDirectoryPath, "aisol", ".workbench");
                // Under Mono, the arguments begin, for example, with -cmd mono "<launcherPath>"
                // -application ROMViewer.
                arguments.AppendFormat("-cmd mono \"{0}\"", launcherPath);
            }
            else
            {
                fileName = launcherPath;
            }
            arguments.Append(" -application ROMViewer");

            // Only the first *.romvwr file found is used; if there is none, the folder itself is
            // passed with -romfolder.
            string projectFile = Directory.EnumerateFiles(rbuFolderPath, "*.romvwr").FirstOrDefault();
            if (string.IsNullOrEmpty(projectFile))
            {
                arguments.AppendFormat(" -romfolder \"{0}\"", rbuFolderPath);
            }
            else
            {
                arguments.AppendFormat(" -project \"{0}\"", projectFile);
            }

            if (Features.Current.GetFeatureState("DesignXplorer.DebugRomViewer").IsEnabled)
            {
                arguments.Append(" -debug");
            }

            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                Arguments = arguments.ToString(),
                FileName = fileName,
                RedirectStandardOutput = false,
                UseShellExecute = false,
                WorkingDirectory = rbuFolderPath
            };
            // Set for both runtimes; only MONO_PATH below is specific to Mono.
            startInfo.EnvironmentVariables["ACT_Default_Extension"] = Path.Combine(config.WorkbenchInstallRootDirectoryPath, "Addins", "DesignXplorer", "extensions", "ROMViewer.xml");
            if (config.IsRuntimeMono)
            {
                startInfo.EnvironmentVariables["MONO_PATH"] = Path.Combine(config.WorkbenchInstallRootDirectoryPath, "Framework", "bin", config.Platform);
            }

            // Disposing the Process object here only releases the handle; the started viewer keeps
            // running. Exceptions from Start are not caught.
            using (Process process = new Process() { StartInfo = startInfo })
            {
                if (!process.Start())
                {
                    MessageBox.Show((UIManager.Instance.MainWindow as FrameWindow).Window, Message.Format("Failed to launch the ROMViewer process."));
                }
            }
        }
    }
}
