/*
 * Hosts all registered services at one shared base address and retries with a new address when the
 * chosen one is already taken. Start picks a base address, starts every ServiceHoster against it,
 * and on AddressAlreadyInUseException repeats the attempt with the next address. WcfServiceHoster
 * reads BaseAddress back while building its endpoints, so SetBaseAddress must run before the
 * hosters start. The next port to scan from and the list of tried addresses carry over between
 * attempts.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Wcf.ClientServer.Core.Exceptions;
using Melmedex.ACT.Wcf.ClientServer.Core.Network;

namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    public class ServiceManager
    {
        /// <summary>
        /// Lower bound for the next port scan; it moves past each port tried, so retries move
        /// upward.
        /// </summary>
        private int _port = PortRange.DefaultLowPort;
        private readonly List<string> _baseAddressesTried = new List<string>();

        /// <summary>
        /// Stays 0 in private (named pipe) mode, where no port is used.
        /// </summary>
        private int _netTcpPort;

        private readonly int _retryTimes;
        private readonly IPortScanner _portScanner;
        private readonly List<ServiceHoster> _serviceHosters;

        /// <summary>
        /// Five attempts by default.
        /// </summary>
        public ServiceManager() : this(5) { }

        public ServiceManager(int retryTimes) : this(retryTimes, new AvailableTcpPortScanner()) { }

        internal ServiceManager(int retryTimes, IPortScanner scanner)
        {
            _retryTimes = retryTimes;
            _serviceHosters = new List<ServiceHoster>();
            _portScanner = scanner;
        }

        public void AddServiceHoster(ServiceHoster serviceHoster)
        {
            _serviceHosters.Add(serviceHoster);
        }

        public string BaseAddress { get; private set; }

        public List<string> GetBaseAddressesTried()
        {
            return _baseAddressesTried;
        }

        private void SetBaseAddress(WcfServiceOptions wcfServiceOptions)
        {
            if (wcfServiceOptions.MakeServicesPublic)
            {
                var highPort = wcfServiceOptions.UsePortRange == null ? PortRange.DefaultHighPort : wcfServiceOptions.UsePortRange.HighPort;
                // A fixed UsePort bypasses the scanner; otherwise the scan runs from _port up to
                // the high end of the range.
                _netTcpPort = wcfServiceOptions.UsePort ?? _portScanner.GetAvailablePort(_port, highPort);

                if (_netTcpPort == 0)
                    throw new NoAvailablePortsException("There are no available ports with the port options specified");
            }

            BaseAddress = ServiceBaseAddressCreator.CreateBaseAddress(wcfServiceOptions, _netTcpPort);
            // E.g. with _port 49152 and a scanner result of 49160, the next scan starts at 49161;
            // in pipe mode _port just rises by one.
            _port = Math.Max(_port, _netTcpPort) + 1;
            _baseAddressesTried.Add(BaseAddress);
        }

        public void Start(WcfServiceOptions options)
        {
            // A range only applies when no fixed port is given; its low end becomes the first scan
            // start.
            if (options.UsePort == null && options.UsePortRange != null)
            {
                if (options.UsePortRange.LowPort > options.UsePortRange.HighPort)
                {
                    throw new ArgumentException("The specified port range is invalid");
                }
                _port = options.UsePortRange.LowPort;
            }

            // The do-while makes at least one attempt, even when retryTimes is zero or negative;
            // with the default of 5, up to five attempts run before the exception is rethrown.
            int retries = _retryTimes;

            do
            {
                try
                {
                    // A NoAvailablePortsException thrown here is not caught and ends Start at
                    // once.
                    SetBaseAddress(options);
                    foreach (var host in _serviceHosters)
                    {
                        host.Start(options);
                    }
                    retries = 0;
                }
                catch (System.ServiceModel.AddressAlreadyInUseException)
                {
                    // A fixed port cannot change, so a clash on it is rethrown immediately.
                    if (options.UsePort != null)
                    {
                        throw;
                    }
                    else
                    {
                        --retries;
                        if (retries <= 0)
                            throw;
                    }
                }
            }
            while (retries > 0);
        }

        public void Stop()
        {
            foreach (var host in _serviceHosters)
            {
                host.Stop();
            }
        }
    }
}
