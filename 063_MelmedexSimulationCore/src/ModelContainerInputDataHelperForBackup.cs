/*
 * Base for helpers that back up the input data of one model container for a given connection. The
 * constructor works out the paths once: the system id, the system's active "MECH" add-in
 * directory, a subdirectory there named after the connection's container, and matching paths under
 * the global add-in work directory. Derived classes implement Backup using these fields and pass
 * files to MoveFileToBackup, which handles project-registered files differently from plain files.
 */
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.Commands;


namespace Melmedex.Simulation.Core
{
    internal abstract class ModelContainerInputDataHelperForBackup
    {
        #region protected fields

        protected IFullContext context;
        protected DataContainerReference container;
        protected Melmedex.Simulation.Core.DataModel.Connection connection;
        /// <summary>
        /// Name of the connection's container, used as the last segment of both data-transfer
        /// directory paths.
        /// </summary>
        protected string dataTransferIdentifier;

        public string systemId;

        protected string addinDirectory;
        protected string dataTransferFilesDirectory;

        protected string globalAddinDirectory;
        protected string globalAddinSystemDirectory;
        protected string globalAddinSystemDataTransferFilesDirectory;

        #endregion

        #region internal abstract methods

        internal abstract void Backup();
        #endregion

        #region protected internal constructors

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The model container.</param>
        /// <param name="connection">The connection.</param>
        protected internal ModelContainerInputDataHelperForBackup(IFullContext context, DataContainerReference container, Melmedex.Simulation.Core.DataModel.Connection connection )
        {
            this.context = context;
            this.container = container;
            this.connection = connection;

            // connection and its container must be non-null, because the container name is read
            // here.
            dataTransferIdentifier = this.connection.container.Name;
            systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(this.context, this.container);

            addinDirectory = this.context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
            // For an add-in directory A and identifier T, this gives A\T.
            dataTransferFilesDirectory = Path.Combine(addinDirectory, dataTransferIdentifier);

            // Globals ////
            globalAddinDirectory = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            // The global paths nest the system id and then the identifier; for example, G, S and T
            // give G\S\T.
            globalAddinSystemDirectory = Path.Combine(globalAddinDirectory, systemId);
            globalAddinSystemDataTransferFilesDirectory = Path.Combine(globalAddinSystemDirectory, dataTransferIdentifier);

        }


        #endregion

        /// <summary>
        /// Does nothing for an empty path or a file that does not exist. A registered file that is
        /// still alive is disassociated from this container and then unregistered. Only a file that
        /// is not registered goes to the file manager's move to backup.
        /// </summary>
        protected void MoveFileToBackup(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return;
            }

            DataReference registeredFile = GetRegisteredFileQuery.InvokeAndWait(this.context, filePath);
            if (registeredFile != null && registeredFile.IsAlive)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(this.context, registeredFile, container);
                UnregisterFileCommand.InvokeAndWait(this.context, registeredFile, true, true);

            }
            else
            {
                this.context.Project.FileManager.MoveFileToBackup(filePath);
            }

        }

        /// <summary>
        /// Handles each pattern in turn on the top level of the directory, and does nothing when
        /// the directory is missing. searchPatterns must be non-null.
        /// </summary>
        protected void BackupFiles(string directory, List<string> searchPatterns)
        {
            if (!Directory.Exists(directory))
            {
                return;
            }

            string[] neuFiles;
            foreach (var pattern in searchPatterns)
            {
                neuFiles = Directory.GetFiles(directory, pattern, SearchOption.TopDirectoryOnly);
                foreach (var filePath in neuFiles)
                {
                    MoveFileToBackup(filePath);
                }
            }
        }
    }
}
