/*
 * Sets up the add-in when the workbench loads it. Load registers commands, translations and
 * migration handlers, then checks that the configuration, template, solver and real-gas locations
 * exist, throwing if any is missing. It also records whether two optional features are installed,
 * and those flags decide which system templates get registered. It then registers two file types,
 * a design-point file remap observer and a design-point-change handler, and Unload tears down the
 * observer, the handler and the commands. Containers it creates are step-scoped and are re-keyed
 * to the shared static ContainerKey when loaded.
 */
namespace Melmedex.VistaTF.DataModel
{
    using System;
    using System.IO;
    using System.Reflection;
    using Melmedex.Addins.Infrastructure.DesignPoints;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
    using Melmedex.CFX.Foundation.Data;
    using Melmedex.CFX.Foundation.Utils;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Persistence;
    using Melmedex.UI;
    using Melmedex.Utilities;
    using Melmedex.VistaTF.DataModel.Data;
    using Melmedex.VistaTF.DataModel.Migration;

    public class DataModelAddin : PersistableAddinBase
    {
        internal const string VistaTFDirectory = "VTF";
        internal const string CommandNamespace = "Turbo";
        internal const string AddinType = "Melmedex.VistaTF.DataModel.DataModelAddin";

        internal const string VistaTFSetupContainerType = "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup";
        internal const string VistaTFSolutionContainerType = "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution";
        internal const string VistaTFResultsFileType = "VistaTFResults";
        internal const string VistaTFRestartFileType = "VistaTFRestart";
        /// <summary>
        /// Created near the end of Load and unsubscribed in Unload.
        /// </summary>
        private DesignPointFileRemapObserver obs;

        /// <summary>
        /// Static and not assigned in this class; when set, FrameworkEventsDPAboutToChange closes
        /// it before a design point changes.
        /// </summary>
        public static ISolverOutput OpenSolutionWindowsDictionary;

        internal static string TemplatePath
        {
            get
            {
                return _templatePath;
            }
        }

        internal static string SolverPath
        {
            get
            {
                return _solverPath;
            }
        }

        internal static string RealGasPath
        {
            get
            {
                return _realGasPath;
            }
        }

        internal bool PostInstalled
        {
            get { return _postInstalled; }
        }

        internal bool BGAppInstalled
        {
            get { return _bgAppInstalled; }
        }

        public override System.Version Version
        {
            get
            {
                return VTFversion;
            }
        }

        /// <summary>
        /// One key shared by the migrator, the remap observer and OnContainerLoad, so all three
        /// refer to the same containers.
        /// </summary>
        internal static ContainerKey ContainerKey = new ContainerKey();

        /// <summary>
        /// Reported through the Version override.
        /// </summary>
        public static System.Version VTFversion = new System.Version(16, 1, 0, 0);

        // Private Utility Information
        AddinMigrator migrator = new AddinMigrator();
        private static string _templatePath;
        private static string _solverPath;
        private static string _realGasPath;

        /// <summary>
        ///  We need to keep track of whether our optional features are installed or not
        /// </summary>
        private bool _postInstalled;
        private bool _bgAppInstalled;
        /// <summary>
        /// Scope is a flag set, so the mask test runs step migration whenever the Step bit is
        /// present, even combined with other bits.
        /// </summary>
        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {
            if ((scope & PersistenceScope.Step) == PersistenceScope.Step)
            {
                this.migrator.PostStepMigration(context, scope, this, DataModelAddin.ContainerKey);
            }
        }

        public override void Load(AddinLoadContext context)
        {
            System.Console.WriteLine("Melmedex.VistaTF.DataModel: Load Started");

            context.CommandManager.RegisterAllFromExecutingAssembly();
            TranslationFile.LoadTranslation("Addins/VistaTF");
            this.migrator.RegisterMigrationHandlers(context);

            string staticConfigurationDirectory = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/Configuration");
            string postSysTemplateDirectory = Path.Combine(staticConfigurationDirectory, "CFDPost.xml");

            if (!Directory.Exists(staticConfigurationDirectory))
            {
                // Loading the VistaTF addin requires the static configuration directory.
                throw new System.ApplicationException(
                    "VistaTF:Load did not find the Addin configuration directory where it was expected: " + staticConfigurationDirectory);
            }

            // is the optional feature CFD-Post template file there?
            _postInstalled = File.Exists(postSysTemplateDirectory);

            // Both flags must be set before the template load below, because its filter callback
            // reads them for every system template.
            _bgAppInstalled = BGApp.Installed;

            // the Throughflow MBTemplate does not validate against the schema. Also the Flow Analysis Template does not exist
            TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context,
                Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/VistaTF/Xml"), "VistaTFAddinTemplate.xml"),
                shouldSystemTemplateBeRegistered);

            // Used to build the template and real-gas paths by hand under the install root.
            char pathSeparator = Path.DirectorySeparatorChar;

            _templatePath = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath + pathSeparator +
                "Addins" + pathSeparator + "VistaTF" + pathSeparator + "Templates";
            if (!Directory.Exists(_templatePath))
            {
                throw new UserReadableFailureException(Message.Format("No Vista TF solver template directory found."));
            }

            // CodeBase is a URI string, for example with a file scheme, so it is parsed and
            // LocalPath gives a normal file system path; the solver is expected next to this
            // assembly.
            string fullPath = Assembly.GetExecutingAssembly().CodeBase;
            Uri codeBase = new Uri(fullPath);

            _solverPath = Directory.GetParent(codeBase.LocalPath).FullName + pathSeparator + "VistaTF.exe";

            // Load stops here if the executable is missing, so the real-gas check and the file
            // type registration never happen.
            if (!File.Exists(_solverPath))
            {
                throw new UserReadableFailureException(Message.Format("Can't find the Vista TF solver."));
            }

            _realGasPath = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath + pathSeparator +
                "Addins" + pathSeparator + "VistaTF" + pathSeparator + "RealGas";
            if (!Directory.Exists(_realGasPath))
            {
                throw new UserReadableFailureException(Message.Format("No Vista TF real gas materials directory found."));
            }

            // Results are registered as a csv file type and restart data as rst, and both share
            // the same icon.
            context.FileTypeRepository.AddFileTypeTemplate(VistaTFResultsFileType)
                .SetDescription(Message.Format("Vista TF Results File"))
                .SetExtensions("csv")
                .SetIcon("vistatf");

            context.FileTypeRepository.AddFileTypeTemplate(VistaTFRestartFileType)
                .SetDescription(Message.Format("Vista TF Restart File"))
                .SetExtensions("rst")
                .SetIcon("vistatf");

            this.obs = new DesignPointFileRemapObserver(DataModelAddin.AddinType, DataModelAddin.ContainerKey);

            FrameworkEvents.Instance.DesignPointAboutToChange += new EventHandler<FrameworkEventArgs>(this.FrameworkEventsDPAboutToChange);
            System.Console.WriteLine("Melmedex.VistaTF.DataModel: Load Finished");        
        }

        public override void Unload(AddinUnloadContext context)
        {
            this.obs.Unsubscribe();
            // Removal with a fresh delegate works because delegates compare equal when target and
            // method match.
            FrameworkEvents.Instance.DesignPointAboutToChange -= new EventHandler<FrameworkEventArgs>(this.FrameworkEventsDPAboutToChange);
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Filter called once for each system template in the template file, returning whether to
        /// register it. With PostInstalled false, "Vista TF" is skipped and "Vista TF No Results"
        /// is registered, and with it true the reverse happens, so exactly one of the pair is
        /// registered. Any Id not listed here is registered.
        /// </summary>
        private bool shouldSystemTemplateBeRegistered(SystemClass currentSystemTemplate)
        {
            // Register Vista TF template only if CFD-Post is installed.
            if (currentSystemTemplate.Id == "Vista TF")
            {
                return this.PostInstalled;
            }

            if (currentSystemTemplate.Id == "Vista TF No Results")
            {
                // Same as !PostInstalled.
                return this.PostInstalled ? false : true;
            }


            // Register Throughflow template only if CFD-Post is installed.
            if (currentSystemTemplate.Id == "Throughflow")
            {
                return this.PostInstalled;
            }

            // Register ThroughflowBG template only if CFD-Post and BladeGen are installed.
            if (currentSystemTemplate.Id == "ThroughflowBG")
            {
                // Needs both features. If BladeGen is missing but post-processing is present, this
                // returns false while "Throughflow" is still registered.
                return this.PostInstalled && this.BGAppInstalled;
            }

            // Default: Register
            return true;
        }

        private void FrameworkEventsDPAboutToChange(object sender, FrameworkEventArgs e)
        {
            // Acts only in an interactive session and only if a solver output window has been
            // stored, so batch runs leave it alone.
            if (UIManager.IsRunningInteractively && DataModelAddin.OpenSolutionWindowsDictionary != null)
            {
                DataModelAddin.OpenSolutionWindowsDictionary.Close(null, true);
            }
        }

        public override IDataContainer CreateContainer(string typeToCreate)
        {
            // Builds containers from types in this assembly, selected by the requested type name.
            return new CFXDataObjectContainer(Assembly.GetAssembly(typeof(DataModelAddin)), typeToCreate);
        }

        public override PersistenceScope GetContainerPersistenceScope(string container)
        {
            // Every container is step-scoped whatever its name, so Migrate's Step check always
            // covers them.
            return PersistenceScope.Step;
        }

        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            // Loaded containers may carry a different key, so they are re-keyed to the shared
            // static key the migrator and remap observer use.
            context.ReKeyContainer(reference, DataModelAddin.ContainerKey);
        }
    }
}
