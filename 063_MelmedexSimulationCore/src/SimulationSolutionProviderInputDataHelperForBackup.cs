using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.Simulation.Core.DataModel;
using System.Collections.Generic;
namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Provides a helper class to be used to backup the input data for a simulation solution
    /// provider.
    /// </summary>
    internal class SimulationSolutionProviderInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        /// <summary>
        /// Initializes a new instance of the SimulationSolutionProviderInputDataHelperForBackup
        /// class.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="container">The data container.</param>
        /// <param name="connection">The connection.</param>
        protected internal SimulationSolutionProviderInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        {
        }

        /// <summary>
        /// Backs up the solution provider's input data before it changes. The base class supplies
        /// the folder, and this override only chooses which of its files are copied.
        /// </summary>
        internal override void Backup()
        {
            // The lone "*.*" pattern selects files by no name or extension, so nothing in the data
            // transfer folder is skipped.
            List<string> filters = new List<string> { "*.*" };
            // Adding narrower patterns here would leave some input files out of the backup.
            BackupFiles(dataTransferFilesDirectory, filters); 
        }
    }
}
