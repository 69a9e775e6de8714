/*
 * Connects to a hosted service of contract T and waits until it responds. ConnectToService builds
 * a proxy and probes it with Available. It rebuilds the proxy every 100 ms until the probe
 * succeeds or 100 proxies have been made. IsActive is the probe, and any failure counts as not
 * available.
 */
using System;

using System.ServiceModel;
using Melmedex.ACT.Wcf.ClientServer.Core;
using System.Threading;


namespace Melmedex.ACT.Wcf.ClientServer
{
    public class WcfClient<T> where T : IServiceContract
    {
        /// <summary>
        /// Public proxy, replaced on each connection attempt.
        /// </summary>
        public T Service;
        public string Address;

        private readonly int _nbMaxConnectAttempts;

        public WcfClient()
        {
            _nbMaxConnectAttempts = 100;
        }

        public void ConnectToService(string wcfAddress, string serviceName)
        {
            ServiceClientHelper<T> serviceClientHelper = new ServiceClientHelper<T>();
            int nbConnectAttempts = 1;
            Address = wcfAddress;
            try
            {
                Service = serviceClientHelper.CreateService(wcfAddress, serviceName);
                // Attempts start at 1, so at most 99 rebuilds follow the first proxy, about 9.9
                // seconds of sleeping.
                while (!this.IsActive() && (nbConnectAttempts < _nbMaxConnectAttempts))
                {
                    Thread.Sleep(100);
                    Service = serviceClientHelper.CreateService(wcfAddress, serviceName);
                    nbConnectAttempts += 1;
                }
            }
            catch (Exception ex)
            {
                // Wraps errors from building the proxy, such as an unsupported address scheme, and
                // keeps only the inner message.
                throw new Exception(string.Format("Failed to open the channel for the service : {0}. {1}.", serviceName, ex.Message));
            }

            if (!this.IsActive())
            {
                throw new Exception("The connection with the service failed. The service is not available.");
            }
        }

       public bool IsActive()
        {
            bool active = false;

            try
            {
                // Any exception, whether from a faulted proxy or from a Service that is still
                // null, yields false.
                active = Service.Available();
            }
            catch (Exception)
            {
                active = false;
            }

            return active;
        }
    }
}
