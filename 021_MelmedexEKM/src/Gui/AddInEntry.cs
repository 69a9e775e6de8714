using System;
using System.IO;
using System.Reflection;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Models;
using Melmedex.JobManager;
using Melmedex.JobManager.Gui;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;

namespace Melmedex.EKM.Gui
{
    /// <summary>
    /// Add-in entry point that registers the commands and Gui definitions
    /// </summary>
    public class Addin : AddinBase, IDefineGui
    {
        /// <summary>
        /// Image library to use in the Gui
        /// </summary>
        internal static ImageLibrary _images = null;

        /// <summary>
        /// Initialization delegate to handle loading the plug-in DLL
        /// </summary>
        static Addin()
        {
            // Hooked in the static constructor so that connector assemblies resolve before any
            // member of this class first runs.
            AppDomain.CurrentDomain.AssemblyResolve += PluginDepResolve;
        }

        /// <summary>
        /// Plugin dependency resolution method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static Assembly PluginDepResolve(object sender, ResolveEventArgs args)
        {
            string motifiedDllName = args.Name.Split(',')[0] + ".dll";
            string modifiedDllFullPath = Path.Combine(GetInstallationDirectory(), motifiedDllName);

            if (File.Exists(modifiedDllFullPath))
            {
                // LoadFile loads the exact path; returning null lets the runtime continue with its
                // normal failure.
                return Assembly.LoadFile(modifiedDllFullPath);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get the Ekm Plugin installation directory
        /// </summary>
        /// <returns></returns>
        private static string GetInstallationDirectory()
        {
            // Resolves to <AWP root>\EKM\EKM-Connector\bin\<platform>; the platform segment keeps
            // 32- and 64-bit binaries separate.
            var awpRoot = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
            var platform = ApplicationConfiguration.DefaultConfiguration.Platform;
            var installationDirectory = Path.Combine(awpRoot, "EKM");
            installationDirectory = Path.Combine(installationDirectory, "EKM-Connector");
            installationDirectory = Path.Combine(installationDirectory, "bin");
            installationDirectory = Path.Combine(installationDirectory, platform);
            return installationDirectory;
        }
        #region Addin implementation

        /// <summary>
        /// Perform one-time load of settings, etc., after the Window initializes
        /// </summary>
        /// <param name="context">Contextual information</param>
        public override void Load(AddinLoadContext context)
        {
            string installationDirectory = GetInstallationDirectory();

            // Without the connector installed, the add-in registers nothing and stays inactive.
            if (!Directory.Exists(installationDirectory))
            {
                return;
            }

            // Registers commands and the repository type only after the installation directory is
            // confirmed to exist.
            context.CommandManager.RegisterAllFromAssembly(Assembly.GetAssembly(typeof(Addin)));

            // Register the custom file
            Factory<IRepository>.RegisterType(typeof(RepositoryHandler), RepositoryFileSourceEntity.RepositoryRegistrationName);
        }

        /// <summary>
        /// Unload settings, etc. before the Window closes
        /// </summary>
        /// <param name="context">Contextual information</param>
        public override void Unload(AddinUnloadContext context)
        {
        }

        #endregion

        #region IDefineGui Interface Methods

        /// <summary>
        /// Define your Gui Commands, Ribbon elements and other Gui related information. This method is called
        /// after the Addin is "Loaded" even if the AddIn does not define Gui elements
        /// </summary>
        /// <param name="context">contextual information including settings and Gui managers</param>
        public void Load(GuiDefineContext context)
        {
            // Repeats the installation check because GUI definition runs even when Load returned
            // early.
            if (!Directory.Exists(GetInstallationDirectory()))
            {
                return;
            }

            // Commands specified as attributes
            context.RegisterAllFromExecutingAssembly();

            // Images folder; until App Manager Addins are more complete, use a fixed directory
            string dirEntry = Assembly.GetExecutingAssembly().Location;
            // Walks four levels up from the assembly file to the folder that holds Images.
            dirEntry = Path.GetDirectoryName(dirEntry);  // Assembly Name
            dirEntry = Path.GetDirectoryName(dirEntry);  // bin
            dirEntry = Path.GetDirectoryName(dirEntry);  // Melmedex.EKM.Gui
            dirEntry = Path.GetDirectoryName(dirEntry);  // Parent folder
            string imgPath = Path.Combine(dirEntry, "Images");

            context.RegisterImageDirectory(imgPath);

            Factory<IRepositoryBrowser>.RegisterType(typeof(RepositoryBrowser), RepositoryFileSourceEntity.RepositoryRegistrationName);

            //Perform registration, which will take place after all addins are Loaded
            new GuiEventObserver();

            // Register compatibile actions with the JobManager add-in
            PortalAccessRegistry.SetPortalGuiActions(new PortalGuiActions());
        }
        #endregion Interface Methods

        internal static ImageLibrary Images
        {
            get
            {
                // Built lazily on first use and cached; a missing Images folder throws each time
                // until the folder exists.
                if (_images == null)
                {
                    _images = new ImageLibrary();

                    string path = Path.Combine(PathHelper.AddinsBaseDirectory, "Images");
                    if (!Directory.Exists(path))
                        throw new DirectoryNotFoundException(path);

                    _images.AddImagesFromDirectory(path);
                }

                return _images;
            }
        }

    /// <summary>
    /// Connection actions offered to the job manager portal.
    /// </summary>
    public class PortalGuiActions : PortalGuiActionsBase
        {
            public override string CreateConnection(GuiOperationContext context)
            {
                DialogResult result = GuiUtility.ShowDialog(new CreateConnectionWizard());
                // Cancel returns null, meaning no connection was created; any other result reports
                // the model's current connection name.
                if (result == DialogResult.Cancel)
                    return null;

                return RepositoryModel.Instance.ConnectionName;
            }

            public override bool OpenConnection(string connectionName, bool isInteractive)
            {
                // Interactive opening goes through the GUI; otherwise the connection is opened
                // directly and the result comes from checking its state.
                if (isInteractive)
                    return GuiUtility.OpenConnection(connectionName, null);

                RepositoryModel.Instance.OpenConnection(connectionName);
                return (RepositoryModel.Instance.IsConnectionOpen(connectionName));
            }

            public override string ManageConnections(GuiOperationContext context)
            {
                ManageConnectionDialog.Instance.SetStandAloneMode(true);
                // Any result other than OK from the manager dialog ends the operation, and only
                // then is the wizard shown.
                if (ManageConnectionDialog.Instance.ShowDialog() != Melmedex.UI.Toolkit.DialogResult.OK)
                    return null;

                CreateConnectionWizard wizardDialog = new CreateConnectionWizard();
                if (GuiUtility.ShowDialog(wizardDialog) != DialogResult.OK)
                    return null;

                return wizardDialog.ConnectionName;
            }
        }
    }
}
