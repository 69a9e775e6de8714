namespace Melmedex.ACT.Core.Remoting
{
    using System;

    using global::Melmedex.ACT.Core.Utilities;
    
    /// <summary>
    /// Services exposure subsystem API. 
    /// </summary>
    public class ServicesAPI : ACTMarshalByRefObject, IServicesRegistration
    {
        private Services _server;

        /// <summary>
        /// Constructor
        /// </summary>
        public ServicesAPI()
        {
            _server = Services.GetServices();
        }
        
        /// <summary>
        /// Register an exposed client's service
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="serviceType">Type of service</param>
        /// <param name="uri">Uri of the client's service</param>
        public void RegisterService(string name, Type serviceType, string uri)
        {
            _server.RegisterService(name, serviceType, uri);
        }

        /// <summary>
        /// Register an exposed client's service by its instance
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="obj">Service instance</param>
        /// <param name="uri">Uri of the client's service</param>
        public void RegisterService(string name, Object obj, string uri)
        {
            RegisterService(name, obj.GetType(), uri);
        }

        /// <summary>
        /// Register the repository exposed by a client
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="uri">Uri of the client</param>
        public void RegisterRepositoryService(string name, string uri)
        {
            _server.RegisterRepositoryService(name, uri);
        }
        /// <summary>
        /// Sends the repository content to a client
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="uri">Uri of the client</param>
        public void GetRepositoryContent(string name, string uri)
        {
            _server.SendRepositoryContent(name, uri);
        }

        /// <summary>
        /// Retrieves the data shared for an application
        /// </summary>
        /// <param name="appId">Application identifier</param>
        /// <returns>The shared data, or null if none</returns>
        public object RetrieveDataForApplication(string appId)
        {
            return _server.RetrieveDataForApplication(appId);
        }
    }
}
