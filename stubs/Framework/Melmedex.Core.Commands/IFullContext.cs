// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Framework;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext : IProtectedContext
    {
        Session Session { get; }
        IFullContext CreateCallbackContext();
    }
}
