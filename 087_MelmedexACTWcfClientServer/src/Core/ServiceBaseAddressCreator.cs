/*
 * Builds the base URI that service endpoints are appended to. Private services get a named-pipe
 * address on localhost; public services get a net.tcp address on the machine name and port. The
 * path segment is made of the machine name and the process id. Every address ends with a slash, so
 * a service name can be appended directly.
 */
using System;
using System.Diagnostics;

namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    public class ServiceBaseAddressCreator
    {
        internal static string CreateBaseAddress(WcfServiceOptions options, long port)
        {
            bool makePrivate = !options.MakeServicesPublic ;
            string machine = makePrivate ? "localhost" : Environment.MachineName;
            string type = makePrivate ? "net.pipe://" : "net.tcp://";
            string baseAddress = (String.Format("{0}{1}", type, machine));
            if (!makePrivate)
                baseAddress = String.Format("{0}:{1}", baseAddress, port);
            baseAddress = String.Format("{0}/{1}-{2}/", baseAddress, Environment.MachineName, Process.GetCurrentProcess().Id);

            return baseAddress;
        }
        public static string CreateBaseAddress(string connectionType, string machineName, int procId, int port)
        {
            string baseAddress;

            // Matching is exact and case-sensitive: only "PIPE" or "TCP" is accepted, and port is
            // ignored for PIPE.
            if (connectionType == "PIPE")
            {
                baseAddress = String.Format("net.pipe://localhost/{0}-{1}/", machineName, procId);
            }
            else if (connectionType == "TCP")
            {
                baseAddress = String.Format("net.tcp://{0}:{1}/{2}-{3}/", machineName, port, machineName, procId);
            }
            else
            {
                throw new Exception(String.Format("Could not generate the wcf adress of the server."));
            }
            return baseAddress;
        }
    }
}
