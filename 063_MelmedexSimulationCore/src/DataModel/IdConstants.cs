/*
 * Defines -1 as the shared sentinel value for an invalid id.
 */
namespace Melmedex.Simulation.Core.DataModel
{
    public class IdConstants
    {
        public const int InvalidId = -1;
    }
}
