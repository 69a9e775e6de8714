/*
 * Creates a PhysicsCouplingEngineHandler on request, starts it and passes on its host, port and
 * licensing details so callers can connect; disposing terminates the service.
 */
namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
    using System;
    using Melmedex.MultiphysicsCoupling.Core.Providers.Objects.Interfaces;

    /// <summary>
    /// Starts the coupling service for a solution and hands on where it listens; disposing it
    /// ends the service.
    /// </summary>
    internal sealed class MultiphysicsCouplingServiceLauncher : IDisposable, ICouplingServiceInformationProvider
    {
        private IMultiphysicsCouplingService service;

        /// <summary>
        /// These read the service field, which is null before StartCouplingService and after
        /// Dispose, so call them only in between.
        /// </summary>
        public string Host { get { return service.Host; } }
        public int Port { get { return service.Port; } }
        public bool HasLicensingInfo { get { return service.HasLicensingInfo; } }
        public string LicensingId { get { return service.LicensingId; } }
        public int LicensingPort { get { return service.LicensingPort; } }
        public string LicensingHost { get { return service.LicensingHost; } }

        public IMultiphysicsCouplingService StartCouplingService(string workingDirectory, string inputFilePath, string additionalCommandLineArguments)
        {
            service = new PhysicsCouplingEngineHandler(workingDirectory, inputFilePath, additionalCommandLineArguments);
            service.Start();
            return service;
        }

        /// <summary>
        /// Clearing the field makes a second Dispose do nothing.
        /// </summary>
        public void Dispose()
        {
            if (service != null)
            {
                service.Terminate();
                service = null;
            }
        }
    }
}
