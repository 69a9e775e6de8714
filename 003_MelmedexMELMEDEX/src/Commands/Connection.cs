/*
 * Holds the settings for one solver run, builds the solver command line from them, and tracks
 * every instance in a static registry keyed by a per-instance Guid. The constructor adds each
 * instance to the registry; it leaves when its process exits, through RemoveConnection, or when
 * TerminateAllConnections clears it. StartMELMEDEX launches the executable directly and stores the
 * Process, which IsAlive, Kill and MarkAsKilled then consult. Subclasses implement RunMELMEDEX and
 * CloseConnection and may replace IsAlive. Registry access is guarded by locking the static
 * dictionary, because the Exited handler runs on another thread.
 */
namespace Melmedex.MELMEDEX.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Security.Permissions;

    using Melmedex.Utilities;
    using Melmedex.JobManager.Data;

    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Update;

    /// <summary>
    /// Abstract base for solver connections; subclasses must supply the RunMELMEDEX overload that
    /// takes update options, and CloseConnection.
    /// </summary>
    public abstract class Connection
    {
        // A list of all active connections; required for killing all MELMEDEX processes
        private static Dictionary<Guid, Connection> connectionDictionary =
            new Dictionary<Guid, Connection>();

        /// <summary>
        /// A handler to inform other parts of your code that the MELMEDEX connection
        /// was terminated, i.e. the MELMEDEX process is no longer available.
        /// </summary>
        public event EventHandler ConnectionTerminated;

        /// <summary>
        /// A fresh Guid per instance serves as the registry key and is matched against
        /// SetupDataObject.ConnectionGuid to find the owning container. It never changes, so the
        /// constructor's Add cannot collide with an existing key.
        /// </summary>
        private Guid guid = Guid.NewGuid();
        public Guid Guid
        {
            get { return this.guid; }
        }

        private string workingDirectory;
        private string commandLineOptions;
        private int databaseMemory;
        private int workspaceMemory;
        private int processors;
        private string jobName;
        private string license;
        private string graphics;
        private string machines;
        private string customExecutablePath;
        /// <summary>
        /// Defaults to true; the other settings start at their type defaults (null strings, zero
        /// counts, false flags).
        /// </summary>
        private bool processInputFiles = true;
        private bool hideWindow;
        private bool readStartMelviren;
        private bool distributed;
        private Melmedex.MELMEDEX.DataModel.SetupDataObject.MPITypeEnum mpiType;

        private Melmedex.MELMEDEX.DataModel.SetupDataObject.GPUAcceleratorEnum gpuAccelerator;

        private bool aborted;

        /// <summary>
        /// Set only by StartMELMEDEX; it stays null for connections that never call it, which makes
        /// the base IsAlive return false and Kill and MarkAsKilled do nothing.
        /// </summary>
        private Process process;

        /// <summary>
        /// Constructor
        /// </summary>
        protected Connection()
        {
            // Locks the same dictionary that the ConnectionDictionary property returns, so
            // registration is serialized with lookups and with the removal in ProcessExited.
            lock (connectionDictionary)
            {
                ConnectionDictionary.Add(this.Guid, this);
            }
        }

        #region Public Properties
        public bool ProcessInputFiles
        {
            get { return processInputFiles; }
            set { processInputFiles = value; }
        }

        public bool ReadStartMelviren
        {
            get { return this.readStartMelviren; }
            set { this.readStartMelviren = value; }
        }

        public bool Distributed
        {
            get { return this.distributed; }
            set { this.distributed = value; }
        }

        public string WorkingDir
        {
            get { return this.workingDirectory; }
            set { this.workingDirectory = value; }
        }

        public string CommandLineOptions
        {
            get { return this.commandLineOptions; }
            set { this.commandLineOptions = value; }
        }

        public string Machines
        {
            get { return this.machines; }
            set { this.machines = value; }
        }

        public string CustomExecutablePath
        {
            get { return this.customExecutablePath; }
            set { this.customExecutablePath = value; }
        }

        public int DatabaseMemory
        {
            get { return this.databaseMemory; }
            set { this.databaseMemory = value; }
        }

        public int WorkspaceMemory
        {
            get { return this.workspaceMemory; }
            set { this.workspaceMemory = value; }
        }

        public int Processors
        {
            get { return this.processors; }
            set { this.processors = value; }
        }

        public string JobName
        {
            get { return this.jobName; }
            set { this.jobName = value; }
        }

        public string License
        {
            get { return this.license; }
            set { this.license = value; }
        }

        public string Graphics
        {
            get { return this.graphics; }
            set { this.graphics = value; }
        }

        public bool HideWindow
        {
            get { return this.hideWindow; }
            // The setter is protected, so only subclasses can choose to hide the window, as
            // BatchConnection does in its constructor.
            protected set { this.hideWindow = value; }
        }

        public Melmedex.MELMEDEX.DataModel.SetupDataObject.MPITypeEnum MPIType
        {
            get { return this.mpiType; }
            set { this.mpiType = value; }
        }

        public Melmedex.MELMEDEX.DataModel.SetupDataObject.GPUAcceleratorEnum GPUAccelerator
        {
            get { return this.gpuAccelerator; }
            set { this.gpuAccelerator = value; }
        }

        public int NumberOfGpusPerMachine { get; set; }

        public bool DownloadDistributedFiles { get; set; }

        private bool betaOn;
        public bool BetaOn
        {
            get { return betaOn; }
            set { betaOn = value; }
        }

        /// <summary>
        /// Becomes true only through Kill or MarkAsKilled while the process is running, and is
        /// never reset on this instance.
        /// </summary>
        public bool Aborted
        {
            get { return this.aborted; }
        }

        protected static Dictionary<Guid, Connection> ConnectionDictionary
        {
            get { return connectionDictionary; }
        }

        protected Process Process
        {
            get { return this.process; }
        }        
        #endregion



        public static Connection GetConnection(Guid connectionGuid)
        {
            Connection result = null;
            lock (connectionDictionary)
            {
                // Returns null for an unknown Guid or one already removed, for example after its
                // process exited.
                connectionDictionary.TryGetValue(connectionGuid, out result);
            }
            return result;
        }

        /// <summary>
        /// Placeholder for updating connection title.
        /// </summary>
        /// <param name="title">The connection title</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public virtual void UpdateTitle(string title)
        {
            // do nothing
        }

        /// <summary>
        /// Build the command line arguments that are needed to start MELMEDEX.
        /// </summary>
        /// <param name="argsAreForRsm">Indicates whether the arguments are for RSM.</param>
        /// <param name="isUadpViaRsm">Indicates whether the arguments are used for an UADP update
        /// that is done via RSM. This is true for all UADP updates done via RSM on the cluster and local UPDP update when the use local multi-cpu support property
        /// is set to true</param>
        /// <returns>The command line arguments used to start MELMEDEX.</returns>
        public virtual string GetCommandLineArgs(bool argsAreForRsm, bool isUadpViaRsm)
        {
            // Each option is appended with a leading space, so the result starts with a space and
            // callers may trim it. CommandLineOptions is read without a null check, so it must be
            // set (possibly to an empty string) before this is called.
            StringBuilder builder = new StringBuilder();

            if (this.CommandLineOptions.Length > 0)
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, " {0} ", this.CommandLineOptions);
            }

            // -db is always written, even when DatabaseMemory is 0, while -m appears only for a
            // positive workspace memory.
            builder.AppendFormat(CultureInfo.InvariantCulture, " -db {0}", this.DatabaseMemory);

            if (this.WorkspaceMemory > 0)
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, " -m {0}", this.WorkspaceMemory);
            }

            // The process count, machine list, distributed flag and MPI vendor are written only
            // when the args are neither for RSM nor for a UADP update via RSM. Job name, license
            // and -s are considered in every case.
            if (argsAreForRsm == false)
            {
                if (isUadpViaRsm == false && this.Processors > 0)
                {
                    builder.AppendFormat(CultureInfo.InvariantCulture, " -np {0}", this.Processors);
                }
            }

            if (String.IsNullOrEmpty(this.JobName) == false)
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, " -j {0}", this.JobName);
            }

            if (String.IsNullOrEmpty(this.License) == false)
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, " -p {0}", this.License);
            }

            if (argsAreForRsm == false)
            {
                if (isUadpViaRsm == false)
                {
                    if (String.IsNullOrEmpty(this.Machines) == false)
                    {
                        builder.AppendFormat(CultureInfo.InvariantCulture, " -machines {0}", this.Machines);
                    }
                }
            }

            if (argsAreForRsm == false)
            {
                if (isUadpViaRsm == false)
                {
                    if (this.Distributed)
                    {
                        builder.Append(" -dis");
                    }
                }
            }

            if (argsAreForRsm == false)
            {
                if (isUadpViaRsm == false)
                {
                    if (this.MPIType != Melmedex.MELMEDEX.DataModel.SetupDataObject.MPITypeEnum.Undefined) // OppenMPI is default so nothing to add
                    {
                        string mpiVendor = String.Empty;
                        switch (this.MPIType)
                        {
                            case Melmedex.MELMEDEX.DataModel.SetupDataObject.MPITypeEnum.IBMMPI:
                                mpiVendor = "ibmmpi";
                                break;
                            case Melmedex.MELMEDEX.DataModel.SetupDataObject.MPITypeEnum.MSMPI:
                                mpiVendor = "msmpi";
                                break;
                            case Melmedex.MELMEDEX.DataModel.SetupDataObject.MPITypeEnum.IntelMPI:
                                mpiVendor = "intelmpi";
                                break;
                        }

                        builder.AppendFormat(CultureInfo.InvariantCulture, " -mpi {0}", mpiVendor);
                    }
                }
            }

            // Every command line ends with exactly one of "-s read" or "-s noread". Example:
            // DatabaseMemory 512, ReadStartMelviren true and all other options unset or zero give
            // " -db 512 -s read".
            if (ReadStartMelviren)
            {
                builder.Append(" -s read");
            }
            else
            {
                builder.Append(" -s noread");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Run MELMEDEX.
        /// </summary>
        /// <param name="componentSolveSettingsEntity">The solve settings for the component.</param>
        /// <param name="solvableDataObject">The solvable data object associated with the call.</param>
        /// <returns>Returns a value indicating whether the UpdateState is OutOfDate or Error or background...</returns>
        public Melmedex.ProjectSchematic.UpdateState RunMELMEDEX(ComponentSolveSettingsEntity componentSolveSettingsEntity, ISolvableDataObject solvableDataObject)
        {
            // This overload forwards a null UpdateOptions, so the abstract overload must accept
            // null.
            return this.RunMELMEDEX(componentSolveSettingsEntity, solvableDataObject, null);
        }

        public abstract UpdateState RunMELMEDEX(ComponentSolveSettingsEntity componentSolveSettingsEntity, ISolvableDataObject solvableDataObject, UpdateOptions updateOptions);
        public abstract void CloseConnection();

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public virtual bool IsAlive()
        {
            // Only processes started through StartMELMEDEX are tracked; connections that never
            // started one report not alive unless overridden.
            bool result = this.process != null && (this.process.HasExited == false);

            return result;
        }

        /// <summary>
        /// Hook called first from ProcessExited, before ConnectionTerminated is raised and before
        /// the registry entry is removed; the base version does nothing.
        /// </summary>
        public virtual void OnConnectionClosed()
        {
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void Kill()
        {
            // Only a started, still running process is killed. The aborted flag is set before the
            // kill call, so it is already true when the Exited handler runs.
            if (this.process != null && this.process.HasExited == false)
            {
                // mark this process as aborted by the user explicitly
                this.aborted = true;
                ProcessHelper.KillProcessTreeById(process.Id, true);
            }
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void MarkAsKilled()
        {
            // Sets the same flag as Kill but leaves the process running.
            if (this.process != null && this.process.HasExited == false)
            {
                // mark this process as aborted by the user explicitly
                this.aborted = true;
            }
        }

        internal static DataObjectContainer GetContainerForConnection(Guid connectionGuid)
        {
            // Scans every setup container in the project and returns the first one whose first
            // SetupDataObject carries the given Guid; returns null when none matches.
            foreach (DataContainerReference containerReference in CurrentContext.AsQueryContext.Project.GetContainersByType("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"))
            {
                DataObjectContainer container = CurrentContext.AsQueryContext.Project.GetContainerObject(containerReference, Core.Addin.MelmedexMagicKey) as DataObjectContainer;
                if (container != null)
                {
                    DataModel.SetupDataObject setupDataObject = container.GetDataObjectsByType<DataModel.SetupDataObject>().FirstOrDefault();
                    if (setupDataObject != null && (setupDataObject.ConnectionGuid == connectionGuid))
                    {
                        return container;
                    }
                }
            }

            return null;
        }

        internal static void RemoveConnection(Guid connectionGuid)
        {
            lock (connectionDictionary)
            {
                // Removing an unknown Guid does nothing.
                if (connectionDictionary.ContainsKey(connectionGuid))
                {
                    connectionDictionary.Remove(connectionGuid);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any registered connection reports alive; an empty registry gives
        /// false.
        /// </summary>
        internal static bool ConnectionsAlive()
        {
            // GetContainerForConnection may return null here; such connections are checked without
            // a container lock.
            // A snapshot of the registry is taken so changes during the loop do not break enumeration.
            List<KeyValuePair<Guid, Connection>> snapshot;
            lock (connectionDictionary)
            {
                snapshot = connectionDictionary.ToList();
            }

            foreach (KeyValuePair<Guid, Connection> entry in snapshot)
            {
                DataObjectContainer container = GetContainerForConnection(entry.Key);

                if (container == null)
                {
                    if (entry.Value.IsAlive())
                    {
                        return true;
                    }

                    continue;
                }

                // The read lock keeps the container stable while IsAlive runs, since
                // BatchConnection.IsAlive reads the solver task from that container.
                using (CurrentContext.AsQueryContext.ContainerReadLock(container.ContainerReference))
                {
                    if (entry.Value.IsAlive())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
		/// Kills all of the MELMEDEX processes.
		/// </summary>
		internal static void TerminateAllConnections()
		{
            // Copies the entries under the lock, then kills outside it, so Exited handlers that
            // lock the registry to remove themselves are not blocked during the kills.
            List<Connection> connectionCopy = new List<Connection>();
            lock (connectionDictionary)
            {
                foreach (Connection connection in connectionDictionary.Values)
                {
                    connectionCopy.Add(connection);
                }
            }

            foreach (Connection connection in connectionCopy)
            {
                // An exception from one connection is swallowed so that the remaining connections
                // are still killed.
                try
                {
                    connection.Kill();
                }
                catch (Exception)
                {
                }
            }

            lock (connectionDictionary)
            {
                // Clears every entry, including connections whose process was not running and so
                // was not killed.
                connectionDictionary.Clear();
            }
		}

        /// <summary>
        /// Calculates the right path of the MELMEDEX executable.
        /// </summary>
        /// <param name="platform">The platform used to construct the path.</param>
        /// <returns>The calculated MELMEDEX path.</returns>
        protected static string GetMELMEDEXPath(PlatformID platform)
        {
            // Builds a path containing environment variable placeholders, with the version string
            // added to both the AWP_ROOT variable name and the executable name. On Unix, with
            // version string V, the result is "%AWP_ROOTV%/melmedex/bin/melmedexV". Every platform
            // other than Unix takes the Windows form.
            string melmedexPath = String.Empty;
            if (platform == PlatformID.Unix)
            {
                melmedexPath = "%AWP_ROOT" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + "%/melmedex/bin/melmedex" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString;
            }
            else
            {
                // Windows adds the MELMEDEX_SYSDIR subfolder and the .exe suffix; variables are
                // expanded by the caller.
                melmedexPath = "%AWP_ROOT" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + "%/melmedex/bin/%MELMEDEX_SYSDIR%/melmedex" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + ".exe";
            }

            return melmedexPath;
        }

        protected static string GetMELMEDEXPath()
        {
            // Uses the platform of the running process.
            return GetMELMEDEXPath(Environment.OSVersion.Platform);
        }

        protected static void RequestReleaseACLE()
        {
            // Publishes a license release request and waits on it, so the release happens before
            // the solver is started.
            RequestAcleReleaseEvent releaseLicensesEvent = new RequestAcleReleaseEvent("Mechanical APDL");
            EventManager.FrameworkInstance.PublishAndWait(releaseLicensesEvent);
        }


        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected Process StartMELMEDEX()
        {
            string melmedexPath = GetMELMEDEXPath();
            // Calls the virtual GetCommandLineArgs, so subclass overrides apply. Both RSM flags
            // are false, so -np, -machines, -dis and -mpi can all appear.
            string commandLineArgs = this.GetCommandLineArgs(false, false);
            // Environment variables in the path, including the AWP_ROOT variable and
            // %MELMEDEX_SYSDIR%, are expanded here.
            ProcessStartInfo psi = new ProcessStartInfo(Environment.ExpandEnvironmentVariables(melmedexPath), commandLineArgs);
            psi.WorkingDirectory = this.WorkingDir;

            if (this.HideWindow)
            {
                psi.WindowStyle = ProcessWindowStyle.Hidden;
            }

            RequestReleaseACLE();

            // The process is kept so that IsAlive, Kill and MarkAsKilled can inspect it later.
            this.process = Process.Start(psi);

            // EnableRaisingEvents must be true for Process.Exited to fire; without it the
            // connection would never leave the registry or raise ConnectionTerminated.
            this.process.EnableRaisingEvents = true;
            this.process.Exited += this.ProcessExited;

            return this.process;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Strange errors in the process shouldn't crash Workbench, so simply ignore everything")]
        private void ProcessExited(object sender, EventArgs e)
        {
            // The order is: subclass hook, then ConnectionTerminated subscribers, then removal
            // from the registry, so subscribers can still find this connection through
            // GetConnection.
            this.OnConnectionClosed();

            // inform anyone interested that MELMEDEX stopped
            if (this.ConnectionTerminated != null)
            {
                // Subscribers receive the Process as the sender, not the connection.
                this.ConnectionTerminated(sender, e);
            }

            // Runs on a thread-pool thread, so registry access is locked, as the registry is a
            // plain Dictionary.
            lock (Connection.connectionDictionary)
            {
                // Removing a Guid that RemoveConnection or TerminateAllConnections has already
                // taken out does nothing.
                Connection.connectionDictionary.Remove(this.Guid);
            }
        }
    }
}
