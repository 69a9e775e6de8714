/*
 * Free-port lookup over an inclusive range, which can be injected into ServiceManager.
 */
namespace Melmedex.ACT.Wcf.ClientServer.Core.Network
{
    interface IPortScanner
    {
        int GetAvailablePort(int lowPort, int highPort);
    }
}
