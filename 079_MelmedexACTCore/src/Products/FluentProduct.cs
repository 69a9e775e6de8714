using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Core.Remoting;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Utilities;

namespace Melmedex.ACT.Core.Products
{
    /// <summary>
    /// Class for Fluent product
    /// </summary>
    public class FluentProduct : CommandLineProduct, IProvideExtAPI
    {
        private object _lockKey = new Object();

        /// <summary>
        /// Constructor
        /// </summary>
        public FluentProduct() : base("Fluent")
        {
            IsBatch = true;
            Id = Guid.NewGuid();
            //Create server service
            Services serviceHost = Remoting.Services.CreateServices(null, "Remote", false);
            // The remote API is delivered through this event; Start blocks until it arrives.
            serviceHost.ClientConnected += ServerOnClientConnected;
            string awpRoot = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
            string awpRootRemote = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;
            string fluent = Path.Combine(awpRoot, "fluent", "ntbin", "win64", "fluent.exe");
            // The remote path is built from the environment variable's name rather than its value,
            // so it is expanded on the machine running the job.
            string fluentRemote = Path.Combine(awpRootRemote, "fluent", "ntbin", "win64", "fluent.exe");
            var arguments = string.Format("-r18.0.0 3d");
            Initialize(fluent, fluentRemote, arguments);
        }

        /// <summary>
        /// Fluent product ID
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// API to access Fluent through code
        /// </summary>
        public IExtAPI ExtAPI { get; private set; }

        private void ServerOnClientConnected(object sender, ClientConnectedEventArgs clientConnectedEventArgs)
        {
            // Only a client registered under this instance's Id with the "_Fluent" suffix and
            // offering IExtAPI is accepted, so several Fluent products can share one service host.
            if(clientConnectedEventArgs.Name == Id.ToString()+"_Fluent" && clientConnectedEventArgs.ServiceType == typeof(IExtAPI) )
            {
                lock (_lockKey)
                {
                    ExtAPI = clientConnectedEventArgs.Service as IExtAPI;
                }
            }
        }

        /// <summary>
        /// Start the product
        /// </summary>
        public override void Start()
        {
            // Polls every 100 ms until the client connects, and throws once the process has exited
            // without connecting; there is no timeout while it runs.
            base.Start();
            while(true)
            {
                lock (_lockKey)
                {
                    if (ExtAPI != null) break;
                }
                if (State == ApplicationState.Stopped)
                    throw new Exception("Can't start Fluent.");
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Execute command in Fluent and get returned values
        /// </summary>
        /// <param name="cmd">Command</param>
        /// <param name="args">Arguments needed for the command</param>
        /// <param name="vars">Variables needed for the command</param>
        /// <returns>Dictionary of variable names and returned values</returns>
        public Dictionary<string, object> ExecuteCommand(string cmd, Dictionary<string, object> args = null, string vars = null)
        {
            // Throws NullReferenceException if called before Start has received the API.
            return ExtAPI.ExecuteCommand(cmd, args, vars);
        }
    }
}
