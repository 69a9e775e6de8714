using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.Simulation.Core.DataModel;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Provides a helper class to be used to backup the input data for an external model
    /// provider.
    /// </summary>
    internal class ExternalModelOutputProviderInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        /// <summary>
        /// Initializes a new instance of the ExternalModelOutputProviderInputDataHelperForBackup
        /// class.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="container">The data container.</param>
        /// <param name="connection">The connection.</param>
        protected internal ExternalModelOutputProviderInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        {
        }

        /// <summary>
        /// Backs up the provider's input data before it changes. The folder comes from the base
        /// class, so this override only decides which files in it are copied.
        /// </summary>
        internal override void Backup()
        {
            // A single "*.*" pattern picks no file by name or extension, so every file in the data
            // transfer folder is taken.
            List<string> filters = new List<string> { "*.*" };
            // A narrower filter list here would leave some input files out of the backup.
            BackupFiles(dataTransferFilesDirectory, filters); 
        }
    }
}
