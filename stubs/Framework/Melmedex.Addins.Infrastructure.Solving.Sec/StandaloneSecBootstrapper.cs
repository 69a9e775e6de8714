// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>
    /// Prepares a cell's standalone solve through the solve controller: its input file (&lt;container&gt;.SEC) lands in
    /// the working directory. The add-in says what the solve starts and which solver it tags.
    /// </summary>
    public abstract class StandaloneSecBootstrapper
    {
        /// <summary>The extension of the controller's files.</summary>
        public const string SecExtension = ".SEC";

        protected StandaloneSecBootstrapper(DataContainerReference containerReference, string magicKey, string workingDirectory,
            bool writeInput, bool cleanUp)
        {
            ContainerReference = containerReference;
            MagicKey = magicKey;
            WorkingDirectory = workingDirectory;
        }

        public DataContainerReference ContainerReference { get; private set; }
        public string MagicKey { get; private set; }
        public string WorkingDirectory { get; private set; }

        public abstract bool BootstrapApplication { get; }
        public abstract bool BootstrapArguments { get; }
        public abstract string SolverTag { get; }
        public abstract IEnumerable<string> SecBootstrapPluginNames { get; }
        public abstract IEnumerable<string> SecPluginNames { get; }

        protected virtual IComponentSettingsForRsmDpUpdateProvider CreateComponentSettingsForRsmDpUpdateProvider(ComponentSettingsForRsmDpUpdateEntity componentSettingsForRsmDpUpdateEntity)
        {
            return null;
        }

        /// <summary>Deletes the controller's files a previous update left in the folder.</summary>
        public static void CleanUpFilesLeftFromPreviousUpdate(string rootPath)
        {
            if (!Directory.Exists(rootPath))
                return;
            foreach (string file in Directory.GetFiles(rootPath, "*" + SecExtension))
                File.Delete(file);
        }
    }

    /// <summary>Deletes a cell's controller file from the folder.</summary>
    public class StandaloneSecCleanupHandler
    {
        private readonly DataContainerReference container;
        private readonly string rootPath;

        public StandaloneSecCleanupHandler(DataContainerReference container, string rootPath)
        {
            this.container = container;
            this.rootPath = rootPath;
        }

        public void Clean()
        {
            string file = Path.Combine(rootPath, container.Name + StandaloneSecBootstrapper.SecExtension);
            if (File.Exists(file))
                File.Delete(file);
        }
    }
}
