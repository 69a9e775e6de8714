/*
 * A generic member that exposes an Application object whose type each host API chooses.
 */
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    public interface IApplicationExtAPI<T>
    {
        [Published]
        T Application { get; }
    }
}
