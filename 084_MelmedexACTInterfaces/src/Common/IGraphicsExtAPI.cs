/*
 * A generic member that exposes a graphics object whose type each host API chooses.
 */
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    public interface IGraphicsExtAPI<T>
    {
        [Published]
        T Graphics { get; }
    }
}
