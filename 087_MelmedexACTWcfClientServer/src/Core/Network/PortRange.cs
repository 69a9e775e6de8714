/*
 * Inclusive port bounds for public hosting; a new instance covers 49152 to 65535, the IANA dynamic
 * port range.
 */
namespace Melmedex.ACT.Wcf.ClientServer.Core.Network
{
    public class PortRange
    {
        public const int DefaultLowPort = 49152;
        public const int DefaultHighPort = 65535;
        public PortRange()
        {
            LowPort = DefaultLowPort;
            HighPort = DefaultHighPort;
        }

        public int LowPort { get; set; }
        public int HighPort { get; set; }
    }
}
