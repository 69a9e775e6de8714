// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>A running command: waits for it, true once it has finished.</summary>
    public interface ICommandAsyncResultProvider
    {
        bool Wait(int millisecondsTimeout, bool exitContext);
    }
}
