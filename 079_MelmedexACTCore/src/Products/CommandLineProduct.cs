using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.RSM;

namespace Melmedex.ACT.Core.Products
{
    /// <summary>
    /// Class for products launched from command line
    /// </summary>
    public class CommandLineProduct : Product
    {
        /// <summary>
        /// Used to directly start a process
        /// </summary>
        protected Process _process;
        /// <summary>
        /// Used to specify parameters of the process to start
        /// </summary>
        protected ProcessStartInfo _processInfo;
        /// <summary>
        /// Used to store settings of the process
        /// </summary>
        protected ProductSettings _productSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Product name</param>
        public CommandLineProduct(string name) : base(name)
        {
            // The product is marked batch and not yet loaded until Start runs.
            IsBatch = true;
            _productSettings = new ProductSettings(this);
            State = ApplicationState.NotStarted;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Product name</param>
        /// <param name="commandLine">Command line for local starting</param>
        /// <param name="remoteCommandLine">Command line for remote starting</param>
        /// <param name="arguments">Arguments for the process</param>
        public CommandLineProduct(string name, string commandLine, string remoteCommandLine, string arguments) : this(name)
        {
            Initialize(commandLine, remoteCommandLine, arguments);
        }

        /// <summary>
        /// Initializes the object with specific parameters
        /// </summary>
        /// <param name="commandLine">Command line for local starting</param>
        /// <param name="remoteCommandLine">Command line for remote starting</param>
        /// <param name="arguments">Arguments for the process</param>
        public void Initialize(string commandLine, string remoteCommandLine, string arguments)
        {
            CommandLine = commandLine;
            RemoteCommandLine = remoteCommandLine;
            Arguments = arguments;
            // Must be called before Start; a local start uses this info, and changing CommandLine
            // or Arguments later does not update it.
            _processInfo = new ProcessStartInfo(CommandLine, Arguments);
            _processInfo.CreateNoWindow = false;
            // UseShellExecute true lets the command be resolved by the shell, and the window is
            // asked to be hidden.
            _processInfo.UseShellExecute = true;
            _processInfo.WindowStyle = ProcessWindowStyle.Hidden;
        }


        /// <summary>
        /// Command line for local starting
        /// </summary>
        public string CommandLine { get; protected set; }
        /// <summary>
        /// Command line for remote starting
        /// </summary>
        public string RemoteCommandLine { get; protected set; }
        /// <summary>
        /// Arguments for the process
        /// </summary>
        public string Arguments { get; protected set; }

        /// <summary>
        /// Start the product
        /// </summary>
        public override void Start()
        {
           if (_productSettings.LaunchMethod == LaunchMethodType.Local)
            {
                // State becomes Loaded as soon as the process is started, not when the product is
                // actually ready.
                _process = Process.Start(_processInfo);
                State = ApplicationState.Started;
                // EnableRaisingEvents is needed for Exited to fire; when the process ends the
                // handler sets Shutdown.
                _process.Exited += ProcessOnExited;
                _process.EnableRaisingEvents = true;
            }
            else if (_productSettings.LaunchMethod == LaunchMethodType.RSM)
            {
                // The remote launch uses RemoteCommandLine with the cluster and queue from the
                // settings; State is set to Loaded without waiting for the job.
                RSMService rsmService = new RSMService(Name, RemoteCommandLine, Arguments, _productSettings.RSMSettings.Cluster, _productSettings.RSMSettings.Queue);
                State = ApplicationState.Started;
            }
        }

        private void ProcessOnExited(object sender, EventArgs eventArgs)
        {
            State = ApplicationState.Stopped;
            _process = null;
        }

        /// <summary>
        /// Stop the product
        /// </summary>
        public override void Stop()
        {
            // Only drops the reference and sets Shutdown; the started process itself is not
            // terminated here.
            _process = null;
            State = ApplicationState.Stopped;
        }

        /// <summary>
        /// Get the list of settings
        /// </summary>
        /// <returns>List of settings</returns>
        public override List<Settings> GetSettings()
        {
            // Appends this product's settings to the base list so the launch method and remote
            // settings are exposed with the rest.
            List<Settings> settings = base.GetSettings();
            settings.Add(_productSettings);
            return settings;
        }
    }
}
