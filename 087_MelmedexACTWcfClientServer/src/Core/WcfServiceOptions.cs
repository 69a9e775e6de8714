/*
 * Hosting choices: net.tcp when public, otherwise named pipe; either a fixed port or a range to
 * scan.
 */
namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    public class WcfServiceOptions
    {
        public bool MakeServicesPublic { get; set; }
        public int? UsePort { get; set; }
        public Network.PortRange UsePortRange { get; set; }
    }
}
