// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Framework;

namespace Melmedex.Core.Commands
{
    public interface IFullContext : IProtectedContext
    {
        Session Session { get; }
        IFullContext CreateCallbackContext();
        Melmedex.Core.Events.EventManager EventManager { get; }
    }
}
