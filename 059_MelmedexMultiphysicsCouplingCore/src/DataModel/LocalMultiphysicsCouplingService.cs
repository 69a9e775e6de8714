/*
 * Holds what every locally run coupling service shares: the working directory, input file and
 * extra arguments fixed at construction, plus the process and remoting-file fields that derived
 * classes fill in their own Start and Terminate. Connection and licensing details all come from
 * one reader instance.
 */
namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Base of a coupling service run as a process on this machine: where it runs, the remoting
    /// configuration file it writes on start, and the host, port and licensing read from that file.
    /// </summary>
    internal abstract class LocalMultiphysicsCouplingService : IMultiphysicsCouplingService
    {
        protected readonly string workingDirectory;
        protected readonly string inputFilePath;
        protected readonly string additionalCommandLineArguments;
        protected readonly MultiphysicsCouplingServiceRemotingConfigurationFileReader couplingServiceRemotingFileReader = new MultiphysicsCouplingServiceRemotingConfigurationFileReader();
        protected string remotingConfigurationFilePath;
        protected int remotingConfigurationFileWaitTimeoutSeconds;
        protected Process couplingService;

        protected LocalMultiphysicsCouplingService(string workingDirectory, string inputFilePath, string additionalCommandLineArguments)
        {
            this.workingDirectory = workingDirectory;
            this.inputFilePath = inputFilePath;
            this.additionalCommandLineArguments = additionalCommandLineArguments;
        }

        /// <summary>
        /// Each getter forwards to the reader created with the field, returning whatever it holds
        /// at call time; nothing in this class feeds that reader.
        /// </summary>
        public string Host { get { return couplingServiceRemotingFileReader.Host; } }
        public int Port { get { return couplingServiceRemotingFileReader.Port; } }
        /// <summary>
        /// True only when the reader's licensing id is neither null nor empty.
        /// </summary>
        public bool HasLicensingInfo { get { return !string.IsNullOrEmpty(couplingServiceRemotingFileReader.LicensingId); } }
        public string LicensingId { get { return couplingServiceRemotingFileReader.LicensingId; } }
        public int LicensingPort { get { return couplingServiceRemotingFileReader.LicensingPort; } }
        public string LicensingHost { get { return couplingServiceRemotingFileReader.LicensingHost; } }

        public abstract void Start();

        public abstract void Terminate();

        /// <summary>
        /// False both before a process is assigned and once it has exited.
        /// </summary>
        public bool IsRunning()
        {
            return couplingService != null && !couplingService.HasExited;
        }

        /// <summary>
        /// File.Exists returns false for a null or unset path, so this does nothing until a derived
        /// class sets the path.
        /// </summary>
        protected void RemoveRemotingConfigurationFile()
        {
            if (File.Exists(remotingConfigurationFilePath))
            {
                File.Delete(remotingConfigurationFilePath);
            }
        }
    }
}
