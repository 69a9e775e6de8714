/*
 * Service reachable at Host and Port, with licensing details flagged by HasLicensingInfo, plus
 * start, terminate and running checks.
 */
namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
    internal interface IMultiphysicsCouplingService
    {
        string Host { get; }
        int Port { get; }
        bool HasLicensingInfo { get; }
        string LicensingId { get; }
        int LicensingPort { get; }
        string LicensingHost { get; }

        void Start();
        void Terminate();
        bool IsRunning();
    }
}
