/*
 * Builds, or reuses, the connection used to run the solver for one setup. A connection already
 * found under the setup's guid is returned untouched. Otherwise a server or batch connection is
 * created and filled from the setup data, the beta preference and a working directory derived from
 * the setup's container. Its guid is then written back to the setup and linked to the setup hash.
 */
using System;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.MELMEDEX.Core;

namespace Melmedex.MELMEDEX.Commands
{
    static class ConnectionHelper
    {
        internal static Connection RetrieveConnection(IFullContext context, UIMode uiMode, ConnectionMode connectionMode, bool processInputFiles, SetupDataObject setupData)
        {
            // Get connection
            Connection connection = Connection.GetConnection(setupData.ConnectionGuid);
            // An existing connection is returned as is, so the settings below are not reapplied to
            // it; changes in the setup data only reach a newly created one.
            if (connection != null)
                return connection;

            // Only Server gets the UI mode; batch connections ignore the uiMode argument, and any
            // other mode throws.
            if (connectionMode == ConnectionMode.Server)
            {
                ServerConnection serverConnection = new ServerConnection();
                serverConnection.UIMode = uiMode;
                connection = serverConnection;
            }
            else if (connectionMode == ConnectionMode.Batch)
            {
                connection = new BatchConnection();
            }
            else
            {
                throw new ArgumentException(string.Empty, "connectionMode");
            }

            connection.CommandLineOptions = setupData.CommandLineOptions;
            connection.JobName = setupData.JobName;
            connection.License = setupData.License;
            connection.Graphics = setupData.Graphics;
            connection.Machines = setupData.MachineList;
            connection.GPUAccelerator = setupData.GPUAccelerator;
            connection.NumberOfGpusPerMachine = setupData.NumberOfGpusPerMachine;
            connection.CustomExecutablePath = setupData.CustomExecutablePath;
            connection.DatabaseMemory = setupData.DatabaseMemory;
            connection.WorkspaceMemory = setupData.WorkspaceMemory;
            connection.Processors = setupData.Processors;
            connection.ReadStartMelviren = setupData.ReadStartMelviren;
            connection.Distributed = setupData.Distributed;
            // ProcessInputFiles comes from the caller rather than the setup data; ServerConnection
            // only sends the input file when it is set.
            connection.ProcessInputFiles = processInputFiles;
            connection.MPIType = setupData.MPIType;
            connection.DownloadDistributedFiles = setupData.DownloadDistributedFiles;
            // The boxed preference value is unboxed to bool, so the cast throws if the stored
            // preference is not a bool.
            bool isBetaOn = (bool)(object)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
            connection.BetaOn = isBetaOn;

            // Writing the guid back lets the next call for this setup find this connection at the
            // lookup above instead of building another.
            setupData.ConnectionGuid = connection.Guid;

            // The directory is the active add-in path for "MELMEDEX" under a system directory name
            // unique to the setup's container.
            string systemDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, setupData.GetDataReference().Container);
            string workingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirName, "MELMEDEX");
            connection.WorkingDir = workingDir;

            // Need to store hash to connection guid so it can be "forcibly" closed when we are closing Workbench
            Addin.DesignPointChangedEventHandler.AddConnectionReference(setupData.SetupHash, setupData.ConnectionGuid);

            return connection;
        }
    }
}
