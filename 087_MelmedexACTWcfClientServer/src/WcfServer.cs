/*
 * Hosts a list of service objects. Init registers each object with a new ServiceManager, Start
 * chooses named-pipe or net.tcp hosting and starts them all, and Stop shuts them down. Init must
 * run before Start, and again after Stop, because Stop drops the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Wcf.ClientServer.Core;

namespace Melmedex.ACT.Wcf.ClientServer
{
    public class WcfServer
    {
        private ServiceManager _serviceManager;
        public string BaseAddress { get; set; }

        public void Init(List<IServiceContract> serviceList)
        {
            try
            {
                // Default manager: five start attempts and a scanner over the machine's active
                // ports.
                _serviceManager = new ServiceManager();
                foreach (var service in serviceList)
                {
                    var serviceHoster = new ServiceHoster(_serviceManager, service);
                    _serviceManager.AddServiceHoster(serviceHoster);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("The service could not be initialize. {0}", ex.Message));
            }
        }

        public void Start(bool publicService, int port = 0)
        {
            WcfServiceOptions wcfServiceOptions;

            if (publicService)
            {
                // A port of 0 or less means no fixed port, so a free one is scanned for, starting
                // at 49152.
                wcfServiceOptions = new WcfServiceOptions
                {
                    MakeServicesPublic = true,
                    UsePort = port > 0 ? port : (int?)null,
                };
            }
            else
            {
                // Private hosting uses named pipes on localhost, and the port argument is ignored.
                wcfServiceOptions = new WcfServiceOptions
                {
                    MakeServicesPublic = false,
                };
            }

            try
            {
                _serviceManager.Start(wcfServiceOptions);
            }
            catch (Exception ex)
            {
                // The inner exception's message is folded into a plain Exception.
                throw new Exception(string.Format("The service could not start. {0}", ex.Message));
            }
            var baseAddresses = _serviceManager.GetBaseAddressesTried();
            // Takes the first address the manager recorded; the result is empty only if none was
            // recorded.
            BaseAddress = baseAddresses.Any() ? baseAddresses[0] : string.Empty;
        }

        public void Stop()
        {
            // Once the manager is cleared, further Stop calls do nothing.
            if (_serviceManager != null)
            {
                _serviceManager.Stop();
                _serviceManager = null;
            }
        }
    }
}
