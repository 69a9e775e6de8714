// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        EventManager EventManager { get; }
    }
}
