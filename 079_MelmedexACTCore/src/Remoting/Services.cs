namespace Melmedex.ACT.Core.Remoting
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;

    using Melmedex.ACT.Language.Core;

    using global::Melmedex.ACT.Core.Utilities;

    /// <summary>
    /// Services exposure manager
    /// </summary>
    public class Services : IDisposable
    {
        /// <summary>
        /// Event happens when a client is connected
        /// </summary>
        public event EventHandler<ClientConnectedEventArgs> ClientConnected;

        /// <summary>
        /// Method called through ClientConnected event
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="type">Type of the client's service</param>
        /// <param name="service">Service itself</param>
        protected virtual void OnClientConnected(string name, Type type, Object service)
        {
            var handler = ClientConnected;
            if (handler != null)
            {
                handler(this, new ClientConnectedEventArgs(name, type, service));
            }
        }

        private TcpChannel _channel;
        /// <summary>
        /// Contains the Uri the remote client needs to connect to control the project
        /// </summary>
        public readonly Uri RemotingServerUri;

        private static Services Instance;

        private TempFile _serverFile;
        private IServicesRegistration _serviceRegistration;

        /// <summary>
        /// Handle to the remote server 
        /// </summary>
        public static Services GetServices ()
        {
            return Instance;
        }

        /// <summary>
        /// Creates the services manager if needed and returns it
        /// </summary>
        public static Services CreateServices(string serverUri=null, string name="Remote", bool publicExposure=false)
        {
            if (Instance == null)
            {
                Instance = new Services(serverUri, name, publicExposure);
            }
            return Instance;
        }

        /// <summary>
        /// Contains the main control interface for a remote client.
        /// </summary>
        public IServicesRegistration ServiceRegistration
        {
            get
            {
                return _serviceRegistration;
            }
        }

        private ConcurrentDictionary<string, Object> _appData = new ConcurrentDictionary<string,object>();
        
        private Services(string serverUri, string name, bool publicExposure)
        {
            //Register dotNet Remoting service
            IDictionary settings = new Hashtable();
            settings["port"] = 0; // 0: any free port
            settings["name"] = "ACTServices";

            var serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
            
            var clientProvider = new BinaryClientFormatterSinkProvider();

            _channel = new TcpChannel(settings, clientProvider, serverProvider);

            ChannelServices.RegisterChannel(_channel, false);

            var serverChannel = (ChannelDataStore)_channel.ChannelData;
            var temp = new Uri(serverChannel.ChannelUris[0]);
            RemotingServerUri = temp;

            Repository.GetOrCreate().CurrentUri = RemotingServerUri.ToString();

            //Exposed service
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(ServicesAPI),
                                                               typeof(IServicesRegistration).Name,
                                                               WellKnownObjectMode.Singleton);

            // Declare the repository
            DeclareRepositoryService();

            if (publicExposure)
            {
                //Create a file containing server communication properties 
                Process currentProcess = Process.GetCurrentProcess();
                String tempDir = Path.GetTempPath();
                String filename = String.Format("{1}{0}ACTServices_{2}.port", Path.DirectorySeparatorChar, tempDir,
                                                currentProcess.Id);

                _serverFile = new TempFile(filename);

                StreamWriter writer = new StreamWriter(filename, false);
                writer.WriteLine("{0}", RemotingServerUri);
                writer.Close();
            }

            if (serverUri != null)
            {
                _serviceRegistration = Activator.GetObject(typeof(IServicesRegistration), serverUri + typeof(IServicesRegistration).Name)
                                            as IServicesRegistration;
                _serviceRegistration.RegisterRepositoryService(name, RemotingServerUri.ToString());
                
                // Retrieve and register the remote repository
                RemoteRepository remote = Activator.GetObject(typeof(RemoteRepository), serverUri + typeof(RemoteRepository).Name) as RemoteRepository;
                
                Repository.GetOrCreate().RegisterAll(name, RemotingServerUri.ToString(), remote);
                Repository.GetOrCreate().RegsiterRemoteRepository(serverUri, remote);
            }
        }

        /// <summary>
        /// Stores data shared for an application
        /// </summary>
        /// <param name="appId">Application identifier</param>
        /// <param name="data">Data to share</param>
        public void ShareDataForApplication(string appId, object data)
        {
            _appData[appId] = data;
        }
        /// <summary>
        /// Retrieves the data shared for an application
        /// </summary>
        /// <param name="appId">Application identifier</param>
        /// <returns>The shared data, or null if none</returns>
        public object RetrieveDataForApplication(string appId)
        {
            object data = null;
            _appData.TryGetValue(appId, out data);
            return data;
        }

        /// <summary>
        /// Register an exposed client's service
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="serviceType">Type of service</param>
        /// <param name="uri">Uri of the client's service</param>
        public void RegisterService(string name, Type serviceType, string uri)
        {
            object service = Activator.GetObject(serviceType, uri + serviceType.Name);
            OnClientConnected(name, serviceType, service);
        }

        /// <summary>
        /// Register the repository exposed by a client
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="uri">Uri of the client</param>
        public void RegisterRepositoryService(string name, string uri)
        {
            RemoteRepository remote = Activator.GetObject(typeof(RemoteRepository), uri + "RemoteRepository") as RemoteRepository;
            Repository.GetOrCreate().RegsiterRemoteRepository(uri, remote);
            OnClientConnected(name, typeof(RemoteRepository), remote);
        }
        /// <summary>
        /// Sends the repository content to a client
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="uri">Uri of the client</param>
        public void SendRepositoryContent(string name, string uri)
        {
            RemoteRepository remote = Activator.GetObject(typeof(RemoteRepository), uri + typeof(RemoteRepository).Name) as RemoteRepository;
            Repository.GetOrCreate().RegisterAll(name, RemotingServerUri.ToString(), remote);
        }

        /// <summary>
        /// Declare a service to the manager
        /// </summary>
        /// <param name="type">Type of the service to expose</param>
        public void DeclareService(Type type)
        {
            RemotingConfiguration.RegisterWellKnownServiceType(type,
                                                               type.Name,
                                                               WellKnownObjectMode.Singleton);
        }
        /// <summary>
        /// Declare the repository service to the manager
        /// </summary>
        public void DeclareRepositoryService()
        {
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteRepository),
                                                               typeof(RemoteRepository).Name,
                                                               WellKnownObjectMode.Singleton);
        }


        /// <summary>
        /// End communication with the Services server and unregister the connection.
        /// </summary>
        public void Dispose()
        {
            ChannelServices.UnregisterChannel(_channel);
            if (_serverFile != null)
            {
                _serverFile.Dispose();
            }
            Instance = null;
        }
    }
}
