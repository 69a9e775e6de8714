/*
 * Read-only contract that exposes a single integer shutdown code.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Providers.Objects.Interfaces
{

    internal interface IShutdownCodeProvider
    {
        int ShutdownCode { get; }
    }
}
