namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Class for reading the Multiphysics Coupling service remoting configuration file and
    /// getting the host, port, and licensing information from that file.
    /// </summary>
    internal class MultiphysicsCouplingServiceRemotingConfigurationFileReader
    {
        #region AD 13.0

        /// <summary>
        /// The host of the coupling service specified in the scServer.scs
        /// file in the working directory
        /// </summary>
        private string host;

        /// <summary>
        /// The port of the coupling service specified in the scServer.scs
        /// file in the working directory
        /// </summary>
        private int port;

        /// <summary>
        /// The licensing ID of the coupling service specified in the scServer.scs
        /// file in the working directory
        /// </summary>
        private string licensingId;

        /// <summary>
        /// The licensing port of the coupling service specified in the scServer.scs
        /// file in the working directory
        /// </summary>
        private int licensingPort;

        /// <summary>
        /// The licensing host of the coupling service specified in the scServer.scs
        /// file in the working directory
        /// </summary>
        private string licensingHost;

        /// <summary>
        /// Initializes a new instance of the MultiphysicsCouplingServiceRemotingConfigurationFileReader class.
        /// </summary>
        public MultiphysicsCouplingServiceRemotingConfigurationFileReader()
        {
            this.host = string.Empty;
            this.port = 0;
            this.licensingId = string.Empty;
            this.licensingPort = 0;
            this.licensingHost = string.Empty;
        }

        /// <summary>
        /// Gets the host needed for remoting communication with the coupling service
        /// </summary>
        public string Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Gets the port needed for remoting communication with the coupling service
        /// </summary>
        public int Port
        {
            get
            {
                return this.port;
            }
        }

        /// <summary>
        /// Gets the licensing ID needed for usage of remoting communication with
        /// the coupling service
        /// </summary>
        public string LicensingId
        {
            get
            {
                return this.licensingId;
            }
        }

        /// <summary>
        /// Gets the license port needed for usage of remoting communication with
        /// the coupling service
        /// </summary>
        public int LicensingPort
        {
            get
            {
                return this.licensingPort;
            }
        }

        /// <summary>
        /// Gets the license host needed for usage of remoting communication with
        /// the coupling service
        /// </summary>
        public string LicensingHost
        {
            get
            {
                return this.licensingHost;
            }
        }

        /// <summary>
        /// Reads a remoting configuration file and determines host, port, and licensing information from the file.
        /// </summary>
        /// <param name="filePath">File path of the configuration file</param>
        public void ReadRemotingConfigurationFile(string filePath)
        {
            // Up to 20 retries after the first try at 200 ms each, about 4.2 seconds of sleeping,
            // before an IOException is rethrown.
            int count = 0;
            int maxNumberOfAttempts = 20;
            int timeSlice = 200;
            bool success = false;
            while (!success)
            {
                // The sleep comes before every attempt, including the first, giving the service
                // time to finish writing.
                Thread.Sleep(timeSlice);
                try
                {
                    // Open the file
                    using (TextReader configFileReader = new StreamReader(filePath))
                    {
                        // Set before parsing, so an IOException thrown while reading the rest of
                        // the file is rethrown at once instead of retried.
                        success = true;

                        // Read the port and the host
                        string line = configFileReader.ReadLine();
                        // The first line has the form port@host, for example 5000@localhost gives
                        // port 5000 and host localhost. A missing @ makes parts[1] throw.
                        string[] parts = line.Split(new char[] { '@' });
                        this.port = Int32.Parse(parts[0], CultureInfo.InvariantCulture);
                        this.host = parts[1];

                        // Read the number of publishing proxies
                        string publishingProxies = configFileReader.ReadLine();

                        // For each publishing proxy register it
                        if (!string.IsNullOrEmpty(publishingProxies))
                        {
                            // Each publishing proxy takes two lines, which are skipped to reach
                            // the licensing lines.
                            int publishingProxiesCount = int.Parse(publishingProxies, CultureInfo.InvariantCulture);
                            for (int i = 0; i < publishingProxiesCount; ++i)
                            {
                                // Read the first line that is not needed
                                configFileReader.ReadLine();

                                // Second line for the URI endpoint we registered
                                configFileReader.ReadLine();
                            }

                            // Read the licensing info
                            string id = configFileReader.ReadLine();
                            // An empty or missing licensing id keeps the empty defaults and the
                            // licensing port of zero.
                            if (!string.IsNullOrEmpty(id))
                            {
                                // Only if it was not an empty string we will split it
                                string[] licensingParts = configFileReader.ReadLine().Split(new char[] { '@' });

                                this.licensingId = id;
                                // The licensing line uses the same port@host form as the first
                                // line.
                                this.licensingPort = Int32.Parse(licensingParts[0], CultureInfo.InvariantCulture);
                                this.licensingHost = licensingParts[1];
                            }
                        }
                    }
                }
                catch (IOException)
                {
                    // In AIM until there is another option to check the file, it had never 
                    // succeeded on the first try.  It may fail to open it for a few times.
                    if (!success && count < maxNumberOfAttempts)
                    {
                        // Only IOException is retried; parse and index errors escape at once.
                        count++;
                        continue;
                    }
                    else
                    {
                        // Any IOException after success was set, or after the retries are used up,
                        // is rethrown.
                        count = maxNumberOfAttempts;
                        throw;
                    }
                }
            }
        }
        #endregion
    }
}
