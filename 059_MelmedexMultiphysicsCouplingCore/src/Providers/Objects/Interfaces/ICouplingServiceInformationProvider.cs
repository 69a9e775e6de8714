/*
 * Read-only contract that exposes a host and a port, a flag, and a licensing id, host and port.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Providers.Objects.Interfaces
{

    internal interface ICouplingServiceInformationProvider
    {
        string Host { get; }

        int Port { get; }

        bool HasLicensingInfo { get; }

        string LicensingId { get; }

        int LicensingPort { get; }

        string LicensingHost { get; }
    }
}
