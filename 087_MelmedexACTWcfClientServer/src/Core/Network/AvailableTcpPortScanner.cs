/*
 * Finds a free port in an inclusive range. It first collects every local port in that range that
 * is held by an active TCP connection, a TCP listener or a UDP listener. It then returns the
 * lowest port in the range that is not among them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Melmedex.ACT.Wcf.ClientServer.Core.Network
{
    public class AvailableTcpPortScanner : IPortScanner
    {
        public int GetAvailablePort(int startingPort, int endPort)
        {
            var occupiedPorts = new List<int>();

            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

            //get active connections
            TcpConnectionInformation[] tcpConnectionInformationArray = ipGlobalProperties.GetActiveTcpConnections();
            occupiedPorts.AddRange(from n in tcpConnectionInformationArray where n.LocalEndPoint.Port >= startingPort && n.LocalEndPoint.Port <= endPort select n.LocalEndPoint.Port);

            //get active tcp listeners
            var tcpListenerArray = ipGlobalProperties.GetActiveTcpListeners();
            occupiedPorts.AddRange(from n in tcpListenerArray where n.Port >= startingPort && n.Port <= endPort select n.Port);

            //get active udp listeners
            var udpListenerArray = ipGlobalProperties.GetActiveUdpListeners();
            occupiedPorts.AddRange(from n in udpListenerArray where n.Port >= startingPort && n.Port <= endPort select n.Port);

            occupiedPorts.Sort();

            // The scan runs upward from startingPort, so the lowest free port wins: for the range
            // 49152–49154 with 49152 and 49153 occupied, 49154 is returned.
            for (var i = startingPort; i <= endPort; i++)
            {
                if (!occupiedPorts.Contains(i))
                {
                    return i;
                }
            }

            // 0 means every port in the range is taken, or startingPort is greater than endPort;
            // ServiceManager treats 0 as "no port found".
            return 0;
        }
    }
}
