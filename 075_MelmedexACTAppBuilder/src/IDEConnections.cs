using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Timers;
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core.ConnectionServices;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Remoting;
using Melmedex.ACT.Core.Utilities;


namespace Melmedex.ACT.AppBuilder
{
    public class ClientEventArgs : EventArgs
    {
        public IAppBuilderClientService Client;
    }

    // Handle connection to an AppBuilder or Extension
    public class IDEConnections : ACTMarshalByRefObject, IDisposable
    {
        private readonly Services _services;
        public AppBuilderService IDEService { get; private set; }
        private readonly List<AppBuilderClientServiceProxy> _clients = new List<AppBuilderClientServiceProxy>();
        private readonly object _clientsLocker = new object();
        private readonly Timer _timer;

        #region Life Time

        public IDEConnections(IDEApp app)
        {
            //Init the services for remoting
            _services = Services.CreateServices(null, "Remote");
            var uri = _services.RemotingServerUri;
            AppBuilderConnectionPort.SetURI(uri.ToString());
            // Start listening to incoming messages
            _services.ClientConnected += OnClientConnected;

            // Create the AppBuilder connections service
            IDEService = new AppBuilderService(app);
            // Publishes the service under its type name, matching the name GetObjectFromUri
            // appends when looking services up.
            RemotingServices.Marshal(IDEService, IDEService.GetType().Name, IDEService.GetType());

            // create a timer to be able to remove dead clients
            _timer = new Timer(500);
            // Runs on a thread-pool thread, so it can overlap AddClient and RemoveClient on the UI
            // side.
            _timer.Elapsed += (_, __) => ClientsCleanUp();
            _timer.Start();
        }

        /// <summary>
        /// Clean up remoting
        /// </summary>
        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
            _services.Dispose();
            AppBuilderConnectionPort.Close();
            // Handlers are dropped before the remaining clients are told, so no ClientRemoved
            // fires during shutdown.
            ClientAdded = null;
            ClientRemoved = null;
            // Notify remaining connections about deletion
            foreach (var client in GetValidClients())
                if (client != null)
                    client.FinalizeDisconnection();
        }

        private static T GetObjectFromUri<T>(string uri) where T : ACTMarshalByRefObject
        {
            try
            {
                // The object URI is the base URI followed by the type name, e.g. base +
                // "AppBuilderClientService".
                return (T)Activator.GetObject(typeof(T), uri + typeof(T).Name);
            }
            catch (RemotingException)
            {
                // Only RemotingException gives null; any other failure reaches the caller.
                return null;
            }
        }

        public void ConnectTo(string clientUri)
        {
            // Try to get a connection to the remote client
            var client = GetObjectFromUri<AppBuilderClientService>(clientUri);

            // On failure only an error is logged; the caller gets no signal.
            if (client == null)
            {
                Log.WriteError("Can't connect to " + clientUri);
                return;
            }
            Log.WriteMessage("Got client service from uri : " + clientUri
                               + " , name : " + client.Name + " , product : " + client.Product);

            // Add that client to the list
            AddClient(client);
        }

        #endregion

        #region Adding / Removing Clients

        /// <summary>
        /// Event called when we add a client
        /// </summary>
        public event EventHandler<ClientEventArgs> ClientAdded;


        /// <summary>
        /// Add a client to the list
        /// </summary>
        /// <param name="clientService"></param>
        public void AddClient(AppBuilderClientService clientService)
        {
            // ClientAdded is raised while the lock is held, so a handler running on another thread
            // that needs the list will wait.
            lock (_clientsLocker)
            {
                // Add the client service
                var client = new AppBuilderClientServiceProxy(clientService);
                _clients.Add(client);
                // The remote client gets this side's service so it can call back.
                clientService.FinalizeConnection(IDEService);

                // Notify sender
                if (ClientAdded != null)
                    ClientAdded(this, new ClientEventArgs { Client = client });
            }
        }


        /// <summary>
        /// Event called when we remove a client
        /// </summary>
        public event EventHandler<ClientEventArgs> ClientRemoved;

        private void RemoveClient(AppBuilderClientServiceProxy client)
        {
            lock (_clientsLocker)
            {
                var result = _clients.Remove(client);
                // Removing a client that is not in the list raises no event, so the timer and
                // explicit removal never notify twice.
                if (!result)
                    return;
                // Notify sender
                if (ClientRemoved != null)
                    ClientRemoved(this, new ClientEventArgs { Client = client });
            }
        }

        /// <summary>
        /// Remove a client from the list
        /// </summary>
        /// <param name="clientService"></param>
        public void RemoveClient(AppBuilderClientService clientService)
        {
            var clients = GetValidClients();
            // Only valid clients are searched, so a dead one is left for the timer cleanup.
            var client = clients.FirstOrDefault(c => c.SameService(clientService));
            if (client != null)
                RemoveClient(client);
        }

        private void OnClientConnected(object sender, ClientConnectedEventArgs e)
        {
            var clientService = e.Service as AppBuilderClientService;
            // Connections from services of any other type are ignored.
            if (clientService == null)
                return;
            // Add client service
            AddClient(clientService);
            clientService.SendMessage("Connection is ok");
        }

        /// <summary>
        /// Remove all disconnected clients
        /// </summary>
        private void ClientsCleanUp()
        {
            // Iterates over a copy so RemoveClient can change _clients during the loop.
            List<AppBuilderClientServiceProxy> tempClients;
            lock (_clientsLocker)
                tempClients = _clients.ToList();
            foreach (var client in tempClients)
                if (!client.IsValid())
                    RemoveClient(client);
        }

        #endregion

        #region Client Accessors

        private IEnumerable<AppBuilderClientServiceProxy> GetValidClients()
        {
            // Copied so callers can enumerate while clients are added or removed; IsValid is
            // checked lazily on each enumeration.
            List<AppBuilderClientServiceProxy> tempClients;
            lock (_clientsLocker)
                tempClients = _clients.ToArray().ToList();
            return tempClients.Where(client => client.IsValid());
        }

        /// <summary>
        /// Get Client By Name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public AppBuilderClientServiceProxy GetValidClient(string name)
        {
            return GetValidClients().FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// Get Client for a given product
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public AppBuilderClientServiceProxy GetValidClient(ProductEnum product)
        {
            return GetValidClients().FirstOrDefault(c => c.Product == product);
        }

        #endregion

        /// <summary>
        /// Reload the extension
        /// </summary>
        /// <param name="extensionFolder"></param>
        /// <param name="xml"></param>
        public void UpdateExtension(string extensionFolder, string xml)
        {
            foreach (var client in GetValidClients())
                client.UpdateIDEExtension(extensionFolder, xml);
        }


        /// <summary>
        /// Open log in ACT
        /// </summary>
        public void OpenLog()
        {
            // Only the first valid client is used; nothing happens when none is connected.
            var client = GetValidClients().FirstOrDefault();
            if (client != null)
                client.OpenLog();
        }

        /// <summary>
        /// open console in ACT
        /// </summary>
        public void OpenConsole()
        {
            var client = GetValidClients().FirstOrDefault();
            if (client != null)
                client.OpenConsole();
        }

    }
}
